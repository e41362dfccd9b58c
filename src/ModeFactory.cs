/*
 * Exports the TD-SCDMA mode through the ExportModeFactory attribute and builds its parts for the
 * framework. Attributes, repeated collections, markers, the settings panel and mode operations are
 * delegated to mode-specific helpers. Measurements come from the imported MeasurementFactories,
 * filtered to those whose metadata mode name is "Tdscdma". MeasurementFactories must therefore be
 * set before any measurement-related member is used. The name-to-identifier map is built on first
 * read and then cached.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Internal;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.RFmx.InstrMX;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma
{
	/// <summary>
	/// The registry location and weight here come from the constants declared below, so changing
	/// those constants changes the export metadata.
	/// </summary>
	[ExportModeFactory(
		modeName: "Tdscdma",
		rfmxDriverPersonality: RFmxInstrMXPersonalities.Tdscdma,
		modeDisplayName: "TD-SCDMA",
		modeDescription: "TD-SCDMA",
		runtimePackageName: "ni-rfmx-tdscdma-c-runtime",
		runtimeRegistryLocation: RegistryLocationForTdscdmaCRuntime,
		pluginDirectory: "NationalInstruments.InstrumentFramework.RFSigAn",
		weight: Weight,
		isInBootstrapEnvironment: false)]
	public sealed class ModeFactory : IModeFactory
	{
		private const string RegistryLocationForTdscdmaCRuntime = @"RFmx\Tdscdma\C Runtime Support";
		private const string PackageNameForTdscdmaRuntime = "ni-rfmx-tdscdma-c-runtime";
		private const double Weight = 13.0;
		/// <summary>
		/// Composition fills this with every exported measurement factory, whatever its mode.
		/// GetSupportedMeasurementFactories does the filtering.
		/// </summary>
		[ImportMany]
		public IEnumerable<System.Lazy<IMeasurementFactory, IMeasurementFactoryInformation>> MeasurementFactories { get; set; }
		/// <summary>
		/// Null until MeasurementEnabledAttributeIdentifiersByName is first read. After that, the
		/// same instance is returned.
		/// </summary>
		private Dictionary<string, int> _measurementEnabledAttributeIdentifiersByName;

		public IDictionary<string, int> MeasurementEnabledAttributeIdentifiersByName
		{
			get
			{
				if (_measurementEnabledAttributeIdentifiersByName == null)
				{
					_measurementEnabledAttributeIdentifiersByName = new Dictionary<string, int>();
					// Dictionary.Add throws ArgumentException if two supported factories report
					// the same measurement name. Reading factory.Value creates the lazily held
					// factory.
					GetSupportedMeasurementFactories().ForEach((factory) => { _measurementEnabledAttributeIdentifiersByName.Add(factory.Value.MeasurementName, factory.Value.MeasurementEnabledAttributeIdentifier); });
				}

				return _measurementEnabledAttributeIdentifiersByName;
			}
		}

		public bool IsCaptureRawIQDataSupported => true;

		public bool IsImportGenerationConfigurationFileSupported => false;

		public bool IsForceAllTracesEnabledSupported => true;

		public RFmxAttributeInfo SelectedPortAttributeInfo
		{
			// Each read creates a new info object. The same holds for the two attribute-info
			// properties below.
			get { return new RFmxAttributeInfo(7344125, "TDSCDMASignal", AttributeTag.SelectedPort.ToString()); }
		}

		public RFmxAttributeInfo DeembeddingFilePathAttributeInfo
		{
			get { return new RFmxAttributeInfo("TDSCDMASignal", AttributeTag.DeembeddingFilePath.ToString()); }
		}

		public RFmxEnumAttributeInfo LimitedConfigurationChangeAttributeInfo
		{
			get { return new RFmxEnumAttributeInfo(7393283, "TDSCDMASignal", LimitedConfigurationChangeAttribute.LimitedConfigurationChangeAttributeTag, Constants.DefaultLimitedConfigurationChangeAttributeSupportedEnumValuePairs); }
		}
		public IModeOperations CreateModeOperations()
		{
			// The operations receive the same limited-configuration-change info that this factory
			// exposes.
			return new ModeOperations(LimitedConfigurationChangeAttributeInfo);
		}

		public IEnumerable<IDriverAttribute> CreateModeAttributes(AttributeCreationInfo attributeCreationInfo)
		{
			return ModeAttributes.CreateModeAttributes(attributeCreationInfo);
		}

		public IEnumerable<IRepeatedAttributesCollection> CreateModeRepeatedAttributesCollections(IEnumerable<IDriverAttribute> modeAttributes)
		{
			return ModeRepeatedAttributesCollections.CreateRepeatedAttributesCollections();
		}

		public IModeSettingsPanel CreateSettingsPanel()
		{
			return new ModeSettingsPanel(SelectedPortAttributeInfo, DeembeddingFilePathAttributeInfo);
		}

		public IEnumerable<IDriverAttribute> GetAttributesThatOverrideDriverDefault(IDictionary<string, IDriverAttribute> modeAttributesByTag, IDictionary<string, IRepeatedAttributesCollection> modeRepeatedAttributesCollectionsByIndexTag)
		{
			return ModeAttributes.GetAttributesThatOverrideDriverDefault(modeAttributesByTag);
		}

		public IEnumerable<IDriverAttribute> GetAttributesThatNeedToBeQueriedInErroredState(IDictionary<string, IDriverAttribute> modeAttributesByTag, IEnumerable<IDriverAttribute> attributes)
		{
			return ModeAttributes.GetAttributesThatNeedTobeQueriedInErroredState(modeAttributesByTag, attributes);
		}

		public IEnumerable<string> GetDataCaptureConfigurationAttributesTag()
		{
			return ModeAttributes.GetDataCaptureConfigurationAttributesTag();
		}

		public IMarkerCollection CreateModeMarkerCollection()
		{
			return ModeMarkerCollection.CreateModeMarkerCollection();
		}

		public IEnumerable<IMeasurement> CreateMeasurements(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection, AttributeCreationInfo attributeCreationInfo)
		{
			var measurements = new List<IMeasurement>();
			// Each call creates new measurement instances, one per supported factory, in the order
			// the filtered factories enumerate.
			foreach (var factory in GetSupportedMeasurementFactories())
			{
				measurements.Add(factory.Value.CreateMeasurement(modeAttributes, modeMarkerCollection, attributeCreationInfo));
			}

			return measurements;
		}

		public IEnumerable<string> GetSupportedMeasurements()
		{
			var measurements = new List<string>();
			// Names come back in factory enumeration order, which matches the order
			// CreateMeasurements uses.
			GetSupportedMeasurementFactories().ForEach((factory) => { measurements.Add(factory.Value.MeasurementName); });

			return measurements;
		}

		private IEnumerable<System.Lazy<IMeasurementFactory, IMeasurementFactoryInformation>> GetSupportedMeasurementFactories()
		{
			// The filter reads only metadata, so factories from other modes are never created.
			// Equals is an ordinal, case-sensitive comparison, so a mode name that differs only in
			// case is excluded. The query is re-run on every enumeration.
			return MeasurementFactories.Where((factory) => { return factory.Metadata.ModeName.Equals("Tdscdma"); });
		}
	}
}
