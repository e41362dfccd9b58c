/*
 * Builds the spectral emission mask's measurement-level settings: an enabled switch plus sweep
 * time, averaging, trace and thread settings. Each setting is bound to an RFmx attribute id and to
 * the "TDSCDMASignal" session instance 0. Measurement.CreateAttributes calls
 * CreateMeasurementAttributes and then looks up the entry tagged SEM_MeasurementEnabled in the
 * returned list, so that attribute has to stay in it. Four of these tags are also listed by
 * Measurement as the ones affecting data capture configuration: the two sweep time tags and the
 * averaging enabled and count tags. The other tags are not in that list.
 */
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Sem.Internal
{
    /// <summary>
    /// Provides methods to create the primary measurement attributes of Sem measurement.
    /// </summary>
    /// <remarks>
    /// This class exposes methods that create the measurement level attributes.
    /// </remarks>
    internal static class MeasurementAttributes
    {
        #region measurement attribute definitions section

        /// <summary>
        /// Shared folder name for every attribute in this list; the per-offset attributes in the
        /// repeated collections use a folder of their own.
        /// </summary>
        private const string MeasurementFolder = "SEM";

        /// <summary>
        /// Creates the collection of measurement attributes.
        /// </summary>
        /// <returns>The collection of measurement attributes.</returns>
        public static IEnumerable<IDriverAttribute> CreateMeasurementAttributes()
        {
            // Each call builds a fresh list and fresh attribute and checker objects; nothing is
            // cached between calls.
            List<IDriverAttribute> attributes = new List<IDriverAttribute>();
            // The identifier comes from Measurement.MeasurementEnabledAttributeIdentifier, which
            // returns 7372800, the same number passed here as rfmxId. The display name is the
            // measurement's own name. The tag is the one Measurement.CreateAttributes searches for
            // to fill its MeasurementEnabledAttribute.
            attributes.Add(AttributeFactory.CreateMeasurementEnabledAttribute(
                accessFlags: AttributeAccess.ReadWrite,
                updateBehavior: UpdateBehavior.AffectsWaveformAcquisition,
                identifier: Internal.Measurement.MeasurementEnabledAttributeIdentifier,
                rfmxId: 7372800,
                modeIdsToRfmxSessionInstanceId: new Dictionary<string, int> { { "TDSCDMASignal", 0 } },
                isOptional: true,
                isComposite: false,
                displayName: Internal.Measurement.MeasurementName,
                tag: AttributeTag.SEM_MeasurementEnabled.ToString(),
                folderName: MeasurementFolder,
                stateChecker: new DefaultStateChecker(),
                isRepeatedAttribute: false));
            // Defaults to true. The Sweep Time state checker below is built with this attribute's
            // tag, so changing this tag also changes what that checker receives.
            attributes.Add(AttributeFactory.CreateBooleanEnumAttribute(
                accessFlags: AttributeAccess.ReadWrite,
                updateBehavior: UpdateBehavior.AffectsWaveformAcquisition,
                rfmxId: 7372837,
                modeIdsToRfmxSessionInstanceId: new Dictionary<string, int> { { "TDSCDMASignal", 0 } },
                isOptional: true,
                isComposite: false,
                displayName: "Auto Sweep Time",
                tag: AttributeTag.SEM_SweepTime_Auto.ToString(),
                folderName: MeasurementFolder,
                stateChecker: new DefaultStateChecker(),
                defaultRfmxValue: true,
                isInputField: true));
            // Sweep interval in seconds, default 0.66e-3 (0.66 ms), accepted from 0 up to positive
            // infinity and shown through SecondsFormatter. Unlike its neighbours, it uses
            // SweepTimeStateChecker, given the Auto Sweep Time tag, rather than
            // DefaultStateChecker.
            attributes.Add(AttributeFactory.CreateDoubleAttribute(
                accessFlags: AttributeAccess.ReadWrite,
                updateBehavior: UpdateBehavior.AffectsWaveformAcquisition,
                rfmxId: 7372838,
                modeIdsToRfmxSessionInstanceId: new Dictionary<string, int> { { "TDSCDMASignal", 0 } },
                isOptional: true,
                isComposite: false,
                displayName: "Sweep Time",
                tag: AttributeTag.SEM_SweepTime_Interval.ToString(),
                folderName: MeasurementFolder,
                stateChecker: new SweepTimeStateChecker(AttributeTag.SEM_SweepTime_Auto.ToString()),
                defaultRfmxValue: 0.66e-3,
                unitsChecker: new DefaultMetricUnitsChecker(Units.Second),
                rangeChecker: new DefaultDoubleRangeChecker(0, double.PositiveInfinity),
                doubleFormatter: new SecondsFormatter(),
                isInputField: true));
            // Defaults to false, so averaging starts switched off while Averaging Count below
            // still carries its default of 10.
            attributes.Add(AttributeFactory.CreateBooleanEnumAttribute(
                accessFlags: AttributeAccess.ReadWrite,
                updateBehavior: UpdateBehavior.AffectsWaveformAcquisition,
                rfmxId: 7372831,
                modeIdsToRfmxSessionInstanceId: new Dictionary<string, int> { { "TDSCDMASignal", 0 } },
                isOptional: true,
                isComposite: false,
                displayName: "Averaging Enabled",
                tag: AttributeTag.SEM_Averaging_Enabled.ToString(),
                folderName: MeasurementFolder,
                stateChecker: new DefaultStateChecker(),
                defaultRfmxValue: false,
                isInputField: true));
            // Number of averages, default 10, bounded by the checker to 1 through int.MaxValue, so
            // zero or negative counts lie outside its range.
            attributes.Add(AttributeFactory.CreateIntegerAttribute(
                accessFlags: AttributeAccess.ReadWrite,
                updateBehavior: UpdateBehavior.AffectsWaveformAcquisition,
                rfmxId: 7372830,
                modeIdsToRfmxSessionInstanceId: new Dictionary<string, int> { { "TDSCDMASignal", 0 } },
                isOptional: true,
                isComposite: false,
                displayName: "Averaging Count",
                tag: AttributeTag.SEM_Averaging_Count.ToString(),
                folderName: MeasurementFolder,
                stateChecker: new DefaultStateChecker(),
                defaultRfmxValue: 10,
                unitsChecker: new DefaultMetricUnitsChecker(Units.None),
                rangeChecker: new DefaultIntegerRangeChecker(1, int.MaxValue),
                isInputField: true));
            // Maps RFmx values 0 through 4 to the listed names; the default 0 is shown as "RMS".
            // This tag is not in Measurement's list of data capture attributes.
            attributes.Add(AttributeFactory.CreateEnumAttribute<long>(
                accessFlags: AttributeAccess.ReadWrite,
                updateBehavior: UpdateBehavior.AffectsWaveformAcquisition,
                rfmxId: 7372833,
                modeIdsToRfmxSessionInstanceId: new Dictionary<string, int> { { "TDSCDMASignal", 0 } },
                isOptional: true,
                isComposite: false,
                displayName: "Averaging Type",
                tag: AttributeTag.SEM_Averaging_Type.ToString(),
                folderName: MeasurementFolder,
                stateChecker: new DefaultStateChecker(),
                enumMapping: new Dictionary<long, string>
                {
                    {0, "RMS"},
                    {1, "Log"},
                    {2, "Scalar"},
                    {3, "Max"},
                    {4, "Min"},
                },
                defaultRfmxValue: 0,
                isInputField: true,
                isAdvanced: false));
            // This attribute has its own rfmxId, 7372839, apart from the measurement enabled
            // attribute above.
            attributes.Add(AttributeFactory.CreateBooleanAttribute(
                accessFlags: AttributeAccess.ReadWrite,
                updateBehavior: UpdateBehavior.AffectsWaveformAcquisition,
                rfmxId: 7372839,
                modeIdsToRfmxSessionInstanceId: new Dictionary<string, int> { { "TDSCDMASignal", 0 } },
                isOptional: true,
                isComposite: false,
                displayName: "All Traces Enabled",
                tag: AttributeTag.SEM_AllTracesEnabled.ToString(),
                folderName: MeasurementFolder,
                stateChecker: new DefaultStateChecker(),
                defaultRfmxValue: true,
                isInputField: true));
            // Thread count defaults to 1 and is bounded by the checker to 1 through 10.
            attributes.Add(AttributeFactory.CreateIntegerAttribute(
                accessFlags: AttributeAccess.ReadWrite,
                updateBehavior: UpdateBehavior.AffectsWaveformAcquisition,
                rfmxId: 7372829,
                modeIdsToRfmxSessionInstanceId: new Dictionary<string, int> { { "TDSCDMASignal", 0 } },
                isOptional: true,
                isComposite: false,
                displayName: "Number of Analysis Threads",
                tag: AttributeTag.SEM_NumberofAnalysisThreads.ToString(),
                folderName: MeasurementFolder,
                stateChecker: new DefaultStateChecker(),
                defaultRfmxValue: 1,
                unitsChecker: new DefaultMetricUnitsChecker(Units.None),
                rangeChecker: new DefaultIntegerRangeChecker(1, 10),
                isInputField: true));
            // Returns all eight attributes in the order of the Add calls above.
            return attributes;
        }

        #endregion measurement attribute definitions section
    }
}
