// Stand-in for the host framework's measurement, trace, marker and operations types.
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Common;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.RFmx.InstrMX;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Simplified copies of the host's measurement, trace, marker and operations types. A trace
    /// from TraceFactory builds one selector string per selector, taken from its selector-strings
    /// builder when it has one and otherwise from its data attribute's own selector dictionary,
    /// fetches the data attribute for all of them and returns the driver status together with the
    /// attribute's value after the fetch. CreateChPTrace passes on only the spectrum attribute, the
    /// availability attributes, the markers, the label and the key. A trace is available only when
    /// the data attribute's state checker reports it both visible and enabled for the trace's
    /// availability attributes. BaseMeasurement leaves every member abstract except the
    /// results-table groupings, which default to none.
    /// </summary>
    public static class EnumerableHelper
    {
        public static IEnumerable<T> ToEnumerable<T>(T item) => new[] { item };

        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
            {
                action(item);
            }
        }
    }

    public interface IMarkerCollection
    {
        IReadOnlyList<string> MarkerNames { get; }
    }

    public static class MarkerCollectionFactory
    {
        /// <summary>The host's default markers: four, numbered from 1.</summary>
        public static IMarkerCollection CreateDefaultMarkerCollection() =>
            new MarkerCollection(Enumerable.Range(1, 4).Select(number => $"Marker {number}").ToList());

        private sealed class MarkerCollection : IMarkerCollection
        {
            public MarkerCollection(IReadOnlyList<string> markerNames)
            {
                MarkerNames = markerNames;
            }

            public IReadOnlyList<string> MarkerNames { get; }
        }
    }

    /// <summary>How the host reaches the mode's operations from a trace's fetch.</summary>
    public interface IDriverOperations
    {
        NationalInstruments.InstrumentFramework.RFmx.Mode.IModeOperations ModeOperations { get; }
    }

    public sealed class DriverOperations : IDriverOperations
    {
        public DriverOperations(NationalInstruments.InstrumentFramework.RFmx.Mode.IModeOperations modeOperations)
        {
            ModeOperations = modeOperations;
        }

        public NationalInstruments.InstrumentFramework.RFmx.Mode.IModeOperations ModeOperations { get; }
    }

    /// <summary>Hands out the selectors of a trace that is fetched for several of them.</summary>
    public interface ISelectorStringsBuilder
    {
        void UpdateRequiredAttributes(IEnumerable<IDriverAttribute> attributes);

        IEnumerable<IDictionary<string, int>> GetSelectors();
    }

    public static class SelectorString
    {
        /// <summary>Makes the driver's selector string from a selector dictionary, such as "TDSCDMASignal0/TDSCDMAResult0".</summary>
        public static string Build(IEnumerable<KeyValuePair<string, int>> selector) =>
            string.Join("/", selector.Select(pair => pair.Key + pair.Value));
    }

    public interface ITraceAttribute : IDriverAttribute
    {
        /// <summary>Fetches into the attribute's current value and returns the driver's status.</summary>
        int Fetch(IDriverOperations driverOperations, string[] selectorStrings, double timeout);
    }

    public interface ITrace
    {
        string Label { get; }

        string Key { get; }

        ITraceAttribute DataAttribute { get; }

        bool IsAvailable { get; }

        void UpdateRequiredAttributes(IEnumerable<IDriverAttribute> attributes);

        int Fetch(IDriverOperations driverOperations, double timeout, out object data);
    }

    public interface IMeasurementSettingsPanel
    {
        IEnumerable<IViewModelAttribute> CreateTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);
    }

    public interface IMeasurementSettingsPanelMultipleMeasurements : IMeasurementSettingsPanel
    {
        IEnumerable<IInstrumentPanelsTierTwoListItem> CreateTierTwoListItems(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);
    }

    public interface IMeasurement
    {
        string Name { get; }

        string ShortName { get; }

        bool SupportsCompositeMeasurement { get; }

        IDriverAttribute MeasurementEnabledAttribute { get; }

        IMeasurementSettingsPanel SettingsPanel { get; }

        IEnumerable<ITrace> DefaultVisibleTraces { get; }

        IEnumerable<IDriverAttribute> PrimaryResultsAttributes { get; }

        IEnumerable<IResultsTablesGrouping> ResultsTablesGroupings { get; }

        IEnumerable<IDriverAttribute> CreateAttributes();

        IEnumerable<string> GetDataCaptureConfigurationAttributesTag();

        IEnumerable<IDriverAttribute> CreateResults();

        IEnumerable<IRepeatedAttributesCollection> CreateAttributeCollections(AttributeCreationInfo attributeCreationInfo);

        IEnumerable<IRepeatedAttributesCollection> CreateResultCollections();

        IEnumerable<ITrace> CreateTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> measurementResultCollections, IMarkerCollection markerCollection);
    }

    public abstract class BaseMeasurement : IMeasurement
    {
        protected BaseMeasurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection, AttributeCreationInfo attributeCreationInfo)
        {
        }

        public abstract string Name { get; }

        public abstract string ShortName { get; }

        public abstract bool SupportsCompositeMeasurement { get; }

        public abstract IDriverAttribute MeasurementEnabledAttribute { get; }

        public abstract IMeasurementSettingsPanel SettingsPanel { get; }

        public abstract IEnumerable<ITrace> DefaultVisibleTraces { get; }

        public abstract IEnumerable<IDriverAttribute> PrimaryResultsAttributes { get; }

        public IEnumerable<IResultsTablesGrouping> ResultsTablesGroupings => CreateResultsTablesGroupings();

        public abstract IEnumerable<IDriverAttribute> CreateAttributes();

        public abstract IEnumerable<string> GetDataCaptureConfigurationAttributesTag();

        public abstract IEnumerable<IDriverAttribute> CreateResults();

        public abstract IEnumerable<IRepeatedAttributesCollection> CreateAttributeCollections(AttributeCreationInfo attributeCreationInfo);

        public abstract IEnumerable<IRepeatedAttributesCollection> CreateResultCollections();

        public abstract IEnumerable<ITrace> CreateTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> measurementResultCollections, IMarkerCollection markerCollection);

        /// <summary>A measurement shows its results in the host's results list and adds no tables of its own.</summary>
        protected virtual IEnumerable<IResultsTablesGrouping> CreateResultsTablesGroupings() => Enumerable.Empty<IResultsTablesGrouping>();

        /// <summary>One results table per table that the formatter names, with the results it lists.</summary>
        protected IEnumerable<IResultsTablesGrouping> CreateDefaultResultsTablesGroupings(IMeasurementResultsFormatter measurementResultsFormatter) =>
            measurementResultsFormatter.GetResultsTablesTags().Select(table => (IResultsTablesGrouping)new ResultsTablesGrouping(table.Key, table.Value.ToList())).ToList();

        private sealed class ResultsTablesGrouping : IResultsTablesGrouping
        {
            public ResultsTablesGrouping(string title, IReadOnlyList<string> resultTags)
            {
                Title = title;
                ResultTags = resultTags;
            }

            public string Title { get; }

            public IReadOnlyList<string> ResultTags { get; }
        }
    }
}

