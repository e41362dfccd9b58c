/*
 * Builds the driver attributes for the TD-SCDMA mode and picks named subsets of them for callers.
 * CreateModeAttributes creates things in a fixed order. It makes the auto-level measurement
 * interval first, then the auto-level attribute that takes it, then an action attribute whose
 * action writes true to that same auto-level attribute. It adds all three after the signal,
 * trigger, channel and midamble settings. Most attributes are bound to the signal configuration
 * name with index 0 and grouped under the mode folder. The three tag arrays feed the lookup
 * methods, which resolve tags through a caller-built dictionary keyed by each tag's ToString().
 */
namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Internal
{
    using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
    using NationalInstruments.InstrumentFramework.RFSigAn;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Holds no mutable state: the tag arrays are only read, and CreateModeAttributes constructs
    /// its state checkers afresh on each call, so attributes from separate calls never share those
    /// checker instances.
    /// </summary>
    internal static class ModeAttributes
    {
        /// <summary>
        /// Tags whose attributes GetAttributesThatOverrideDriverDefault returns, in this order.
        /// Several of them, such as SelectedPort and the ACP, CHP, ModAcc, OBW and SEM entries, are
        /// not built by CreateModeAttributes. The dictionary passed to that method must therefore
        /// hold attributes from a wider set than this class creates, or the lookup throws.
        /// </summary>
        private static readonly AttributeTag[] _attributeTagsThatOverrideDriverDefault =
        {
            AttributeTag.ACP_MeasurementEnabled,
            AttributeTag.ACP_AllTracesEnabled,
            AttributeTag.CHP_AllTracesEnabled,
            AttributeTag.ModAcc_MeasurementEnabled,
            AttributeTag.ModAcc_AllTracesEnabled,
            AttributeTag.OBW_AllTracesEnabled,
            AttributeTag.SEM_AllTracesEnabled,
            AttributeTag.SelectedPort
        };

        /// <summary>
        /// Tag names that make up the data capture configuration, exposed as strings in this order
        /// by GetDataCaptureConfigurationAttributesTag. Of the trigger settings only the type,
        /// digital edge source, IQ power edge level and delay are listed; the IQ power edge source,
        /// slope, level type and minimum quiet time settings are not part of it.
        /// </summary>
        private static readonly AttributeTag[] _attributesForDataCaptureConfiguration =
        {
            AttributeTag.SelectedPort,
            AttributeTag.CenterFrequency,
            AttributeTag.ReferenceLevel,
            AttributeTag.ExternalAttenuation,
            AttributeTag.Trigger_Type,
            AttributeTag.Trigger_DigitalEdge_Source,
            AttributeTag.Trigger_IQPowerEdge_Level,
            AttributeTag.Trigger_Delay
        };

        /// <summary>
        /// Only one tag is listed, so GetAttributesThatNeedTobeQueriedInErroredState yields exactly
        /// one attribute when that key is present in the dictionary.
        /// </summary>
        private static readonly AttributeTag[] _attributeTagsThatNeedToBeQueriedInErroredState =
        {
            AttributeTag.DeembeddingFilePath
        };

        /// <summary>
        /// Passed as the folder of each inline attribute and of the dBm-unit reference level
        /// attribute, so these settings share one grouping.
        /// </summary>
        private const string ModeFolder = "TD-SCDMA Personality";

        /// <summary>
        /// Each configuration dictionary built here maps this name to 0; the dBm-unit reference
        /// level and measurement interval attributes receive the same single-entry map.
        /// </summary>
        private const string SignalConfigurationName = "TDSCDMASignal";

        /// <summary>
        /// Numeric ids handed to AttributeFactory as each attribute's id. Each constant is used by
        /// exactly one attribute, with two exceptions: ReferenceLevel is shared by two attributes,
        /// and the trigger type attribute also receives both trigger source ids.
        /// </summary>
        private static class PropertyId
        {
            public const int CenterFrequency = 7340033;
            /// <summary>
            /// Passed both to the Reference Level attribute and to
            /// CreateReferenceLevelInDbmUnitAttribute, so the two attributes are created with the
            /// same id.
            /// </summary>
            public const int ReferenceLevel = 7340034;
            public const int ExternalAttenuation = 7340035;
            public const int Trigger_Type = 7340036;
            /// <summary>
            /// Also given to the trigger type attribute as its digitalEdgeTriggerSourceId.
            /// </summary>
            public const int Trigger_DigitalEdgeSource = 7340037;
            public const int Trigger_DigitalEdge = 7340038;
            /// <summary>
            /// Also given to the trigger type attribute as its iqPowerEdgeTriggerSourceId.
            /// </summary>
            public const int Trigger_IQPowerEdgeSource = 7340039;
            public const int Trigger_IQPowerEdgeLevel = 7340040;
            public const int Trigger_IqPowerEdgeSlope = 7340041;
            public const int Trigger_Delay = 7340042;
            public const int Trigger_IQPowerEdge_MinimumQuietTime_Enabled = 7340043;
            public const int Trigger_IQPowerEdge_MinimumQuietTime_Duration = 7340044;
            public const int ChannelConfigurationMode = 7340048;
            public const int Scrambling_UplinkCode = 7340058;
            public const int MaximumNumberOfUsers = 7340059;
            public const int PilotCode = 7340060;
            public const int ReferenceLevelHeadroom = 7344124;
            public const int Trigger_IQPowerEdgeLevel_Type = 7344127;
            public const int InitialReferenceLevel = 7393280;
            public const int Evm_Midamble_AutoDetectionMode = 7409671;
            public const int Evm_Midamble_Shift = 7409673;
        }

        /// <summary>
        /// Most settings are gated by DefaultStateChecker, with some exceptions. Reference level
        /// headroom uses ReferenceLevelHeadroomStateChecker, midamble shift uses
        /// MidambleAutoDetectionModeStateChecker, and the trigger settings use the trigger-type
        /// checkers built below. The digital edge source is the only enum created with
        /// customAttributeCreationAllowed set to true, with its value list taken from
        /// Constants.DigitalEdgeSourceValuesDictionary and default "PXI_Trig0". Every inline
        /// attribute is created with defaultValueOverrideDriver set to true.
        /// </summary>
        public static IEnumerable<IDriverAttribute> CreateModeAttributes(AttributeCreationInfo attributeCreationInfo)
        {
            // Created first because CreateAutoLevelAttribute takes it as an argument; the same
            // instance is also added to the returned list.
            var measurementIntervalAttribute = CreateMeasurementIntervalAttribute();
            // Built from the interval just created and then handed to the action factory, so these
            // three creation steps must stay in this order.
            var autoLevelAttribute = CreateAutoLevelAttribute(measurementIntervalAttribute);
            // When run, the action sets this same auto-level instance's CurrentValue to true; both
            // the action attribute and the auto-level attribute end up in the list.
            IDriverAttribute runAutoScaleAction = CreateAutoLevelActionAttribute(autoLevelAttribute);

            // One instance is shared by the digital edge source and edge attributes and keyed on
            // the Trigger_Type tag string.
            var triggerTypeStateCheckerDigitalEdge = new TriggerTypeStateChecker(AttributeTag.Trigger_Type.ToString(), RFmxTriggerType.DigitalEdge);
            // Shared by the IQ power edge source, level, level type, slope and auto minimum quiet
            // time attributes. It is also wrapped, together with the quiet time mode tag, inside
            // the minimum quiet time duration's checker. Trigger delay instead uses
            // TriggerEnabledStateChecker on the Trigger_Type tag.
            var triggerTypeStateCheckerIqPowerEdge = new TriggerTypeStateChecker(AttributeTag.Trigger_Type.ToString(), RFmxTriggerType.IQPowerEdge);

            // Defaults set here include center frequency 1.91e9 Hz, trigger type IQ power edge, IQ
            // power edge level -20.0, minimum quiet time 1.6e-5 s, midamble shift 8 and maximum
            // users 16. Integer ranges are 0–127 for the uplink scrambling code, 0–120 for the
            // midamble shift and 0–255 for the pilot code. Every inline double uses a range from
            // negative to positive infinity. Maximum users offers only the even values 2 through
            // 16.
            List<IDriverAttribute> modeAttributes = new List<IDriverAttribute>
            {
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.CommitDuringWrite | UpdateBehavior.InitiateDuringWrite,
                    PropertyId.CenterFrequency,
                    new Dictionary<string, int>
                    {
                        {SignalConfigurationName, 0}
                    },
                    genericAttribute: true,
                    isLevelAttribute: false,
                    displayString: "Center Frequency",
                    attributeTagString: AttributeTag.CenterFrequency.ToString(),
                    folder: ModeFolder,
                    stateChecker: new DefaultStateChecker(),
                    defaultValue: 1.91e9,
                    unitsChecker: new DefaultMetricUnitsChecker(Units.Hertz),
                    rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    doubleFormatter: new FrequencyFormatter(),
                    defaultValueOverrideDriver: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.CommitDuringWrite | UpdateBehavior.InitiateDuringWrite,
                    PropertyId.ReferenceLevel,
                    new Dictionary<string, int>
                    {
                        {SignalConfigurationName, 0}
                    },
                    genericAttribute: true,
                    isLevelAttribute: false,
                    displayString: "Reference Level",
                    attributeTagString: AttributeTag.ReferenceLevel.ToString(),
                    folder: ModeFolder,
                    stateChecker: new DefaultStateChecker(),
                    defaultValue: 0.0,
                    unitsChecker: new ReferenceLevelUnitsChecker(),
                    rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    doubleFormatter: new PowerLevelFormatter(),
                    defaultValueOverrideDriver: true),
                AttributeFactory.CreateReferenceLevelInDbmUnitAttribute(
                    new Dictionary<string, int>
                    {
                        {SignalConfigurationName, 0}
                    },
                    AttributeTag.ReferenceLevelInDbmUnit.ToString(),
                    ModeFolder,
                    PropertyId.ReferenceLevel),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.CommitDuringWrite | UpdateBehavior.InitiateDuringWrite,
                    PropertyId.ExternalAttenuation,
                    new Dictionary<string, int>
                    {
                        {SignalConfigurationName, 0}
                    },
                    genericAttribute: true,
                    isLevelAttribute: false,
                    displayString: "External Attenuation",
                    attributeTagString: AttributeTag.ExternalAttenuation.ToString(),
                    folder: ModeFolder,
                    stateChecker: new DefaultStateChecker(),
                    defaultValue: 0.0,
                    unitsChecker: new DefaultMetricUnitsChecker(Units.DecibelRelative),
                    rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    doubleFormatter: new LogUnitsFormatter(),
                    defaultValueOverrideDriver: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.CommitDuringWrite | UpdateBehavior.InitiateDuringWrite,
                    PropertyId.ReferenceLevelHeadroom,
                    new Dictionary<string, int>
                    {
                        {SignalConfigurationName, 0}
                    },
                    genericAttribute: true,
                    isLevelAttribute: false,
                    displayString: "Reference Level Headroom",
                    attributeTagString: AttributeTag.ReferenceLevelHeadroom.ToString(),
                    folder: ModeFolder,
                    stateChecker: new ReferenceLevelHeadroomStateChecker(),
                    defaultValue: 0.0,
                    unitsChecker: new DefaultMetricUnitsChecker(Units.DecibelRelative),
                    rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    doubleFormatter: new LogUnitsFormatter(),
                    defaultValueOverrideDriver: true),

                // Trigger
                AttributeFactory.CreateTriggerTypeAttribute(
                    delegateId: PropertyId.Trigger_Type,
                    new Dictionary<string, int>
                    {
                        {SignalConfigurationName, 0}
                    },
                    attributeTagString: AttributeTag.Trigger_Type.ToString(),
                    folder: ModeFolder,
                    defaultValue: (int) RFmxTriggerType.IQPowerEdge,
                    digitalEdgeTriggerSourceId: PropertyId.Trigger_DigitalEdgeSource,
                    iqPowerEdgeTriggerSourceId: PropertyId.Trigger_IQPowerEdgeSource),
                AttributeFactory.CreateEnumAttribute<string>(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.CommitDuringWrite | UpdateBehavior.InitiateDuringWrite,
                    PropertyId.Trigger_DigitalEdgeSource,
                    new Dictionary<string, int>
                    {
                        {
                            SignalConfigurationName, 0
                        }
                    },
                    genericAttribute: true,
                    isLevelAttribute: false,
                    displayString: "Source",
                    attributeTagString: AttributeTag.Trigger_DigitalEdge_Source.ToString(),
                    folder: ModeFolder,
                    stateChecker: triggerTypeStateCheckerDigitalEdge,
                    valueDisplayStringsToValues: Constants.DigitalEdgeSourceValuesDictionary,
                    defaultValue: "PXI_Trig0",
                    defaultValueOverrideDriver: true,
                    customAttributeCreationAllowed: true),

                AttributeFactory.CreateEnumAttribute<long>(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.CommitDuringWrite | UpdateBehavior.InitiateDuringWrite,
                    PropertyId.Trigger_DigitalEdge,
                    new Dictionary<string, int>
                    {
                        {SignalConfigurationName, 0}
                    },
                    genericAttribute: true,
                    isLevelAttribute: false,
                    displayString: "Edge",
                    attributeTagString: AttributeTag.Trigger_DigitalEdge_Edge.ToString(),
                    folder: ModeFolder,
                    stateChecker: triggerTypeStateCheckerDigitalEdge,
                    valueDisplayStringsToValues: new Dictionary<long, string>
                    {
                        {0, "Rising Edge"},
                        {
                            1,
                            "Falling Edge"
                        }
                    },
                    defaultValue: 0,
                    defaultValueOverrideDriver: true,
                    customAttributeCreationAllowed: false),

                AttributeFactory.CreateStringAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.CommitDuringWrite | UpdateBehavior.InitiateDuringWrite,
                    PropertyId.Trigger_IQPowerEdgeSource,
                    new Dictionary<string, int>
                    {
                        {SignalConfigurationName, 0}
                    },
                    genericAttribute: true,
                    isLevelAttribute: false,
                    displayString: "Source",
                    attributeTagString: AttributeTag.Trigger_IQPowerEdge_Source.ToString(),
                    folder: ModeFolder,
                    stateChecker: triggerTypeStateCheckerIqPowerEdge,
                    defaultValue: "0",
                    defaultValueOverrideDriver: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.CommitDuringWrite | UpdateBehavior.InitiateDuringWrite,
                    PropertyId.Trigger_IQPowerEdgeLevel,
                    new Dictionary<string, int>
                    {
                        {SignalConfigurationName, 0}
                    },
                    genericAttribute: true,
                    isLevelAttribute: false,
                    displayString: "Level",
                    attributeTagString: AttributeTag.Trigger_IQPowerEdge_Level.ToString(),
                    folder: ModeFolder,
                    stateChecker: triggerTypeStateCheckerIqPowerEdge,
                    defaultValue: -20.0,
                    unitsChecker: new LevelTypeUnitsChecker(AttributeTag.Trigger_IQPowerEdge_LevelType.ToString()),
                    rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    doubleFormatter: new PowerLevelFormatter(),
                    defaultValueOverrideDriver: true),
                AttributeFactory.CreateEnumAttribute<long>(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.CommitDuringWrite | UpdateBehavior.InitiateDuringWrite,
                    PropertyId.Trigger_IQPowerEdgeLevel_Type,
                    new Dictionary<string, int>
                    {
                        {SignalConfigurationName, 0}
                    },
                    genericAttribute: true,
                    isLevelAttribute: false,
                    displayString: "Type",
                    attributeTagString: AttributeTag.Trigger_IQPowerEdge_LevelType.ToString(),
                    folder: ModeFolder,
                    stateChecker: triggerTypeStateCheckerIqPowerEdge,
                    valueDisplayStringsToValues: new Dictionary<long, string>
                    {
                        {0, "Relative"},
                        {1, "Absolute"}
                    },
                    defaultValue: 0,
                    defaultValueOverrideDriver: true,
                    customAttributeCreationAllowed: false),
                AttributeFactory.CreateEnumAttribute<long>(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.CommitDuringWrite | UpdateBehavior.InitiateDuringWrite,
                    PropertyId.Trigger_IqPowerEdgeSlope,
                    new Dictionary<string, int>
                    {
                        {SignalConfigurationName, 0}
                    },
                    genericAttribute: true,
                    isLevelAttribute: false,
                    displayString: "Slope",
                    attributeTagString: AttributeTag.Trigger_IQPowerEdge_Slope.ToString(),
                    folder: ModeFolder,
                    stateChecker: triggerTypeStateCheckerIqPowerEdge,
                    valueDisplayStringsToValues: new Dictionary<long, string>
                    {
                        {0, "Rising Slope"},
                        {1, "Falling Slope"}
                    },
                    defaultValue: 0,
                    defaultValueOverrideDriver: true,
                    customAttributeCreationAllowed: false),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.CommitDuringWrite | UpdateBehavior.InitiateDuringWrite,
                    PropertyId.Trigger_Delay,
                    new Dictionary<string, int>
                    {
                        {SignalConfigurationName, 0}
                    },
                    genericAttribute: true,
                    isLevelAttribute: false,
                    displayString: "Delay",
                    attributeTagString: AttributeTag.Trigger_Delay.ToString(),
                    folder: ModeFolder,
                    stateChecker:
                    new TriggerEnabledStateChecker(AttributeTag.Trigger_Type.ToString()),
                    defaultValue: 0.0,
                    unitsChecker: new DefaultMetricUnitsChecker(Units.Second),
                    rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    doubleFormatter: new SecondsFormatter(),
                    defaultValueOverrideDriver: true),
                AttributeFactory.CreateBooleanEnumAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.CommitDuringWrite | UpdateBehavior.InitiateDuringWrite,
                    PropertyId.Trigger_IQPowerEdge_MinimumQuietTime_Enabled,
                    new Dictionary<string, int>
                    {
                        {SignalConfigurationName, 0}
                    },
                    genericAttribute: true,
                    isLevelAttribute: false,
                    displayString: "Auto Min Quiet Time",
                    attributeTagString: AttributeTag.Trigger_MinimumQuietTime_Mode.ToString(),
                    folder: ModeFolder,
                    stateChecker:
                    triggerTypeStateCheckerIqPowerEdge,
                    defaultValue: true,
                    defaultValueOverrideDriver: true),
                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.CommitDuringWrite | UpdateBehavior.InitiateDuringWrite,
                    PropertyId.Trigger_IQPowerEdge_MinimumQuietTime_Duration,
                    new Dictionary<string, int>
                    {
                        {SignalConfigurationName, 0}
                    },
                    genericAttribute: true,
                    isLevelAttribute: false,
                    displayString: "Min Quiet Time",
                    attributeTagString: AttributeTag.Trigger_MinimumQuietTime_Duration.ToString(),
                    folder: ModeFolder,
                    stateChecker:
                    new MinQuietTimeStateChecker(
                        AttributeTag.Trigger_MinimumQuietTime_Mode.ToString(),
                        triggerTypeStateCheckerIqPowerEdge),
                    defaultValue: 1.6e-5,
                    unitsChecker: new DefaultMetricUnitsChecker(Units.Second),
                    rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    doubleFormatter: new SecondsFormatter(),
                    defaultValueOverrideDriver: true),

                AttributeFactory.CreateEnumAttribute<long>(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.CommitDuringWrite | UpdateBehavior.InitiateDuringWrite,
                    PropertyId.ChannelConfigurationMode,
                    new Dictionary<string, int>
                    {
                        {
                            SignalConfigurationName, 0
                        }
                    },
                    genericAttribute: true,
                    isLevelAttribute: false,
                    displayString: "Channel Configuration Mode",
                    attributeTagString: AttributeTag.Channel_ConfigurationMode.ToString(),
                    folder: ModeFolder,
                    stateChecker: new DefaultStateChecker(),
                    valueDisplayStringsToValues: new Dictionary<long, string>
                    {
                        {0, "Auto Detect"},
                        {1, "User Defined"}
                    },
                    defaultValue: 0,
                    defaultValueOverrideDriver: true,
                    customAttributeCreationAllowed: false),
                AttributeFactory.CreateIntegerAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.CommitDuringWrite | UpdateBehavior.InitiateDuringWrite,
                    PropertyId.Scrambling_UplinkCode,
                    new Dictionary<string, int>
                    {
                        {SignalConfigurationName, 0}
                    },
                    genericAttribute: true,
                    isLevelAttribute: false,
                    displayString: "Uplink Scrambling Code",
                    attributeTagString: AttributeTag.Scrambling_Uplink_Code.ToString(),
                    folder: ModeFolder,
                    stateChecker: new DefaultStateChecker(),
                    defaultValue: 0,
                    unitsChecker: new DefaultMetricUnitsChecker(Units.ArgumentType),
                    rangeChecker: new DefaultIntegerRangeChecker(0, 127),
                    defaultValueOverrideDriver: true),

                AttributeFactory.CreateEnumAttribute<long>(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.CommitDuringWrite | UpdateBehavior.InitiateDuringWrite,
                    PropertyId.Evm_Midamble_AutoDetectionMode,
                    new Dictionary<string, int>
                    {
                        {SignalConfigurationName, 0}
                    },
                    genericAttribute: true,
                    isLevelAttribute: false,
                    displayString: "Midamble Auto Detection Mode",
                    attributeTagString: AttributeTag.Midamble_AutoDetectionMode.ToString(),
                    folder: ModeFolder,
                    stateChecker: new DefaultStateChecker(),
                    valueDisplayStringsToValues: new Dictionary<long, string>
                    {
                        {0, "Off"},
                        {1, "Midamble Shift"}
                    },
                    defaultValue: 1,
                    defaultValueOverrideDriver: true,
                    customAttributeCreationAllowed: false),

                AttributeFactory.CreateIntegerAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.CommitDuringWrite | UpdateBehavior.InitiateDuringWrite,
                    PropertyId.Evm_Midamble_Shift,
                    new Dictionary<string, int>
                    {
                        {SignalConfigurationName, 0}
                    },
                    genericAttribute: true,
                    isLevelAttribute: false,
                    displayString: "Midamble Shift",
                    attributeTagString: AttributeTag.Midamble_Shift.ToString(),
                    folder: ModeFolder,
                    stateChecker: new MidambleAutoDetectionModeStateChecker(),
                    defaultValue: 8,
                    unitsChecker: new DefaultMetricUnitsChecker(Units.Cell),
                    rangeChecker: new DefaultIntegerRangeChecker(0, 120),
                    defaultValueOverrideDriver: true),

                AttributeFactory.CreateEnumAttribute<long>(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.CommitDuringWrite | UpdateBehavior.InitiateDuringWrite,
                    PropertyId.MaximumNumberOfUsers,
                    new Dictionary<string, int>
                    {
                        {SignalConfigurationName, 0}
                    },
                    genericAttribute: true,
                    isLevelAttribute: false,
                    displayString: "Maximum Number of Users",
                    attributeTagString: AttributeTag.MaximumNumberofUsers.ToString(),
                    folder: ModeFolder,
                    stateChecker: new DefaultStateChecker(),
                    valueDisplayStringsToValues: new Dictionary<long, string>
                    {
                        {2, "2"},
                        {4, "4"},
                        {6, "6"},
                        {8, "8"},
                        {10, "10"},
                        {12, "12"},
                        {14, "14"},
                        {16, "16"}
                    },
                    defaultValue: 16,
                    defaultValueOverrideDriver: true,
                    customAttributeCreationAllowed: false),
                AttributeFactory.CreateIntegerAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.CommitDuringWrite | UpdateBehavior.InitiateDuringWrite,
                    PropertyId.PilotCode,
                    new Dictionary<string, int>
                    {
                        {SignalConfigurationName, 0}
                    },
                    genericAttribute: true,
                    isLevelAttribute: false,
                    displayString: "Pilot Code",
                    attributeTagString: AttributeTag.PilotCode.ToString(),
                    folder: ModeFolder,
                    stateChecker: new DefaultStateChecker(),
                    defaultValue: 0,
                    unitsChecker: new DefaultMetricUnitsChecker(Units.ArgumentType),
                    rangeChecker: new DefaultIntegerRangeChecker(0, 255),
                    defaultValueOverrideDriver: true),

                AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.ReadWrite,
                    UpdateBehavior.CommitDuringWrite | UpdateBehavior.InitiateDuringWrite,
                    PropertyId.InitialReferenceLevel,
                    new Dictionary<string, int>
                    {
                        {
                            SignalConfigurationName, 0
                        }
                    },
                    genericAttribute: true,
                    isLevelAttribute: false,
                    displayString: "Initial Reference Level",
                    attributeTagString: AttributeTag.Advanced_AutoLevelInitialReferenceLevel.ToString(),
                    folder: ModeFolder,
                    stateChecker: new DefaultStateChecker(),
                    defaultValue: 30.0,
                    unitsChecker: new DefaultMetricUnitsChecker(Units.DecibelMilliWatt),
                    rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    doubleFormatter: new LogUnitsFormatter(),
                    defaultValueOverrideDriver: true),
                runAutoScaleAction,
                measurementIntervalAttribute,
                autoLevelAttribute,
                new ForceTriggerAttribute(AttributeTag.Trigger_Type.ToString())
            };

            // Returned as the concrete List in insertion order. The signal and level settings come
            // first, then the trigger settings, then channel mode, scrambling, midamble, users,
            // pilot code and initial reference level. The auto-level action, measurement interval,
            // auto-level and force-trigger attributes come last.
            return modeAttributes;
        }

        /// <summary>
        /// Looks up each tag's ToString() in array order through the dictionary indexer, and ToList
        /// materialises the result. A missing key therefore fails during this call rather than
        /// later, and the result holds eight entries, the first being the attribute stored under
        /// "ACP_MeasurementEnabled".
        /// </summary>
        public static IEnumerable<IDriverAttribute> GetAttributesThatOverrideDriverDefault(
          IDictionary<string, IDriverAttribute> modeAttributesByTag) =>
          _attributeTagsThatOverrideDriverDefault.Select(tag =>
              modeAttributesByTag[tag.ToString()])
              .ToList();

        /// <summary>
        /// Unlike the method above, the Select is not materialised. The dictionary lookup runs each
        /// time the result is enumerated, so a missing DeembeddingFilePath key only fails at
        /// enumeration, and later changes to the dictionary show up in later enumerations.
        /// </summary>
        public static IEnumerable<IDriverAttribute> GetAttributesThatNeedTobeQueriedInErroredState(
            IDictionary<string, IDriverAttribute> modeAttributesByTag,
            IEnumerable<IDriverAttribute> attributes) =>
            _attributeTagsThatNeedToBeQueriedInErroredState.Select(tag =>
                modeAttributesByTag[tag.ToString()]);

        /// <summary>
        /// Projects lazily to enum member names, e.g. AttributeTag.CenterFrequency becomes
        /// "CenterFrequency". That is the same form passed as attributeTagString when the
        /// attributes are created, so the strings match attribute tags.
        /// </summary>
        public static IEnumerable<string> GetDataCaptureConfigurationAttributesTag() =>
            _attributesForDataCaptureConfiguration.Select(x => x.ToString());

        /// <summary>
        /// Pairs the AutoLevel_ActionButton tag with an action that targets exactly the auto-level
        /// instance passed in, which CreateModeAttributes also puts in its list.
        /// </summary>
        private static IDriverAttribute CreateAutoLevelActionAttribute(
            IDriverAttribute autoLevelAttribute) =>
            AttributeFactory.CreateAutoLevelActionAttribute(
                AttributeTag.AutoLevel_ActionButton.ToString(),
                CreateAutoLevelAction(autoLevelAttribute));

        /// <summary>
        /// Default 0.01 with a range from 1E-12 up to double.MaxValue, so zero and negative
        /// intervals fall outside it. Returns the concrete DoubleAttribute, which
        /// CreateAutoLevelAttribute accepts as an IDoubleAttribute.
        /// </summary>
        private static DoubleAttribute CreateMeasurementIntervalAttribute() =>
            AttributeFactory.CreateAutoLevelMeasurementIntervalAttribute(
                new Dictionary<string, int> { { SignalConfigurationName, 0 } },
                AttributeTag.AutoLevel_Measurement_Interval.ToString(),
                0.01,
                new DefaultDoubleRangeChecker(1E-12, double.MaxValue));

        /// <summary>
        /// Built with DefaultStateChecker and the given interval attribute; CreateModeAttributes
        /// passes in the very interval instance it also returns.
        /// </summary>
        private static IDriverAttribute CreateAutoLevelAttribute(
            IDoubleAttribute measurementIntervalAttribute) =>
            AttributeFactory.CreateAutoLevelAttribute(
                AttributeTag.AutoLevel.ToString(),
                new DefaultStateChecker(),
                measurementIntervalAttribute);

        /// <summary>
        /// Returns a closure over autoLevelAttribute. The cast to IBooleanAttribute runs only when
        /// the action is invoked, so a non-boolean attribute would throw InvalidCastException at
        /// that point rather than here.
        /// </summary>
        private static Action CreateAutoLevelAction(IDriverAttribute autoLevelAttribute) => () =>
          ((IBooleanAttribute)autoLevelAttribute).CurrentValue = true;
    }
}
