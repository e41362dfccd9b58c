/*
 * Builds the channel power measurement's configurable settings as a new list of driver attributes
 * on each call, which Measurement.CreateAttributes returns and searches. Every entry is
 * read-write, uses ReusePhysicalLayer, is keyed with a TDSCDMASignal index of 0 and sits in the
 * CHP folder. Numeric entries carry a default, a unit checker and a range checker, and double
 * entries also carry a formatter. The RBW and sweep time values take state checkers bound to the
 * tag of their matching auto switch.
 */
using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using System;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Chp.Internal
{
    internal static class MeasurementAttributes
    {
        /// <summary>
        /// Folder name shared by every attribute below; MeasurementResults uses the same text for
        /// the results.
        /// </summary>
        private const string MeasurementFolder = "CHP";
        public static IEnumerable<IDriverAttribute> CreateMeasurementAttributes()
        {
            // Holds the created attributes in the order they are returned.
            var attributeCreationInfo = new List<IDriverAttribute>();
            // The enabled attribute receives the identifier twice: once through Measurement's
            // property and once as the literal 7352320, and both are the same number. Its tag is
            // the one Measurement searches for to fill MeasurementEnabledAttribute.
            attributeCreationInfo.Add(AttributeFactory.CreateMeasurementEnabledAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.ReusePhysicalLayer,
                    Measurement.MeasurementEnabledAttributeIdentifier,
                    7352320,
                    new Dictionary<string, int>() { { "TDSCDMASignal", 0 } },
                    true,
                    false,
                    Measurement.MeasurementName,
                    AttributeTag.CHP_MeasurementEnabled.ToString(),
                    MeasurementFolder,
                    new DefaultStateChecker(),
                    false));
            // Auto RBW switch; the state checker of the RBW attribute below refers back to this
            // tag.
            attributeCreationInfo.Add(AttributeFactory.CreateBooleanEnumAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.ReusePhysicalLayer,
                    7352332,
                    new Dictionary<string, int>() { { "TDSCDMASignal", 0 } },
                    true,
                    false,
                    "Auto RBW",
                    AttributeTag.CHP_RBWFilter_AutoBandwidth.ToString(),
                    MeasurementFolder,
                    new DefaultStateChecker(),
                    true,
                    true));
            // RBW defaults to 5636 Hz, and its range checker is given 1 Hz upward with no upper
            // bound. Its state checker receives the Auto RBW tag, which links this value's state
            // to that switch.
            attributeCreationInfo.Add(AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.ReusePhysicalLayer,
                    7352333,
                    new Dictionary<string, int>() { { "TDSCDMASignal", 0 } },
                    true,
                    false,
                    "RBW",
                    AttributeTag.CHP_RBWFilter_Bandwidth.ToString(),
                    MeasurementFolder,
                    new RBWStateChecker(AttributeTag.CHP_RBWFilter_AutoBandwidth.ToString()),
                    5636d,
                    new DefaultMetricUnitsChecker(Units.Hertz),
                    new DefaultDoubleRangeChecker(1, double.PositiveInfinity),
                    new FrequencyFormatter(),
                    true));
            // RBW filter type is stored as a long code: 0 is FFT Based (the default), 1 is
            // Gaussian and 2 is Flat.
            attributeCreationInfo.Add(AttributeFactory.CreateEnumAttribute<long>(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.ReusePhysicalLayer,
                    7352334,
                    new Dictionary<string, int>() { { "TDSCDMASignal", 0 } },
                    true,
                    false,
                    "RBW Filter Type",
                    AttributeTag.CHP_RBWFilter_Type.ToString(),
                    MeasurementFolder,
                    new DefaultStateChecker(),
                    new Dictionary<long, string>
                    {
                            {0L, "FFT Based"},
                            {1L, "Gaussian"},
                            {2L, "Flat"}
                    },
                    0L,
                    true,
                    false));
            // Auto Sweep Time switch. The sweep time state checker below references it, and
            // Measurement lists it as a data-capture configuration tag.
            attributeCreationInfo.Add(AttributeFactory.CreateBooleanEnumAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.ReusePhysicalLayer,
                    7352337,
                    new Dictionary<string, int>() { { "TDSCDMASignal", 0 } },
                    true,
                    false,
                    "Auto Sweep Time ",
                    AttributeTag.CHP_SweepTime_Auto.ToString(),
                    MeasurementFolder,
                    new DefaultStateChecker(),
                    true,
                    true));
            // Sweep time defaults to 0.00066 s (660 microseconds), and its range checker accepts 0
            // and up. Like RBW, its state checker is given the tag of its auto switch. It is in
            // Measurement's data-capture configuration list.
            attributeCreationInfo.Add(AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.ReusePhysicalLayer,
                    7352338,
                    new Dictionary<string, int>() { { "TDSCDMASignal", 0 } },
                    true,
                    false,
                    "Sweep Time",
                    AttributeTag.CHP_SweepTime_Interval.ToString(),
                    MeasurementFolder,
                    new SweepTimeStateChecker(AttributeTag.CHP_SweepTime_Auto.ToString()),
                    0.00066,
                    new DefaultMetricUnitsChecker(Units.Seconds),
                    new DefaultDoubleRangeChecker(0, double.PositiveInfinity),
                    new SecondsFormatter(),
                    true));
            // Averaging enabled and averaging count are both in Measurement's data-capture
            // configuration list.
            attributeCreationInfo.Add(AttributeFactory.CreateBooleanEnumAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.ReusePhysicalLayer,
                    7352327,
                    new Dictionary<string, int>() { { "TDSCDMASignal", 0 } },
                    true,
                    false,
                    "Averaging Enabled",
                    AttributeTag.CHP_Averaging_Enabled.ToString(),
                    MeasurementFolder,
                    new DefaultStateChecker(),
                    false,
                    true));
            // Averaging count defaults to 10, and its range checker is given 1 through
            // int.MaxValue, so a count of 0 falls outside its range.
            attributeCreationInfo.Add(AttributeFactory.CreateIntegerAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.ReusePhysicalLayer,
                    7352326,
                    new Dictionary<string, int>() { { "TDSCDMASignal", 0 } },
                    true,
                    false,
                    "Averaging Count",
                    AttributeTag.CHP_Averaging_Count.ToString(),
                    MeasurementFolder,
                    new DefaultStateChecker(),
                    10L,
                    new DefaultMetricUnitsChecker(Units.None),
                    new DefaultIntegerRangeChecker(1L, int.MaxValue),
                    true));
            // Averaging type codes: 0 is RMS (the default), 1 is Log, 2 is Scalar, 3 is Max and 4
            // is Min.
            attributeCreationInfo.Add(AttributeFactory.CreateEnumAttribute<long>(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.ReusePhysicalLayer,
                    7352329,
                    new Dictionary<string, int>() { { "TDSCDMASignal", 0 } },
                    true,
                    false,
                    "Averaging Type",
                    AttributeTag.CHP_Averaging_Type.ToString(),
                    MeasurementFolder,
                    new DefaultStateChecker(),
                    new Dictionary<long, string>
                    {
                            {0L, "RMS"},
                            { 1L, "Log"},
                            { 2L, "Scalar"},
                            { 3L, "Max"},
                            { 4L, "Min" }
                    },
                    0L,
                    true,
                    false));
            // Created as a plain boolean attribute, unlike the switches above, which are created
            // as boolean enums.
            attributeCreationInfo.Add(AttributeFactory.CreateBooleanAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.ReusePhysicalLayer,
                    7352340,
                    new Dictionary<string, int>() { { "TDSCDMASignal", 0 } },
                    true,
                    false,
                    "All Traces Enabled",
                    AttributeTag.CHP_AllTracesEnabled.ToString(),
                    MeasurementFolder,
                    new DefaultStateChecker(),
                    true,
                    true));
            // Analysis thread count defaults to 1, with a range of 1 to 10.
            attributeCreationInfo.Add(AttributeFactory.CreateIntegerAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.ReusePhysicalLayer,
                    7352323,
                    new Dictionary<string, int> { { "TDSCDMASignal", 0 } },
                    true,
                    false,
                    "Num Analysis Threads",
                    AttributeTag.CHP_NumberofAnalysisThreads.ToString(),
                    MeasurementFolder,
                    new DefaultStateChecker(),
                    1L,
                    new DefaultMetricUnitsChecker(Units.None),
                    new DefaultIntegerRangeChecker(1L, 10L),
                    true));
            // The caller receives the list itself as an IEnumerable. Because a new list is built
            // on each call, separate callers never share instances.
            return attributeCreationInfo;
        }
    }
}
