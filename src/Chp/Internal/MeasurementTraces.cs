/*
 * Returns a one-element list holding the CHP spectrum trace, built through CreateChPTrace. Its
 * inputs are a data attribute from CreateSpectrumAttribute, the mode's center frequency and
 * reference level attributes, and an availability list of the CHP enabled and all-traces-enabled
 * attributes looked up by tag among the mode attributes. The data attribute carries
 * FetchChpSpectrum as its fetch delegate, the path Program takes when it calls Fetch on the CHP
 * trace.
 */
namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Chp.Internal
{
    using System.Collections.Generic;
    using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
    using NationalInstruments.InstrumentFramework.RFSigAn;

    /// <summary>
    /// Builds the single CHP spectrum trace, plotted against the mode's center frequency and
    /// reference level.
    /// </summary>
    internal sealed class MeasurementTraces
    {
        /// <summary>
        /// Used both in the availability list and in the state checker, so both judge availability
        /// from the same two attributes.
        /// </summary>
        private static readonly string _measurementTraceEnabledTag = AttributeTag.CHP_AllTracesEnabled.ToString();
        private static readonly string _measurementEnabledTag = AttributeTag.CHP_MeasurementEnabled.ToString();
        private static readonly string _traceLabel = NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings.TraceLabel;

        public static IEnumerable<ITrace> CreateMeasurementTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> modeRepeatedAttributesCollections, IMarkerCollection modeMarkerCollection)
        {
            return new List<ITrace>
            {
                TraceFactory.CreateChPTrace(
                    CreateSpectrumAttribute(),
                    AttributeUtility.GetAttributeFromTag(modeAttributes, AttributeTag.CenterFrequency.ToString()),
                    AttributeUtility.GetAttributeFromTag(modeAttributes, AttributeTag.ReferenceLevelInDbmUnit.ToString()),
                    new List<IDriverAttribute>
                    {
                        AttributeUtility.GetAttributeFromTag(modeAttributes, _measurementEnabledTag),
                        AttributeUtility.GetAttributeFromTag(modeAttributes, _measurementTraceEnabledTag)
                    },
                    false,
                    modeMarkerCollection,
                    -1,
                    _traceLabel,
                    ConfigurationLexicon.CHPTrace)
            };
        }

        /// <summary>
        /// The spectrum data comes from FetchChpSpectrum. It is available only when both the
        /// measurement and all-traces flags are set.
        /// </summary>
        private static IDriverAttribute CreateSpectrumAttribute()
        {
            // Each selector key is set to 0; Program builds its fetch selector string from the
            // data attribute's SelectorDictionary. This attribute uses ReusePhysicalLayer where
            // the ACP traces use Lock.
            return AttributeFactory.CreateFloatSpectrumAttribute(AttributeAccess.Internal, UpdateBehavior.ReusePhysicalLayer, 0, new Dictionary<string, int>
            {
                { "TDSCDMASignal", 0 },
                { "TDSCDMAResult", 0 }
            }, true, "CHP Trace", AttributeTag.CHP_Trace_SpectrumTrace.ToString(), string.Empty, new MeasurementTraceStateChecker(_measurementEnabledTag, _measurementTraceEnabledTag), StaticModeOperations.FetchChpSpectrum, new DefaultMetricUnitsChecker(Units.Dbm));
        }
    }
}
