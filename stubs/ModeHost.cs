// Stand-in for the host program's own part, which no file of the mode does: composing the plug-in
// through MEF, creating the port, de-embedding and instrument attributes from the mode factory's
// attribute infos, the dictionaries by tag, and the mode operations with an instrument session.
// The example and the tests share it.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;
using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.RFmx.InstrMX;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Builds the mode from its factory in a fixed order. First come the mode attributes plus
    /// host-made port, de-embedding, limited-configuration-change and instrument attributes, then
    /// markers and measurements, then each measurement's settings, results and collections. The tag
    /// dictionaries are built from all of these, so a duplicate tag makes ToDictionary throw.
    /// Traces are created last and keyed by their data attribute's tag. The mode operations are
    /// initialized with this host's instrument session, and Fetch finds a trace by tag and fetches
    /// it through them.
    /// </summary>
    public sealed class ModeHost
    {
        private const string InstrumentFolder = "Instrument";
        private const double FetchTimeout = 10.0;

        public ModeHost(IModeFactory modeFactory)
        {
            ModeFactory = modeFactory;
            var attributeCreationInfo = new AttributeCreationInfo();
            var modeAttributes = modeFactory.CreateModeAttributes(attributeCreationInfo).Concat(CreateHostAttributes(modeFactory)).ToList();
            var collections = modeFactory.CreateModeRepeatedAttributesCollections(modeAttributes).ToList();
            Markers = modeFactory.CreateModeMarkerCollection();
            Measurements = modeFactory.CreateMeasurements(modeAttributes, Markers, attributeCreationInfo).ToList();

            Attributes = new List<IDriverAttribute>(modeAttributes);
            var resultCollectionsByMeasurement = new Dictionary<IMeasurement, List<IRepeatedAttributesCollection>>();
            foreach (var measurement in Measurements)
            {
                Attributes.AddRange(measurement.CreateAttributes());
                Attributes.AddRange(measurement.CreateResults());
                collections.AddRange(measurement.CreateAttributeCollections(attributeCreationInfo));
                resultCollectionsByMeasurement[measurement] = measurement.CreateResultCollections().ToList();
                collections.AddRange(resultCollectionsByMeasurement[measurement]);
            }

            AttributesByTag = Attributes.ToDictionary(attribute => attribute.Tag);
            CollectionsByIndexTag = collections.ToDictionary(collection => collection.IndexAttribute.Tag);
            foreach (var measurement in Measurements)
            {
                foreach (var trace in measurement.CreateTraces(Attributes, resultCollectionsByMeasurement[measurement], Markers))
                {
                    trace.UpdateRequiredAttributes(Attributes);
                    TracesByTag.Add(trace.DataAttribute.Tag, trace);
                }
            }

            ModeOperations = modeFactory.CreateModeOperations();
            ModeOperations.Initialize(Instrument);
            DriverOperations = new DriverOperations(ModeOperations);
        }

        public IModeFactory ModeFactory { get; }

        public IMarkerCollection Markers { get; }

        public List<IMeasurement> Measurements { get; }

        /// <summary>The mode's, the host's and every measurement's settings and results.</summary>
        public List<IDriverAttribute> Attributes { get; }

        public Dictionary<string, IDriverAttribute> AttributesByTag { get; }

        public Dictionary<string, IRepeatedAttributesCollection> CollectionsByIndexTag { get; }

        public Dictionary<string, ITrace> TracesByTag { get; } = new Dictionary<string, ITrace>();

        public RFmxInstrMX Instrument { get; } = new RFmxInstrMX();

        /// <summary>The signal of the instrument that the mode operations fetch from.</summary>
        public RFmxTdscdmaSignal Signal => Instrument.GetTdscdmaSignal(ModeFactory.LimitedConfigurationChangeAttributeInfo.SignalName);

        public IModeOperations ModeOperations { get; }

        public IDriverOperations DriverOperations { get; }

        /// <summary>Every mode factory and its metadata that MEF finds in the assemblies.</summary>
        public static IEnumerable<Lazy<IModeFactory, IModeFactoryInformation>> ComposeModeFactories(params Assembly[] assemblies)
        {
            var container = new CompositionContainer(new AggregateCatalog(assemblies.Select(assembly => new AssemblyCatalog(assembly))));
            return container.GetExports<IModeFactory, IModeFactoryInformation>().ToList();
        }

        public static ModeHost Load(string modeName, params Assembly[] assemblies) =>
            new ModeHost(ComposeModeFactories(assemblies).Single(factory => factory.Metadata.ModeName == modeName).Value);

        public IMeasurement Measurement(string name) => Measurements.Single(measurement => measurement.Name == name);

        public T Attribute<T>(object tag) where T : IDriverAttribute => (T)AttributesByTag[tag.ToString()];

        /// <summary>Asks the attribute's state checker, with every attribute the host holds.</summary>
        public (bool Visible, bool Enabled) StateOf(IDriverAttribute attribute)
        {
            attribute.StateChecker.CheckState(Attributes, null, out bool visible, out bool enabled);
            return (visible, enabled);
        }

        public int Fetch(object traceTag, out object data) => TracesByTag[traceTag.ToString()].Fetch(DriverOperations, FetchTimeout, out data);

        private static IEnumerable<IDriverAttribute> CreateHostAttributes(IModeFactory modeFactory)
        {
            var port = modeFactory.SelectedPortAttributeInfo;
            var deembedding = modeFactory.DeembeddingFilePathAttributeInfo;
            var limitedConfigurationChange = modeFactory.LimitedConfigurationChangeAttributeInfo;
            yield return new StringAttribute(port.Identifier, Selector(port), "Selected Port", port.Tag, InstrumentFolder, new DefaultStateChecker(), string.Empty);
            yield return new StringAttribute(deembedding.Identifier, Selector(deembedding), "De-embedding File", deembedding.Tag, InstrumentFolder, new DefaultStateChecker(), string.Empty);
            yield return new EnumAttribute<long>(limitedConfigurationChange.Identifier, Selector(limitedConfigurationChange), "Limited Configuration Change", limitedConfigurationChange.Tag, InstrumentFolder, new DefaultStateChecker(), limitedConfigurationChange.EnumValuePairs, limitedConfigurationChange.EnumValuePairs.Keys.First());
            foreach (InstrAttributeTag tag in Enum.GetValues(typeof(InstrAttributeTag)))
            {
                yield return new StringAttribute(0, null, tag.ToString(), tag.ToString(), InstrumentFolder, new DefaultStateChecker(), string.Empty);
            }
        }

        private static Dictionary<string, int> Selector(RFmxAttributeInfo info) => new Dictionary<string, int> { { info.SignalName, 0 } };
    }
}
