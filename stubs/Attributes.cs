// Stand-in for the host framework's attributes: each holds its tag, display name, folder, driver ids,
// selector dictionary, state checker, default and current value, and refuses values out of its range.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    public enum AttributeAccess
    {
        ReadWrite,
        Read,
        ReadOnly,
        Private,
        Internal,
        UserSetting,
    }

    public static class AttributeAccessBehavior
    {
        public const AttributeAccess MonitorModeReadOnly = AttributeAccess.ReadOnly;
    }

    [Flags]
    public enum UpdateBehavior
    {
        None = 0,
        Commit = 1,
        Initiate = 2,
        CommitDuringWrite = 4,
        InitiateDuringWrite = 8,
        Lock = 16,
        ReusePhysicalLayer = 32,
        PulledByPerformMeasurement = 64,
        AffectsWaveformAcquisition = 128,
        StartNewMeasurement = 256,
    }

    /// <summary>Units of a value; several members are spellings of one unit.</summary>
    public enum Units
    {
        None,
        ArgumentType = None,
        Cell = None,
        Hertz,
        Second,
        Seconds = Second,
        Watts,
        Dbm,
        DBM = Dbm,
        DecibelMilliwatts = Dbm,
        DecibelMilliWatt = Dbm,
        DecibelRelative,
        Bel,
        Percentage,
    }

    public enum InstrAttributeTag
    {
        FrequencyOffset,
        CommonTriggerAttributeTag,
        FrequencyReferenceSource,
        LOSource,
        FrequencySettling,
        MechanicalAttenuation,
        IFBandwidth,
        StartTriggerSource,
        AdvanceTriggerSource,
    }

    public enum RFmxTriggerType
    {
        None = 0,
        DigitalEdge = 1,
        IQPowerEdge = 2,
        Software = 3,
    }

    public enum AveragingType
    {
        Rms = 0,
        Log = 1,
        Scalar = 2,
        Max = 3,
        Min = 4,
    }

    public enum OccupiedBandwidthRbwFilterType
    {
        FftBased = 0,
        Gaussian = 1,
        Flat = 2,
    }

    public static class Constants
    {
        public static Dictionary<long, string> DefaultLimitedConfigurationChangeAttributeSupportedEnumValuePairs => new Dictionary<long, string>
        {
            { 0, "Disabled" },
            { 1, "No Change" },
            { 2, "Frequency" },
            { 3, "Reference Level" },
            { 4, "Frequency and Reference Level" },
        };

        public static Dictionary<string, string> DigitalEdgeSourceValuesDictionary => new Dictionary<string, string>
        {
            { "PFI0", "PFI 0" },
            { "PFI1", "PFI 1" },
            { "PXI_Trig0", "PXI Trigger Line 0" },
            { "PXI_Trig1", "PXI Trigger Line 1" },
            { "PXI_Trig2", "PXI Trigger Line 2" },
            { "PXI_Trig3", "PXI Trigger Line 3" },
        };
    }

    /// <summary>What the host hands to every attribute-creating call; the stand-in host has nothing to add.</summary>
    public sealed class AttributeCreationInfo
    {
    }

    /// <summary>Names a driver attribute that the host creates for the mode.</summary>
    public class RFmxAttributeInfo
    {
        public RFmxAttributeInfo(int identifier, string signalName, string tag)
        {
            Identifier = identifier;
            SignalName = signalName;
            Tag = tag;
        }

        public RFmxAttributeInfo(string signalName, string tag) : this(0, signalName, tag)
        {
        }

        public int Identifier { get; }

        public string SignalName { get; }

        public string Tag { get; }
    }

    public sealed class RFmxEnumAttributeInfo : RFmxAttributeInfo
    {
        public RFmxEnumAttributeInfo(int identifier, string signalName, string tag, Dictionary<long, string> enumValuePairs) : base(identifier, signalName, tag)
        {
            EnumValuePairs = enumValuePairs;
        }

        public Dictionary<long, string> EnumValuePairs { get; }
    }

    public interface IDriverAttribute
    {
        string Tag { get; }

        string DisplayName { get; }

        string Folder { get; }

        /// <summary>The host's identifier; the driver's own id too.</summary>
        int Identifier { get; }

        int RFmxId { get; }

        IReadOnlyDictionary<string, int> SelectorDictionary { get; }

        BaseEnabledStateChecker StateChecker { get; }

        object DefaultValue { get; }

        object Value { get; set; }
    }

    public interface IDoubleAttribute : IDriverAttribute
    {
        double CurrentValue { get; set; }
    }

    public interface IBooleanAttribute : IDriverAttribute
    {
        bool CurrentValue { get; set; }
    }

    public interface IEnumAttribute<T> : IDriverAttribute
    {
        T CurrentValue { get; set; }

        IReadOnlyDictionary<T, string> ValueDisplayStrings { get; }
    }

    public abstract class DriverAttribute<T> : IDriverAttribute
    {
        private T _currentValue;

        protected DriverAttribute(int identifier, int rfmxId, IDictionary<string, int> selectorDictionary, string displayName, string tag, string folder, BaseEnabledStateChecker stateChecker, T defaultValue)
        {
            Identifier = identifier;
            RFmxId = rfmxId;
            SelectorDictionary = new Dictionary<string, int>(selectorDictionary ?? new Dictionary<string, int>());
            DisplayName = displayName;
            Tag = tag;
            Folder = folder;
            StateChecker = stateChecker;
            DefaultValue = defaultValue;
            _currentValue = defaultValue;
        }

        public string Tag { get; }

        public string DisplayName { get; }

        public string Folder { get; }

        public int Identifier { get; }

        public int RFmxId { get; }

        public IReadOnlyDictionary<string, int> SelectorDictionary { get; }

        public BaseEnabledStateChecker StateChecker { get; }

        public T DefaultValue { get; }

        public T CurrentValue
        {
            get { return _currentValue; }
            set { _currentValue = Accept(value); }
        }

        object IDriverAttribute.DefaultValue => DefaultValue;

        object IDriverAttribute.Value
        {
            get { return CurrentValue; }
            set { CurrentValue = (T)Convert.ChangeType(value, typeof(T)); }
        }

        /// <summary>Returns the value to store, or throws when the value is refused.</summary>
        protected virtual T Accept(T value) => value;

        public override string ToString() => $"{DisplayName} = {CurrentValue}";
    }

    public class DoubleAttribute : DriverAttribute<double>, IDoubleAttribute
    {
        private readonly DefaultDoubleRangeChecker _rangeChecker;

        public DoubleAttribute(int rfmxId, IDictionary<string, int> selectorDictionary, string displayName, string tag, string folder, BaseEnabledStateChecker stateChecker, double defaultValue, DefaultDoubleRangeChecker rangeChecker)
            : base(rfmxId, rfmxId, selectorDictionary, displayName, tag, folder, stateChecker, defaultValue)
        {
            _rangeChecker = rangeChecker;
        }

        protected override double Accept(double value) => _rangeChecker == null ? value : _rangeChecker.Check(Tag, value);
    }

    /// <summary>An integer held as long; a range checker refuses values outside it, a coercing Range brings them in.</summary>
    public class IntegerAttribute : DriverAttribute<long>
    {
        private readonly DefaultIntegerRangeChecker _rangeChecker;
        private readonly Range _coercionRange;

        public IntegerAttribute(int rfmxId, IDictionary<string, int> selectorDictionary, string displayName, string tag, string folder, BaseEnabledStateChecker stateChecker, long defaultValue, DefaultIntegerRangeChecker rangeChecker, Range coercionRange)
            : base(rfmxId, rfmxId, selectorDictionary, displayName, tag, folder, stateChecker, defaultValue)
        {
            _rangeChecker = rangeChecker;
            _coercionRange = coercionRange;
        }

        protected override long Accept(long value)
        {
            if (_coercionRange != null)
            {
                return Math.Clamp(value, _coercionRange.Minimum, _coercionRange.Maximum);
            }

            return _rangeChecker == null ? value : _rangeChecker.Check(Tag, value);
        }
    }

    public class BooleanAttribute : DriverAttribute<bool>, IBooleanAttribute
    {
        public BooleanAttribute(int identifier, int rfmxId, IDictionary<string, int> selectorDictionary, string displayName, string tag, string folder, BaseEnabledStateChecker stateChecker, bool defaultValue)
            : base(identifier, rfmxId, selectorDictionary, displayName, tag, folder, stateChecker, defaultValue)
        {
        }
    }

    public class StringAttribute : DriverAttribute<string>
    {
        public StringAttribute(int rfmxId, IDictionary<string, int> selectorDictionary, string displayName, string tag, string folder, BaseEnabledStateChecker stateChecker, string defaultValue)
            : base(rfmxId, rfmxId, selectorDictionary, displayName, tag, folder, stateChecker, defaultValue)
        {
        }
    }

    /// <summary>Takes only the values that its mapping names.</summary>
    public class EnumAttribute<T> : DriverAttribute<T>, IEnumAttribute<T>
    {
        public EnumAttribute(int rfmxId, IDictionary<string, int> selectorDictionary, string displayName, string tag, string folder, BaseEnabledStateChecker stateChecker, IDictionary<T, string> valueDisplayStrings, T defaultValue)
            : base(rfmxId, rfmxId, selectorDictionary, displayName, tag, folder, stateChecker, defaultValue)
        {
            ValueDisplayStrings = new Dictionary<T, string>(valueDisplayStrings);
        }

        public IReadOnlyDictionary<T, string> ValueDisplayStrings { get; }

        protected override T Accept(T value)
        {
            if (!ValueDisplayStrings.ContainsKey(value))
            {
                throw new ArgumentOutOfRangeException(nameof(value), value, $"{Tag} has no value {value}.");
            }

            return value;
        }
    }

    /// <summary>A button: executing it runs its action.</summary>
    public sealed class ActionAttribute : DriverAttribute<bool>
    {
        private readonly Action _action;

        public ActionAttribute(string tag, Action action)
            : base(0, 0, null, tag, tag, string.Empty, new DefaultStateChecker(), false)
        {
            _action = action;
        }

        public void Execute() => _action();
    }

    /// <summary>The host's force-trigger button, shown while a trigger is configured.</summary>
    public sealed class ForceTriggerAttribute : BooleanAttribute
    {
        public const string ForceTriggerAttributeTag = "ForceTrigger";

        public ForceTriggerAttribute(string triggerTypeAttributeTag)
            : base(0, 0, null, "Force Trigger", ForceTriggerAttributeTag, string.Empty, new TriggerEnabledStateChecker(triggerTypeAttributeTag), false)
        {
        }
    }

    public static class LimitedConfigurationChangeAttribute
    {
        public const string LimitedConfigurationChangeAttributeTag = "LimitedConfigurationChange";
    }

    public static class AttributeUtility
    {
        /// <summary>Returns the attribute with the tag, or null when none has it.</summary>
        public static IDriverAttribute GetAttributeFromTag(this IEnumerable<IDriverAttribute> attributes, string tag) =>
            attributes.FirstOrDefault(attribute => attribute != null && attribute.Tag == tag);
    }

    /// <summary>Bounds that a coercible integer is brought into.</summary>
    public sealed class Range
    {
        public Range(long minimum, long maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        public long Minimum { get; }

        public long Maximum { get; }
    }

    public sealed class DefaultDoubleRangeChecker
    {
        private readonly double _minimum;
        private readonly double _maximum;

        public DefaultDoubleRangeChecker(double minimum, double maximum)
        {
            _minimum = minimum;
            _maximum = maximum;
        }

        public double Check(string tag, double value) =>
            value < _minimum || value > _maximum ? throw new ArgumentOutOfRangeException(nameof(value), value, $"{tag} takes {_minimum} to {_maximum}.") : value;
    }

    public sealed class DefaultIntegerRangeChecker
    {
        private readonly long _minimum;
        private readonly long _maximum;

        public DefaultIntegerRangeChecker(long minimum, long maximum)
        {
            _minimum = minimum;
            _maximum = maximum;
        }

        public long Check(string tag, long value) =>
            value < _minimum || value > _maximum ? throw new ArgumentOutOfRangeException(nameof(value), value, $"{tag} takes {_minimum} to {_maximum}.") : value;
    }

    /// <summary>Units checkers and formatters are only constructed by the mode; the stand-in host shows no values.</summary>
    public abstract class UnitsChecker
    {
    }

    public sealed class DefaultMetricUnitsChecker : UnitsChecker
    {
        public DefaultMetricUnitsChecker(Units units)
        {
        }
    }

    public sealed class ReferenceLevelUnitsChecker : UnitsChecker
    {
    }

    public sealed class LevelTypeUnitsChecker : UnitsChecker
    {
        public LevelTypeUnitsChecker(string levelTypeAttributeTag)
        {
        }
    }

    public abstract class DoubleFormatter
    {
    }

    public sealed class FrequencyFormatter : DoubleFormatter
    {
    }

    public sealed class SecondsFormatter : DoubleFormatter
    {
    }

    public sealed class LogUnitsFormatter : DoubleFormatter
    {
    }

    public sealed class PowerLevelFormatter : DoubleFormatter
    {
    }
}

namespace NationalInstruments.Restricted
{
    using NationalInstruments.InstrumentFramework.RFSigAn;

    public sealed class PercentageFormatter : DoubleFormatter
    {
    }
}
