/*
 * Lays out the ModAcc settings in two tiers from fixed tag tables. Tier one turns a 2-by-2 grid of
 * tags into view-model attributes through the builder and the attribute dictionary. Tier two
 * offers one list item whose delegate builds attributes grouped by heading each time it runs. The
 * four tier-one settings also appear as the first tier-two group, keyed by an empty string.
 */
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.ModAcc.Internal
{
    internal sealed class SettingsPanel : IMeasurementSettingsPanelMultipleMeasurements
    {
        private const string IQImpairements = "I/Q Impairments";
        private const string Averaging = "Averaging";
        private const string Advanced = "Advanced";

        public SettingsPanel()
        { }

        public IEnumerable<IViewModelAttribute> CreateTier1ViewModelAttributes(
                ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder,
                Dictionary<string, IDriverAttribute> attributeDictionary,
                Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            // Rows and columns keep their shape while each tag becomes its string form. The
            // builder therefore receives the rows SynchronizationMode, SlotType and
            // MeasurementOffset, MeasurementLength as strings.
            return tierOneSettingsPanelBuilder.CreateViewModelAttributesFromTags(
                _tier1Tags.Select(row => row.Select(column => column.ToString())),
                attributeDictionary);
        }

        public IEnumerable<IInstrumentPanelsTierTwoListItem> CreateTierTwoListItems(
                ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder,
                Dictionary<string, IDriverAttribute> attributeDictionary,
                Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            // Nothing is built here, because the lambda only captures the builder and dictionary.
            // Each invocation of the delegate builds a new list of group view models.
            ViewModelAttributeListCreatorDelegate sortedViewModelAttributes = () =>
            {
                List<IViewModelAttribute> viewModelAttributes = new List<IViewModelAttribute>();
                viewModelAttributes.AddRange(tierTwoSettingsPanelBuilder.CreateGroupViewModelAttributes(
                        attributeDictionary,
                        _tier2TagsByGroup));
                return viewModelAttributes;
            };

            // Returns a single list item, titled with Strings.ModAcc and
            // Measurement.MeasurementName.
            return new[] { InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(
                       Strings.ModAcc,
                       Measurement.MeasurementName,
                       sortedViewModelAttributes) };
        }

        /// <summary>
        /// Each row is one line of the tier-one grid, so adding a row or column changes the layout
        /// the builder receives.
        /// </summary>
        private static readonly AttributeTag[][] _tier1Tags = new[]
        {
                new[] {AttributeTag.ModAcc_SynchronizationMode,AttributeTag.ModAcc_SlotType},
                new[]{ AttributeTag.ModAcc_MeasurementOffset,AttributeTag.ModAcc_MeasurementLength },
        };

        private static readonly AttributeTag[] _tier2NoHeaderAttributeTags =
        {
            AttributeTag.ModAcc_SynchronizationMode,
            AttributeTag.ModAcc_SlotType,
            AttributeTag.ModAcc_MeasurementOffset,
            AttributeTag.ModAcc_MeasurementLength,
        };

        private static readonly AttributeTag[] _tier2IQImpairementsAttributeTags =
        {
            AttributeTag.ModAcc_IQOffsetRemovalEnabled,
            AttributeTag.ModAcc_IQGainImbalanceRemovalEnabled,
            AttributeTag.ModAcc_IQQuadratureErrorRemovalEnabled,
        };

        private static readonly AttributeTag[] _tier2AveragingAttributeTags =
        {
            AttributeTag.ModAcc_Averaging_Enabled,
            AttributeTag.ModAcc_Averaging_Count,
        };

        private static readonly AttributeTag[] _tier2AdvancedTags =
        {
            AttributeTag.ModAcc_SpectrumInverted,
            AttributeTag.ModAcc_RRCFilterEnabled,
            AttributeTag.ModAcc_AllTracesEnabled,
        };
        /// <summary>
        /// Static field initializers run in textual order, so this dictionary must stay below the
        /// four tag arrays it reads. Moving it above them would make Select run on null and throw
        /// during type initialization.
        /// </summary>
        private static readonly Dictionary<string, IList<string>> _tier2TagsByGroup = new Dictionary<string, IList<string>>
        {
                { string.Empty, _tier2NoHeaderAttributeTags.Select(x => x.ToString()).ToList() },
                { IQImpairements, _tier2IQImpairementsAttributeTags.Select(x => x.ToString()).ToList() },
                { Averaging, _tier2AveragingAttributeTags.Select(x => x.ToString()).ToList() },
                { Advanced, _tier2AdvancedTags.Select(x => x.ToString()).ToList()}
        };
    }
}
