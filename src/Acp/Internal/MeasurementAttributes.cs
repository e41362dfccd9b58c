/*
 * Builds the list of driver attributes that configure the ACP measurement, creating each one
 * through the statically imported AttributeFactory helpers and filing it under the "ACP" folder.
 * The single method allocates a fresh list on each call, appends one attribute per setting in a
 * fixed order and returns it. Several attributes are tied together by passing another attribute's
 * tag into their state checker: RBW to Auto RBW, Sweep Time to Auto Sweep Time, and the IF output
 * power offsets and Sequential FFT Size to Measurement Method.
 */
namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Acp.Internal
{
	using static NationalInstruments.InstrumentFramework.RFSigAn.Constants;
	using static NationalInstruments.InstrumentFramework.RFmx.RFSigAn.AttributeFactory;

	using System.Collections.Generic;
	using NationalInstruments.InstrumentFramework.RFSigAn;
	using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
	using NationalInstruments.Restricted;

	internal static class MeasurementAttributes
	{
		/// <summary>
		/// Folder name given to every attribute below, so changing it moves them all together; the
		/// results class keeps its own separate "ACP" string.
		/// </summary>
		private const string MeasurementFolder = "ACP";
		
		/// <summary>
		/// Every entry is built with UpdateBehavior.Lock, isUserManagedInput false and a selector
		/// dictionary mapping "TDSCDMASignal" to 0, and entries come back in the order of the Add
		/// calls.
		/// </summary>
		public static IEnumerable<IDriverAttribute> CreateMeasurementAttributes()
		{
			var attributes = new List<IDriverAttribute>();

			// The enabled flag takes its identifier and name from the Measurement class alongside
			// the numeric ID 7344128, and its ACP_MeasurementEnabled tag is the one the results
			// class hands to its state checkers.
			attributes.Add(CreateMeasurementEnabledAttribute(AttributeAccess.ReadWrite, UpdateBehavior.Lock, Measurement.MeasurementEnabledAttributeIdentifier, 7344128, new Dictionary<string, int> {{"TDSCDMASignal", 0} }, true, isUserManagedInput: false, Measurement.MeasurementName, AttributeTag.ACP_MeasurementEnabled.ToString(), MeasurementFolder, new DefaultStateChecker(), isInStack: true));
			// Uses the coercible integer factory with default 1 and a Range of 0 to int.MaxValue,
			// so zero offsets is within range.
			attributes.Add(CreateIntegerCoercibleAttribute(AttributeAccess.ReadWrite, UpdateBehavior.Lock, 7344136, new Dictionary<string, int> {{"TDSCDMASignal", 0} }, true, isUserManagedInput: false, "Number of Offsets", AttributeTag.ACP_Offset_NumberofOffsets.ToString(), MeasurementFolder, new DefaultStateChecker(), 1, new DefaultMetricUnitsChecker(Units.None), new Range(0, int.MaxValue), true));
			// Read-only with default 1280000 Hz and no range limits; the results class registers
			// another attribute under the same ID 7344133 but with a results tag and a NaN
			// default.
			attributes.Add(CreateDoubleAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Lock, 7344133, new Dictionary<string, int> {{"TDSCDMASignal", 0} }, true, isUserManagedInput: false, "Carrier Integration Bandwidth", AttributeTag.ACP_Carrier_IntegrationBandwidth.ToString(), MeasurementFolder, new DefaultStateChecker(), defaultValue: 1280000, unitsChecker: new DefaultMetricUnitsChecker(Units.Hertz), rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), doubleFormatter: new FrequencyFormatter(), isInStack: true));
						
			// Auto RBW defaults to true, and its tag is what the RBW attribute's state checker is
			// built with, so the two tags must keep matching.
			attributes.Add(CreateBooleanEnumAttribute(AttributeAccess.ReadWrite, UpdateBehavior.Lock, 7344155, new Dictionary<string, int> {{"TDSCDMASignal", 0} }, true, isUserManagedInput: false, "Auto RBW", AttributeTag.ACP_RBWFilter_AutoBandwidth.ToString(), MeasurementFolder, new DefaultStateChecker(), defaultValue: true, isInStack: true));
			// RBW defaults to 5636 Hz and its range checker has a lower bound of 1 Hz; its
			// RBWStateChecker receives the Auto RBW tag, which ties its state to that switch.
			attributes.Add(CreateDoubleAttribute(AttributeAccess.ReadWrite, UpdateBehavior.Lock, 7344156, new Dictionary<string, int> {{"TDSCDMASignal", 0} }, true, isUserManagedInput: false, "RBW", AttributeTag.ACP_RBWFilter_Bandwidth.ToString(), MeasurementFolder, new RBWStateChecker(AttributeTag.ACP_RBWFilter_AutoBandwidth.ToString()), defaultValue: 5636, unitsChecker: new DefaultMetricUnitsChecker(Units.Hertz), rangeChecker: new DefaultDoubleRangeChecker(1, double.PositiveInfinity), doubleFormatter: new FrequencyFormatter(), isInStack: true));
			// Keys are the stored values and the strings are display names, so the default 0
			// resolves to "FFT Based".
			attributes.Add(CreateEnumAttribute<long>(AttributeAccess.ReadWrite, UpdateBehavior.Lock, 7344157, new Dictionary<string, int> {{"TDSCDMASignal", 0} }, true, isUserManagedInput: false, "RBW Filter Type", AttributeTag.ACP_RBWFilter_Type.ToString(), MeasurementFolder, new DefaultStateChecker(), new Dictionary<long, string> {{0, "FFT Based"}, {1, "Gaussian"}, {2, "Flat"}}, defaultValue: 0, isInStack: true));
				
			// Auto Sweep Time defaults to true and supplies the tag given to the Sweep Time state
			// checker below.
			attributes.Add(CreateBooleanEnumAttribute(AttributeAccess.ReadWrite, UpdateBehavior.Lock, 7344158, new Dictionary<string, int> {{"TDSCDMASignal", 0} }, true, isUserManagedInput: false, "Auto Sweep Time", AttributeTag.ACP_SweepTime_Auto.ToString(), MeasurementFolder, new DefaultStateChecker(), defaultValue: true, isInStack: true));
			// Defaults to 0.00066 s with a lower bound of 0 and no upper bound; its
			// SweepTimeStateChecker is keyed to the Auto Sweep Time tag.
			attributes.Add(CreateDoubleAttribute(AttributeAccess.ReadWrite, UpdateBehavior.Lock, 7344159, new Dictionary<string, int> {{"TDSCDMASignal", 0} }, true, isUserManagedInput: false, "Sweep Time", AttributeTag.ACP_SweepTime_Interval.ToString(), MeasurementFolder, new SweepTimeStateChecker(AttributeTag.ACP_SweepTime_Auto.ToString()), isInStack: true, defaultValue: 0.00066, unitsChecker: new DefaultMetricUnitsChecker(Units.Seconds), rangeChecker: new DefaultDoubleRangeChecker(0, double.PositiveInfinity), doubleFormatter: new SecondsFormatter())); 
				
			// Default 0 maps to "Normal"; this tag feeds the state checkers of the auto offset
			// flag, both offset values and Sequential FFT Size, so renaming it or changing its
			// keys affects four attributes.
			attributes.Add(CreateEnumAttribute<long>(AttributeAccess.ReadWrite, UpdateBehavior.Lock, 7344146, new Dictionary<string, int> {{"TDSCDMASignal", 0} }, true, isUserManagedInput: false, "Measurement Method", AttributeTag.ACP_MeasurementMethod.ToString(), MeasurementFolder, new DefaultStateChecker(), new Dictionary<long, string> {{0, "Normal"}, {1, "Dynamic Range"}, {2, "Sequential FFT"}}, 0, isInStack: true));
			// Default false, and it is the only entry here using
			// SpectralNoiseCompensationStateChecker, which takes no tag argument.
			attributes.Add(CreateBooleanEnumAttribute(AttributeAccess.ReadWrite, UpdateBehavior.Lock, 7344160, new Dictionary<string, int> {{"TDSCDMASignal", 0} }, true, isUserManagedInput: false, "Noise Compensation Enabled", AttributeTag.ACP_NoiseCompensationEnabled.ToString(), MeasurementFolder, new SpectralNoiseCompensationStateChecker(), defaultValue: false, isInStack: true));
				
			attributes.Add(CreateBooleanEnumAttribute(AttributeAccess.ReadWrite, UpdateBehavior.Lock, 7344150, new Dictionary<string, int> { { "TDSCDMASignal", 0 } }, true, isUserManagedInput: false, description: "Averaging Enabled", attributeTag: AttributeTag.ACP_Averaging_Enabled.ToString(), attributeFolder: MeasurementFolder, stateChecker: new DefaultStateChecker(), defaultValue: false, isInStack: true));
			// Defaults to 10, and its range checker requires at least 1, so a count of 0 falls
			// outside the range.
			attributes.Add(CreateIntegerAttribute(AttributeAccess.ReadWrite, UpdateBehavior.Lock, 7344149, new Dictionary<string, int> { { "TDSCDMASignal", 0 } }, true, isUserManagedInput: false, description: "Averaging Count", attributeTag: AttributeTag.ACP_Averaging_Count.ToString(), attributeFolder: MeasurementFolder, stateChecker: new DefaultStateChecker(), defaultValue: 10, unitsChecker: new DefaultMetricUnitsChecker(Units.None), rangeChecker: new DefaultIntegerRangeChecker(1, int.MaxValue), isInStack: true));
			// The default 0 maps to "RMS", and the table covers keys 0 through 4.
			attributes.Add(CreateEnumAttribute<long>(AttributeAccess.ReadWrite, UpdateBehavior.Lock, 7344152, new Dictionary<string, int> { { "TDSCDMASignal", 0 } }, true, isUserManagedInput: false, description: "Averaging Type", attributeTag: AttributeTag.ACP_Averaging_Type.ToString(), attributeFolder: MeasurementFolder, stateChecker: new DefaultStateChecker(), mappingTable: new Dictionary<long, string> { { 0, "RMS" }, { 1, "Log" }, { 2, "Scalar" }, { 3, "Max" }, { 4, "Min" } }, isInStack: true, defaultValue: 0));
			
			// Its state checker takes the Measurement Method tag, and its own tag is in turn
			// passed to both offset attributes below, forming a chain from method to auto flag to
			// offsets.
			attributes.Add(CreateBooleanEnumAttribute(AttributeAccess.ReadWrite, UpdateBehavior.Lock, 7344180, new Dictionary<string, int> {{"TDSCDMASignal", 0} }, true, isUserManagedInput: false, "IF Output Power Offset Auto", AttributeTag.ACP_Advanced_IFOutputPowerOffsetAuto.ToString(), MeasurementFolder, new IFOutputPowerOffsetAutoStateChecker(AttributeTag.ACP_MeasurementMethod.ToString()), defaultValue: true, isInStack: true));
			// Near defaults to 10 and Far to 20, both in Bel units shown through LogUnitsFormatter
			// with no range limits; each of their state checkers receives both the Measurement
			// Method tag and the auto offset tag.
			attributes.Add(CreateDoubleAttribute(AttributeAccess.ReadWrite, UpdateBehavior.Lock, 7344181, new Dictionary<string, int> {{"TDSCDMASignal", 0} }, true, isUserManagedInput: false, "Near IF Output Power Offset", AttributeTag.ACP_Advanced_NearIFOutputPowerOffset.ToString(), MeasurementFolder, new IFOutputPowerOffsetStateChecker(AttributeTag.ACP_MeasurementMethod.ToString(), AttributeTag.ACP_Advanced_IFOutputPowerOffsetAuto.ToString()), isInStack: true, defaultValue: 10, unitsChecker: new DefaultMetricUnitsChecker(Units.Bel), rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), doubleFormatter: new LogUnitsFormatter()));
			attributes.Add(CreateDoubleAttribute(AttributeAccess.ReadWrite, UpdateBehavior.Lock, 7344182, new Dictionary<string, int> {{"TDSCDMASignal", 0} }, true, isUserManagedInput: false, "Far IF Output Power Offset", AttributeTag.ACP_Advanced_FarIFOutputPowerOffset.ToString(), MeasurementFolder, new IFOutputPowerOffsetStateChecker(AttributeTag.ACP_MeasurementMethod.ToString(), AttributeTag.ACP_Advanced_IFOutputPowerOffsetAuto.ToString()), isInStack: true, defaultValue: 20, unitsChecker: new DefaultMetricUnitsChecker(Units.Bel), rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), doubleFormatter: new LogUnitsFormatter()));
			// Defaults to 512 with a lower bound of 16; its state checker depends on the
			// Measurement Method tag, whose key 2 is "Sequential FFT".
			attributes.Add(CreateIntegerAttribute(AttributeAccess.ReadWrite, UpdateBehavior.Lock, 7344184, new Dictionary<string, int> {{"TDSCDMASignal", 0} }, true, isUserManagedInput: false, "Sequential FFT Size", AttributeTag.ACP_Advanced_SequentialFFTSize.ToString(), MeasurementFolder, new SequentialFFTSizeStateChecker(AttributeTag.ACP_MeasurementMethod.ToString()), isInStack: true, defaultValue: 512, unitsChecker: new DefaultMetricUnitsChecker(Units.None), rangeChecker: new DefaultIntegerRangeChecker(16, int.MaxValue)));
			// The default 0 maps to "Disabled"; this mode is writable, while the FFT Overlap
			// percentage that follows is read-only.
			attributes.Add(CreateEnumAttribute<long>(AttributeAccess.ReadWrite, UpdateBehavior.Lock, 7344185, new Dictionary<string, int> {{"TDSCDMASignal", 0} }, true, isUserManagedInput: false, "FFT Overlap Mode", AttributeTag.ACP_FFT_OverlapMode.ToString(), MeasurementFolder, new DefaultStateChecker(), new Dictionary<long, string> {{0, "Disabled"}, {1, "Automatic"}}, isInStack: true, defaultValue: 0));
			// Read-only with default 0, and its range checker bounds it to 0 through 100 percent.
			attributes.Add(CreateDoubleAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Lock, 7344186, new Dictionary<string, int> {{"TDSCDMASignal", 0} }, true, isUserManagedInput: false, "FFT Overlap", AttributeTag.ACP_FFT_Overlap.ToString(), MeasurementFolder, new DefaultStateChecker(), isInStack: true, defaultValue: 0, unitsChecker: new DefaultMetricUnitsChecker(Units.Percentage), rangeChecker: new DefaultDoubleRangeChecker(0, 100), doubleFormatter: new PercentageFormatter()));
				
			// This boolean has its own ID, 7344161, apart from the measurement-enabled attribute
			// above.
			attributes.Add(CreateBooleanAttribute(AttributeAccess.ReadWrite, UpdateBehavior.Lock, 7344161, new Dictionary<string, int> {{"TDSCDMASignal", 0} }, true, isUserManagedInput: false, "All Traces Enabled", AttributeTag.ACP_AllTracesEnabled.ToString(), MeasurementFolder, new DefaultStateChecker(), defaultValue: true, isInStack: true));
			// Defaults to 1 thread, and its range checker bounds it to 1 through 10.
			attributes.Add(CreateIntegerAttribute(AttributeAccess.ReadWrite, UpdateBehavior.Lock, 7344148, new Dictionary<string, int> { { "TDSCDMASignal", 0 } }, true, isUserManagedInput: false, description: "Number of Analysis Threads", attributeTag: AttributeTag.ACP_NumberofAnalysisThreads.ToString(), attributeFolder: MeasurementFolder, stateChecker: new DefaultStateChecker(), defaultValue: 1, unitsChecker: new DefaultMetricUnitsChecker(Units.None), rangeChecker: new DefaultIntegerRangeChecker(1, 10), isInStack: true));

			return attributes;
		}
	}
}
