/*
 * Checks the TD-SCDMA mode as a whole. MEF composition must find one mode with its metadata and
 * five measurements, and each measurement's enabled attribute must carry the identifier listed in
 * _identifiersByName. Other tests cover the mode-level settings: defaults and ranges, trigger and
 * midamble visibility, the auto-level action, and the repeated channel collection. They also check
 * the lists the mode factory gives the host and the tags the mode settings panel builds from the
 * host's attribute and collection dictionaries. Each test starts from a fresh TestHost.Create.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.RFmx.InstrMX;
using Xunit;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Tests
{
    public class ModeTests
    {
        /// <summary>
        /// Expected measurement names with the identifiers of their enabled attributes. Both tests
        /// that use it sort by name before comparing, so dictionary order does not matter.
        /// </summary>
        private static readonly Dictionary<string, int> _identifiersByName = new Dictionary<string, int>
        {
            { "Adjacent Channel Power", 7344128 },
            { "Channel Power", 7352320 },
            { "Occupied Bandwidth", 7364608 },
            { "Spectral Emission Mask", 7372800 },
            { "Modulation Accuracy", 7409664 },
        };

        [Fact]
        public void MefFindsTheModeWithItsMetadataAndItsFiveMeasurementsOnly()
        {
            // Single throws unless composing both assemblies yields exactly one mode factory.
            var mode = ModeHost.ComposeModeFactories(typeof(ModeFactory).Assembly, typeof(TestHost).Assembly).Single();

            // Checks the mode's name, display name and weight as one tuple.
            Assert.Equal(("Tdscdma", "TD-SCDMA", 13.0), (mode.Metadata.ModeName, mode.Metadata.ModeDisplayName, mode.Metadata.Weight));
            // The supported measurements are exactly these five names, so the factory exported for
            // another mode in the test assembly is not among them.
            Assert.Equal(_identifiersByName.Keys.OrderBy(name => name), mode.Value.GetSupportedMeasurements().OrderBy(name => name));
            Assert.Equal(_identifiersByName.OrderBy(pair => pair.Key), mode.Value.MeasurementEnabledAttributeIdentifiersByName.OrderBy(pair => pair.Key));
        }

        [Fact]
        public void EachMeasurementIsEnabledByTheAttributeItsFactoryNames()
        {
            var host = TestHost.Create();

            // Pairs each built measurement's name with its enabled attribute identifier, then
            // compares the sorted pairs with the expected table.
            Assert.Equal(_identifiersByName.OrderBy(pair => pair.Key), host.Measurements.Select(measurement => KeyValuePair.Create(measurement.Name, measurement.MeasurementEnabledAttribute.Identifier)).OrderBy(pair => pair.Key));
            // No other attribute, All Traces Enabled included, writes the driver's enabled attribute.
            Assert.All(host.Measurements, measurement => Assert.Single(host.Attributes, attribute => attribute.RFmxId == measurement.MeasurementEnabledAttribute.RFmxId));
        }

        [Fact]
        public void ModeSettingsCarryTheirDefaultsAndRefuseValuesOutOfRange()
        {
            var host = TestHost.Create();

            // Checks mode defaults, including IQ power edge as the trigger type and PXI_Trig0 as
            // the digital edge source.
            Assert.Equal(1.91e9, host.Get(AttributeTag.CenterFrequency).Value);
            Assert.Equal((long)RFmxTriggerType.IQPowerEdge, host.Get(AttributeTag.Trigger_Type).Value);
            Assert.Equal("PXI_Trig0", host.Get(AttributeTag.Trigger_DigitalEdge_Source).Value);
            Assert.Equal(16L, host.Get(AttributeTag.MaximumNumberofUsers).Value);
            Assert.Equal(8L, host.Get(AttributeTag.Midamble_Shift).Value);
            // 127 is accepted and 128 refused, and the refused write leaves 127 in place. A user
            // count of 3 is also refused.
            host.Set(AttributeTag.Scrambling_Uplink_Code, 127L);
            Assert.Throws<ArgumentOutOfRangeException>(() => host.Set(AttributeTag.Scrambling_Uplink_Code, 128L));
            Assert.Throws<ArgumentOutOfRangeException>(() => host.Set(AttributeTag.MaximumNumberofUsers, 3L));
            Assert.Equal(127L, host.Get(AttributeTag.Scrambling_Uplink_Code).Value);
        }

        [Fact]
        public void TriggerSettingsShowForTheirTriggerTypeOnly()
        {
            var host = TestHost.Create();
            // Trigger settings split by trigger type: these three belong to IQ power edge and
            // these two to digital edge.
            var iqPowerEdge = new[] { AttributeTag.Trigger_IQPowerEdge_Level, AttributeTag.Trigger_IQPowerEdge_Source, AttributeTag.Trigger_MinimumQuietTime_Duration };
            var digitalEdge = new[] { AttributeTag.Trigger_DigitalEdge_Source, AttributeTag.Trigger_DigitalEdge_Edge };

            Assert.All(iqPowerEdge, tag => Assert.True(host.Visible(tag)));
            Assert.All(digitalEdge, tag => Assert.False(host.Visible(tag)));
            // Under IQ power edge, the minimum quiet time is visible but disabled.
            Assert.False(host.Enabled(AttributeTag.Trigger_MinimumQuietTime_Duration));

            // Switching to digital edge swaps which group is visible, and the delay stays visible.
            host.Set(AttributeTag.Trigger_Type, (long)RFmxTriggerType.DigitalEdge);
            Assert.All(iqPowerEdge, tag => Assert.False(host.Visible(tag)));
            Assert.All(digitalEdge, tag => Assert.True(host.Visible(tag)));
            Assert.True(host.Visible(AttributeTag.Trigger_Delay));

            // With no trigger, the delay and the force-trigger attribute are hidden. Force-trigger
            // is looked up by its own tag constant rather than an AttributeTag.
            host.Set(AttributeTag.Trigger_Type, (long)RFmxTriggerType.None);
            Assert.False(host.Visible(AttributeTag.Trigger_Delay));
            Assert.False(host.StateOf(host.AttributesByTag[ForceTriggerAttribute.ForceTriggerAttributeTag]).Visible);
        }

        [Fact]
        public void MidambleShiftShowsOnlyWhileItIsDetectedByMidambleShift()
        {
            var host = TestHost.Create();

            Assert.True(host.Visible(AttributeTag.Midamble_Shift));
            // Turning midamble auto-detection off hides the shift.
            host.Set(AttributeTag.Midamble_AutoDetectionMode, (long)MidambleAutoDetectionModeEnum.Off);
            Assert.False(host.Visible(AttributeTag.Midamble_Shift));
        }

        [Fact]
        public void TheAutoLevelActionSetsAutoLevel()
        {
            var host = TestHost.Create();

            ((ActionAttribute)host.Get(AttributeTag.AutoLevel_ActionButton)).Execute();

            // Executing the action button sets the AutoLevel attribute to true.
            Assert.Equal(true, host.Get(AttributeTag.AutoLevel).Value);
        }

        [Fact]
        public void TheModeNamesTheAttributesThatOverrideDefaultsAreQueriedInErrorAndShapeACapture()
        {
            var host = TestHost.Create();
            var factory = host.ModeFactory;

            // The attributes that override driver defaults include the ACP and ModAcc enabled
            // attributes and every measurement's all-traces flag. The list is compared in this
            // exact order.
            Assert.Equal(
                new[] { "ACP_MeasurementEnabled", "ACP_AllTracesEnabled", "CHP_AllTracesEnabled", "ModAcc_MeasurementEnabled", "ModAcc_AllTracesEnabled", "OBW_AllTracesEnabled", "SEM_AllTracesEnabled", "SelectedPort" },
                factory.GetAttributesThatOverrideDriverDefault(host.AttributesByTag, host.CollectionsByIndexTag).Tags());
            // Only the de-embedding file path is queried while the host is in an errored state.
            Assert.Equal(new[] { "DeembeddingFilePath" }, factory.GetAttributesThatNeedToBeQueriedInErroredState(host.AttributesByTag, host.Attributes).Tags());
            // Capture-shaping attributes, in order: port, frequency, level, attenuation and
            // trigger settings.
            Assert.Equal(
                new[] { "SelectedPort", "CenterFrequency", "ReferenceLevel", "ExternalAttenuation", "Trigger_Type", "Trigger_DigitalEdge_Source", "Trigger_IQPowerEdge_Level", "Trigger_Delay" },
                factory.GetDataCaptureConfigurationAttributesTag());
            // The selected port uses this fixed identifier.
            Assert.Equal(7344125, host.AttributesByTag["SelectedPort"].Identifier);
        }

        [Fact]
        public void ChannelsFollowTheirCountAndShowOnlyWhenUserDefined()
        {
            var host = TestHost.Create();
            // The channel collection starts empty and grows to match its repeat count. Each
            // group's attributes select TDSCDMASignal 0 and the channel at that group's index.
            var channels = host.CollectionsByIndexTag[AttributeTag.Channel_UserDefined_ChannelIndex.ToString()];

            Assert.Empty(channels.Groups);
            channels.NumberOfRepeatsAttribute.Value = 3L;
            Assert.Equal(3, channels.Groups.Count);
            for (int index = 0; index < 3; index++)
            {
                Assert.All(channels.Groups[index].Attributes, attribute => Assert.Equal(new Dictionary<string, int> { { "TDSCDMASignal", 0 }, { "Channel", index } }, attribute.SelectorDictionary));
            }

            var channelType = channels.Groups[1].Attributes.GetAttributeFromTag(AttributeTag.Channel_UserDefined_ChannelType.ToString());
            // The channel settings and the count itself stay hidden until the configuration mode
            // is UserDefined.
            Assert.False(host.StateOf(channelType).Visible);
            Assert.False(host.StateOf(channels.NumberOfRepeatsAttribute).Visible);
            host.Set(AttributeTag.Channel_ConfigurationMode, (long)ChannelConfigurationModeEnum.UserDefined);
            Assert.True(host.StateOf(channelType).Visible);
            Assert.True(host.StateOf(channels.NumberOfRepeatsAttribute).Visible);

            // A negative repeat count is clamped to 0 and leaves no groups.
            channels.NumberOfRepeatsAttribute.Value = -2L;
            Assert.Equal(0L, channels.NumberOfRepeatsAttribute.Value);
            Assert.Empty(channels.Groups);
        }

        [Fact]
        public void TheModeSettingsPanelBuildsFromTheHostsDictionaries()
        {
            var host = TestHost.Create();
            // The panel is cast to the multiple-measurement interface so its tier-one, trigger and
            // tier-two builders can be called.
            var panel = (IModeSettingsPanelMultipleMeasurements)host.ModeFactory.CreateSettingsPanel();
            var builder = new SettingsPanelBuilder();
            var dictionary = host.AttributesByTag;
            var collections = host.CollectionsByIndexTag;

            var personality = panel.CreatePersonalityTier1ViewModelAttributes(builder, dictionary).ToList();
            // Tier one lists center frequency, an item with no attribute, reference level and the
            // auto-level button. The null entry comes from Attribute?.Tag.
            Assert.Equal(new[] { "CenterFrequency", null, "ReferenceLevel", "AutoLevel_ActionButton" }, personality.Select(item => item.Attribute?.Tag));

            var header = new List<IDriverAttribute>();
            // The header callback receives the trigger type and force-trigger attributes. Header
            // asserts that the builder has no items when the callback runs, so the trigger items
            // are added only after the header is made.
            panel.CreateTriggerSection(builder, builder, dictionary, (triggerType, forceTrigger) => { header.Add(triggerType); header.Add(forceTrigger); return new Header(builder); });
            Assert.Equal(new[] { "Trigger_Type", ForceTriggerAttribute.ForceTriggerAttributeTag }, header.Tags());
            // After the trigger section is built, the builder holds these trigger items in this
            // order.
            Assert.Equal(new[] { "Trigger_IQPowerEdge_Level", "Trigger_Delay", "Trigger_MinimumQuietTime_Duration", "Trigger_DigitalEdge_Source" }, builder.Items.Select(item => item.Attribute.Tag));

            // Each tier-two creator is a delegate. Calling it builds the list, and Shown flattens
            // the tree to its attributes.
            var tier2 = new[]
            {
                panel.CreateFrequencyTier2ViewModelAttributeListCreatorDelegate(builder, dictionary, collections),
                panel.CreateAmplitudeTier2ViewModelAttributeListCreatorDelegate(builder, dictionary, collections),
                panel.CreateBandwidthTier2ViewModelAttributeListCreatorDelegate(builder, dictionary, collections),
                panel.CreateTriggerTier2ViewModelAttributeListCreatorDelegate(builder, dictionary),
            }.Select(creator => TestHost.Shown(creator()).Tags().ToList()).ToList();
            Assert.Contains("FrequencyOffset", tier2[0]);
            Assert.Contains("DeembeddingFilePath", tier2[1]);
            Assert.Contains("AutoLevel_Measurement_Interval", tier2[1]);
            Assert.Contains("IFBandwidth", tier2[2]);
            Assert.Contains("CommonTriggerAttributeTag", tier2[3]);

            // With two channels, the mode's one extra tier-two item is titled TD-SCDMA. It lists
            // the slot index once per channel and leaves out the count attribute.
            collections[AttributeTag.Channel_UserDefined_ChannelIndex.ToString()].NumberOfRepeatsAttribute.Value = 2L;
            var channelItem = panel.CreateAdditionalModeTierTwoListItems(builder, dictionary, collections).Single();
            var channelTags = TestHost.Shown(channelItem.CreateViewModelAttributes()).Tags().ToList();
            Assert.Equal("TD-SCDMA", channelItem.Title);
            Assert.DoesNotContain("Channel_UserDefined_NumberofChannels", channelTags);
            Assert.Equal(2, channelTags.Count(tag => tag == "Channel_UserDefined_SlotIndex"));
            Assert.Contains("PilotCode", channelTags);
        }

        [Fact]
        public void TheModeUsesTheHostsDefaultMarkers()
        {
            var host = TestHost.Create();

            // The mode's markers match the names in the default marker collection.
            Assert.Equal(MarkerCollectionFactory.CreateDefaultMarkerCollection().MarkerNames, host.Markers.MarkerNames);
        }

        /// <summary>
        /// Disposable returned from the trigger header callback. Its constructor asserts that the
        /// builder is still empty, and Dispose does nothing.
        /// </summary>
        private sealed class Header : IDisposable
        {
            public Header(SettingsPanelBuilder builder)
            {
                Assert.Empty(builder.Items);
            }

            public void Dispose()
            {
            }
        }
    }
}