namespace NationalInstruments.Common
{
    public interface IResultsTablesGrouping
    {
        string Title { get; }

        IReadOnlyList<string> ResultTags { get; }
    }

    /// <summary>Tells the host how to lay out a measurement's results tables.</summary>
    public interface IMeasurementResultsFormatter
    {
        /// <summary>Each table's title with the tags of the results it shows, in order.</summary>
        IEnumerable<KeyValuePair<string, IEnumerable<string>>> GetResultsTablesTags();
    }
}

namespace NationalInstruments.InstrumentFramework.RFmx
{
    public static class TraceFactory
    {
        /// <summary>A spectrum trace plotted against the center frequency and reference level.</summary>
        public static ITrace CreateChPTrace(IDriverAttribute spectrumAttribute, IDriverAttribute centerFrequencyAttribute, IDriverAttribute referenceLevelAttribute, IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability, bool isPerCarrier, IMarkerCollection markerCollection, int carrierIndex, string traceLabel, string traceKey) =>
            CreateTrace(spectrumAttribute, attributesDeterminingTraceAvailability, markerCollection, traceLabel, traceKey);

        /// <summary>A trace of its data attribute, fetched for the attribute's selector, or for each selector the builder hands out.</summary>
        public static ITrace CreateTrace(IDriverAttribute dataAttribute, IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability, IMarkerCollection markerCollection, string traceLabel, string traceKey, ISelectorStringsBuilder selectorStringsBuilder = null) =>
            new Trace((ITraceAttribute)dataAttribute, attributesDeterminingTraceAvailability.ToList(), traceLabel, traceKey, selectorStringsBuilder);

        private sealed class Trace : ITrace
        {
            private readonly IReadOnlyList<IDriverAttribute> _attributesDeterminingTraceAvailability;
            private readonly ISelectorStringsBuilder _selectorStringsBuilder;

            public Trace(ITraceAttribute dataAttribute, IReadOnlyList<IDriverAttribute> attributesDeterminingTraceAvailability, string label, string key, ISelectorStringsBuilder selectorStringsBuilder)
            {
                DataAttribute = dataAttribute;
                _attributesDeterminingTraceAvailability = attributesDeterminingTraceAvailability;
                Label = label;
                Key = key;
                _selectorStringsBuilder = selectorStringsBuilder;
            }

            public string Label { get; }

            public string Key { get; }

            public ITraceAttribute DataAttribute { get; }

            public bool IsAvailable
            {
                get
                {
                    DataAttribute.StateChecker.CheckState(_attributesDeterminingTraceAvailability, null, out bool visible, out bool enabled);
                    return visible && enabled;
                }
            }

            public void UpdateRequiredAttributes(IEnumerable<IDriverAttribute> attributes) => _selectorStringsBuilder?.UpdateRequiredAttributes(attributes);

