using NationalInstruments.Common;
using NationalInstruments.InstrumentFramework.RFSigAn;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Sem.Internal
{
    /// <summary>
    /// Lays out the SEM results in three tables: the carrier results, then the lower offset
    /// results, then the upper offset results.
    /// </summary>
    internal sealed class MeasurementResultsFormatter : IMeasurementResultsFormatter
    {
        private const string CarrierTable = "Carrier";
        private const string LowerOffsetTable = "Lower Offset";
        private const string UpperOffsetTable = "Upper Offset";

        /// <summary>
        /// The carrier results of MeasurementResults, in AttributeTag order.
        /// </summary>
        private static readonly AttributeTag[] _carrierTags =
        {
            AttributeTag.SEM_Results_Carrier_AbsoluteIntegratedPower,
            AttributeTag.SEM_Results_Carrier_IntegrationBandwidth,
            AttributeTag.SEM_Results_MeasurementStatus
        };

        /// <summary>
        /// The lower offset results of MeasurementResultsCollections, in AttributeTag order.
        /// </summary>
        private static readonly AttributeTag[] _lowerOffsetTags =
        {
            AttributeTag.SEM_Results_LowerOffset_AbsoluteIntegratedPower,
            AttributeTag.SEM_Results_LowerOffset_AbsolutePeakPower,
            AttributeTag.SEM_Results_LowerOffset_Margin,
            AttributeTag.SEM_Results_LowerOffset_MarginAbsolutePower,
            AttributeTag.SEM_Results_LowerOffset_MarginFrequency,
            AttributeTag.SEM_Results_LowerOffset_MarginRelativePower,
            AttributeTag.SEM_Results_LowerOffset_MeasurementStatus,
            AttributeTag.SEM_Results_LowerOffset_PeakFrequency,
            AttributeTag.SEM_Results_LowerOffset_RelativeIntegratedPower,
            AttributeTag.SEM_Results_LowerOffset_RelativePeakPower,
            AttributeTag.SEM_Results_LowerOffset_StartFrequency,
            AttributeTag.SEM_Results_LowerOffset_StopFrequency
        };

        /// <summary>
        /// The upper offset results of MeasurementResultsCollections, in AttributeTag order.
        /// </summary>
        private static readonly AttributeTag[] _upperOffsetTags =
        {
            AttributeTag.SEM_Results_UpperOffset_AbsoluteIntegratedPower,
            AttributeTag.SEM_Results_UpperOffset_AbsolutePeakPower,
            AttributeTag.SEM_Results_UpperOffset_Margin,
            AttributeTag.SEM_Results_UpperOffset_MarginAbsolutePower,
            AttributeTag.SEM_Results_UpperOffset_MarginFrequency,
            AttributeTag.SEM_Results_UpperOffset_MarginRelativePower,
            AttributeTag.SEM_Results_UpperOffset_MeasurementStatus,
            AttributeTag.SEM_Results_UpperOffset_PeakFrequency,
            AttributeTag.SEM_Results_UpperOffset_RelativeIntegratedPower,
            AttributeTag.SEM_Results_UpperOffset_RelativePeakPower,
            AttributeTag.SEM_Results_UpperOffset_StartFrequency,
            AttributeTag.SEM_Results_UpperOffset_StopFrequency
        };

        /// <summary>
        /// Answers each table's title with the tag strings of its results. A new list is built on
        /// every call, in table order.
        /// </summary>
        public IEnumerable<KeyValuePair<string, IEnumerable<string>>> GetResultsTablesTags()
        {
            return new List<KeyValuePair<string, IEnumerable<string>>>
            {
                CreateTable(CarrierTable, _carrierTags),
                CreateTable(LowerOffsetTable, _lowerOffsetTags),
                CreateTable(UpperOffsetTable, _upperOffsetTags)
            };
        }

        private static KeyValuePair<string, IEnumerable<string>> CreateTable(string title, AttributeTag[] tags)
        {
            return new KeyValuePair<string, IEnumerable<string>>(title, tags.Select(x => x.ToString()).ToList());
        }
    }
}
