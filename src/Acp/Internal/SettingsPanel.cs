/*
 * Builds ACP's settings views from static tag tables, converting each AttributeTag to its string
 * name because the builders look attributes up by string in attributeDictionary. Tier 1 is built
 * at once: the sweep-time auto/manual composite comes first, followed by the averaging row. Tier 2
 * yields a single list item whose attribute list is produced later by a delegate. That delegate
 * adds the RBW group, then the Sweep Time group, then the Offsets, Averaging and Advanced groups
 * from _tier2TagsByGroup. Averaging enabled and count therefore show in both tiers.
 */
namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Acp.Internal
{
    using System.Collections.Generic;
    using System.Linq;
    using NationalInstruments.InstrumentFramework.RFSigAn;
    using NationalInstruments.InstrumentFramework.RFSigAn.Resources;

    /// <summary>
    /// Lays out ACP settings in two tiers as the other measurements' are: tier 1 shows sweep time and
    /// averaging, tier 2 groups RBW, sweep time, offsets, averaging and advanced options.
    /// </summary>
    internal sealed class SettingsPanel : IMeasurementSettingsPanelMultipleMeasurements
    {
        /// <summary>
        /// Group titles handed to the tier-2 builder; Offsets, Averaging and Advanced also serve as
        /// keys in _tier2TagsByGroup.
        /// </summary>
        private const string RBWGroup = "RBW";
        private const string SweepTimeGroup = "Sweep Time";
        private const string OffsetsGroup = "Offsets";
        private const string AveragingGroup = "Averaging";
        private const string AdvancedGroup = "Advanced";

        /// <summary>
        /// A single inner array, so averaging enabled and count travel together as one entry of the
        /// nested sequence given to CreateViewModelAttributesFromTags.
        /// </summary>
        private static readonly AttributeTag[][] _tier1Tags = {
                new [] {
                    AttributeTag.ACP_Averaging_Enabled,
                    AttributeTag.ACP_Averaging_Count,
                },
            };

        /// <summary>
        /// Each pair joins an auto switch to the manual value it governs, as the auto composite
        /// builder expects.
        /// </summary>
        private static readonly List<(string AutoTag, string ManualTag)> _tier2RBWTagsWithAutoSwitch = new List<(string, string)>()
        {
            (AttributeTag.ACP_RBWFilter_AutoBandwidth.ToString(), AttributeTag.ACP_RBWFilter_Bandwidth.ToString())
        };

        /// <summary>
        /// Shared by tier 1 and the tier-2 Sweep Time group, so both show the same auto/manual
        /// pair.
        /// </summary>
        private static readonly List<(string AutoTag, string ManualTag)> _sweepTimeTagsWithAutoSwitch = new List<(string, string)>()
        {
            (AttributeTag.ACP_SweepTime_Auto.ToString(), AttributeTag.ACP_SweepTime_Interval.ToString())
        };

        /// <summary>
        /// Listed in the order handed to the Advanced group.
        /// </summary>
        private static readonly AttributeTag[] _tier2AdvancedTags =
        {
            AttributeTag.ACP_MeasurementMethod,
            AttributeTag.ACP_NoiseCompensationEnabled,
            AttributeTag.ACP_Advanced_IFOutputPowerOffsetAuto,
            AttributeTag.ACP_Advanced_NearIFOutputPowerOffset,
            AttributeTag.ACP_Advanced_FarIFOutputPowerOffset,
            AttributeTag.ACP_Advanced_SequentialFFTSize,
            AttributeTag.ACP_FFT_OverlapMode,
            AttributeTag.ACP_FFT_Overlap,
            AttributeTag.ACP_AllTracesEnabled,
            AttributeTag.ACP_NumberofAnalysisThreads,
        };

        /// <summary>
        /// RBW and sweep time are absent here because they go through the auto composite builder
        /// and are grouped separately in CreateTierTwoListItems.
        /// </summary>
        private static readonly Dictionary<string, IList<string>> _tier2TagsByGroup = new Dictionary<string, IList<string>>
        {
            { OffsetsGroup, new[] { AttributeTag.ACP_Carrier_IntegrationBandwidth, AttributeTag.ACP_Offset_NumberofOffsets }.Select(x => x.ToString()).ToList() },
            { AveragingGroup, new[] { AttributeTag.ACP_Averaging_Enabled, AttributeTag.ACP_Averaging_Count, AttributeTag.ACP_Averaging_Type }.Select(x => x.ToString()).ToList() },
            { AdvancedGroup, _tier2AdvancedTags.Select(x => x.ToString()).ToList() }
        };

        public IEnumerable<IViewModelAttribute> CreateTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            var viewModelAttributes = new List<IViewModelAttribute>();
            viewModelAttributes.AddRange(tierOneSettingsPanelBuilder.CreateAutoCompositeViewModelAttributes(attributeDictionary, _sweepTimeTagsWithAutoSwitch));
            viewModelAttributes.AddRange(tierOneSettingsPanelBuilder.CreateViewModelAttributesFromTags(_tier1Tags.Select(row => row.Select(column => column.ToString())), attributeDictionary));
            return viewModelAttributes;
        }

        public IEnumerable<IInstrumentPanelsTierTwoListItem> CreateTierTwoListItems(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            // The list is built when the tier-2 item asks for it.
            ViewModelAttributeListCreatorDelegate attributeListCreator = () =>
            {
                var viewModelAttributes = new List<IViewModelAttribute>();
                var rbwSectionAttributes = new List<IViewModelAttribute>();
                // RBW section: the auto/manual bandwidth composite first, then the filter type,
                // all wrapped into one RBW group below.
                rbwSectionAttributes.AddRange(tierTwoSettingsPanelBuilder.CreateAutoCompositeViewModelAttributes(attributeDictionary, _tier2RBWTagsWithAutoSwitch));
                rbwSectionAttributes.AddRange(tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromTags(EnumerableHelper.ToEnumerable(AttributeTag.ACP_RBWFilter_Type.ToString()), attributeDictionary));
                viewModelAttributes.AddRange(tierTwoSettingsPanelBuilder.CreateGroupWithAttributes(RBWGroup, rbwSectionAttributes));
                var sweepAttributes = tierTwoSettingsPanelBuilder.CreateAutoCompositeViewModelAttributes(attributeDictionary, _sweepTimeTagsWithAutoSwitch);
                viewModelAttributes.AddRange(tierTwoSettingsPanelBuilder.CreateGroupWithAttributes(SweepTimeGroup, sweepAttributes));
                // Offsets, Averaging and Advanced groups come after the RBW and Sweep Time groups.
                viewModelAttributes.AddRange(tierTwoSettingsPanelBuilder.CreateGroupViewModelAttributes(attributeDictionary, _tier2TagsByGroup));
                return viewModelAttributes;
            };
            // The delegate captures the builder and attributeDictionary, so it reads the
            // dictionary's contents when the item calls it, not when this method ran.
            return new IInstrumentPanelsTierTwoListItem[]
            {
                InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(Strings.ACP, Measurement.MeasurementName, attributeListCreator)
            };
        }
    }
}
