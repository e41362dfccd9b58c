using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Sem.Internal
{
    /// <summary>
    /// Builds the per-offset SEM results as a repeated collection, with one group of lower and
    /// upper offset results per offset index.
    /// </summary>
    internal static class MeasurementResultsCollections
    {
        /// <summary>
        /// The result count, the result index and every per-offset result are placed in this
        /// folder.
        /// </summary>
        private const string OffsetResultsFolder = "SEM Offset Results";

        /// <summary>
        /// Every per-offset result shares this tag, so each is shown only while the SEM
        /// measurement is enabled.
        /// </summary>
        private static readonly string _measurementEnabledTag = AttributeTag.SEM_MeasurementEnabled.ToString();

        /// <summary>
        /// Creates the collection of measurement result collections.
        /// </summary>
        /// <returns>The collection of measurement result collections.</returns>
        public static IEnumerable<IRepeatedAttributesCollection> CreateResultsCollections()
        {
            // Only one result collection is created: the offset results. Like the offset settings,
            // the count defaults to 3 with a range of 0 to int.MaxValue, while the index mapping
            // lists only the indexes 0, 1 and 2.
            List<IRepeatedAttributesCollection> collections = new List<IRepeatedAttributesCollection>();
            collections.Add(RepeatedAttributesCollectionFactory.CreateRepeatedAttributesCollection(
                numberOfRepeatsAttribute: AttributeFactory.CreateIntegerCoercibleAttribute(
                    accessFlags: AttributeAccess.ReadOnly,
                    updateBehavior: UpdateBehavior.StartNewMeasurement,
                    rfmxId: 7372846,
                    modeIdsToRfmxSessionInstanceId: new Dictionary<string, int> { { "TDSCDMASignal", 0 }, { "TDSCDMAResult", 0 } },
                    isOptional: true,
                    isComposite: false,
                    displayName: "Number of Offsets",
                    tag: AttributeTag.SEM_Result_Offset_NumberofOffsets.ToString(),
                    folderName: OffsetResultsFolder,
                    stateChecker: new DefaultStateChecker(),
                    defaultRfmxValue: 3,
                    unitsChecker: new DefaultMetricUnitsChecker(Units.None),
                    rangeChecker: new Range(0, int.MaxValue),
                    isInputField: false),
                measurementAttribute: AttributeFactory.CreateEnumAttribute<long>(
                    accessFlags: AttributeAccessBehavior.MonitorModeReadOnly,
                    updateBehavior: UpdateBehavior.StartNewMeasurement,
                    rfmxId: 0,
                    modeIdsToRfmxSessionInstanceId: new Dictionary<string, int> { { "TDSCDMASignal", 0 }, { "TDSCDMAResult", 0 } },
                    isOptional: false,
                    isComposite: false,
                    displayName: "Offset Index",
                    tag: AttributeTag.SEM_Result_Offset_OffsetIndex.ToString(),
                    folderName: OffsetResultsFolder,
                    stateChecker: new DefaultStateChecker(),
                    enumMapping: new Dictionary<long, string>
                        {
                            { 0, "0" },
                            { 1, "1" },
                            { 2, "2" },
                        },
                    defaultRfmxValue: 0,
                    isInputField: true,
                    isAdvanced: false),
                instanceCreator: CreateOffsetResultsInstance));
            return collections;
        }

        /// <summary>
        /// Creates the result group of one offset.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="index">The offset index.</param>
        /// <returns>The repeated attribute group.</returns>
        public static IRepeatedAttributeGroup CreateOffsetResultsInstance(IRepeatedAttributesCollection parent, int index)
        {
            // Every group gets new results addressed by its index, and has no nested collections.
            return RepeatedAttributeGroupFactory.CreateRepeatedAttributeGroup(CreateOffsetResults(index), new List<IRepeatedAttributesCollection>(0));
        }

        /// <summary>
        /// Creates the lower and upper offset results of one offset, in AttributeTag order: powers
        /// in dBm, relative powers and margins in dB, frequencies in hertz.
        /// </summary>
        private static List<IDriverAttribute> CreateOffsetResults(int index)
        {
            return new List<IDriverAttribute>
            {
                CreateDoubleResult(7372847, "Lower Offset Absolute Integrated Power", AttributeTag.SEM_Results_LowerOffset_AbsoluteIntegratedPower, index, Units.Dbm, new LogUnitsFormatter()),
                CreateDoubleResult(7372848, "Lower Offset Absolute Peak Power", AttributeTag.SEM_Results_LowerOffset_AbsolutePeakPower, index, Units.Dbm, new LogUnitsFormatter()),
                CreateDoubleResult(7372849, "Lower Offset Margin", AttributeTag.SEM_Results_LowerOffset_Margin, index, Units.DecibelRelative, new LogUnitsFormatter()),
                CreateDoubleResult(7372850, "Lower Offset Margin Absolute Power", AttributeTag.SEM_Results_LowerOffset_MarginAbsolutePower, index, Units.Dbm, new LogUnitsFormatter()),
                CreateDoubleResult(7372851, "Lower Offset Margin Frequency", AttributeTag.SEM_Results_LowerOffset_MarginFrequency, index, Units.Hertz, new FrequencyFormatter()),
                CreateDoubleResult(7372852, "Lower Offset Margin Relative Power", AttributeTag.SEM_Results_LowerOffset_MarginRelativePower, index, Units.DecibelRelative, new LogUnitsFormatter()),
                CreateStatusResult(7372853, "Lower Offset Measurement Status", AttributeTag.SEM_Results_LowerOffset_MeasurementStatus, index),
                CreateDoubleResult(7372854, "Lower Offset Peak Frequency", AttributeTag.SEM_Results_LowerOffset_PeakFrequency, index, Units.Hertz, new FrequencyFormatter()),
                CreateDoubleResult(7372855, "Lower Offset Relative Integrated Power", AttributeTag.SEM_Results_LowerOffset_RelativeIntegratedPower, index, Units.DecibelRelative, new LogUnitsFormatter()),
                CreateDoubleResult(7372856, "Lower Offset Relative Peak Power", AttributeTag.SEM_Results_LowerOffset_RelativePeakPower, index, Units.DecibelRelative, new LogUnitsFormatter()),
                CreateDoubleResult(7372857, "Lower Offset Start Frequency", AttributeTag.SEM_Results_LowerOffset_StartFrequency, index, Units.Hertz, new FrequencyFormatter()),
                CreateDoubleResult(7372858, "Lower Offset Stop Frequency", AttributeTag.SEM_Results_LowerOffset_StopFrequency, index, Units.Hertz, new FrequencyFormatter()),
                CreateDoubleResult(7372859, "Upper Offset Absolute Integrated Power", AttributeTag.SEM_Results_UpperOffset_AbsoluteIntegratedPower, index, Units.Dbm, new LogUnitsFormatter()),
                CreateDoubleResult(7372860, "Upper Offset Absolute Peak Power", AttributeTag.SEM_Results_UpperOffset_AbsolutePeakPower, index, Units.Dbm, new LogUnitsFormatter()),
                CreateDoubleResult(7372861, "Upper Offset Margin", AttributeTag.SEM_Results_UpperOffset_Margin, index, Units.DecibelRelative, new LogUnitsFormatter()),
                CreateDoubleResult(7372862, "Upper Offset Margin Absolute Power", AttributeTag.SEM_Results_UpperOffset_MarginAbsolutePower, index, Units.Dbm, new LogUnitsFormatter()),
                CreateDoubleResult(7372863, "Upper Offset Margin Frequency", AttributeTag.SEM_Results_UpperOffset_MarginFrequency, index, Units.Hertz, new FrequencyFormatter()),
                CreateDoubleResult(7372864, "Upper Offset Margin Relative Power", AttributeTag.SEM_Results_UpperOffset_MarginRelativePower, index, Units.DecibelRelative, new LogUnitsFormatter()),
                CreateStatusResult(7372865, "Upper Offset Measurement Status", AttributeTag.SEM_Results_UpperOffset_MeasurementStatus, index),
                CreateDoubleResult(7372866, "Upper Offset Peak Frequency", AttributeTag.SEM_Results_UpperOffset_PeakFrequency, index, Units.Hertz, new FrequencyFormatter()),
                CreateDoubleResult(7372867, "Upper Offset Relative Integrated Power", AttributeTag.SEM_Results_UpperOffset_RelativeIntegratedPower, index, Units.DecibelRelative, new LogUnitsFormatter()),
                CreateDoubleResult(7372868, "Upper Offset Relative Peak Power", AttributeTag.SEM_Results_UpperOffset_RelativePeakPower, index, Units.DecibelRelative, new LogUnitsFormatter()),
                CreateDoubleResult(7372869, "Upper Offset Start Frequency", AttributeTag.SEM_Results_UpperOffset_StartFrequency, index, Units.Hertz, new FrequencyFormatter()),
                CreateDoubleResult(7372870, "Upper Offset Stop Frequency", AttributeTag.SEM_Results_UpperOffset_StopFrequency, index, Units.Hertz, new FrequencyFormatter()),
            };
        }

        /// <summary>
        /// Creates one read-only numeric result of the offset. NaN is the value before any
        /// measurement, and the open range never rejects a reported value.
        /// </summary>
        private static IDriverAttribute CreateDoubleResult(int rfmxId, string displayName, AttributeTag tag, int index, Units units, DoubleFormatter formatter)
        {
            return AttributeFactory.CreateDoubleAttribute(
                AttributeAccess.ReadOnly,
                UpdateBehavior.StartNewMeasurement,
                rfmxId,
                CreateSelectors(index),
                true,
                true,
                displayName,
                tag.ToString(),
                OffsetResultsFolder,
                new MeasurementResultStateChecker(_measurementEnabledTag),
                double.NaN,
                new DefaultMetricUnitsChecker(units),
                new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                formatter,
                true);
        }

        /// <summary>
        /// Creates one read-only Fail/Pass status result of the offset. Only 0 and 1 have display
        /// names, and the default is Fail.
        /// </summary>
        private static IDriverAttribute CreateStatusResult(int rfmxId, string displayName, AttributeTag tag, int index)
        {
            return AttributeFactory.CreateEnumAttribute<long>(
                AttributeAccess.ReadOnly,
                UpdateBehavior.StartNewMeasurement,
                rfmxId,
                CreateSelectors(index),
                true,
                true,
                displayName,
                tag.ToString(),
                OffsetResultsFolder,
                new MeasurementResultStateChecker(_measurementEnabledTag),
                new Dictionary<long, string>() { { 0, "Fail" }, { 1, "Pass" } },
                0,
                true,
                false);
        }

        /// <summary>
        /// Along with the signal and result instances, the semOffset key carries the offset index,
        /// which addresses each result to its own offset.
        /// </summary>
        private static Dictionary<string, int> CreateSelectors(int index)
        {
            return new Dictionary<string, int>
            {
                { "TDSCDMASignal", 0 },
                { "TDSCDMAResult", 0 },
                { "semOffset", index }
            };
        }
    }
}
