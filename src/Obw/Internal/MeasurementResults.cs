/*
 * Declares the outputs of the occupied bandwidth measurement: bandwidth, absolute power, start and
 * stop frequency, and span. Each is an Internal attribute pulled when the measurement is
 * performed. Each starts as NaN, so an unfilled value never compares equal to a real zero, and its
 * range allows any double. All of them share a MeasurementResultStateChecker keyed to the
 * OBW_MeasurementEnabled tag. That ties their state to the enabled switch declared in
 * MeasurementAttributes.
 */
namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Obw.Internal
{
    using System.Collections.Generic;
    using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
    using NationalInstruments.InstrumentFramework.RFSigAn;

    internal sealed class MeasurementResults
    {
        private static readonly string _measurementFolder = "OBW";
        /// <summary>
        /// Converted to a string once, because each result's state checker takes the tag in string
        /// form.
        /// </summary>
        private static readonly string _measurementEnabledTag = AttributeTag.OBW_MeasurementEnabled.ToString();

        /// <summary>
        /// Returns a new list on each call. The formatter follows the unit: FrequencyFormatter for
        /// hertz values and LogUnitsFormatter for the dBm power.
        /// </summary>
        public static IEnumerable<IDriverAttribute> CreateMeasurementResults()
        {
            var driverAttributes = new List<IDriverAttribute>();

            // Per-result values are indexed by both the TDSCDMASignal and TDSCDMAResult selectors,
            // each at 0.
            driverAttributes.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.Internal, UpdateBehavior.PulledByPerformMeasurement, 7364627, new Dictionary<string, int>
            {
                { "TDSCDMASignal", 0 },
                { "TDSCDMAResult", 0 }
            }, true, true, "Occupied Bandwidth", AttributeTag.OBW_Results_OccupiedBandwidth.ToString(), _measurementFolder, new MeasurementResultStateChecker(_measurementEnabledTag), double.NaN, new DefaultMetricUnitsChecker(Units.Hertz), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), new FrequencyFormatter(), true));

            // Absolute power is in dBm, so it uses the log-units formatter. Its range is open in
            // both directions, since dBm values can be negative.
            driverAttributes.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.Internal, UpdateBehavior.PulledByPerformMeasurement, 7364628, new Dictionary<string, int>
            {
                { "TDSCDMASignal", 0 },
                { "TDSCDMAResult", 0 }
            }, true, true, "Absolute Power", AttributeTag.OBW_Results_AbsolutePower.ToString(), _measurementFolder, new MeasurementResultStateChecker(_measurementEnabledTag), double.NaN, new DefaultMetricUnitsChecker(Units.Dbm), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), new LogUnitsFormatter(), true));

            driverAttributes.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.Internal, UpdateBehavior.PulledByPerformMeasurement, 7364629, new Dictionary<string, int>
            {
                { "TDSCDMASignal", 0 },
                { "TDSCDMAResult", 0 }
            }, true, true, "Start Frequency", AttributeTag.OBW_Results_StartFrequency.ToString(), _measurementFolder, new MeasurementResultStateChecker(_measurementEnabledTag), double.NaN, new DefaultMetricUnitsChecker(Units.Hertz), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), new FrequencyFormatter(), true));

            driverAttributes.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.Internal, UpdateBehavior.PulledByPerformMeasurement, 7364630, new Dictionary<string, int>
            {
                { "TDSCDMASignal", 0 },
                { "TDSCDMAResult", 0 }
            }, true, true, "Stop Frequency", AttributeTag.OBW_Results_StopFrequency.ToString(), _measurementFolder, new MeasurementResultStateChecker(_measurementEnabledTag), double.NaN, new DefaultMetricUnitsChecker(Units.Hertz), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), new FrequencyFormatter(), true));

            // Span, unlike the four results above, carries only the TDSCDMASignal selector, so it
            // is not indexed per result.
            driverAttributes.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.Internal, UpdateBehavior.PulledByPerformMeasurement, 7364612, new Dictionary<string, int>
            {
                { "TDSCDMASignal", 0 }
            }, true, true, "Span", AttributeTag.OBW_Results_Span.ToString(), _measurementFolder, new MeasurementResultStateChecker(_measurementEnabledTag), double.NaN, new DefaultMetricUnitsChecker(Units.Hertz), new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), new FrequencyFormatter(), true));

            return driverAttributes;
        }
    }
}
