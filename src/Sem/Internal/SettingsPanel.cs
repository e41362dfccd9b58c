using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Sem.Internal
{
    /// <summary>
    /// Lays out SEM settings in two tiers. Tier 1 shows sweep time and averaging, while tier 2
    /// groups sweep time, averaging, advanced options and the per-offset settings.
    /// </summary>
    internal sealed class SettingsPanel : IMeasurementSettingsPanelMultipleMeasurements
    {
        private const string SweepTimeGroup = "Sweep Time";
        private const string AveragingGroup = "Averaging";
        private const string AdvancedGroup = "Advanced";
        private const string OffsetsGroup = "Offsets";

        /// <summary>
        /// Each inner array is one row of tier-1 controls, so averaging enable and count sit side
        /// by side.
        /// </summary>
        private static readonly AttributeTag[][] _tier1Tags = {
                new [] {
                    AttributeTag.SEM_Averaging_Enabled,
                    AttributeTag.SEM_Averaging_Count,
                },
            };
        private static readonly AttributeTag[] _tier2AdvancedTags =
        {
            AttributeTag.SEM_AllTracesEnabled,
            AttributeTag.SEM_NumberofAnalysisThreads
        };

        /// <summary>
        /// Each pair links an Auto toggle to the manual value it disables. AutoTag must come first.
        /// </summary>
        private static readonly List<(string AutoTag, string ManualTag)> _sweepTimeTagsWithAutoSwitch = new List<(string, string)>()
        {
            (AttributeTag.SEM_SweepTime_Auto.ToString(), AttributeTag.SEM_SweepTime_Interval.ToString())
        };
        private static readonly AttributeTag[] _tier2AveragingAttributeTags =
        {
            AttributeTag.SEM_Averaging_Enabled,
            AttributeTag.SEM_Averaging_Count,
            AttributeTag.SEM_Averaging_Type
        };

        /// <summary>
        /// Sweep Time is not listed here because it is built separately as an auto composite, and
        /// the offsets come from their repeated collection.
        /// </summary>
        private static readonly Dictionary<string, IList<string>> _tier2TagsByGroup = new Dictionary<string, IList<string>>
        {
            { AveragingGroup, _tier2AveragingAttributeTags.Select(x => x.ToString()).ToList()},
            { AdvancedGroup, _tier2AdvancedTags.Select(x => x.ToString()).ToList() }
        };

        /// <summary>
        /// The host keys the offset collection by the tag of its index attribute.
        /// </summary>
        private static readonly string _offsetIndexTag = AttributeTag.SEM_Offset_OffsetIndex.ToString();

        public IEnumerable<IViewModelAttribute> CreateTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            var viewModelAttributes = new List<IViewModelAttribute>();
            // Sweep time is added before the averaging row, so it appears first in tier 1.
            viewModelAttributes.AddRange(tierOneSettingsPanelBuilder.CreateAutoCompositeViewModelAttributes(attributeDictionary, _sweepTimeTagsWithAutoSwitch));
            viewModelAttributes.AddRange(tierOneSettingsPanelBuilder.CreateViewModelAttributesFromTags(_tier1Tags.Select(row => row.Select(column => column.ToString())), attributeDictionary));
            return viewModelAttributes;
        }

        public IEnumerable<IInstrumentPanelsTierTwoListItem> CreateTierTwoListItems(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            // The list is built lazily when the tier-2 item asks for it. The closure captures the
            // builder and the dictionaries passed to this call.
            ViewModelAttributeListCreatorDelegate attributeListCreator = () =>
            {
                var viewModelAttributes = new List<IViewModelAttribute>();
                var sweepAttributes = tierTwoSettingsPanelBuilder.CreateAutoCompositeViewModelAttributes(attributeDictionary, _sweepTimeTagsWithAutoSwitch);
                viewModelAttributes.AddRange(tierTwoSettingsPanelBuilder.CreateGroupWithAttributes(SweepTimeGroup, sweepAttributes));
                // Averaging and Advanced groups follow, in dictionary insertion order.
                viewModelAttributes.AddRange(tierTwoSettingsPanelBuilder.CreateGroupViewModelAttributes(attributeDictionary, _tier2TagsByGroup));
                // The offset count, the offset index and one entry per offset are appended last,
                // with nothing hidden.
                var offsetAttributes = tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromCollection(_offsetIndexTag, attributeCollectionDictionary, new List<string>());
                viewModelAttributes.AddRange(tierTwoSettingsPanelBuilder.CreateGroupWithAttributes(OffsetsGroup, offsetAttributes));
                return viewModelAttributes;
            };
            return new IInstrumentPanelsTierTwoListItem[]
            {
                InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(Strings.SEM, Measurement.MeasurementName, attributeListCreator)
            };
        }
    }
}
