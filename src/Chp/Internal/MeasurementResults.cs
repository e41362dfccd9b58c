/*
 * Builds the channel power result attributes, which are read-only values created anew on each call
 * for Measurement.CreateResults. Both results use a NaN default and an unbounded range. Both also
 * use a MeasurementResultStateChecker bound to the CHP measurement-enabled tag.
 */
using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Chp.Internal
{
    internal sealed class MeasurementResults
    {
        /// <summary>
        /// Same folder text as MeasurementAttributes, so settings and results share the CHP folder.
        /// </summary>
        private static readonly string _measurementFolder = "CHP";
        private static readonly string _measurementEnabledTag = AttributeTag.CHP_MeasurementEnabled.ToString();
        public static IEnumerable<IDriverAttribute> CreateMeasurementResults()
        {
            var attributeCreationInfo = new List<IDriverAttribute>();
            // Integration bandwidth is reported in hertz and displayed with the frequency
            // formatter.
            attributeCreationInfo.Add(AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.ReadOnly,
                    UpdateBehavior.ReusePhysicalLayer,
                    7352322,
                    new Dictionary<string, int> { { "TDSCDMASignal", 0 } },
                    true,
                    true,
                    "Carrier Integration Bandwidth",
                    AttributeTag.CHP_Results_IntegrationBandwidth.ToString(),
                    _measurementFolder,
                    new MeasurementResultStateChecker(_measurementEnabledTag),
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Hertz),
                    new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    new FrequencyFormatter(),
                    true));
            // Absolute power is held in watts but displayed through the log-units formatter. Its
            // index dictionary adds a TDSCDMAResult key at 0 next to TDSCDMASignal, which the
            // bandwidth result does not have.
            attributeCreationInfo.Add(AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.ReadOnly,
                    UpdateBehavior.ReusePhysicalLayer,
                    7352341,
                    new Dictionary<string, int>() { { "TDSCDMASignal", 0 },
                        { "TDSCDMAResult", 0 } },
                    true,
                    true,
                    "Carrier Absolute Power",
                    AttributeTag.CHP_Results_CarrierAbsolutePower.ToString(),
                    _measurementFolder,
                    new MeasurementResultStateChecker(_measurementEnabledTag),
                    double.NaN,
                    new DefaultMetricUnitsChecker(Units.Watts),
                    new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    new LogUnitsFormatter(),
                    true));
            return attributeCreationInfo;
        }
    }
}
