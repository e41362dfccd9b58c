using NationalInstruments.Common;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Sem.Internal
{
    /// <summary>
    /// The <see cref="Measurement"/> class exposes all the information of the SEM measurement.
    /// </summary>
    /// <remarks>
    /// This class inherits from <see cref="BaseMeasurement"/>.
    /// </remarks>
    internal sealed class Measurement : BaseMeasurement
    {
        #region data manipulation section

        /// <summary>
        /// Created once per measurement in the constructor and returned by every read of
        /// SettingsPanel.
        /// </summary>
        private readonly IMeasurementSettingsPanel _settingsPanel;

        /// <summary>
        /// Defines the list of attributes that are used to compute measurement data.
        /// </summary>
        static readonly AttributeTag[] _attributesForDataCaptureConfiguration = new[]
                                    {
                                        AttributeTag.SEM_SweepTime_Auto,
                                        AttributeTag.SEM_SweepTime_Interval,
                                        AttributeTag.SEM_Averaging_Enabled,
                                        AttributeTag.SEM_Averaging_Count
                                    };

        #endregion data manipulation section

        #region instance members

        /// <summary>
        /// Holds the mode attribute used to indicate whether the measurement is enabled.
        /// </summary>
        private IDriverAttribute _measurementEnabledAttribute;

        /// <summary>
        /// Holds the collection of traces that are displayed in the DefaultTrace layout.
        /// </summary>
        private IEnumerable<ITrace> _defaultVisibleTraces;

        #endregion instance members

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Measurement"/> class.
        /// </summary>
        /// <param name="modeAttributes">Indicates the mode attributes.</param>
        /// <param name="modeMarkerCollection">Indicates the collection of markers.</param>
        /// <param name="attributeCreationInfo">Indicates the attribute creation info.</param>
        public Measurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection, AttributeCreationInfo attributeCreationInfo) : base(modeAttributes, modeMarkerCollection, attributeCreationInfo)
        {
            // The base constructor runs first, so any base logic that reads SettingsPanel during
            // construction sees null here.
            _settingsPanel = new SettingsPanel();
        }

        #endregion constructor

        #region attributes and properties

        /// <summary>
        /// Gets the name of the measurement.
        /// </summary>
        public static string MeasurementName
        {
            // The name comes from the shared RFSigAn resources, not this plugin's Strings class,
            // so it follows that assembly's localization.
            get { return NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings.SpectralEmissionMask; }
        }

        /// <summary>
        /// Gets the identifier of the <see cref="MeasurementEnabledAttribute"/>.
        /// </summary>
        public static int MeasurementEnabledAttributeIdentifier
        {
            get
            {
                // This constant is also the identifier given to the measurement enabled attribute
                // in MeasurementAttributes; changing it here changes both.
                return 7372800;
            }
        }

        /// <summary>
        /// Gets the name of the measurement.
        /// </summary>
        public override string Name
        {
            get { return MeasurementName; }
        }

        /// <summary>
        /// Gets the short name of the measurement.
        /// </summary>
        public override string ShortName
        {
            get { return NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings.SEM; }
        }

        /// <summary>
        /// Gets a value indicating whether the measurement supports composite measurement.
        /// </summary>
        public override bool SupportsCompositeMeasurement
        {
            // Returning true lets this measurement run together with others in a composite
            // measurement.
            get { return true; }
        }

        /// <summary>
        /// Gets the <see cref="IDriverAttribute"/> indicating whether the measurement is enabled.
        /// </summary>
        public override IDriverAttribute MeasurementEnabledAttribute
        {
            // Stays null until CreateAttributes has run, because that method is what assigns it.
            get { return _measurementEnabledAttribute; }
        }

        /// <summary>
        /// Gets the <see cref="IMeasurementSettingsPanel"/> indicating the settings panel content of the measurement.
        /// </summary>
        public override IMeasurementSettingsPanel SettingsPanel
        {
            get { return _settingsPanel; }
        }

        /// <summary>
        /// Gets the collection of traces that are displayed in the DefaultTrace layout.
        /// </summary>
        public override IEnumerable<ITrace> DefaultVisibleTraces
        {
            // Stays null until CreateTraces has run; afterwards it holds the same sequence that
            // CreateTraces returned.
            get { return _defaultVisibleTraces; }
        }

        /// <summary>
        /// Gets the collection of <see cref="IDriverAttribute"/> instances contained within the measurement that are to be displayed in selected test points.
        /// </summary>
        public override IEnumerable<IDriverAttribute> PrimaryResultsAttributes
        {
            get
            {
                // No result attributes are shown in selected test points for this measurement, so
                // this is always an empty sequence.
                return Enumerable.Empty<IDriverAttribute>();
            }
        }
        #endregion attributes and properties

        #region creation methods

        /// <summary>
        /// The string form of the tag is used to find the enabled attribute among those
        /// CreateAttributes builds, so it must match the tag given there.
        /// </summary>
        private readonly string _measurementEnabledTag = AttributeTag.SEM_MeasurementEnabled.ToString();

        /// <summary>
        /// Gets the list of attributes defining the primary measurement signature.
        /// </summary>
        /// <returns>The list of attributes defining the primary measurement signature.</returns>
        public override IEnumerable<IDriverAttribute> CreateAttributes()
        {
            // A new list of attributes is built on every call, so the stored enabled attribute
            // always refers to the most recent set.
            IEnumerable<IDriverAttribute> measurementAttributes = MeasurementAttributes.CreateMeasurementAttributes();
            // If no attribute carries the enabled tag, the result of the lookup decides what
            // MeasurementEnabledAttribute returns.
            _measurementEnabledAttribute = measurementAttributes.GetAttributeFromTag(_measurementEnabledTag);
            return measurementAttributes;
        }

        /// <summary>
        /// Gets the collection of the attributes that affect data capture configuration in the measurement. 
        /// </summary>
        /// <returns>The collection of the attributes that affect data capture configuration in the measurement.</returns>
        public override IEnumerable<string> GetDataCaptureConfigurationAttributesTag()
        {
            // Only sweep time and averaging enabled/count are listed; averaging type and the other
            // attributes are left out of the data capture configuration.
            return _attributesForDataCaptureConfiguration.Select(x => x.ToString());
        }

        /// <summary>
        /// Gets the collection of result <see cref="IDriverAttribute"/> attributes created out of measurement.
        /// </summary>
        /// <returns>The collection of attributes created out of measurement.</returns>
        public override IEnumerable<IDriverAttribute> CreateResults()
        {
            return MeasurementResults.CreateMeasurementResults();
        }

        /// <summary>
        /// Gets the list of attribute collections defining the primary measurement signature.
        /// Represents collections of IDriverAttributes with a variable number of repeats.
        /// </summary>
        /// <returns>The list of attribute collections defining the primary measurement signature.</returns>
        public override IEnumerable<IRepeatedAttributesCollection> CreateAttributeCollections(AttributeCreationInfo attributeCreationInfo)
        {
            // The creation info argument is ignored; the offset collection is always built the
            // same way.
            return MeasurementRepeatedAttributesCollections.CreateRepeatedAttributesCollections();
        }

        /// <summary>
        /// Gets the collection of <see cref="IRepeatedAttributesCollection"/> instances with result attribute values created out of measurement.
        /// Represents collections of IDriverAttributes with a variable number of repeats.
        /// </summary>
        /// <returns>The collection of result <see cref="IRepeatedAttributesCollection"/> attribute collections created by measurement.</returns>
        public override IEnumerable<IRepeatedAttributesCollection> CreateResultCollections()
        {
            return MeasurementResultsCollections.CreateResultsCollections();
        }

        /// <summary>
        /// Creates the collection of <see cref="ITrace"/>traces.
        /// </summary>
        /// <param name="modeAttributes">Indicates the mode attributes.</param>
        /// <param name="measurementResultCollections">Indicates the measurement result collections.</param>
        /// <param name="markerCollection">Indicates the marker collection.</param>
        /// <returns>The collection of traces.</returns>
        public override IEnumerable<ITrace> CreateTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> measurementResultCollections, IMarkerCollection markerCollection)
        {
            IEnumerable<ITrace> createdTraces = MeasurementTraces.CreateMeasurementTraces(modeAttributes, measurementResultCollections, markerCollection);
            // The default layout always shows every trace created, and each later call replaces
            // the earlier set.
            _defaultVisibleTraces = createdTraces;
            return createdTraces;
        }

        #endregion creation methods

        /// <summary>
        /// Creates the collection of attributes in results tables with group info.
        /// </summary>
        /// <returns>The collection of attributes in results tables.</returns>
        protected override IEnumerable<IResultsTablesGrouping> CreateResultsTablesGroupings()
        {
            IMeasurementResultsFormatter measurementResultsFormatter = new MeasurementResultsFormatter();
            // A fresh formatter is passed on each call to the base helper, which builds the
            // default groupings.
            return base.CreateDefaultResultsTablesGroupings(measurementResultsFormatter);
        }
    }
}
