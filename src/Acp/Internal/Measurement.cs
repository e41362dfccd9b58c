/*
 * Defines the TD-SCDMA ACP measurement on top of BaseMeasurement, handing the building of
 * attributes, results and traces to MeasurementAttributes, MeasurementResults and
 * MeasurementTraces in the same namespace. Two results of that building are cached in fields:
 * CreateAttributes keeps the enabled attribute and CreateTraces keeps the trace list.
 * MeasurementEnabledAttribute and DefaultVisibleTraces therefore return null until the matching
 * Create method has run. The settings panel, by contrast, exists from construction onward.
 */
namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Acp.Internal
{
    using System.Collections.Generic;
    using System.Linq;
    using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
    using NationalInstruments.InstrumentFramework.RFSigAn;
    using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

    /// <summary>
    /// Adjacent channel power measurement for TD-SCDMA, joining the ACP attributes, results, traces and
    /// settings panel.
    /// </summary>
    internal sealed class Measurement : BaseMeasurement
    {
        private readonly IMeasurementSettingsPanel _settingsPanel;
        /// <summary>
        /// Tag string that CreateAttributes looks up among the attributes it has just created to
        /// find the enabled attribute.
        /// </summary>
        private readonly string _measurementEnabledTag = AttributeTag.ACP_MeasurementEnabled.ToString();
        /// <summary>
        /// Stays null until CreateAttributes runs; each later call replaces it with the attribute
        /// from the new set.
        /// </summary>
        private IDriverAttribute _measurementEnabledAttribute;
        /// <summary>
        /// Points at the same list CreateTraces returns, so every ACP trace is visible by default.
        /// </summary>
        private IEnumerable<ITrace> _defaultVisibleTraces;
        /// <summary>
        /// Sweep time and averaging tags, reported as strings by
        /// GetDataCaptureConfigurationAttributesTag; being static, the one array is shared by all
        /// ACP instances.
        /// </summary>
        private static readonly AttributeTag[] _attributesForDataCaptureConfiguration =
        {
            AttributeTag.ACP_SweepTime_Auto,
            AttributeTag.ACP_SweepTime_Interval,
            AttributeTag.ACP_Averaging_Enabled,
            AttributeTag.ACP_Averaging_Count,
        };

        public Measurement(
                IEnumerable<IDriverAttribute> modeAttributes,
                IMarkerCollection modeMarkerCollection,
                AttributeCreationInfo attributeCreationInfo) : base(modeAttributes, modeMarkerCollection, attributeCreationInfo)
        {
            // One panel per measurement instance, returned by every SettingsPanel read.
            _settingsPanel = new SettingsPanel();
        }

        public static string MeasurementName
        {
            get { return Strings.AdjacentChannelPower; }
        }

        /// <summary>
        /// The base of the block that holds ACP's ids, as CHP's and SEM's identifiers are.
        /// </summary>
        public static int MeasurementEnabledAttributeIdentifier
        {
            // MeasurementFactory.MeasurementEnabledAttributeIdentifier returns this value as is.
            get { return 7344128; }
        }

        public override string Name
        {
            get { return MeasurementName; }
        }

        public override string ShortName
        {
            get { return Strings.ACP; }
        }

        public override bool SupportsCompositeMeasurement
        {
            get { return true; }
        }

        public override IDriverAttribute MeasurementEnabledAttribute
        {
            get { return _measurementEnabledAttribute; }
        }

        public override IMeasurementSettingsPanel SettingsPanel
        {
            get { return _settingsPanel; }
        }

        public override IEnumerable<ITrace> DefaultVisibleTraces
        {
            get { return _defaultVisibleTraces; }
        }

        public override IEnumerable<IDriverAttribute> PrimaryResultsAttributes
        {
            // ACP reports no primary result attributes; callers get an empty sequence, never null.
            get { return Enumerable.Empty<IDriverAttribute>(); }
        }

        public override IEnumerable<IDriverAttribute> CreateAttributes()
        {
            var measurementAttributes = MeasurementAttributes.CreateMeasurementAttributes();
            _measurementEnabledAttribute = AttributeUtility.GetAttributeFromTag(measurementAttributes, _measurementEnabledTag);
            return measurementAttributes;
        }

        public override IEnumerable<string> GetDataCaptureConfigurationAttributesTag()
        {
            // Enum tags go out as their ToString names, the same string form the enabled tag uses.
            return _attributesForDataCaptureConfiguration.Select(x => x.ToString());
        }

        public override IEnumerable<IDriverAttribute> CreateResults()
        {
            return MeasurementResults.CreateMeasurementResults();
        }

        public override IEnumerable<IRepeatedAttributesCollection> CreateAttributeCollections(AttributeCreationInfo attributeCreationInfo)
        {
            // No repeated attribute collections; the offsets reach the absolute powers trace
            // through its selector builder and the number-of-offsets tag instead.
            return Enumerable.Empty<IRepeatedAttributesCollection>();
        }

        public override IEnumerable<IRepeatedAttributesCollection> CreateResultCollections()
        {
            return Enumerable.Empty<IRepeatedAttributesCollection>();
        }

        public override IEnumerable<ITrace> CreateTraces(
                IEnumerable<IDriverAttribute> modeAttributes,
                IEnumerable<IRepeatedAttributesCollection> measurementResultCollections,
                IMarkerCollection markerCollection)
        {
            var measurementTraces =
                    MeasurementTraces.CreateMeasurementTraces(modeAttributes, measurementResultCollections, markerCollection);
            // Caching the returned list itself makes the defaults and the created traces the same
            // objects; a second call replaces the defaults with the new list.
            _defaultVisibleTraces = measurementTraces;
            return measurementTraces;
        }
    }
}
