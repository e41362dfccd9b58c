/*
 * Builds the single spectrum trace for the occupied bandwidth measurement. The trace is given a
 * new float-spectrum attribute, the mode's center frequency and reference level attributes looked
 * up by tag, and the mode's marker collection. Its availability is driven by the
 * measurement-enabled switch and the all-traces switch. These are the same two tags the spectrum
 * attribute's state checker uses. Spectrum data is read through
 * StaticModeOperations.FetchObwSpectrum.
 */
namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Obw.Internal
{
    using System.Collections.Generic;
    using NationalInstruments.InstrumentFramework.RFmx;
    using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
    using NationalInstruments.InstrumentFramework.RFSigAn;

    internal sealed class MeasurementTraces
    {
        /// <summary>
        /// These tag strings are shared by the state checker and the availability list, so both
        /// look at the same two switches.
        /// </summary>
        private static readonly string _measurementTraceEnabledTag = AttributeTag.OBW_AllTracesEnabled.ToString();
        private static readonly string _measurementEnabledTag = AttributeTag.OBW_MeasurementEnabled.ToString();
        private static readonly string _traceLabel = NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings.TraceLabel;

        /// <summary>
        /// Returns a list holding exactly one trace. Each tag lookup goes through AttributeUtility
        /// against modeAttributes.
        /// </summary>
        public static IEnumerable<ITrace> CreateMeasurementTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> modeRepeatedAttributesCollections, IMarkerCollection modeMarkerCollection)
        {
            return new List<ITrace>
            {
                TraceFactory.CreateChPTrace(
                    CreateSpectrumAttribute(),
                    AttributeUtility.GetAttributeFromTag(modeAttributes, AttributeTag.CenterFrequency.ToString()),
                    AttributeUtility.GetAttributeFromTag(modeAttributes, AttributeTag.ReferenceLevelInDbmUnit.ToString()),
                    CreateAttributesDeterminingTraceAvailability(modeAttributes),
                    false,
                    modeMarkerCollection,
                    -1,
                    _traceLabel,
                    ConfigurationLexicon.OBWTrace)
            };
        }

        private static IDriverAttribute CreateSpectrumAttribute()
        {
            // Placed under an empty folder string. It fetches its data through FetchObwSpectrum,
            // with values in dBm, and is indexed by both the signal and result selectors like the
            // per-result values.
            return AttributeFactory.CreateFloatSpectrumAttribute(AttributeAccess.Internal, UpdateBehavior.PulledByPerformMeasurement, 0, new Dictionary<string, int>
            {
                { "TDSCDMASignal", 0 },
                { "TDSCDMAResult", 0 }
            }, true, "OBW Trace", AttributeTag.OBW_Trace_SpectrumTrace.ToString(), string.Empty, new MeasurementTraceStateChecker(_measurementEnabledTag, _measurementTraceEnabledTag), StaticModeOperations.FetchObwSpectrum, new DefaultMetricUnitsChecker(Units.Dbm));
        }

        /// <summary>
        /// Lists the enabled switch, then the all-traces switch, matching the argument order given
        /// to MeasurementTraceStateChecker above.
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