            public int Fetch(IDriverOperations driverOperations, double timeout, out object data)
            {
                var selectors = _selectorStringsBuilder?.GetSelectors() ?? EnumerableHelper.ToEnumerable<IEnumerable<KeyValuePair<string, int>>>(DataAttribute.SelectorDictionary);
                int status = DataAttribute.Fetch(driverOperations, selectors.Select(SelectorString.Build).ToArray(), timeout);
                data = DataAttribute.Value;
                return status;
            }
        }
    }
}

namespace NationalInstruments.InstrumentFramework.RFmx.Mode
{
    using System.ComponentModel.Composition;

    /// <summary>The mode's operations; the host hands them its instrument session.</summary>
    public interface IModeOperations
    {
        void Initialize(RFmxInstrMX instrumentSession);
    }

    public interface IMeasurementFactory
    {
        string MeasurementName { get; }

        int MeasurementEnabledAttributeIdentifier { get; }

        IMeasurement CreateMeasurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection, AttributeCreationInfo attributeCreationInfo);
    }

    public interface IMeasurementFactoryInformation
    {
        string MeasurementName { get; }

        string ModeName { get; }
    }

    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ExportMeasurementFactoryAttribute : ExportAttribute, IMeasurementFactoryInformation
    {
        public ExportMeasurementFactoryAttribute(string measurementName, string modeName) : base(typeof(IMeasurementFactory))
        {
            MeasurementName = measurementName;
            ModeName = modeName;
        }

        public string MeasurementName { get; }

        public string ModeName { get; }
    }

    public interface IModeFactoryInformation
    {
        string ModeName { get; }

        RFmxInstrMXPersonalities RfmxDriverPersonality { get; }

        string ModeDisplayName { get; }

        string ModeDescription { get; }

        string RuntimePackageName { get; }

        string RuntimeRegistryLocation { get; }

        string PluginDirectory { get; }

        double Weight { get; }

        bool IsInBootstrapEnvironment { get; }
    }

    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ExportModeFactoryAttribute : ExportAttribute, IModeFactoryInformation
    {
        public ExportModeFactoryAttribute(string modeName, RFmxInstrMXPersonalities rfmxDriverPersonality, string modeDisplayName, string modeDescription, string runtimePackageName, string runtimeRegistryLocation, string pluginDirectory, double weight, bool isInBootstrapEnvironment)
            : base(typeof(IModeFactory))
        {
            ModeName = modeName;
            RfmxDriverPersonality = rfmxDriverPersonality;
            ModeDisplayName = modeDisplayName;
            ModeDescription = modeDescription;
            RuntimePackageName = runtimePackageName;
            RuntimeRegistryLocation = runtimeRegistryLocation;
            PluginDirectory = pluginDirectory;
            Weight = weight;
            IsInBootstrapEnvironment = isInBootstrapEnvironment;
        }

        public string ModeName { get; }

        public RFmxInstrMXPersonalities RfmxDriverPersonality { get; }

        public string ModeDisplayName { get; }

        public string ModeDescription { get; }

        public string RuntimePackageName { get; }

        public string RuntimeRegistryLocation { get; }

        public string PluginDirectory { get; }

        public double Weight { get; }

        public bool IsInBootstrapEnvironment { get; }
    }

    public interface IModeFactory
    {
        IDictionary<string, int> MeasurementEnabledAttributeIdentifiersByName { get; }

        bool IsCaptureRawIQDataSupported { get; }

        bool IsImportGenerationConfigurationFileSupported { get; }

        bool IsForceAllTracesEnabledSupported { get; }

        RFmxAttributeInfo SelectedPortAttributeInfo { get; }

        RFmxAttributeInfo DeembeddingFilePathAttributeInfo { get; }

        RFmxEnumAttributeInfo LimitedConfigurationChangeAttributeInfo { get; }

        IModeOperations CreateModeOperations();

        IEnumerable<IDriverAttribute> CreateModeAttributes(AttributeCreationInfo attributeCreationInfo);

        IEnumerable<IRepeatedAttributesCollection> CreateModeRepeatedAttributesCollections(IEnumerable<IDriverAttribute> modeAttributes);

        IModeSettingsPanel CreateSettingsPanel();

        IEnumerable<IDriverAttribute> GetAttributesThatOverrideDriverDefault(IDictionary<string, IDriverAttribute> modeAttributesByTag, IDictionary<string, IRepeatedAttributesCollection> modeRepeatedAttributesCollectionsByIndexTag);

        IEnumerable<IDriverAttribute> GetAttributesThatNeedToBeQueriedInErroredState(IDictionary<string, IDriverAttribute> modeAttributesByTag, IEnumerable<IDriverAttribute> attributes);

        IEnumerable<string> GetDataCaptureConfigurationAttributesTag();

        IMarkerCollection CreateModeMarkerCollection();

        IEnumerable<IMeasurement> CreateMeasurements(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection, AttributeCreationInfo attributeCreationInfo);

        IEnumerable<string> GetSupportedMeasurements();
    }
}
