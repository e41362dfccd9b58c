/*
 * Lays out the occupied bandwidth settings for the instrument panels in two tiers. Tier one shows
 * the sweep time auto/manual composite followed by averaging enable and count. Tier two builds an
 * RBW group (auto/manual composite plus filter type) and a Sweep Time group, then adds the
 * Averaging and Advanced groups from a tag map. Both tiers resolve tags through the supplied
 * attributeDictionary, keyed by each tag's string form. Tier two puts its view-model building
 * inside a delegate handed to the list item factory.
 */
namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Obw.Internal
{
    using System.Collections.Generic;
    using System.Linq;
    using NationalInstruments;
    using NationalInstruments.InstrumentFramework.RFSigAn;
    using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

    internal sealed class SettingsPanel : IMeasurementSettingsPanelMultipleMeasurements
    {
        private const string RBWGroup = "RBW";
        private const string SweepTimeGroup = "Sweep Time";
        private const string AveragingGroup = "Averaging";
        private const string AdvancedGroup = "Advanced";

        /// <summary>
        /// Jagged array: each inner array is passed as one group to
        /// CreateViewModelAttributesFromTags, so averaging enable and count are grouped together.
        /// </summary>
        private static readonly AttributeTag[][] _tier1Tags = {
                new [] {
                    AttributeTag.OBW_Averaging_Enabled,
                    AttributeTag.OBW_Averaging_Count,
                },
            };
        /// <summary>
        /// All Traces Enabled is shown only in tier two, under Advanced.
        /// </summary>
        private static readonly AttributeTag[] _tier2AdvancedTags =
        {
            AttributeTag.OBW_AllTracesEnabled
        };

        /// <summary>
        /// Pairs an auto switch tag with its manual value tag, so the builder can present them as
        /// one composite control. It is used only in tier two.
        /// </summary>
        private static readonly List<(string AutoTag, string ManualTag)> _tier2RBWTagsWithAutoSwitch = new List<(string, string)>()
        {
            (AttributeTag.OBW_RBWFilter_AutoBandwidth.ToString(), AttributeTag.OBW_RBWFilter_Bandwidth.ToString())
        };

        /// <summary>
        /// Used by both tiers, so sweep time appears in tier one and tier two.
        /// </summary>
        private static readonly List<(string AutoTag, string ManualTag)> _sweepTimeTagsWithAutoSwitch = new List<(string, string)>()
        {
            (AttributeTag.OBW_SweepTime_Auto.ToString(), AttributeTag.OBW_SweepTime_Interval.ToString())
        };
        /// <summary>
        /// Tier two adds Averaging Type, which tier one leaves out.
        /// </summary>
        private static readonly AttributeTag[] _tier2AveragingAttributeTags =
        {
            AttributeTag.OBW_Averaging_Enabled,
            AttributeTag.OBW_Averaging_Count,
            AttributeTag.OBW_Averaging_Type
        };

        /// <summary>
        /// Built from the arrays above during static initialization. Static initializers run in
        /// textual order, so these arrays must stay declared before this field or they would still
        /// be null here.
        /// </summary>
        private static readonly Dictionary<string, IList<string>> _tier2TagsByGroup = new Dictionary<string, IList<string>>
        {
            { AveragingGroup, _tier2AveragingAttributeTags.Select(x => x.ToString()).ToList()},
            { AdvancedGroup, _tier2AdvancedTags.Select(x => x.ToString()).ToList() }
        };

        public IEnumerable<IViewModelAttribute> CreateTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            var viewModelAttributes = new List<IViewModelAttribute>();
            // The sweep time composite is added before the averaging controls, and the returned
            // list keeps that order.
            viewModelAttributes.AddRange(tierOneSettingsPanelBuilder.CreateAutoCompositeViewModelAttributes(attributeDictionary, _sweepTimeTagsWithAutoSwitch));
            viewModelAttributes.AddRange(tierOneSettingsPanelBuilder.CreateViewModelAttributesFromTags(_tier1Tags.Select(row => row.Select(column => column.ToString())), attributeDictionary));
            return viewModelAttributes;
        }

        /// <summary>
        /// Returns one list item titled with Strings.OBW and the measurement name. The lambda
        /// captures the builder and the dictionary, so view models are built only when the delegate
        /// is invoked, not when this method runs.
        /// </summary>
        public IEnumerable<IInstrumentPanelsTierTwoListItem> CreateTierTwoListItems(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            ViewModelAttributeListCreatorDelegate attributeListCreator = () =>
            {
                var viewModelAttributes = new List<IViewModelAttribute>();
                var rbwSectionAttributes = new List<IViewModelAttribute>();
                // The auto/manual RBW composite comes first, then filter type, and both are
                // wrapped in one RBW group.
                rbwSectionAttributes.AddRange(tierTwoSettingsPanelBuilder.CreateAutoCompositeViewModelAttributes(attributeDictionary, _tier2RBWTagsWithAutoSwitch));
                rbwSectionAttributes.AddRange(tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromTags(EnumerableHelper.ToEnumerable(AttributeTag.OBW_RBWFilter_Type.ToString()), attributeDictionary));
                viewModelAttributes.AddRange(tierTwoSettingsPanelBuilder.CreateGroupWithAttributes(RBWGroup, rbwSectionAttributes));
                var sweepAttributes = tierTwoSettingsPanelBuilder.CreateAutoCompositeViewModelAttributes(attributeDictionary, _sweepTimeTagsWithAutoSwitch);
                viewModelAttributes.AddRange(tierTwoSettingsPanelBuilder.CreateGroupWithAttributes(SweepTimeGroup, sweepAttributes));
                // The Averaging and Advanced groups come from the tag map, not from explicit
                // per-group calls.
                viewModelAttributes.AddRange(tierTwoSettingsPanelBuilder.CreateGroupViewModelAttributes(attributeDictionary, _tier2TagsByGroup));
                return viewModelAttributes;
            };
            return new IInstrumentPanelsTierTwoListItem[]
            {
                InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(Strings.OBW, Measurement.MeasurementName, attributeListCreator)
            };
        }
    }
}
