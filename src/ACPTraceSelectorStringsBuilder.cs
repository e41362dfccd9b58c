/*
 * Builds one selector dictionary per ACP offset from a shared base selector.
 * UpdateRequiredAttributes must run before GetSelectors, because it finds and stores the
 * number-of-offsets attribute by tag, and GetSelectors reads that stored attribute. GetSelectors
 * reads the attribute's value on every call, so the selector count follows its latest value. Each
 * selector is the base copied with the offset specifier key set to one index.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma
{
	public sealed class ACPTraceSelectorStringsBuilder : ISelectorStringsBuilder
	{
		private readonly Dictionary<string, int> _baseSelectorString;
		private readonly string _offsetSpecifier;
		private readonly string _numberOffsetsAttributeTag;
		/// <summary>
		/// Set only by UpdateRequiredAttributes. It stays null until that method runs.
		/// </summary>
		private IDriverAttribute _numberOfOffsetsAttributes;

		public ACPTraceSelectorStringsBuilder(string offsetSpecifier, string numberOffsetsAttributeTag, Dictionary<string, int> baseSelectorString)
		{
			_offsetSpecifier = offsetSpecifier;
			_numberOffsetsAttributeTag = numberOffsetsAttributeTag;
			_baseSelectorString = baseSelectorString;
		}

		public void UpdateRequiredAttributes(IEnumerable<IDriverAttribute> attributes)
		{
			_numberOfOffsetsAttributes = AttributeUtility.GetAttributeFromTag(attributes, _numberOffsetsAttributeTag);
		}

		public IEnumerable<IDictionary<string, int>> GetSelectors()
		{
			// One selector per offset index below the current Number of Offsets, so zero offsets
			// gives none.
			var numberOfOffsets = System.Convert.ToInt32(_numberOfOffsetsAttributes.Value);
			var selectors = new List<IDictionary<string, int>>();
			for (int offsetIndex = 0; offsetIndex < numberOfOffsets; offsetIndex++)
			{
				selectors.Add(GetOffsetDictionary(_baseSelectorString, offsetIndex, _offsetSpecifier));
			}

			return selectors;
		}

		private static IDictionary<string, int> GetOffsetDictionary(Dictionary<string, int> offsetBaseSelectorString, int offsetIndex, string offsetSpecifier)
		{
			// Copying the base means each selector is a separate dictionary and the shared base is
			// never changed. The indexer overwrites an offset key the base may already hold,
			// instead of throwing as Add would. Example: base {"carrier":0}, specifier "offset"
			// and count 2 give {"carrier":0,"offset":0} and {"carrier":0,"offset":1}.
			return new Dictionary<string, int>(offsetBaseSelectorString) { [offsetSpecifier] = offsetIndex };
		}
	}
}
