/*
 * Builds the read-only ACP result attributes, each with a MeasurementResultStateChecker keyed to
 * the measurement-enabled tag and a default value of NaN. The single static method returns a new
 * two-entry list in fixed order.
 */
namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Acp.Internal
{
	using static NationalInstruments.InstrumentFramework.RFSigAn.Constants;
	using static NationalInstruments.InstrumentFramework.RFmx.RFSigAn.AttributeFactory;

	using System.Collections.Generic;

	using NationalInstruments;
	using NationalInstruments.InstrumentFramework.RFSigAn;
	using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
	using NationalInstruments.Restricted;

	internal sealed class MeasurementResults
	{
		private static readonly string _measurementFolder = "ACP"; 
		/// <summary>
		/// Computed once at class initialization; both results pass it to their state checker, the
		/// same tag the configuration class gives its enabled attribute.
		/// </summary>
		private static readonly string _measurementEnabledTag = AttributeTag.ACP_MeasurementEnabled.ToString(); 
		
		public static IEnumerable<IDriverAttribute> CreateMeasurementResults()
		{
			var attributes = new List<IDriverAttribute>();
			// Shares ID 7344133 with the configuration entry, but this one sets isUserManagedInput
			// true and uses a results tag.
			attributes.Add(CreateDoubleAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Lock, 7344133, new Dictionary<string, int> { { "TDSCDMASignal", 0 } }, true, isUserManagedInput: true, description: "Carrier Integration Bandwidth", attributeTag: AttributeTag.ACP_Results_Carrier_IntegrationBandwidth.ToString(), attributeFolder: _measurementFolder, stateChecker: new MeasurementResultStateChecker(_measurementEnabledTag), defaultValue: double.NaN, unitsChecker: new DefaultMetricUnitsChecker(Units.Hertz), rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), doubleFormatter: new FrequencyFormatter(), isInStack: true));
			// Adds a "TDSCDMAResult" key at 0 to the selector dictionary and reports in DBM units.
			attributes.Add(CreateDoubleAttribute(AttributeAccess.ReadOnly, UpdateBehavior.Lock, 7344166, new Dictionary<string, int> { { "TDSCDMASignal", 0 }, { "TDSCDMAResult", 0 } }, true, isUserManagedInput: true, description: "Carrier Absolute Power", attributeTag: AttributeTag.ACP_Results_Carrier_AbsolutePower.ToString(), attributeFolder: _measurementFolder, stateChecker: new MeasurementResultStateChecker(_measurementEnabledTag), defaultValue: double.NaN, unitsChecker: new DefaultMetricUnitsChecker(Units.DBM), rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity), doubleFormatter: new LogUnitsFormatter(), isInStack: true));
			return attributes;
		}
	}
}
