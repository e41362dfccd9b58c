#pragma warning disable 108

using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Internal
{
    internal static class ModeRepeatedAttributesCollections
    {
        /// <summary>
        /// Serves as the display folder for every attribute here and as the selector key that
        /// carries the channel index in each per-channel attribute.
        /// </summary>
        const string ChannelModeFolder = "Channel";
        /// <summary>
        /// Paired with 0 in every selector dictionary in this file, so all attributes address the
        /// same mode instance.
        /// </summary>
        const string ModeName = "TDSCDMASignal";
        /// <summary>
        /// The count attribute and the five per-channel attributes each take a distinct id from
        /// this consecutive block. The "Channel Index" attribute is created with id 0 instead.
        /// </summary>
        const int NumberOfChannelsPropertyId = 7340052;
        const int SlotIndexPropertyId = 7340053;
        const int ChannelTypePropertyId = 7340054;
        const int ModulationTypePropertyId = 7340055;
        const int SlotFormatPropertyId = 7340056;
        const int ChannelizationCodePropertyId = 7340057;

        /// <summary>
        /// Returns a new list on each call, holding exactly one collection, the channel collection.
        /// </summary>
        public static IEnumerable<IRepeatedAttributesCollection> CreateRepeatedAttributesCollections()
        {
            var repeatedAttributesCollections = new List<IRepeatedAttributesCollection>();
            // The count attribute is a coercible integer over 0 to int.MaxValue, so zero channels
            // is accepted. The index attribute offers a single choice, 0 shown as "0". Neither
            // selector dictionary has a "Channel" entry, because these two describe the collection
            // itself and not one channel.
            repeatedAttributesCollections.Add
                (RepeatedAttributesCollectionFactory.CreateRepeatedAttributesCollection(
                    AttributeFactory.CreateIntegerCoercibleAttribute(
                        AttributeAccess.UserSetting,
                        UpdateBehavior.Commit,
                        NumberOfChannelsPropertyId,
                        new Dictionary<string, int>() { { ModeName, 0 }, },
                        true,
                        false,
                        "Number of Channels",
                        AttributeTag.Channel_UserDefined_NumberofChannels.ToString(),
                        ChannelModeFolder,
                        new ChannelConfigurationModeStateChecker(),
                        0,
                        new DefaultMetricUnitsChecker(Units.None),
                        new Range(0, int.MaxValue),
                        true
                        ),
                    AttributeFactory.CreateEnumAttribute<long>(
                        AttributeAccessBehavior.MonitorModeReadOnly,
                        UpdateBehavior.Initiate,
                        0,
                        new Dictionary<string, int>() { { ModeName, 0 }, },
                        false,
                        false,
                        "Channel Index",
                        AttributeTag.Channel_UserDefined_ChannelIndex.ToString(),
                        ChannelModeFolder,
                        new ChannelConfigurationModeStateChecker(),
                        new Dictionary<long, string>() { { 0, "0" } },
                        0,
                        true,
                        false
                        ),
                    CreateChannelInstance
                    ));

            // Callers receive one collection, whose key in the settings panel is the Channel Index
            // tag.
            return repeatedAttributesCollections;
        }

        /// <summary>
        /// Builds one channel's group from its index: the five attributes from
        /// CreateChannelAttributes plus an empty nested-collection list.
        /// </summary>
        public static IRepeatedAttributeGroup CreateChannelInstance
            (IRepeatedAttributesCollection parent, int index)
        {

            var channelAttributes = CreateChannelAttributes(index);
            // Capacity 0 and no items, because a channel holds no repeated sub-collections.
            var nestedCollections = new List<IRepeatedAttributesCollection>(0);

            return RepeatedAttributeGroupFactory.CreateRepeatedAttributeGroup(channelAttributes, nestedCollections);
        }

        /// <summary>
        /// Creates channel type, slot index, modulation type, slot format and channelization code,
        /// in that order. Every attribute gets its own selector dictionary. For index 2 that
        /// dictionary is {"TDSCDMASignal": 0, "Channel": 2}, which ties the attribute to that
        /// channel's copy. Each call also creates new checker instances.
        /// </summary>
        static List<IDriverAttribute> CreateChannelAttributes(int index)
        {
            var attributesList = new List<IDriverAttribute>();
            // The enum keys are longs 0 to 3, and each maps to the label shown. A value outside 0
            // to 3 has no label in this map.
            attributesList.Add(
                AttributeFactory.CreateEnumAttribute<long>(
                    AttributeAccess.UserSetting,
                            UpdateBehavior.Commit,
                            ChannelTypePropertyId,
                            new Dictionary<string, int>(){{ModeName, 0},{ChannelModeFolder,index}},
                            true,
                            false,
                            "Channel Type",
                            AttributeTag.Channel_UserDefined_ChannelType.ToString(),
                                ChannelModeFolder,
                            new ChannelConfigurationModeStateChecker(),
                            new Dictionary<long, string>()
                            {
                                { 0, "Idle" },
                                { 1, "DPCH" },
                                { 2, "EDCH" },
                                { 3, "HSSICH" }
                            },
                            0,
                            true,
                            false
                                    ));

            // Slot index is limited by a range checker built over 0 and 6.
            attributesList.Add(
                    AttributeFactory.CreateIntegerAttribute(
                            AttributeAccess.UserSetting,
                            UpdateBehavior.Commit,
                            SlotIndexPropertyId,
                            new Dictionary<string, int>(){{ModeName, 0},{ChannelModeFolder,index}},
                            true,
                            false,
                            "Slot Index",
                            AttributeTag.Channel_UserDefined_SlotIndex.ToString(),
                                ChannelModeFolder,
                            new ChannelConfigurationModeStateChecker(),
                            0,
                            new DefaultMetricUnitsChecker(Units.None),
                            new DefaultIntegerRangeChecker(0, 6),
                            true
                    ));

            // Modulation type offers three choices, keyed 0 to 2.
            attributesList.Add(
                    AttributeFactory.CreateEnumAttribute<long>(
                            AttributeAccess.UserSetting,
                            UpdateBehavior.Commit,
                            ModulationTypePropertyId,
                            new Dictionary<string, int>(){{ModeName, 0},{ChannelModeFolder,index}},
                            true,
                            false,
                            "Modulation Type",
                            AttributeTag.Channel_UserDefined_ModulationType.ToString(),
                                ChannelModeFolder,
                            new ChannelConfigurationModeStateChecker(),
                            new Dictionary<long, string>()
                            {
                                { 0, "QPSK" },
                                { 1, "8PSK" },
                                { 2, "16QAM" }
                            },
                            0,
                            true,
                            false
                    ));

            // The range checker spans the full int range, so slot format has no bounds beyond int
            // itself.
            attributesList.Add(
                    AttributeFactory.CreateIntegerAttribute(
                            AttributeAccess.UserSetting,
                            UpdateBehavior.Commit,
                            SlotFormatPropertyId,
                            new Dictionary<string, int>(){{ModeName, 0},{ChannelModeFolder,index}},
                            true,
                            false,
                            "Slot Format",
                            AttributeTag.Channel_UserDefined_SlotFormat.ToString(),
                                ChannelModeFolder,
                            new ChannelConfigurationModeStateChecker(),
                            0,
                            new DefaultMetricUnitsChecker(Units.None),
                            new DefaultIntegerRangeChecker(int.MinValue, int.MaxValue),
                            true
                    ));

            // The range checker is built over 1 and 16. The value 1 passed ahead of the units
            // checker differs from the 0 used by the other integer attributes and sits at the
            // bottom of that range.
            attributesList.Add(
                    AttributeFactory.CreateIntegerAttribute(
                            AttributeAccess.UserSetting,
                            UpdateBehavior.Commit,
                            ChannelizationCodePropertyId,
                            new Dictionary<string, int>(){{ModeName, 0},{ChannelModeFolder,index}},
                            true,
                            false,
                            "Channelization Code",
                            AttributeTag.Channel_UserDefined_ChannelizationCode.ToString(),
                                ChannelModeFolder,
                            new ChannelConfigurationModeStateChecker(),
                            1,
                            new DefaultMetricUnitsChecker(Units.None),
                            new DefaultIntegerRangeChecker(1, 16),
                            true
                    ));

            // The list order here is the order in which the group receives the attributes.
            return attributesList;
        }
    }
}
