/*
 * Builds ACP's two traces: a spectrum trace created through CreateChPTrace against the mode's
 * center frequency and reference level, and an absolute powers trace whose data is an array of
 * Spectrum<float>. Both traces take the same availability list, made of the ACP enabled and
 * all-traces-enabled attributes. Each data attribute gets its own selector dictionary and state
 * checker. The fetch delegates tie the traces to FetchAcpSpectrum and FetchACPAbsolutePowersTrace,
 * the latter fetching once per selector string.
 */
namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Acp.Internal
{
    using System.Collections.Generic;
    using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
    using NationalInstruments.InstrumentFramework.RFSigAn;

    /// <summary>
    /// Builds the ACP traces: the carrier's spectrum, and the absolute powers trace fetched once per
    /// offset.
    /// </summary>
    internal sealed class MeasurementTraces
    {
        /// <summary>
        /// The selector key of an offset, as SEM's offsets use "semOffset".
        /// </summary>
        private const string OffsetSpecifier = "acpOffset";
        /// <summary>
        /// These two tags feed both the availability list and every state checker, so both sources
        /// of availability look at the same pair of attributes.
        /// </summary>
        private static readonly string _measurementTraceEnabledTag = AttributeTag.ACP_AllTracesEnabled.ToString();
        private static readonly string _measurementEnabledTag = AttributeTag.ACP_MeasurementEnabled.ToString();
        private static readonly string _traceLabel = NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings.TraceLabel;

        public static IEnumerable<ITrace> CreateMeasurementTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> modeRepeatedAttributesCollections, IMarkerCollection modeMarkerCollection)
        {
            // One list object, shared by both traces below.
            var attributesDeterminingTraceAvailability = new List<IDriverAttribute>
            {
                AttributeUtility.GetAttributeFromTag(modeAttributes, _measurementEnabledTag),
                AttributeUtility.GetAttributeFromTag(modeAttributes, _measurementTraceEnabledTag)
            };
            // The absolute powers trace takes no center frequency or reference level; instead it
            // ends with a selector builder made from the acpOffset key, the number-of-offsets tag
            // and a fresh result selector.
            return new List<ITrace>
            {
                TraceFactory.CreateChPTrace(
                    AttributeFactory.CreateFloatSpectrumAttribute(AttributeAccess.Internal, UpdateBehavior.Lock, 0, CreateResultSelector(), true, "ACP Trace", AttributeTag.ACP_Trace_SpectrumTrace.ToString(), string.Empty, CreateTraceStateChecker(), StaticModeOperations.FetchAcpSpectrum, new DefaultMetricUnitsChecker(Units.Dbm)),
                    AttributeUtility.GetAttributeFromTag(modeAttributes, AttributeTag.CenterFrequency.ToString()),
                    AttributeUtility.GetAttributeFromTag(modeAttributes, AttributeTag.ReferenceLevelInDbmUnit.ToString()),
                    attributesDeterminingTraceAvailability,
                    false,
                    modeMarkerCollection,
                    -1,
                    _traceLabel,
                    ConfigurationLexicon.ACPTrace),
                TraceFactory.CreateTrace(
                    AttributeFactory.CreateTraceAttribute<Spectrum<float>[]>(AttributeAccess.Internal, UpdateBehavior.Lock, 0, CreateResultSelector(), true, "ACP Absolute Powers Trace", AttributeTag.ACP_Trace_AbsolutePowerTrace.ToString(), string.Empty, CreateTraceStateChecker(), StaticModeOperations.FetchACPAbsolutePowersTrace, new DefaultMetricUnitsChecker(Units.Dbm)),
                    attributesDeterminingTraceAvailability,
                    modeMarkerCollection,
                    _traceLabel,
                    ConfigurationLexicon.ACPTrace,
                    new ACPTraceSelectorStringsBuilder(OffsetSpecifier, AttributeTag.ACP_Offset_NumberofOffsets.ToString(), CreateResultSelector()))
            };
        }

        /// <summary>
        /// A new dictionary on every call, so no two attributes share a mutable selector; both keys
        /// are set to 0.
        /// </summary>
        private static Dictionary<string, int> CreateResultSelector()
        {
            return new Dictionary<string, int>
            {
                { "TDSCDMASignal", 0 },
                { "TDSCDMAResult", 0 }
            };
        }

        /// <summary>
        /// Also a new instance per attribute, checking the same enabled and all-traces-enabled tags
        /// as the availability list.
        /// </summary>
        private static MeasurementTraceStateChecker CreateTraceStateChecker()
        {
            return new MeasurementTraceStateChecker(_measurementEnabledTag, _measurementTraceEnabledTag);
        }
    }
}
