/*
 * Builds the read-only TD-SCDMA modulation accuracy results as driver attributes, one for each id
 * from 7409696 to 7409739 in order, in four groups: composite, data, midamble and pilot.
 * CreateMeasurementResults picks an id, display name, tag, unit, formatter and state checker for
 * each result and passes them to CreateDoubleResult or CreateIntegerResult. Those two helpers fill
 * in the arguments that every result shares and call AttributeFactory. The composite results
 * depend on the measurement-enabled tag, while the other groups depend on the slot type through
 * ModAccSlotTypeStateChecker. No state is kept between calls apart from two static strings, so
 * each call builds new attributes and new checkers.
 */
using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.Restricted;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.ModAcc.Internal
{
    /// <summary>
    /// Builds the read-only modulation accuracy results. Each double result uses NaN as its default
    /// value until a measurement provides one; the integer results (codes, spreading factors,
    /// channel count and midamble shift) default to 0.
    /// </summary>
    internal sealed class MeasurementResults
    {
        /// <summary>
        /// The results use the same folder name as the settings built in MeasurementAttributes.
        /// This keeps the results and the settings in the one ModAcc folder.
        /// </summary>
        private static readonly string _measurementFolder = "ModAcc";
        /// <summary>
        /// This string is computed once and passed to every MeasurementResultStateChecker. It
        /// equals the tag MeasurementAttributes gives its enable attribute, because both come from
        /// AttributeTag.ModAcc_MeasurementEnabled.ToString(). If the two ever differ, the composite
        /// results lose their link to the enable setting.
        /// </summary>
        private static readonly string _measurementEnabledTag = AttributeTag.ModAcc_MeasurementEnabled.ToString();
        /// <summary>
        /// Returns 44 attributes in id order: 11 composite, 20 data, 8 midamble and 5 pilot. Nine
        /// of them are integer results and the other 35 are double results. Any new result should
        /// keep the ids consecutive and unique, since the id is what links each attribute to the
        /// driver.
        /// </summary>
        public static IEnumerable<IDriverAttribute> CreateMeasurementResults()
        {
            // The list is filled eagerly and returned as it is, so a caller can enumerate the
            // result more than once without building the attributes again.
            var attributeCreationInfo = new List<IDriverAttribute>();
            // The composite and I/Q results get a MeasurementResultStateChecker on the enabled
            // tag, so their state follows whether the measurement is enabled.
            attributeCreationInfo.Add(CreateDoubleResult(7409696, "RMS Composite EVM", AttributeTag.ModAcc_Results_RMSCompositeEVM,
                    Units.Percentage, new PercentageFormatter(), new MeasurementResultStateChecker(_measurementEnabledTag)));
            // The peak value uses the same unit and formatter as the RMS EVM above it. Only the
            // id, name and tag change from one composite result to the next.
            attributeCreationInfo.Add(CreateDoubleResult(7409697, "Peak Composite EVM", AttributeTag.ModAcc_Results_PeakCompositeEVM,
                    Units.Percentage, new PercentageFormatter(), new MeasurementResultStateChecker(_measurementEnabledTag)));
            attributeCreationInfo.Add(CreateDoubleResult(7409698, "RMS Composite Magnitude Error", AttributeTag.ModAcc_Results_RMSCompositeMagnitudeError,
                    Units.Percentage, new PercentageFormatter(), new MeasurementResultStateChecker(_measurementEnabledTag)));
            // The unit and the formatter are chosen separately for each result. Here Units.None is
            // passed together with a LogUnitsFormatter, not a percentage formatter.
            attributeCreationInfo.Add(CreateDoubleResult(7409699, "RMS Composite Phase Error", AttributeTag.ModAcc_Results_RMSCompositePhaseError,
                    Units.None, new LogUnitsFormatter(), new MeasurementResultStateChecker(_measurementEnabledTag)));
            attributeCreationInfo.Add(CreateDoubleResult(7409700, "Composite Rho", AttributeTag.ModAcc_Results_CompositeRho,
                    Units.None, new LogUnitsFormatter(), new MeasurementResultStateChecker(_measurementEnabledTag)));
            attributeCreationInfo.Add(CreateDoubleResult(7409701, "Maximum Composite Rho", AttributeTag.ModAcc_Results_MaximumCompositeRho,
                    Units.None, new LogUnitsFormatter(), new MeasurementResultStateChecker(_measurementEnabledTag)));
            // Frequency Error is the only result in Hertz and the only one with a
            // FrequencyFormatter. All the other double results use percentage or log formatting.
            attributeCreationInfo.Add(CreateDoubleResult(7409702, "Frequency Error", AttributeTag.ModAcc_Results_FrequencyError,
                    Units.Hertz, new FrequencyFormatter(), new MeasurementResultStateChecker(_measurementEnabledTag)));
            attributeCreationInfo.Add(CreateDoubleResult(7409703, "Chip Rate Error", AttributeTag.ModAcc_Results_ChipRateError,
                    Units.None, new LogUnitsFormatter(), new MeasurementResultStateChecker(_measurementEnabledTag)));
            // The I/Q impairment results pair with the removal switches in MeasurementAttributes,
            // but their state checker follows only the measurement-enabled tag, not those
            // switches.
            attributeCreationInfo.Add(CreateDoubleResult(7409704, "I/Q Origin Offset", AttributeTag.ModAcc_Results_IQOriginOffset,
                    Units.DecibelRelative, new LogUnitsFormatter(), new MeasurementResultStateChecker(_measurementEnabledTag)));
            attributeCreationInfo.Add(CreateDoubleResult(7409705, "I/Q Gain Imbalance", AttributeTag.ModAcc_Results_IQGainImbalance,
                    Units.DecibelRelative, new LogUnitsFormatter(), new MeasurementResultStateChecker(_measurementEnabledTag)));
            attributeCreationInfo.Add(CreateDoubleResult(7409706, "I/Q Quadrature Error", AttributeTag.ModAcc_Results_IQQuadratureError,
                    Units.None, new LogUnitsFormatter(), new MeasurementResultStateChecker(_measurementEnabledTag)));
            // The data field results are shown only while the slot type is Traffic.
            attributeCreationInfo.Add(CreateDoubleResult(7409707, "Data RMS EVM", AttributeTag.ModAcc_Results_Data_RMSEVM,
                    Units.Percentage, new PercentageFormatter(), new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic)));
            attributeCreationInfo.Add(CreateDoubleResult(7409708, "Data Peak EVM", AttributeTag.ModAcc_Results_Data_PeakEVM,
                    Units.Percentage, new PercentageFormatter(), new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic)));
            attributeCreationInfo.Add(CreateDoubleResult(7409709, "Data RMS Magnitude Error", AttributeTag.ModAcc_Results_Data_RMSMagnitudeError,
                    Units.Percentage, new PercentageFormatter(), new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic)));
            attributeCreationInfo.Add(CreateDoubleResult(7409710, "Data RMS Phase Error", AttributeTag.ModAcc_Results_Data_RMSPhaseError,
                    Units.None, new LogUnitsFormatter(), new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic)));
            attributeCreationInfo.Add(CreateDoubleResult(7409711, "Data Rho", AttributeTag.ModAcc_Results_Data_Rho,
                    Units.None, new LogUnitsFormatter(), new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic)));
            // The two data field powers are in dBm. The composite results never use Units.Dbm.
            attributeCreationInfo.Add(CreateDoubleResult(7409712, "Data Field 1 Power", AttributeTag.ModAcc_Results_Data_Field1Power,
                    Units.Dbm, new LogUnitsFormatter(), new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic)));
            attributeCreationInfo.Add(CreateDoubleResult(7409713, "Data Field 2 Power", AttributeTag.ModAcc_Results_Data_Field2Power,
                    Units.Dbm, new LogUnitsFormatter(), new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic)));
            attributeCreationInfo.Add(CreateDoubleResult(7409714, "Data Peak CDE", AttributeTag.ModAcc_Results_Data_PeakCDE,
                    Units.DecibelRelative, new LogUnitsFormatter(), new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic)));
            // The integer results take no unit or formatter argument, because CreateIntegerResult
            // always uses Units.None. The peak CDE code and spreading factor sit right after the
            // peak CDE value, at ids 7409714 to 7409716.
            attributeCreationInfo.Add(CreateIntegerResult(7409715, "Data Peak CDE Code", AttributeTag.ModAcc_Results_Data_PeakCDECode,
                    new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic)));
            attributeCreationInfo.Add(CreateIntegerResult(7409716, "Data Peak CDE Spreading Factor", AttributeTag.ModAcc_Results_Data_PeakCDESpreadingFactor,
                    new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic)));
            attributeCreationInfo.Add(CreateDoubleResult(7409717, "Data Maximum Peak CDE", AttributeTag.ModAcc_Results_Data_MaximumPeakCDE,
                    Units.DecibelRelative, new LogUnitsFormatter(), new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic)));
            attributeCreationInfo.Add(CreateDoubleResult(7409718, "Data Peak Active CDE", AttributeTag.ModAcc_Results_Data_PeakActiveCDE,
                    Units.DecibelRelative, new LogUnitsFormatter(), new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic)));
            // The peak active CDE code, spreading factor and channel count use ids 7409719 to
            // 7409721. They follow the peak active CDE value at 7409718.
            attributeCreationInfo.Add(CreateIntegerResult(7409719, "Data Peak Active CDE Code", AttributeTag.ModAcc_Results_Data_PeakActiveCDECode,
                    new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic)));
            attributeCreationInfo.Add(CreateIntegerResult(7409720, "Data Peak Active CDE Spreading Factor", AttributeTag.ModAcc_Results_Data_PeakActiveCDESpreadingFactor,
                    new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic)));
            attributeCreationInfo.Add(CreateIntegerResult(7409721, "Data Peak Active CDE Number of Channels", AttributeTag.ModAcc_Results_Data_PeakActiveCDENumberofChannels,
                    new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic)));
            attributeCreationInfo.Add(CreateDoubleResult(7409722, "Data Maximum Peak Active CDE", AttributeTag.ModAcc_Results_Data_MaximumPeakActiveCDE,
                    Units.DecibelRelative, new LogUnitsFormatter(), new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic)));
            attributeCreationInfo.Add(CreateDoubleResult(7409723, "Data Peak RCDE", AttributeTag.ModAcc_Results_Data_PeakRCDE,
                    Units.DecibelRelative, new LogUnitsFormatter(), new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic)));
            // The peak RCDE group keeps the same order as the other CDE groups: the value, then
            // the code and spreading factor as integers, then the maximum as a double.
            attributeCreationInfo.Add(CreateIntegerResult(7409724, "Data Peak RCDE Code", AttributeTag.ModAcc_Results_Data_PeakRCDECode,
                    new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic)));
            attributeCreationInfo.Add(CreateIntegerResult(7409725, "Data Peak RCDE Spreading Factor", AttributeTag.ModAcc_Results_Data_PeakRCDESpreadingFactor,
                    new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic)));
            attributeCreationInfo.Add(CreateDoubleResult(7409726, "Data Maximum Peak RCDE", AttributeTag.ModAcc_Results_Data_MaximumPeakRCDE,
                    Units.DecibelRelative, new LogUnitsFormatter(), new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic)));
            // The midamble results are also shown only while the slot type is Traffic.
            attributeCreationInfo.Add(CreateDoubleResult(7409727, "Midamble RMS EVM", AttributeTag.ModAcc_Results_Midamble_RMSEVM,
                    Units.Percentage, new PercentageFormatter(), new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic)));
            attributeCreationInfo.Add(CreateDoubleResult(7409728, "Midamble Peak EVM", AttributeTag.ModAcc_Results_Midamble_PeakEVM,
                    Units.Percentage, new PercentageFormatter(), new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic)));
            attributeCreationInfo.Add(CreateDoubleResult(7409729, "Midamble RMS Magnitude Error", AttributeTag.ModAcc_Results_Midamble_RMSMagnitudeError,
                    Units.Percentage, new PercentageFormatter(), new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic)));
            attributeCreationInfo.Add(CreateDoubleResult(7409730, "Midamble RMS Phase Error", AttributeTag.ModAcc_Results_Midamble_RMSPhaseError,
                    Units.None, new LogUnitsFormatter(), new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic)));
            attributeCreationInfo.Add(CreateDoubleResult(7409731, "Midamble Rho", AttributeTag.ModAcc_Results_Midamble_Rho,
                    Units.None, new LogUnitsFormatter(), new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic)));
            attributeCreationInfo.Add(CreateDoubleResult(7409732, "Midamble Power", AttributeTag.ModAcc_Results_Midamble_Power,
                    Units.Dbm, new LogUnitsFormatter(), new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic)));
            // The midamble code and shift are the only integer results in the midamble group, and
            // they default to 0 like the other integer results.
            attributeCreationInfo.Add(CreateIntegerResult(7409733, "Midamble Code", AttributeTag.ModAcc_Results_Midamble_Code,
                    new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic)));
            attributeCreationInfo.Add(CreateIntegerResult(7409734, "Midamble Shift", AttributeTag.ModAcc_Results_Midamble_Shift,
                    new ModAccSlotTypeStateChecker(ModAccSlotType.Traffic)));
            // The pilot results are shown only while the slot type is Pilot.
            attributeCreationInfo.Add(CreateDoubleResult(7409735, "Pilot RMS EVM", AttributeTag.ModAcc_Results_Pilot_RMSEVM,
                    Units.Percentage, new PercentageFormatter(), new ModAccSlotTypeStateChecker(ModAccSlotType.Pilot)));
            // Like the rest of the pilot group, this result uses ModAccSlotTypeStateChecker with
            // Pilot. So its state follows the slot type in the opposite way to the data and
            // midamble groups.
            attributeCreationInfo.Add(CreateDoubleResult(7409736, "Pilot Peak EVM", AttributeTag.ModAcc_Results_Pilot_PeakEVM,
                    Units.Percentage, new PercentageFormatter(), new ModAccSlotTypeStateChecker(ModAccSlotType.Pilot)));
            attributeCreationInfo.Add(CreateDoubleResult(7409737, "Pilot RMS Magnitude Error", AttributeTag.ModAcc_Results_Pilot_RMSMagnitudeError,
                    Units.Percentage, new PercentageFormatter(), new ModAccSlotTypeStateChecker(ModAccSlotType.Pilot)));
            attributeCreationInfo.Add(CreateDoubleResult(7409738, "Pilot RMS Phase Error", AttributeTag.ModAcc_Results_Pilot_RMSPhaseError,
                    Units.None, new LogUnitsFormatter(), new ModAccSlotTypeStateChecker(ModAccSlotType.Pilot)));
            attributeCreationInfo.Add(CreateDoubleResult(7409739, "Pilot Rho", AttributeTag.ModAcc_Results_Pilot_Rho,
                    Units.None, new LogUnitsFormatter(), new ModAccSlotTypeStateChecker(ModAccSlotType.Pilot)));
            // The list ends with the pilot results at id 7409739.
            return attributeCreationInfo;
        }

        /// <summary>
        /// Creates one read-only double result with a NaN default and an open range. The selector
        /// carries both the signal and the result entry.
        /// </summary>
        private static IDriverAttribute CreateDoubleResult(
                int rfmxId,
                string displayName,
                AttributeTag tag,
                Units units,
                DoubleFormatter doubleFormatter,
                BaseEnabledStateChecker stateChecker)
        {
            // Every double result gets a two-entry selector, with TDSCDMASignal and TDSCDMAResult
            // both at 0, and ReadOnly access. Its range runs from negative to positive infinity,
            // so the range checker places no finite bound on measured values.
            return AttributeFactory.CreateDoubleAttribute(
                    AttributeAccess.ReadOnly,
                    UpdateBehavior.ReusePhysicalLayer,
                    rfmxId,
                    new Dictionary<string, int>() { { "TDSCDMASignal", 0 },
                        { "TDSCDMAResult", 0 } },
                    true,
                    true,
                    displayName,
                    tag.ToString(),
                    _measurementFolder,
                    stateChecker,
                    double.NaN,
                    new DefaultMetricUnitsChecker(units),
                    new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                    doubleFormatter,
                    true);
        }

        /// <summary>
        /// Creates one read-only unitless integer result with a default of 0 and an open range.
        /// The selector is the same as for the double results.
        /// </summary>
        private static IDriverAttribute CreateIntegerResult(
                int rfmxId,
                string displayName,
                AttributeTag tag,
                BaseEnabledStateChecker stateChecker)
        {
            // Integer results get the same two-entry selector as the double results. Their range
            // is the full long span from long.MinValue to long.MaxValue, so the range checker
            // places no bound on any code, spreading factor or count.
            return AttributeFactory.CreateIntegerAttribute(
                    AttributeAccess.ReadOnly,
                    UpdateBehavior.ReusePhysicalLayer,
                    rfmxId,
                    new Dictionary<string, int>() { { "TDSCDMASignal", 0 },
                        { "TDSCDMAResult", 0 } },
                    true,
                    true,
                    displayName,
                    tag.ToString(),
                    _measurementFolder,
                    stateChecker,
                    0L,
                    new DefaultMetricUnitsChecker(Units.None),
                    new DefaultIntegerRangeChecker(long.MinValue, long.MaxValue),
                    true);
        }
    }
}
