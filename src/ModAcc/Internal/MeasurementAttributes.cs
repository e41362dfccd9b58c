using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using System;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.ModAcc.Internal
{
    /// <summary>
    /// Builds the modulation accuracy settings for TD-SCDMA. All of them are read-write and placed
    /// in the ModAcc folder.
    /// </summary>
    internal static class MeasurementAttributes
    {
        private const string MeasurementFolder = "ModAcc";
        public static IEnumerable<IDriverAttribute> CreateMeasurementAttributes()
        {
            // Despite its name, this list holds the created attributes that are returned to the
            // caller.
            var attributeCreationInfo = new List<IDriverAttribute>();
            // The identifier comes from Measurement, so the factory, the measurement and this
            // attribute all agree on it, and it is the driver id too.
            attributeCreationInfo.Add(AttributeFactory.CreateMeasurementEnabledAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.ReusePhysicalLayer,
                    Measurement.MeasurementEnabledAttributeIdentifier,
                    7409664,
                    new Dictionary<string, int>() { { "TDSCDMASignal", 0 } },
                    true,
                    false,
                    Measurement.MeasurementName,
                    AttributeTag.ModAcc_MeasurementEnabled.ToString(),
                    MeasurementFolder,
                    new DefaultStateChecker(),
                    false));
            // The synchronization mode is stored as a long code: 0 is Slot, 1 Frame. The default
            // is 0, Slot.
            attributeCreationInfo.Add(AttributeFactory.CreateEnumAttribute<long>(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.ReusePhysicalLayer,
                    7409665,
                    new Dictionary<string, int>() { { "TDSCDMASignal", 0 } },
                    true,
                    false,
                    "Synchronization Mode",
                    AttributeTag.ModAcc_SynchronizationMode.ToString(),
                    MeasurementFolder,
                    new DefaultStateChecker(),
                    new Dictionary<long, string>
                    {
                            {0L, "Slot"},
                            {1L, "Frame"}
                    },
                    0L,
                    true,
                    false));
            // The slot type codes are the ModAccSlotType values, and the default is Traffic.
            // ModAccSlotTypeStateChecker reads this attribute as an EnumAttribute<long>, so its
            // type must stay long.
            attributeCreationInfo.Add(AttributeFactory.CreateEnumAttribute<long>(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.ReusePhysicalLayer,
                    7409666,
                    new Dictionary<string, int>() { { "TDSCDMASignal", 0 } },
                    true,
                    false,
                    "Slot Type",
                    AttributeTag.ModAcc_SlotType.ToString(),
                    MeasurementFolder,
                    new DefaultStateChecker(),
                    new Dictionary<long, string>
                    {
                            {(long)ModAccSlotType.Traffic, "Traffic"},
                            {(long)ModAccSlotType.Pilot, "Pilot"}
                    },
                    (long)ModAccSlotType.Traffic,
                    true,
                    false));
            // The measurement offset is a count of slots. It defaults to 0 and may be any value
            // from 0 to int.MaxValue.
            attributeCreationInfo.Add(AttributeFactory.CreateIntegerAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.ReusePhysicalLayer,
                    7409667,
                    new Dictionary<string, int>() { { "TDSCDMASignal", 0 } },
                    true,
                    false,
                    "Measurement Offset",
                    AttributeTag.ModAcc_MeasurementOffset.ToString(),
                    MeasurementFolder,
                    new DefaultStateChecker(),
                    0L,
                    new DefaultMetricUnitsChecker(Units.None),
                    new DefaultIntegerRangeChecker(0L, int.MaxValue),
                    true));
            // The measurement length is a count of slots. It defaults to 1 and may be any value
            // from 1 to int.MaxValue, so a length of zero is rejected.
            attributeCreationInfo.Add(AttributeFactory.CreateIntegerAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.ReusePhysicalLayer,
                    7409668,
                    new Dictionary<string, int>() { { "TDSCDMASignal", 0 } },
                    true,
                    false,
                    "Measurement Length",
                    AttributeTag.ModAcc_MeasurementLength.ToString(),
                    MeasurementFolder,
                    new DefaultStateChecker(),
                    1L,
                    new DefaultMetricUnitsChecker(Units.None),
                    new DefaultIntegerRangeChecker(1L, int.MaxValue),
                    true));
            // The three I/Q impairment removal switches are off by default, so the impairments
            // stay in the measured signal unless the user removes them.
            attributeCreationInfo.Add(AttributeFactory.CreateBooleanEnumAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.ReusePhysicalLayer,
                    7409669,
                    new Dictionary<string, int>() { { "TDSCDMASignal", 0 } },
                    true,
                    false,
                    "I/Q Offset Removal Enabled",
                    AttributeTag.ModAcc_IQOffsetRemovalEnabled.ToString(),
                    MeasurementFolder,
                    new DefaultStateChecker(),
                    false,
                    true));
            attributeCreationInfo.Add(AttributeFactory.CreateBooleanEnumAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.ReusePhysicalLayer,
                    7409670,
                    new Dictionary<string, int>() { { "TDSCDMASignal", 0 } },
                    true,
                    false,
                    "I/Q Gain Imbalance Removal Enabled",
                    AttributeTag.ModAcc_IQGainImbalanceRemovalEnabled.ToString(),
                    MeasurementFolder,
                    new DefaultStateChecker(),
                    false,
                    true));
            // 7409671 and 7409673 are taken by the mode's midamble settings, so this id and the
            // averaging ids skip them.
            attributeCreationInfo.Add(AttributeFactory.CreateBooleanEnumAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.ReusePhysicalLayer,
                    7409672,
                    new Dictionary<string, int>() { { "TDSCDMASignal", 0 } },
                    true,
                    false,
                    "I/Q Quadrature Error Removal Enabled",
                    AttributeTag.ModAcc_IQQuadratureErrorRemovalEnabled.ToString(),
                    MeasurementFolder,
                    new DefaultStateChecker(),
                    false,
                    true));
            // Averaging is off by default. This tag and the averaging count are the data-capture
            // configuration attributes.
            attributeCreationInfo.Add(AttributeFactory.CreateBooleanEnumAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.ReusePhysicalLayer,
                    7409674,
                    new Dictionary<string, int>() { { "TDSCDMASignal", 0 } },
                    true,
                    false,
                    "Averaging Enabled",
                    AttributeTag.ModAcc_Averaging_Enabled.ToString(),
                    MeasurementFolder,
                    new DefaultStateChecker(),
                    false,
                    true));
            // The average count defaults to 10 and may be any value from 1 to int.MaxValue, so a
            // count of zero is rejected.
            attributeCreationInfo.Add(AttributeFactory.CreateIntegerAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.ReusePhysicalLayer,
                    7409675,
                    new Dictionary<string, int>() { { "TDSCDMASignal", 0 } },
                    true,
                    false,
                    "Averaging Count",
                    AttributeTag.ModAcc_Averaging_Count.ToString(),
                    MeasurementFolder,
                    new DefaultStateChecker(),
                    10L,
                    new DefaultMetricUnitsChecker(Units.None),
                    new DefaultIntegerRangeChecker(1L, int.MaxValue),
                    true));
            // The spectrum is taken as not inverted by default.
            attributeCreationInfo.Add(AttributeFactory.CreateBooleanEnumAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.ReusePhysicalLayer,
                    7409676,
                    new Dictionary<string, int>() { { "TDSCDMASignal", 0 } },
                    true,
                    false,
                    "Spectrum Inverted",
                    AttributeTag.ModAcc_SpectrumInverted.ToString(),
                    MeasurementFolder,
                    new DefaultStateChecker(),
                    false,
                    true));
            // The RRC filter is applied by default.
            attributeCreationInfo.Add(AttributeFactory.CreateBooleanEnumAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.ReusePhysicalLayer,
                    7409677,
                    new Dictionary<string, int>() { { "TDSCDMASignal", 0 } },
                    true,
                    false,
                    "RRC Filter Enabled",
                    AttributeTag.ModAcc_RRCFilterEnabled.ToString(),
                    MeasurementFolder,
                    new DefaultStateChecker(),
                    true,
                    true));
            attributeCreationInfo.Add(AttributeFactory.CreateBooleanAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.ReusePhysicalLayer,
                    7409678,
                    new Dictionary<string, int>() { { "TDSCDMASignal", 0 } },
                    true,
                    false,
                    "All Traces Enabled",
                    AttributeTag.ModAcc_AllTracesEnabled.ToString(),
                    MeasurementFolder,
                    new DefaultStateChecker(),
                    true,
                    true));
            return attributeCreationInfo;
        }
    }
}
