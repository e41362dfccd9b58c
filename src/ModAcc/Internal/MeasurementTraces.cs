/*
 * Builds the nine ModAcc traces. Each one pairs an internal trace attribute, pulled by
 * PerformMeasurement through a fetch delegate from StaticModeOperations, with the shared
 * availability attributes, the mode marker collection, a label and a configuration key.
 * CreateMeasurementTraces first looks up the measurement-enabled and all-traces-enabled attributes
 * among the mode attributes. It then builds the constellation trace inline and the other eight
 * through CreateTrace<T>. The same two tags feed both the availability list and each trace's
 * MeasurementTraceStateChecker.
 */
namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.ModAcc.Internal
{
    using System.Collections.Generic;
    using NationalInstruments.InstrumentFramework.RFmx;
    using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
    using NationalInstruments.InstrumentFramework.RFSigAn;
    using TdscdmaStrings = NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Resources.Strings;

    /// <summary>
    /// Builds the nine modulation accuracy traces: constellation, code domain error, EVM,
    /// magnitude error and phase error, each of the last four also in a maximum variant.
    /// </summary>
    internal sealed class MeasurementTraces
    {
        /// <summary>
        /// This must equal the tag of the All Traces Enabled attribute in MeasurementAttributes,
        /// because both come from AttributeTag.ModAcc_AllTracesEnabled.ToString(). The availability
        /// lookup depends on that match.
        /// </summary>
        private static readonly string _measurementTraceEnabledTag = AttributeTag.ModAcc_AllTracesEnabled.ToString();
        /// <summary>
        /// This uses the same measurement-enabled tag string as MeasurementResults, so traces and
        /// results both follow the one enable attribute.
        /// </summary>
        private static readonly string _measurementEnabledTag = AttributeTag.ModAcc_MeasurementEnabled.ToString();

        /// <summary>
        /// The two enable tags must already exist in modeAttributes, because they are looked up by
        /// tag. Every trace shares the same availability attributes.
        /// </summary>
        public static IEnumerable<ITrace> CreateMeasurementTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> modeRepeatedAttributesCollections, IMarkerCollection modeMarkerCollection)
        {
            // The availability list is built once, and the same list object is handed to all nine
            // traces.
            var availabilityAttributes = CreateAttributesDeterminingTraceAvailability(modeAttributes);
            // The constellation is fetched through the selector-array overload; the other eight
            // traces take a single selector string.
            return new List<ITrace>
            {
                TraceFactory.CreateTrace(
                    AttributeFactory.CreateTraceAttribute<IEnumerable<GenericWaveform<ComplexSingle>>>(AttributeAccess.Internal, UpdateBehavior.PulledByPerformMeasurement, 0, new Dictionary<string, int>
                    {
                        { "TDSCDMASignal", 0 },
                        { "TDSCDMAResult", 0 }
                    }, true, "Constellation Trace", AttributeTag.ModAcc_Trace_ConstellationTrace.ToString(), string.Empty, new MeasurementTraceStateChecker(_measurementEnabledTag, _measurementTraceEnabledTag), StaticModeOperations.FetchModAccConstellationTrace, new DefaultMetricUnitsChecker(Units.None)),
                    availabilityAttributes,
                    modeMarkerCollection,
                    TdscdmaStrings.ConstellationTraceLabel,
                    ConfigurationLexicon.ModAccConstellationTrace),
                CreateTrace<PointWaveform>(availabilityAttributes, modeMarkerCollection, "Code Domain Error Trace", AttributeTag.ModAcc_Trace_CodeDomainErrorTrace, StaticModeOperations.FetchCodeDomainErrorTrace, Units.DecibelRelative, TdscdmaStrings.CodeDomainError, ConfigurationLexicon.ModAccCodeDomainErrorTrace),
                CreateTrace<PointWaveform>(availabilityAttributes, modeMarkerCollection, "Maximum Code Domain Error Trace", AttributeTag.ModAcc_Trace_MaximumCodeDomainErrorTrace, StaticModeOperations.FetchMaximumCodeDomainErrorTrace, Units.DecibelRelative, TdscdmaStrings.MaximumCodeDomainError, ConfigurationLexicon.ModAccMaximumCodeDomainErrorTrace),
                CreateTrace<AnalogWaveform<float>>(availabilityAttributes, modeMarkerCollection, "EVM Trace", AttributeTag.ModAcc_Trace_EVMTrace, StaticModeOperations.FetchEvmTrace, Units.Percentage, TdscdmaStrings.EVMTraceLabel, ConfigurationLexicon.ModAccEVMTrace),
                CreateTrace<AnalogWaveform<float>>(availabilityAttributes, modeMarkerCollection, "Maximum EVM Trace", AttributeTag.ModAcc_Trace_MaximumEVMTrace, StaticModeOperations.FetchMaximumEvmTrace, Units.Percentage, TdscdmaStrings.MaximumEVMTraceLabel, ConfigurationLexicon.ModAccMaximumEVMTrace),
                CreateTrace<AnalogWaveform<float>>(availabilityAttributes, modeMarkerCollection, "Magnitude Error Trace", AttributeTag.ModAcc_Trace_MagnitudeErrorTrace, StaticModeOperations.FetchMagnitudeErrorTrace, Units.Percentage, TdscdmaStrings.MagnitudeErrorTraceLabel, ConfigurationLexicon.ModAccMagnitudeErrorTrace),
                CreateTrace<AnalogWaveform<float>>(availabilityAttributes, modeMarkerCollection, "Maximum Magnitude Error Trace", AttributeTag.ModAcc_Trace_MaximumMagnitudeErrorTrace, StaticModeOperations.FetchMaximumMagnitudeErrorTrace, Units.Percentage, TdscdmaStrings.MaximumMagnitudeErrorTraceLabel, ConfigurationLexicon.ModAccMaximumMagnitudeErrorTrace),
                CreateTrace<AnalogWaveform<float>>(availabilityAttributes, modeMarkerCollection, "Phase Error Trace", AttributeTag.ModAcc_Trace_PhaseErrorTrace, StaticModeOperations.FetchPhaseErrorTrace, Units.None, TdscdmaStrings.PhaseErrorTraceLabel, ConfigurationLexicon.ModAccPhaseErrorTrace),
                CreateTrace<AnalogWaveform<float>>(availabilityAttributes, modeMarkerCollection, "Maximum Phase Error Trace", AttributeTag.ModAcc_Trace_MaximumPhaseErrorTrace, StaticModeOperations.FetchMaximumPhaseErrorTrace, Units.None, TdscdmaStrings.MaximumPhaseErrorTraceLabel, ConfigurationLexicon.ModAccMaximumPhaseErrorTrace)
            };
        }

        /// <summary>
        /// Creates one trace whose data comes from a single-selector fetch. The data is available
        /// only when both the measurement and all-traces flags are set.
        /// </summary>
        private static ITrace CreateTrace<T>(IEnumerable<IDriverAttribute> availabilityAttributes, IMarkerCollection modeMarkerCollection, string displayName, AttributeTag tag, FetchDelegate<T> fetch, Units units, string traceLabel, string traceKey)
        {
            // The rfmxId is 0 and the folder is empty for every trace, so traces differ only in
            // display name, tag, fetch delegate, units, label and key. The state checker takes the
            // enabled tag first and the all-traces tag second.
            var dataAttribute = AttributeFactory.CreateTraceAttribute<T>(AttributeAccess.Internal, UpdateBehavior.PulledByPerformMeasurement, 0, new Dictionary<string, int>
            {
                { "TDSCDMASignal", 0 },
                { "TDSCDMAResult", 0 }
            }, true, displayName, tag.ToString(), string.Empty, new MeasurementTraceStateChecker(_measurementEnabledTag, _measurementTraceEnabledTag), fetch, new DefaultMetricUnitsChecker(units));
            // TraceFactory combines the data attribute with the shared availability list, the mode
            // marker collection, the label and the configuration key.
            return TraceFactory.CreateTrace(dataAttribute, availabilityAttributes, modeMarkerCollection, traceLabel, traceKey);
        }

        /// <summary>
        /// The traces are available only while both of these attributes are enabled. The list
        /// order matches the state checker's arguments.
        /// </summary>
        private static IEnumerable<IDriverAttribute> CreateAttributesDeterminingTraceAvailability(IEnumerable<IDriverAttribute> modeAttributes)
        {
            // Each lookup is done by tag string against modeAttributes, so both enable attributes
            // have to be in that collection before this method runs.
            return new List<IDriverAttribute>
            {
                AttributeUtility.GetAttributeFromTag(modeAttributes, _measurementEnabledTag),
                AttributeUtility.GetAttributeFromTag(modeAttributes, _measurementTraceEnabledTag)
            };
        }
    }
}
