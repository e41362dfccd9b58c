/*
 * Builds the configuration attributes for the occupied bandwidth measurement and returns them as a
 * new flat list of driver attributes. Each attribute goes in the OBW folder, is keyed to the
 * TDSCDMASignal selector at index 0, has Private access and is pulled when the measurement is
 * performed. Auto/manual pairs are linked by tag: the RBW value and the sweep time value each get
 * a state checker built from their auto switch's tag. That ties the manual value's state to its
 * switch.
 */
namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Obw.Internal
{
    using System;
    using System.Collections.Generic;
    using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
    using NationalInstruments.InstrumentFramework.RFSigAn;

    internal static class MeasurementAttributes
    {
        /// <summary>
        /// Folder name shared by every attribute below. MeasurementResults declares its own field
        /// with the same text, so changing one does not change the other.
        /// </summary>
        private const string MeasurementFolder = "OBW";

        /// <summary>
        /// Adds attributes in a fixed order: the enabled switch, then RBW, sweep time, averaging,
        /// trace and thread settings.
        /// </summary>
        public static IEnumerable<IDriverAttribute> CreateMeasurementAttributes()
        {
            var driverAttributes = new List<IDriverAttribute>();
            // This enabled flag's tag is also used elsewhere. MeasurementResults and
            // MeasurementTraces build their state checkers from the same OBW_MeasurementEnabled
            // tag, so renaming it here breaks that link.
            driverAttributes.Add(AttributeFactory.CreateMeasurementEnabledAttribute(AttributeAccess.Private, UpdateBehavior.PulledByPerformMeasurement, Measurement.MeasurementEnabledAttributeIdentifier, 7364608, new Dictionary<string, int>
            {
                { "TDSCDMASignal", 0 }
            }, true, false, Measurement.MeasurementName, AttributeTag.OBW_MeasurementEnabled.ToString(), MeasurementFolder, new DefaultStateChecker(), false));
            // Auto RBW is the switch that RBWStateChecker on the next attribute is keyed to, by
            // this tag's string form.
            driverAttributes.Add(AttributeFactory.CreateBooleanEnumAttribute(AttributeAccess.Private, UpdateBehavior.PulledByPerformMeasurement, 7364620, new Dictionary<string, int>
            {
                { "TDSCDMASignal", 0 }
            }, true, false, "Auto RBW", AttributeTag.OBW_RBWFilter_AutoBandwidth.ToString(), MeasurementFolder, new DefaultStateChecker(), true, true));
            // RBW is in hertz, must be at least 1 and has no upper bound, so 0 or negative widths
            // fail the range check. 30000.0 is the starting value, that is 30 kHz.
            driverAttributes.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.Private, UpdateBehavior.PulledByPerformMeasurement, 7364621, new Dictionary<string, int>
            {
                { "TDSCDMASignal", 0 }
            }, true, false, "RBW", AttributeTag.OBW_RBWFilter_Bandwidth.ToString(), MeasurementFolder, new RBWStateChecker(AttributeTag.OBW_RBWFilter_AutoBandwidth.ToString()), 30000.0, new DefaultMetricUnitsChecker(Units.Hertz), new DefaultDoubleRangeChecker(1, double.PositiveInfinity), new FrequencyFormatter(), true));
            // Stored as long. The dictionary maps each OccupiedBandwidthRbwFilterType value to its
            // display text, and Gaussian is passed as the selected value.
            driverAttributes.Add(AttributeFactory.CreateEnumAttribute<long>(AttributeAccess.Private, UpdateBehavior.PulledByPerformMeasurement, 7364622, new Dictionary<string, int>
            {
                { "TDSCDMASignal", 0 }
            }, true, false, "RBW Filter Type", AttributeTag.OBW_RBWFilter_Type.ToString(), MeasurementFolder, new DefaultStateChecker(), new Dictionary<long, string>
            {
                { (long)OccupiedBandwidthRbwFilterType.FftBased, "FFT Based" },
                { (long)OccupiedBandwidthRbwFilterType.Gaussian, "Gaussian" },
                { (long)OccupiedBandwidthRbwFilterType.Flat, "Flat" },
            }, (long)OccupiedBandwidthRbwFilterType.Gaussian, true, false));
            // Auto Sweep Time is the switch that SweepTimeStateChecker on the next attribute is
            // keyed to.
            driverAttributes.Add(AttributeFactory.CreateBooleanEnumAttribute(AttributeAccess.Private, UpdateBehavior.PulledByPerformMeasurement, 7364623, new Dictionary<string, int>
            {
                { "TDSCDMASignal", 0 }
            }, true, false, "Auto Sweep Time", AttributeTag.OBW_SweepTime_Auto.ToString(), MeasurementFolder, new DefaultStateChecker(), true, true));
            // The range starts at 0, not 1, so a zero interval passes the check while negative
            // values fail. The starting value 0.00066 is in seconds, that is 660 µs.
            driverAttributes.Add(AttributeFactory.CreateDoubleAttribute(AttributeAccess.Private, UpdateBehavior.PulledByPerformMeasurement, 7364624, new Dictionary<string, int>
            {
                { "TDSCDMASignal", 0 }
            }, true, false, "Sweep Time", AttributeTag.OBW_SweepTime_Interval.ToString(), MeasurementFolder, new SweepTimeStateChecker(AttributeTag.OBW_SweepTime_Auto.ToString()), 0.00066, new DefaultMetricUnitsChecker(Units.Seconds), new DefaultDoubleRangeChecker(0, double.PositiveInfinity), new SecondsFormatter(), true));
            driverAttributes.Add(AttributeFactory.CreateBooleanEnumAttribute(AttributeAccess.Private, UpdateBehavior.PulledByPerformMeasurement, 7364615, new Dictionary<string, int>
            {
                { "TDSCDMASignal", 0 }
            }, true, false, "Averaging Enabled", AttributeTag.OBW_Averaging_Enabled.ToString(), MeasurementFolder, new DefaultStateChecker(), false, true));
            // The count accepts 1 through Int32.MaxValue, so zero or negative counts fail the
            // range check. It has no units and starts at 10.
            driverAttributes.Add(AttributeFactory.CreateIntegerAttribute(AttributeAccess.Private, UpdateBehavior.PulledByPerformMeasurement, 7364614, new Dictionary<string, int>
            {
                { "TDSCDMASignal", 0 }
            }, true, false, "Averaging Count", AttributeTag.OBW_Averaging_Count.ToString(), MeasurementFolder, new DefaultStateChecker(), 10, new DefaultMetricUnitsChecker(Units.None), new DefaultIntegerRangeChecker(1, Int32.MaxValue), true));
            // Five AveragingType values are mapped to labels, and Rms is passed as the selected
            // value.
            driverAttributes.Add(AttributeFactory.CreateEnumAttribute<long>(AttributeAccess.Private, UpdateBehavior.PulledByPerformMeasurement, 7364617, new Dictionary<string, int>
            {
                { "TDSCDMASignal", 0 }
            }, true, false, "Averaging Type", AttributeTag.OBW_Averaging_Type.ToString(), MeasurementFolder, new DefaultStateChecker(), new Dictionary<long, string>
            {
                { (long)AveragingType.Rms, "RMS" },
                { (long)AveragingType.Log, "Log" },
                { (long)AveragingType.Scalar, "Scalar" },
                { (long)AveragingType.Max, "Max" },
                { (long)AveragingType.Min, "Min" },
            }, (long)AveragingType.Rms, true, false));
            // Created as a plain boolean, not a boolean enum. MeasurementTraces reads this tag to
            // decide whether the spectrum trace is available.
            driverAttributes.Add(AttributeFactory.CreateBooleanAttribute(AttributeAccess.Private, UpdateBehavior.PulledByPerformMeasurement, 7364626, new Dictionary<string, int>
            {
                { "TDSCDMASignal", 0 }
            }, true, false, "All Traces Enabled", AttributeTag.OBW_AllTracesEnabled.ToString(), MeasurementFolder, new DefaultStateChecker(), true, true));
            // Thread count is limited to 1 through 10 and starts at 1.
            driverAttributes.Add(AttributeFactory.CreateIntegerAttribute(AttributeAccess.Private, UpdateBehavior.PulledByPerformMeasurement, 7364611, new Dictionary<string, int>
            {
                { "TDSCDMASignal", 0 }
            }, true, false, "Number of Analysis Threads", AttributeTag.OBW_NumberofAnalysisThreads.ToString(), MeasurementFolder, new DefaultStateChecker(), 1, new DefaultMetricUnitsChecker(Units.None), new DefaultIntegerRangeChecker(1, 10), true));

            return driverAttributes;
        }
    }
}
