// Stand-in for the host framework's state checkers: each decides whether an attribute is visible and
// enabled from the attributes that its constructor names.
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>Facts about the instrument that a checker may ask for; the stand-in instrument has none.</summary>
    public interface IDeviceCapabilities
    {
    }

    /// <summary>Leaves an attribute visible and enabled; the named checkers narrow that.</summary>
    public abstract class BaseEnabledStateChecker
    {
        public virtual void CheckState(IEnumerable<IDriverAttribute> attributes, IDeviceCapabilities deviceCapabilities, out bool visible, out bool enabled)
        {
            visible = true;
            enabled = true;
        }

        public virtual IEnumerable<IDriverAttribute> GetAttributesCausingVisibilityChange(IEnumerable<IDriverAttribute> attributes) =>
            Enumerable.Empty<IDriverAttribute>();
    }

    public sealed class DefaultStateChecker : BaseEnabledStateChecker
    {
    }

    public sealed class ReferenceLevelHeadroomStateChecker : BaseEnabledStateChecker
    {
    }

    /// <summary>Decides from the current values of the attributes named by tag.</summary>
    public abstract class TagStateChecker : BaseEnabledStateChecker
    {
        private readonly string[] _tags;

        protected TagStateChecker(params string[] tags)
        {
            _tags = tags;
        }

        public override void CheckState(IEnumerable<IDriverAttribute> attributes, IDeviceCapabilities deviceCapabilities, out bool visible, out bool enabled)
        {
            var values = _tags.Select(tag => attributes.GetAttributeFromTag(tag).Value).ToArray();
            visible = IsVisible(values);
            enabled = IsEnabled(values);
        }

        protected virtual bool IsVisible(object[] values) => true;

        protected virtual bool IsEnabled(object[] values) => true;
    }

    /// <summary>The value is editable only while its auto switch is off.</summary>
    public class AutoSwitchStateChecker : TagStateChecker
    {
        public AutoSwitchStateChecker(string autoAttributeTag) : base(autoAttributeTag)
        {
        }

        protected override bool IsEnabled(object[] values) => !(bool)values[0];
    }

    public sealed class RBWStateChecker : AutoSwitchStateChecker
    {
        public RBWStateChecker(string autoBandwidthAttributeTag) : base(autoBandwidthAttributeTag)
        {
        }
    }

    public sealed class SweepTimeStateChecker : AutoSwitchStateChecker
    {
        public SweepTimeStateChecker(string sweepTimeAutoAttributeTag) : base(sweepTimeAutoAttributeTag)
        {
        }
    }

    /// <summary>Shows a trigger setting only for its trigger type.</summary>
    public sealed class TriggerTypeStateChecker : TagStateChecker
    {
        private readonly RFmxTriggerType _triggerType;

        public TriggerTypeStateChecker(string triggerTypeAttributeTag, RFmxTriggerType triggerType) : base(triggerTypeAttributeTag)
        {
            _triggerType = triggerType;
        }

        protected override bool IsVisible(object[] values) => (long)values[0] == (long)_triggerType;
    }

    /// <summary>Shows a setting whenever a trigger is configured.</summary>
    public sealed class TriggerEnabledStateChecker : TagStateChecker
    {
        public TriggerEnabledStateChecker(string triggerTypeAttributeTag) : base(triggerTypeAttributeTag)
        {
        }

        protected override bool IsVisible(object[] values) => (long)values[0] != (long)RFmxTriggerType.None;
    }

    /// <summary>Shown as its trigger type checker says, editable while the auto minimum quiet time is off.</summary>
    public sealed class MinQuietTimeStateChecker : AutoSwitchStateChecker
    {
        private readonly TriggerTypeStateChecker _triggerTypeStateChecker;

        public MinQuietTimeStateChecker(string minimumQuietTimeModeAttributeTag, TriggerTypeStateChecker triggerTypeStateChecker) : base(minimumQuietTimeModeAttributeTag)
        {
            _triggerTypeStateChecker = triggerTypeStateChecker;
        }

        public override void CheckState(IEnumerable<IDriverAttribute> attributes, IDeviceCapabilities deviceCapabilities, out bool visible, out bool enabled)
        {
            base.CheckState(attributes, deviceCapabilities, out _, out enabled);
            _triggerTypeStateChecker.CheckState(attributes, deviceCapabilities, out visible, out _);
        }
    }

    /// <summary>Shows a result only while its measurement is enabled.</summary>
    public sealed class MeasurementResultStateChecker : TagStateChecker
    {
        public MeasurementResultStateChecker(string measurementEnabledAttributeTag) : base(measurementEnabledAttributeTag)
        {
        }

        protected override bool IsVisible(object[] values) => (bool)values[0];
    }

    /// <summary>Makes a trace available only while its measurement and all its traces are enabled.</summary>
    public sealed class MeasurementTraceStateChecker : TagStateChecker
    {
        public MeasurementTraceStateChecker(string measurementEnabledAttributeTag, string allTracesEnabledAttributeTag) : base(measurementEnabledAttributeTag, allTracesEnabledAttributeTag)
        {
        }

        protected override bool IsVisible(object[] values) => (bool)values[0] && (bool)values[1];
    }
}

namespace NationalInstruments.Restricted
{
    using NationalInstruments.InstrumentFramework.RFSigAn;

    /// <summary>ACP measurement methods as the host's checkers know them.</summary>
    public enum AcpMeasurementMethod
    {
        Normal = 0,
        DynamicRange = 1,
        SequentialFft = 2,
    }

    /// <summary>Editable only under the measurement method given.</summary>
    public abstract class MeasurementMethodStateChecker : TagStateChecker
    {
        private readonly AcpMeasurementMethod _method;

        protected MeasurementMethodStateChecker(AcpMeasurementMethod method, params string[] tags) : base(tags)
        {
            _method = method;
        }

        protected override bool IsEnabled(object[] values) => (long)values[0] == (long)_method;
    }

    public sealed class IFOutputPowerOffsetAutoStateChecker : MeasurementMethodStateChecker
    {
        public IFOutputPowerOffsetAutoStateChecker(string measurementMethodAttributeTag) : base(AcpMeasurementMethod.DynamicRange, measurementMethodAttributeTag)
        {
        }
    }

    /// <summary>Editable under the dynamic range method while the auto offset is off.</summary>
    public sealed class IFOutputPowerOffsetStateChecker : MeasurementMethodStateChecker
    {
        public IFOutputPowerOffsetStateChecker(string measurementMethodAttributeTag, string ifOutputPowerOffsetAutoAttributeTag) : base(AcpMeasurementMethod.DynamicRange, measurementMethodAttributeTag, ifOutputPowerOffsetAutoAttributeTag)
        {
        }

        protected override bool IsEnabled(object[] values) => base.IsEnabled(values) && !(bool)values[1];
    }

    public sealed class SequentialFFTSizeStateChecker : MeasurementMethodStateChecker
    {
        public SequentialFFTSizeStateChecker(string measurementMethodAttributeTag) : base(AcpMeasurementMethod.SequentialFft, measurementMethodAttributeTag)
        {
        }
    }

    public sealed class SpectralNoiseCompensationStateChecker : BaseEnabledStateChecker
    {
    }
}
