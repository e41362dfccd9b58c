/*
 * Defines the TD-SCDMA settings panel layout. Static tag tables describe the tier-1 personality
 * and trigger sections and the tier-2 frequency and amplitude panels. Most tier-2 methods return a
 * delegate instead of a list, so tag lookups against the attribute dictionary happen only when the
 * delegate is invoked. Instrument-level groups (frequency reference, LO, settling, bandwidth,
 * start and advance triggers, de-embedding) come from base-class helpers and are appended after
 * the mode's own tags. The channel panel fetches its collection under the same tag the collections
 * file gives its "Channel Index" attribute, then adds the common channel settings after the
 * repeated rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.MeasurementStudioVNext;
using NationalInstruments.InstrumentFramework.RFmx.Tdscdma;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Internal
{
    internal sealed class ModeSettingsPanel : BaseRFSigAnModeSettingsPanel, IModeSettingsPanelMultipleMeasurements
    {
        /// <summary>
        /// Title of the group that holds the base class's advanced amplitude and bandwidth
        /// attributes.
        /// </summary>
        private const string AdvancedBlock = "Advanced";

        /// <summary>
        /// Key of the amplitude group that holds the auto-level tags.
        /// </summary>
        private const string AutoLevelBlock = "Auto Level";

        /// <summary>
        /// Each inner array is one row of tags for the tier-1 builder. This section has two rows of
        /// two entries, and the second entry of the first row is an empty string.
        /// </summary>
        private static readonly string[][] _personalitySectionTier1Tags = new[]
        {
            new[]
            {
                AttributeTag.CenterFrequency.ToString(),
                ""
            },
            new[]
            {
                AttributeTag.ReferenceLevel.ToString(),
                AttributeTag.AutoLevel_ActionButton.ToString()
            }
        };

        /// <summary>
        /// A single row of four trigger tags, built into the tier-1 trigger section under its
        /// header.
        /// </summary>
        private static readonly string[][] _triggerSectionTier1Tags = new[]
        {
            new[]
            {
                AttributeTag.Trigger_IQPowerEdge_Level.ToString(),
                AttributeTag.Trigger_Delay.ToString(),
                AttributeTag.Trigger_MinimumQuietTime_Duration.ToString(),
                AttributeTag.Trigger_DigitalEdge_Source.ToString(),
            }
        };

        /// <summary>
        /// Mode frequency tags passed to the tier-2 builder before any instrument frequency groups.
        /// </summary>
        private static readonly IEnumerable<string> _frequencyTier2Tags = new List<string>
        {
                    AttributeTag.CenterFrequency.ToString(),
                    InstrAttributeTag.FrequencyOffset.ToString()
        };

        /// <summary>
        /// Passes both attribute infos to the base panel without changes.
        /// </summary>
        public ModeSettingsPanel(RFmxAttributeInfo selectedPortAttributeInfo, RFmxAttributeInfo deembeddingFilePathAttributeInfo) :
            base(selectedPortAttributeInfo, deembeddingFilePathAttributeInfo)
        {
        }

        /// <summary>
        /// Display name of the mode, which differs from the "TDSCDMASignal" key used in the
        /// attribute selector dictionaries.
        /// </summary>
        public override string ModeName
        {
            get
            {
                return "TD-SCDMA";
            }
        }

        /// <summary>
        /// Taken from the resource label that also titles the channel panel's list item.
        /// </summary>
        public string PersonalityTier2PanelIdentifier
        {
            get
            {
                return RFmx.Tdscdma.Resources.Strings.TdscdmaLabel;
            }
        }

        // Define attribute visibility for Tier 1 Personality panel.
        public IEnumerable<IViewModelAttribute> CreatePersonalityTier1ViewModelAttributes(ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            // A new list is built on each call from the static personality tag rows.
            var list = new List<IViewModelAttribute>();
            list.AddRange(tierOneSettingsPanelBuilder.CreateViewModelAttributesFromTags(_personalitySectionTier1Tags, attributeDictionary));

            return list;
        }

        /// <summary>
        /// Builds the view-model items first. It then opens the header scope with the Trigger_Type
        /// enum and the force-trigger boolean, and adds the items while that scope is open; the
        /// scope is disposed after the last item. The dictionary indexer throws if either tag is
        /// missing, and "as" yields null if an entry has another attribute type.
        /// </summary>
        public override void CreateTriggerSection(ISettingsPanelViewModelAttributeBuilder builder,
            ITierOneSettingsPanelBuilder tierOneSettingsPanelBuilder,
            Dictionary<string, IDriverAttribute> attributeDictionary,
            Func<IEnumAttribute<long>, IBooleanAttribute, IDisposable> createTriggerHeaderSectionAction)
        {
            var list = new List<IViewModelAttribute>();
            list.AddRange(tierOneSettingsPanelBuilder.CreateViewModelAttributesFromTags(_triggerSectionTier1Tags, attributeDictionary));
            using (var headerBuilderScope = createTriggerHeaderSectionAction(attributeDictionary[AttributeTag.Trigger_Type.ToString()] as IEnumAttribute<long>, attributeDictionary[ForceTriggerAttribute.ForceTriggerAttributeTag] as IBooleanAttribute))
            {
                foreach (var item in list)
                {
                    builder.AddItem(item);
                }
            }
        }

        // Define Tier 2 Frequency panel layout
        public ViewModelAttributeListCreatorDelegate CreateFrequencyTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            // Deferred: lookups run on each invocation. The order is mode tags, frequency
            // reference, LO, repeated LO (the only step that reads the collection dictionary),
            // then settling.
            return () =>
            {
                var list = new List<IViewModelAttribute>();

                list.AddRange(tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromTags(_frequencyTier2Tags.Select(x => x.ToString()), attributeDictionary));

                list.AddRange(CreateInstrumentTier2FrequencyReferenceGroup(tierTwoSettingsPanelBuilder, attributeDictionary));

                list.AddRange(CreateInstrumentTier2LOGroup(tierTwoSettingsPanelBuilder, attributeDictionary));

                list.AddRange(CreateInstrumentTier2RepeatedLOGroup(tierTwoSettingsPanelBuilder, attributeCollectionDictionary));

                list.AddRange(CreateInstrumentTier2FrequencySettlingGroup(tierTwoSettingsPanelBuilder, attributeDictionary));

                return list;
            };
        }

        /// <summary>
        /// Reference-level tags that form the ungrouped block ahead of the auto-level block.
        /// </summary>
        private static readonly IEnumerable<string> _amplitudeTier2TagsBeforeAutoLevel = new List<string>{
                    AttributeTag.ReferenceLevel.ToString(),
                    AttributeTag.ExternalAttenuation.ToString(),
                    AttributeTag.ReferenceLevelHeadroom.ToString()
                };
        /// <summary>
        /// The auto-level button appears here and in the tier-1 personality row.
        /// </summary>
        private static readonly IEnumerable<string> _autoLevelTier2Tags = new List<string>
        {
                    AttributeTag.AutoLevel_ActionButton.ToString(),
                    AttributeTag.AutoLevel_Measurement_Interval.ToString(),
                    AttributeTag.Advanced_AutoLevelInitialReferenceLevel.ToString()
        };

        /// <summary>
        /// Maps a group key to its tag list. The first block uses string.Empty as its key and the
        /// second uses "Auto Level". The lists are materialized once, when the class is
        /// initialized.
        /// </summary>
        private static readonly Dictionary<string, IList<string>> _amplitudeTier2TagsBeforeAutoLevelAndAutoLevel =
            new Dictionary<string, IList<string>>
        {
            {string.Empty, _amplitudeTier2TagsBeforeAutoLevel.Select(x => x.ToString()).ToList()},
            {AutoLevelBlock, _autoLevelTier2Tags.Select(x => x.ToString()).ToList()}
        };

        // Define Tier 2 Amplitude panel layout.
        public ViewModelAttributeListCreatorDelegate CreateAmplitudeTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            // Builds in this order: the two keyed amplitude blocks, then de-embedding, then the
            // base class's advanced amplitude attributes wrapped in an "Advanced" group.
            return () =>
            {
                var list = new List<IViewModelAttribute>();
                list.AddRange(tierTwoSettingsPanelBuilder.CreateGroupViewModelAttributes(attributeDictionary: attributeDictionary, groupsKeyValuePair: _amplitudeTier2TagsBeforeAutoLevelAndAutoLevel));

                list.AddRange(CreateDeembeddingViewModelAttributeList(tierTwoSettingsPanelBuilder, attributeDictionary));

                list.AddRange(tierTwoSettingsPanelBuilder.CreateGroupWithAttributes(AdvancedBlock, GetAmplitudeTier2Attributes(tierTwoSettingsPanelBuilder, attributeDictionary)));

                return list;
            };
        }

        // Define Tier 2 Bandwidth panel layout.
        public ViewModelAttributeListCreatorDelegate CreateBandwidthTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            // Everything in the bandwidth panel comes from the base helper, with its advanced
            // items titled "Advanced".
            return () =>
            {
                 return CreateInstrumentTier2BandwidthGroup(tierTwoSettingsPanelBuilder, attributeDictionary, AdvancedBlock);
            };
        }

        // Define Tier 2 Trigger panel layout.
        public override ViewModelAttributeListCreatorDelegate CreateTriggerTier2ViewModelAttributeListCreatorDelegate(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            // Built once per call of this method and captured by the returned delegate, so every
            // invocation reuses the same list.
            var triggerTier2Tags = new List<string>
            {
                    AttributeTag.Trigger_Type.ToString(),
                    AttributeTag.Trigger_IQPowerEdge_Source.ToString(),
                    AttributeTag.Trigger_IQPowerEdge_LevelType.ToString(),
                    AttributeTag.Trigger_IQPowerEdge_Level.ToString(),
                    AttributeTag.Trigger_IQPowerEdge_Slope.ToString(),
                    AttributeTag.Trigger_DigitalEdge_Source.ToString(),
                    AttributeTag.Trigger_DigitalEdge_Edge.ToString(),
                    AttributeTag.Trigger_Delay.ToString(),
                    AttributeTag.Trigger_MinimumQuietTime_Mode.ToString(),
                    AttributeTag.Trigger_MinimumQuietTime_Duration.ToString(),
                    InstrAttributeTag.CommonTriggerAttributeTag.ToString()
            };

            return () =>
            {
                var list = new List<IViewModelAttribute>();
                list.AddRange(tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromTags(triggerTier2Tags, attributeDictionary));

                // Instrument start-trigger and advance-trigger groups follow the mode trigger
                // tags.
                list.AddRange(CreateInstrumentTier2StartTriggerGroup(tierTwoSettingsPanelBuilder, attributeDictionary));
                list.AddRange(CreateInstrumentTier2AdvanceTriggerGroup(tierTwoSettingsPanelBuilder, attributeDictionary));

                return list;
            };
        }

        //Define additional Mode Tier 2 list items.
        //Like Advance, Meas List, Repeated collections
        public override IEnumerable<IInstrumentPanelsTierTwoListItem> CreateAdditionalModeTierTwoListItems(ITierTwoSettingsPanelBuilder tierTwoSettingsPanelBuilder, Dictionary<string, IDriverAttribute> attributeDictionary, Dictionary<string, IRepeatedAttributesCollection> attributeCollectionDictionary)
        {
            // Looked up right away when this method runs, unlike the lookups inside the delegate.
            // A missing key throws at this point.
            var channelCollection = attributeCollectionDictionary[AttributeTag.Channel_UserDefined_ChannelIndex.ToString()];
            ViewModelAttributeListCreatorDelegate createViewModelAttributeListFunction =
                () =>
                {
                    // Keeps the channel-count attribute out of the rows built from the collection.
                    List<string> hideList = new List<string> { AttributeTag.Channel_UserDefined_NumberofChannels.ToString() };
                    var repeat1 = tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromCollection(AttributeTag.Channel_UserDefined_ChannelIndex.ToString(), attributeCollectionDictionary, hideList).ToList();


                    var list = new List<IViewModelAttribute>();
                    list.AddRange(repeat1);

                    // Mode-wide channel settings placed after the per-channel rows.
                    var commonTier2Tags = new[]
                    {
                        AttributeTag.Channel_ConfigurationMode,
                        AttributeTag.Scrambling_Uplink_Code,
                        AttributeTag.Midamble_AutoDetectionMode,
                        AttributeTag.Midamble_Shift,
                        AttributeTag.MaximumNumberofUsers,
                        AttributeTag.PilotCode

                    };

                    list.AddRange(tierTwoSettingsPanelBuilder.CreateViewModelAttributesFromTags(commonTier2Tags.Select(x => x.ToString()), attributeDictionary));

                    return list;
                };

            // Returns exactly one list item. The resource label is passed as both of its first two
            // arguments, and the single channel collection is paired with the deferred row builder
            // above.
            return new IInstrumentPanelsTierTwoListItem[]
            {
                tierTwoSettingsPanelBuilder.CreateRepeatedCapabilityUI(
                    RFmx.Tdscdma.Resources.Strings.TdscdmaLabel,
                    RFmx.Tdscdma.Resources.Strings.TdscdmaLabel,
                    new List<IRepeatedAttributesCollection>{channelCollection},
                    createViewModelAttributeListFunction)
            };
        }

    }
}
