/*
 * Narrows the base checker's visibility by the channel configuration mode attribute and names that
 * attribute as the trigger for re-evaluation. Either method may run first. Each one finds the
 * attribute by tag only while the cached field is empty, so every later call reuses that first
 * instance and ignores the attribute collection passed in.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Internal;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma
{
	/// <summary>
	/// Shows a setting only when channel configuration mode is User Defined, and only if the base checker
	/// already leaves it visible.
	/// </summary>
	public sealed class ChannelConfigurationModeStateChecker : BaseEnabledStateChecker
	{
		private EnumAttribute<long> _channelConfigurationModeAttribute;
		private readonly string _channelConfigurationModeAttributeTag = AttributeTag.Channel_ConfigurationMode.ToString();

		public override void CheckState(IEnumerable<IDriverAttribute> attributes, IDeviceCapabilities deviceCapabilities, out bool visible, out bool enabled)
		{
			base.CheckState(attributes, deviceCapabilities, out visible, out enabled);
			// When the base checker hides the setting, the mode attribute is not looked up and
			// visible stays false.
			if (visible)
			{
				// The cast throws InvalidCastException if the attribute found under this tag is
				// not an EnumAttribute<long>.
				_channelConfigurationModeAttribute = _channelConfigurationModeAttribute ?? (EnumAttribute<long>)AttributeUtility.GetAttributeFromTag(attributes, _channelConfigurationModeAttributeTag);
				// Only visible is narrowed here; enabled keeps whatever the base checker set.
				visible = _channelConfigurationModeAttribute.CurrentValue == (long)ChannelConfigurationModeEnum.UserDefined;
			}
		}

		public override IEnumerable<IDriverAttribute> GetAttributesCausingVisibilityChange(IEnumerable<IDriverAttribute> attributes)
		{
			_channelConfigurationModeAttribute = _channelConfigurationModeAttribute ?? (EnumAttribute<long>)AttributeUtility.GetAttributeFromTag(attributes, _channelConfigurationModeAttributeTag);
			return new List<IDriverAttribute>() { _channelConfigurationModeAttribute };
		}
	}
}
