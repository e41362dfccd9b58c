/*
 * Defines the TD-SCDMA ModAcc measurement in the same shape as ACP: BaseMeasurement hooks hand
 * attribute, result and trace building to MeasurementAttributes, MeasurementResults and
 * MeasurementTraces in ModAcc.Internal. CreateAttributes caches the enabled attribute and
 * CreateTraces caches the trace list. MeasurementEnabledAttribute and DefaultVisibleTraces
 * therefore return null until those have run. It reports no primary results and no repeated
 * attribute or result collections.
 */
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.ModAcc.Internal
{
    /// <summary>
    /// Modulation accuracy measurement for TD-SCDMA. Its attributes, results and traces come from
    /// static helper classes.
    /// </summary>
    internal sealed class Measurement : BaseMeasurement
    {
        /// <summary>
        /// Created in the constructor and returned by every SettingsPanel read.
        /// </summary>
        private readonly IMeasurementSettingsPanel _settingsPanel;
        /// <summary>
        /// String form of the ModAcc enabled tag, matched against the attributes CreateAttributes
        /// has just built.
        /// </summary>
        private readonly string _measurementEnabledTag = AttributeTag.ModAcc_MeasurementEnabled.ToString();
        /// <summary>
        /// Null until CreateAttributes runs; each call replaces it from the new set.
        /// </summary>
        private IDriverAttribute _measurementEnabledAttribute;
        /// <summary>
        /// The same list object that CreateTraces returned.
        /// </summary>
        private IEnumerable<ITrace> _defaultVisibleTraces;
        /// <summary>
        /// Only the averaging settings are reported as affecting data capture; the measurement has
        /// no sweep time. Adding a tag here makes changes to it count as a capture configuration
        /// change.
        /// </summary>
        private static readonly AttributeTag[] _attributesForDataCaptureConfiguration =
        {
            AttributeTag.ModAcc_Averaging_Enabled,
            AttributeTag.ModAcc_Averaging_Count,
        };
        public Measurement(
                IEnumerable<IDriverAttribute> modeAttributes,
                IMarkerCollection modeMarkerCollection,
                AttributeCreationInfo attributeCreationInfo) : base(modeAttributes, modeMarkerCollection, attributeCreationInfo)
        {
            // SettingsPanel here resolves to the ModAcc panel class in this namespace.
            _settingsPanel = new SettingsPanel();
        }
        public static string MeasurementName
        {
            get { return Strings.ModulationAccuracy; }
        }
        public static int MeasurementEnabledAttributeIdentifier
        {
            // This identifier must match the one passed to CreateMeasurementEnabledAttribute,
            // which reads this property directly. It is the base of the ModAcc id block.
            get { return 7409664; }
        }
        public override string Name
        {
            get { return MeasurementName; }
        }
        public override string ShortName
        {
            get { return Strings.ModAcc; }
        }
        public override bool SupportsCompositeMeasurement
        {
            // Reported as supporting composite measurements, as ACP is.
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
            // Empty sequence, never null.
            get { return Enumerable.Empty<IDriverAttribute>(); }
        }
        public override IEnumerable<IDriverAttribute> CreateAttributes()
        {
            var measurementAttributes = MeasurementAttributes.CreateMeasurementAttributes();
            // The lookup runs on the freshly created attributes, not the mode's, so the cached
            // attribute belongs to this measurement's own set.
            _measurementEnabledAttribute = AttributeUtility.GetAttributeFromTag(measurementAttributes, _measurementEnabledTag);
            return measurementAttributes;
        }
        public override IEnumerable<string> GetDataCaptureConfigurationAttributesTag()
        {
            // Converts each tag to its enum name; the static array is enumerated anew on each
            // call.
            return _attributesForDataCaptureConfiguration.Select(x => x.ToString());
        }
        public override IEnumerable<IDriverAttribute> CreateResults()
        {
            return MeasurementResults.CreateMeasurementResults();
        }
        public override IEnumerable<IRepeatedAttributesCollection> CreateAttributeCollections(
                AttributeCreationInfo attributeCreationInfo)
        {
            // No repeated attribute collections for ModAcc.
            return Enumerable.Empty<IRepeatedAttributesCollection>();
        }
        public override IEnumerable<IRepeatedAttributesCollection> CreateResultCollections()
        {
            // No repeated result collections either.
            return Enumerable.Empty<IRepeatedAttributesCollection>();
        }
        public override IEnumerable<ITrace> CreateTraces(
                IEnumerable<IDriverAttribute> modeAttributes,
                IEnumerable<IRepeatedAttributesCollection> measurementResultCollections,
                IMarkerCollection markerCollection)
        {
            var measurementTraces =
                    MeasurementTraces.CreateMeasurementTraces(modeAttributes, measurementResultCollections, markerCollection);
            // A second CreateTraces call replaces the defaults with the new list.
            _defaultVisibleTraces = measurementTraces;
            return measurementTraces;
        }
    }
}
