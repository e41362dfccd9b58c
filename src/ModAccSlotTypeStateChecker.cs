/*
 * Shows a setting only while the ModAcc slot type attribute matches the slot type given at
 * construction, and only when the base checker already allows it. The slot type attribute is found
 * by tag on the first call to either method and cached. That same attribute is returned as the
 * source of visibility changes.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Internal;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma
{
	public sealed class ModAccSlotTypeStateChecker : BaseEnabledStateChecker
	{
		private EnumAttribute<long> _slotTypeAttribute;
		/// <summary>
		/// Fixed for the checker's lifetime. Each slot type that needs this behaviour needs its own
		/// checker instance.
		/// </summary>
		private readonly ModAccSlotType _slotTypeDeterminingVisibility;
		private readonly string _slotTypeAttributeTag = AttributeTag.ModAcc_SlotType.ToString();

		public ModAccSlotTypeStateChecker(ModAccSlotType slotTypeDeterminingVisibility)
		{
			_slotTypeDeterminingVisibility = slotTypeDeterminingVisibility;
		}

		public override void CheckState(IEnumerable<IDriverAttribute> attributes, IDeviceCapabilities deviceCapabilities, out bool visible, out bool enabled)
		{
			base.CheckState(attributes, deviceCapabilities, out visible, out enabled);
			if (visible)
			{
				_slotTypeAttribute = _slotTypeAttribute ?? (EnumAttribute<long>)AttributeUtility.GetAttributeFromTag(attributes, _slotTypeAttributeTag);
				// Both sides are cast to int and compared by number. Example: a checker built with
				// a slot type whose underlying value is 1 shows the setting only while the
				// attribute's current value is 1.
				visible = (int)_slotTypeAttribute.CurrentValue == (int)_slotTypeDeterminingVisibility;
			}
		}

		public override IEnumerable<IDriverAttribute> GetAttributesCausingVisibilityChange(IEnumerable<IDriverAttribute> attributes)
		{
			_slotTypeAttribute = _slotTypeAttribute ?? (EnumAttribute<long>)AttributeUtility.GetAttributeFromTag(attributes, _slotTypeAttributeTag);
			return new List<IDriverAttribute>() { _slotTypeAttribute };
		}
	}
}
