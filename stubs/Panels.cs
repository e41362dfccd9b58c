// Stand-in for the host framework's settings panels: the builders make one view-model item per tag
// looked up in the dictionary they are given (an empty tag is an empty cell; a missing tag fails),
// titled groups, auto/manual pairs, and tier-two list items whose list is built when asked.
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.MeasurementStudioVNext;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    public interface IViewModelAttribute
    {
        string Title { get; }

        /// <summary>The attribute shown, or null for a group or an empty cell.</summary>
        IDriverAttribute Attribute { get; }

        IReadOnlyList<IViewModelAttribute> Children { get; }
    }

    public sealed class ViewModelAttribute : IViewModelAttribute
    {
        public ViewModelAttribute(string title, IDriverAttribute attribute, IEnumerable<IViewModelAttribute> children)
        {
            Title = title;
            Attribute = attribute;
            Children = children.ToList();
        }

        public string Title { get; }

        public IDriverAttribute Attribute { get; }

        public IReadOnlyList<IViewModelAttribute> Children { get; }
    }

    public delegate IEnumerable<IViewModelAttribute> ViewModelAttributeListCreatorDelegate();

    public interface IInstrumentPanelsTierTwoListItem
    {
        string Title { get; }

        string Identifier { get; }

        IEnumerable<IViewModelAttribute> CreateViewModelAttributes();
    }

    public static class InstrumentPanelsTierTwoListItemFactory
    {
        public static IInstrumentPanelsTierTwoListItem CreateInstrumentPanelsTierTwoListItem(string title, string identifier, ViewModelAttributeListCreatorDelegate viewModelAttributeListCreator) =>
            new InstrumentPanelsTierTwoListItem(title, identifier, viewModelAttributeListCreator);

        private sealed class InstrumentPanelsTierTwoListItem : IInstrumentPanelsTierTwoListItem
        {
            private readonly ViewModelAttributeListCreatorDelegate _viewModelAttributeListCreator;

            public InstrumentPanelsTierTwoListItem(string title, string identifier, ViewModelAttributeListCreatorDelegate viewModelAttributeListCreator)
            {
                Title = title;
                Identifier = identifier;
                _viewModelAttributeListCreator = viewModelAttributeListCreator;
            }

            public string Title { get; }

            public string Identifier { get; }

            public IEnumerable<IViewModelAttribute> CreateViewModelAttributes() => _viewModelAttributeListCreator();
        }
    }

    public interface ITierOneSettingsPanelBuilder
    {
        /// <summary>One item per tag, row after row.</summary>
        IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromTags(IEnumerable<IEnumerable<string>> rowsOfTags, Dictionary<string, IDriverAttribute> attributeDictionary);

        IEnumerable<IViewModelAttribute> CreateAutoCompositeViewModelAttributes(Dictionary<string, IDriverAttribute> attributeDictionary, List<(string AutoTag, string ManualTag)> tagsWithAutoSwitch);
    }

    public interface ITierTwoSettingsPanelBuilder
    {
        IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromTags(IEnumerable<string> tags, Dictionary<string, IDriverAttribute> attributeDictionary);

        IEnumerable<IViewModelAttribute> CreateAutoCompositeViewModelAttributes(Dictionary<string, IDriverAttribute> attributeDictionary, List<(string AutoTag, string ManualTag)> tagsWithAutoSwitch);

        IEnumerable<IViewModelAttribute> CreateGroupWithAttributes(string title, IEnumerable<IViewModelAttribute> viewModelAttributes);

        /// <summary>A titled group per entry; the entry with an empty title adds its items ungrouped.</summary>
        IEnumerable<IViewModelAttribute> CreateGroupViewModelAttributes(Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IList<string>> groupsKeyValuePair);

        /// <summary>The count and index settings of the collection under the index tag, then a group per repeat.</summary>
        IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromCollection(string indexAttributeTag, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary, List<string> hiddenAttributeTags);

        IInstrumentPanelsTierTwoListItem CreateRepeatedCapabilityUI(string title, string identifier, List<IRepeatedAttributesCollection> repeatedAttributesCollections, ViewModelAttributeListCreatorDelegate viewModelAttributeListCreator);
    }

    /// <summary>The host's builder for both tiers and for the trigger section.</summary>
    public sealed class SettingsPanelBuilder : ITierOneSettingsPanelBuilder, ITierTwoSettingsPanelBuilder, ISettingsPanelViewModelAttributeBuilder
    {
        public List<IViewModelAttribute> Items { get; } = new List<IViewModelAttribute>();

        public void AddItem(IViewModelAttribute viewModelAttribute) => Items.Add(viewModelAttribute);

        public IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromTags(IEnumerable<IEnumerable<string>> rowsOfTags, Dictionary<string, IDriverAttribute> attributeDictionary) =>
            rowsOfTags.SelectMany(row => CreateViewModelAttributesFromTags(row, attributeDictionary)).ToList();

        public IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromTags(IEnumerable<string> tags, Dictionary<string, IDriverAttribute> attributeDictionary) =>
            tags.Select(tag => tag.Length == 0 ? new ViewModelAttribute(string.Empty, null, Array.Empty<IViewModelAttribute>()) : Item(attributeDictionary[tag])).ToList();

        public IEnumerable<IViewModelAttribute> CreateAutoCompositeViewModelAttributes(Dictionary<string, IDriverAttribute> attributeDictionary, List<(string AutoTag, string ManualTag)> tagsWithAutoSwitch) =>
            tagsWithAutoSwitch.Select(pair => (IViewModelAttribute)new ViewModelAttribute(attributeDictionary[pair.ManualTag].DisplayName, attributeDictionary[pair.ManualTag], new[] { Item(attributeDictionary[pair.AutoTag]) })).ToList();

        public IEnumerable<IViewModelAttribute> CreateGroupWithAttributes(string title, IEnumerable<IViewModelAttribute> viewModelAttributes) =>
            new[] { new ViewModelAttribute(title, null, viewModelAttributes) };

        public IEnumerable<IViewModelAttribute> CreateGroupViewModelAttributes(Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IList<string>> groupsKeyValuePair) =>
            groupsKeyValuePair.SelectMany(group => group.Key.Length == 0
                ? CreateViewModelAttributesFromTags(group.Value, attributeDictionary)
                : CreateGroupWithAttributes(group.Key, CreateViewModelAttributesFromTags(group.Value, attributeDictionary))).ToList();

        public IEnumerable<IViewModelAttribute> CreateViewModelAttributesFromCollection(string indexAttributeTag, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary, List<string> hiddenAttributeTags)
        {
            var collection = attributeCollectionDictionary[indexAttributeTag];
            var items = new[] { collection.NumberOfRepeatsAttribute, collection.IndexAttribute }
                .Where(attribute => !hiddenAttributeTags.Contains(attribute.Tag))
                .Select(Item)
                .ToList();
            var groups = collection.Groups.Select((group, index) => new ViewModelAttribute($"{collection.IndexAttribute.DisplayName} {index}", null, group.Attributes.Select(Item)));
            return items.Concat(groups).ToList();
        }

        public IInstrumentPanelsTierTwoListItem CreateRepeatedCapabilityUI(string title, string identifier, List<IRepeatedAttributesCollection> repeatedAttributesCollections, ViewModelAttributeListCreatorDelegate viewModelAttributeListCreator) =>
            InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoListItem(title, identifier, viewModelAttributeListCreator);

        private static IViewModelAttribute Item(IDriverAttribute attribute) =>
            new ViewModelAttribute(attribute.DisplayName, attribute, Array.Empty<IViewModelAttribute>());
    }

    public interface IModeSettingsPanel
    {
        string ModeName { get; }

        /// <summary>Adds the tier-one trigger items inside the header scope that the host's action opens.</summary>
        void CreateTriggerSection(ISettingsPanelViewModelAttributeBuilder builder, ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Func<IEnumAttribute<long>, IBooleanAttribute, IDisposable> createTriggerHeaderSectionAction);

        ViewModelAttributeListCreatorDelegate CreateTriggerTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary);

        IEnumerable<IInstrumentPanelsTierTwoListItem> CreateAdditionalModeTierTwoListItems(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);
    }

    public interface IModeSettingsPanelMultipleMeasurements : IModeSettingsPanel
    {
        string PersonalityTier2PanelIdentifier { get; }

        IEnumerable<IViewModelAttribute> CreatePersonalityTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary);

        ViewModelAttributeListCreatorDelegate CreateFrequencyTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);

        ViewModelAttributeListCreatorDelegate CreateAmplitudeTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);

        ViewModelAttributeListCreatorDelegate CreateBandwidthTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);
    }

    /// <summary>The host's mode panel: the instrument's own settings, laid out in groups the mode places.</summary>
    public abstract class BaseRFSigAnModeSettingsPanel : IModeSettingsPanel
    {
        private readonly RFmxAttributeInfo _selectedPortAttributeInfo;
        private readonly RFmxAttributeInfo _deembeddingFilePathAttributeInfo;

        protected BaseRFSigAnModeSettingsPanel(RFmxAttributeInfo selectedPortAttributeInfo, RFmxAttributeInfo deembeddingFilePathAttributeInfo)
        {
            _selectedPortAttributeInfo = selectedPortAttributeInfo;
            _deembeddingFilePathAttributeInfo = deembeddingFilePathAttributeInfo;
        }

        public abstract string ModeName { get; }

        public abstract void CreateTriggerSection(ISettingsPanelViewModelAttributeBuilder builder, ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Func<IEnumAttribute<long>, IBooleanAttribute, IDisposable> createTriggerHeaderSectionAction);

        public abstract ViewModelAttributeListCreatorDelegate CreateTriggerTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary);

        public abstract IEnumerable<IInstrumentPanelsTierTwoListItem> CreateAdditionalModeTierTwoListItems(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary);

        protected IEnumerable<IViewModelAttribute> CreateInstrumentTier2FrequencyReferenceGroup(ITierTwoSettingsPanelBuilder builder, Dictionary<string, IDriverAttribute> attributeDictionary) =>
            InstrumentGroup(builder, attributeDictionary, "Frequency Reference", InstrAttributeTag.FrequencyReferenceSource.ToString());

        protected IEnumerable<IViewModelAttribute> CreateInstrumentTier2LOGroup(ITierTwoSettingsPanelBuilder builder, Dictionary<string, IDriverAttribute> attributeDictionary) =>
            InstrumentGroup(builder, attributeDictionary, "LO", InstrAttributeTag.LOSource.ToString());

        /// <summary>The stand-in instrument has a single LO, so there are no repeated LO settings to show.</summary>
        protected IEnumerable<IViewModelAttribute> CreateInstrumentTier2RepeatedLOGroup(ITierTwoSettingsPanelBuilder builder, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary) =>
            Enumerable.Empty<IViewModelAttribute>();

        protected IEnumerable<IViewModelAttribute> CreateInstrumentTier2FrequencySettlingGroup(ITierTwoSettingsPanelBuilder builder, Dictionary<string, IDriverAttribute> attributeDictionary) =>
            InstrumentGroup(builder, attributeDictionary, "Frequency Settling", InstrAttributeTag.FrequencySettling.ToString());

        protected IEnumerable<IViewModelAttribute> CreateDeembeddingViewModelAttributeList(ITierTwoSettingsPanelBuilder builder, Dictionary<string, IDriverAttribute> attributeDictionary) =>
            InstrumentGroup(builder, attributeDictionary, "De-embedding", _deembeddingFilePathAttributeInfo.Tag);

        protected IEnumerable<IViewModelAttribute> GetAmplitudeTier2Attributes(ITierTwoSettingsPanelBuilder builder, Dictionary<string, IDriverAttribute> attributeDictionary) =>
            builder.CreateViewModelAttributesFromTags(new[] { _selectedPortAttributeInfo.Tag, InstrAttributeTag.MechanicalAttenuation.ToString() }, attributeDictionary);

        protected IEnumerable<IViewModelAttribute> CreateInstrumentTier2BandwidthGroup(ITierTwoSettingsPanelBuilder builder, Dictionary<string, IDriverAttribute> attributeDictionary, string groupTitle) =>
            InstrumentGroup(builder, attributeDictionary, groupTitle, InstrAttributeTag.IFBandwidth.ToString());

        protected IEnumerable<IViewModelAttribute> CreateInstrumentTier2StartTriggerGroup(ITierTwoSettingsPanelBuilder builder, Dictionary<string, IDriverAttribute> attributeDictionary) =>
            InstrumentGroup(builder, attributeDictionary, "Start Trigger", InstrAttributeTag.StartTriggerSource.ToString());

        protected IEnumerable<IViewModelAttribute> CreateInstrumentTier2AdvanceTriggerGroup(ITierTwoSettingsPanelBuilder builder, Dictionary<string, IDriverAttribute> attributeDictionary) =>
            InstrumentGroup(builder, attributeDictionary, "Advance Trigger", InstrAttributeTag.AdvanceTriggerSource.ToString());

        private static IEnumerable<IViewModelAttribute> InstrumentGroup(ITierTwoSettingsPanelBuilder builder, Dictionary<string, IDriverAttribute> attributeDictionary, string title, string tag) =>
            builder.CreateGroupWithAttributes(title, builder.CreateViewModelAttributesFromTags(new[] { tag }, attributeDictionary));
    }
}

namespace NationalInstruments.MeasurementStudioVNext
{
    using NationalInstruments.InstrumentFramework.RFSigAn;

    public interface ISettingsPanelViewModelAttributeBuilder
    {
        void AddItem(IViewModelAttribute viewModelAttribute);
    }
}
