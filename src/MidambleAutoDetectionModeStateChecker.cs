/*
 * Adds a midamble auto-detection mode condition on top of the base checker's visibility and
 * reports that mode attribute as the trigger for re-checking. The attribute is resolved by tag on
 * the first call to either method and kept in a field. After that, both methods use the cached
 * instance whatever collection they receive.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Internal;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma
{
	/// <summary>
	/// Shows a setting only when midamble auto-detection mode is Midamble Shift, and only after the base
	/// checker allows it.
	/// </summary>
	public sealed class MidambleAutoDetectionModeStateChecker : BaseEnabledStateChecker
	{
		private EnumAttribute<long> _midambleAutoDetectionModeAttribute;
		private readonly string _midambleAutoDetectionModeAttributeTag = AttributeTag.Midamble_AutoDetectionMode.ToString();

		public override void CheckState(IEnumerable<IDriverAttribute> attributes, IDeviceCapabilities deviceCapabilities, out bool visible, out bool enabled)
		{
			base.CheckState(attributes, deviceCapabilities, out visible, out enabled);
			// The mode is checked only after the base allows visibility, so a hidden setting stays
			// hidden whatever the mode is.
			if (visible)
			{
				_midambleAutoDetectionModeAttribute = _midambleAutoDetectionModeAttribute ?? (EnumAttribute<long>)AttributeUtility.GetAttributeFromTag(attributes, _midambleAutoDetectionModeAttributeTag);
				// Any mode value other than Midamble Shift hides the setting. The enabled value
				// from the base checker is left unchanged.
				visible = _midambleAutoDetectionModeAttribute.CurrentValue == (long)MidambleAutoDetectionModeEnum.MidambleShift;
			}
		}

		public override IEnumerable<IDriverAttribute> GetAttributesCausingVisibilityChange(IEnumerable<IDriverAttribute> attributes)
		{
			// Resolves the attribute here too, so this method works even if CheckState has never
			// run.
			_midambleAutoDetectionModeAttribute = _midambleAutoDetectionModeAttribute ?? (EnumAttribute<long>)AttributeUtility.GetAttributeFromTag(attributes, _midambleAutoDetectionModeAttributeTag);
			return new List<IDriverAttribute>() { _midambleAutoDetectionModeAttribute };
		}
	}
}
