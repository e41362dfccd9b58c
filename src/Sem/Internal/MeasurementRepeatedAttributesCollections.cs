/*
 * Describes the spectral emission mask's per-offset settings as one repeated collection. Its
 * repeat count comes from a "Number of Offsets" attribute (default 3), and an "Offset Index"
 * attribute serves as its selector. CreateOffsetInstance is passed as the collection's instance
 * creator; given a parent and an index, it builds that offset's five attributes through
 * CreateOffsetAttributes. Every per-offset attribute carries a session instance map that adds the
 * key "semOffset" with its index next to "TDSCDMASignal" 0. Measurement.CreateAttributeCollections
 * returns the result of CreateRepeatedAttributesCollections directly.
 */
using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Sem.Internal
{
    /// <summary>
    /// Stateless static factory; each call builds new collection, attribute and checker objects.
    /// </summary>
    internal static class MeasurementRepeatedAttributesCollections
    {
        #region measurement attribute definitions section

        /// <summary>
        /// Folder shared by the repeat count, the offset index and every per-offset attribute,
        /// separate from the "SEM" folder used for the measurement-level settings.
        /// </summary>
        private const string OffsetMeasurementFolder = "SEM Offset Configurations";

        /// <summary>
        /// Creates the collection of measurement repeated attributes collections.
        /// </summary>
        /// <returns>The collection of measurement repeated attributes collections.</returns>
        public static IEnumerable<IRepeatedAttributesCollection> CreateRepeatedAttributesCollections()
        {
            // Holds a single collection, for the SEM offsets.
            List<IRepeatedAttributesCollection> collections = new List<IRepeatedAttributesCollection>();
            // Number of Offsets is the repeat count: default 3, built with the coercible integer
            // factory, and ranged 0 to int.MaxValue through Range rather than
            // DefaultIntegerRangeChecker. Offset Index is the selector, with rfmxId 0,
            // MonitorModeReadOnly access and isOptional false. Its enum mapping lists indices 0, 1
            // and 2, which lines up with the default count of 3.
            collections.Add(RepeatedAttributesCollectionFactory.CreateRepeatedAttributesCollection(
                numberOfRepeatsAttribute: AttributeFactory.CreateIntegerCoercibleAttribute(
                    accessFlags: AttributeAccess.Read,
                    updateBehavior: UpdateBehavior.AffectsWaveformAcquisition,
                    rfmxId: 7372811,
                    modeIdsToRfmxSessionInstanceId: new Dictionary<string, int> { { "TDSCDMASignal", 0 } },
                    isOptional: true,
                    isComposite: false,
                    displayName: "Number of Offsets",
                    tag: AttributeTag.SEM_Offset_NumberofOffsets.ToString(),
                    folderName: OffsetMeasurementFolder,
                    stateChecker: new DefaultStateChecker(),
                    defaultRfmxValue: 3,
                    unitsChecker: new DefaultMetricUnitsChecker(Units.None),
                    rangeChecker: new Range(0, int.MaxValue),
                    isInputField: true
                    ),
                        
                measurementAttribute: AttributeFactory.CreateEnumAttribute<long>(
                    accessFlags: AttributeAccessBehavior.MonitorModeReadOnly,
                    updateBehavior: UpdateBehavior.AffectsWaveformAcquisition,
                    rfmxId: 0,
                    modeIdsToRfmxSessionInstanceId: new Dictionary<string, int> { { "TDSCDMASignal", 0 } },
                    isOptional: false,
                    isComposite: false,
                    displayName: "Offset Index",
                    tag: AttributeTag.SEM_Offset_OffsetIndex.ToString(),
                    folderName: OffsetMeasurementFolder,
                    stateChecker: new DefaultStateChecker(),
                    enumMapping: new Dictionary<long, string>
                        {
                            { 0, "0" },
                            { 1, "1" },
                            { 2, "2" },
                        },
                    defaultRfmxValue: 0,
                    isInputField: true,
                    isAdvanced: false
                    ),
                        
                instanceCreator: CreateOffsetInstance));
            // The one collection is returned as built; Measurement passes it on unchanged.
            return collections;
        }
        
        /// <summary>
        /// Creates the repeated attribute group.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="index">The index.</param>
        /// <returns>The repeated attribute group.</returns>
        public static IRepeatedAttributeGroup CreateOffsetInstance(IRepeatedAttributesCollection parent, int index)
        {
            // The parent argument is not used; only the index shapes the attributes, so two calls
            // with the same index give attribute sets configured alike but as separate objects.
            List<IDriverAttribute> attributes = CreateOffsetAttributes(index);
            // Created with capacity 0 and left empty, so an offset group has no nested repeated
            // collections of its own.
            List<IRepeatedAttributesCollection> repeatedAttributesCollections = new List<IRepeatedAttributesCollection>(0);
            // The group pairs this offset's five attributes with the empty nested list.
            return RepeatedAttributeGroupFactory.CreateRepeatedAttributeGroup(attributes, repeatedAttributesCollections);
        }
        
        /// <summary>
        /// Builds the five settings of one offset; the index is used only as the "semOffset" value
        /// in the session instance map.
        /// </summary>
        private static List<IDriverAttribute> CreateOffsetAttributes(int index)
        {
            // One map instance is shared by all five attributes of this offset. "TDSCDMASignal"
            // stays at 0, as at measurement level, and "semOffset" holds this offset's index. For
            // example, index 2 gives { "TDSCDMASignal": 0, "semOffset": 2 }.
            Dictionary<string, int> modeIdsToRfmxSessionInstanceId = new Dictionary<string, int>
            {
                { "TDSCDMASignal", 0 },
                { "semOffset", index }
            };
            
            List<IDriverAttribute> attributes = new List<IDriverAttribute>();
            // Offset start in hertz, default 800e3 (800 kHz). The range checker spans negative to
            // positive infinity, so negative values also fall inside its bounds.
            attributes.Add(AttributeFactory.CreateDoubleAttribute(
                accessFlags: AttributeAccess.Read,
                updateBehavior: UpdateBehavior.AffectsWaveformAcquisition,
                rfmxId: 7372820,
                modeIdsToRfmxSessionInstanceId: modeIdsToRfmxSessionInstanceId,
                isOptional: true,
                isComposite: false,
                displayName: "Start Frequency",
                tag: AttributeTag.SEM_Offset_StartFrequency.ToString(),
                folderName: OffsetMeasurementFolder,
                stateChecker: new DefaultStateChecker(),
                defaultRfmxValue: 800e3,
                unitsChecker: new DefaultMetricUnitsChecker(Units.Hertz),
                rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                doubleFormatter: new FrequencyFormatter(),
                isInputField: true));
            // Offset stop, default 1.8e6 Hz (1.8 MHz), so with both defaults an offset spans 1.8e6
            // − 800e3 = 1e6 Hz, or 1 MHz.
            attributes.Add(AttributeFactory.CreateDoubleAttribute(
                accessFlags: AttributeAccess.Read,
                updateBehavior: UpdateBehavior.AffectsWaveformAcquisition,
                rfmxId: 7372821,
                modeIdsToRfmxSessionInstanceId: modeIdsToRfmxSessionInstanceId,
                isOptional: true,
                isComposite: false,
                displayName: "Stop Frequency",
                tag: AttributeTag.SEM_Offset_StopFrequency.ToString(),
                folderName: OffsetMeasurementFolder,
                stateChecker: new DefaultStateChecker(),
                defaultRfmxValue: 1.8e6,
                unitsChecker: new DefaultMetricUnitsChecker(Units.Hertz),
                rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                doubleFormatter: new FrequencyFormatter(),
                isInputField: true));
            // Resolution bandwidth per offset, default 30e3 Hz (30 kHz), with the same unbounded
            // range and FrequencyFormatter as the start and stop frequencies.
            attributes.Add(AttributeFactory.CreateDoubleAttribute(
                accessFlags: AttributeAccess.Read,
                updateBehavior: UpdateBehavior.AffectsWaveformAcquisition,
                rfmxId: 7372823,
                modeIdsToRfmxSessionInstanceId: modeIdsToRfmxSessionInstanceId,
                isOptional: true,
                isComposite: false,
                displayName: "RBW",
                tag: AttributeTag.SEM_Offset_RBWFilter_Bandwidth.ToString(),
                folderName: OffsetMeasurementFolder,
                stateChecker: new DefaultStateChecker(),
                defaultRfmxValue: 30e3,
                unitsChecker: new DefaultMetricUnitsChecker(Units.Hertz),
                rangeChecker: new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                doubleFormatter: new FrequencyFormatter(),
                isInputField: true));
            // Maps filter types 0 through 4 to the listed names; the default 1 is shown as
            // "Gaussian".
            attributes.Add(AttributeFactory.CreateEnumAttribute<long>(
                accessFlags: AttributeAccess.Read,
                updateBehavior: UpdateBehavior.AffectsWaveformAcquisition,
                rfmxId: 7372824,
                modeIdsToRfmxSessionInstanceId: modeIdsToRfmxSessionInstanceId,
                isOptional: true,
                isComposite: false,
                displayName: "RBW Filter Type",
                tag: AttributeTag.SEM_Offset_RBWFilter_Type.ToString(),
                folderName: OffsetMeasurementFolder,
                stateChecker: new DefaultStateChecker(),
                enumMapping: new Dictionary<long, string>
                {
                    {0, "FFT Based"},
                    {1, "Gaussian"},
                    {2, "Flat"},
                    {3, "Synch Tuned - 4"},
                    {4, "Synch Tuned - 5"},
                },
                defaultRfmxValue: 1,
                isInputField: true,
                isAdvanced: false));
            // Unitless integer, default 1, whose range checker accepts the full int range from
            // int.MinValue to int.MaxValue.
            attributes.Add(AttributeFactory.CreateIntegerAttribute(
                accessFlags: AttributeAccess.Read,
                updateBehavior: UpdateBehavior.AffectsWaveformAcquisition,
                rfmxId: 7372812,
                modeIdsToRfmxSessionInstanceId: modeIdsToRfmxSessionInstanceId,
                isOptional: true,
                isComposite: false,
                displayName: "Bandwidth Integral",
                tag: AttributeTag.SEM_Offset_BandwidthIntegral.ToString(),
                folderName: OffsetMeasurementFolder,
                stateChecker: new DefaultStateChecker(),
                defaultRfmxValue: 1,
                unitsChecker: new DefaultMetricUnitsChecker(Units.None),
                rangeChecker: new DefaultIntegerRangeChecker(int.MinValue, int.MaxValue),
                isInputField: true));
            // Returns the five attributes in the order added: start, stop, RBW, RBW filter type,
            // bandwidth integral.
            return attributes;
        }
        #endregion measurement attribute definitions section
    }
}
