using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Sem.Internal
{
    /// <summary>
    /// Builds the SEM spectrum trace and its absolute and relative mask traces, each plotted
    /// against the mode's center frequency and reference level.
    /// </summary>
    internal sealed class MeasurementTraces
    {
        private static readonly string _measurementTraceEnabledTag = AttributeTag.SEM_AllTracesEnabled.ToString();
        private static readonly string _measurementEnabledTag = AttributeTag.SEM_MeasurementEnabled.ToString();
        private static readonly string _traceLabel = NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings.TraceLabel;

        /// <summary>
        /// The center frequency, reference level and the two enable tags must already exist in
        /// modeAttributes, because they are looked up by tag. The result collections are not used.
        /// </summary>
        public static IEnumerable<ITrace> CreateMeasurementTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> measurementResultCollections, IMarkerCollection markerCollection)
        {
            // All three traces share the SEM lexicon key and differ only in their data attribute
            // and label.
            return new List<ITrace>
            {
                CreateTrace(modeAttributes, markerCollection, "SEM Trace", AttributeTag.SEM_Trace_SpectrumTrace, StaticModeOperations.FetchSemSpectrum, _traceLabel),
                CreateTrace(modeAttributes, markerCollection, "SEM Absolute Mask Trace", AttributeTag.SEM_Trace_AbsoluteMaskTrace, StaticModeOperations.FetchSemAbsoluteMaskTrace, "Absolute Mask"),
                CreateTrace(modeAttributes, markerCollection, "SEM Relative Mask Trace", AttributeTag.SEM_Trace_RelativeMaskTrace, StaticModeOperations.FetchSemRelativeMaskTrace, "Relative Mask")
            };
        }

        /// <summary>
        /// Makes one channel-power style trace whose data is fetched by the given operation. The
        /// data is available only when both the measurement and all-traces flags are set.
        /// </summary>
        private static ITrace CreateTrace(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection markerCollection, string displayName, AttributeTag tag, FetchDelegate<NationalInstruments.Spectrum<float>> fetch, string traceLabel)
        {
            IDriverAttribute dataAttribute = AttributeFactory.CreateFloatSpectrumAttribute(AttributeAccess.Internal, UpdateBehavior.PulledByPerformMeasurement, 0, new Dictionary<string, int>
            {
                { "TDSCDMASignal", 0 },
                { "TDSCDMAResult", 0 }
            }, true, displayName, tag.ToString(), string.Empty, new MeasurementTraceStateChecker(_measurementEnabledTag, _measurementTraceEnabledTag), fetch, new DefaultMetricUnitsChecker(Units.Dbm));
            // -1 and false are passed through to the channel-power trace factory unchanged, as for
            // the other spectrum traces of the mode.
            return TraceFactory.CreateChPTrace(
                dataAttribute,
                AttributeUtility.GetAttributeFromTag(modeAttributes, AttributeTag.CenterFrequency.ToString()),
                AttributeUtility.GetAttributeFromTag(modeAttributes, AttributeTag.ReferenceLevelInDbmUnit.ToString()),
                CreateAttributesDeterminingTraceAvailability(modeAttributes),
                false,
                markerCollection,
                -1,
                traceLabel,
                ConfigurationLexicon.SEMTrace);
        }

        /// <summary>
        /// A trace is available only while both of these attributes are enabled. The list order
        /// matches the state checker's arguments.
        /// </summary>
        private static IEnumerable<IDriverAttribute> CreateAttributesDeterminingTraceAvailability(IEnumerable<IDriverAttribute> modeAttributes)
        {
            return new List<IDriverAttribute>
            {
                AttributeUtility.GetAttributeFromTag(modeAttributes, _measurementEnabledTag),
                AttributeUtility.GetAttributeFromTag(modeAttributes, _measurementTraceEnabledTag)
            };
        }
    }
}
