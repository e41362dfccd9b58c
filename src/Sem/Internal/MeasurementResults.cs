/*
 * Builds the read-only result attributes for the SEM measurement: a pass/fail status, the carrier
 * integration bandwidth and the carrier absolute integrated power. Each is made through
 * AttributeFactory, filed in the same folder, and given its own MeasurementResultStateChecker
 * built from the SEM measurement-enabled tag. Both shared static fields are set by static
 * initializers, so they are ready before CreateMeasurementResults runs.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Sem.Internal
{
    internal sealed class MeasurementResults
    {
        #region MeasurementFolders
        /// <summary>
        /// Folder shared by all three result attributes.
        /// </summary>
        static readonly string _measurementFolder = "SEM";
        #endregion
        
        #region MeasurementEnabledTags
        /// <summary>
        /// String form of the enable tag, reused by each result's state checker.
        /// </summary>
        static readonly string _measurementEnabledTag = AttributeTag.SEM_MeasurementEnabled.ToString();
        #endregion

        /// <summary>
        /// Builds a new list on each call, so callers never share one instance.
        /// </summary>
        public static IEnumerable<IDriverAttribute> CreateMeasurementResults()
        {
            List<IDriverAttribute> attributes = new List<IDriverAttribute>();
                        
            // Status is a long-valued enum whose map turns raw 0 into "Fail" and 1 into "Pass".
            attributes.Add(AttributeFactory.CreateEnumAttribute<long>( 
                AttributeAccess.ReadOnly,
                UpdateBehavior.StartNewMeasurement,
                7372841,
                new Dictionary<string, int>() { { "TDSCDMASignal", 0 }, { "TDSCDMAResult", 0 } },
                true,
                true,
                "Measurement Status",
                AttributeTag.SEM_Results_MeasurementStatus.ToString(),
                _measurementFolder,
                new MeasurementResultStateChecker(_measurementEnabledTag),
                new Dictionary<long, string>() {{0, "Fail"}, {1, "Pass"}},
                0,
                true,
                false));

            // Only this result omits the TDSCDMAResult key. Its values are in hertz, with no range
            // limit, and are shown through the frequency formatter.
            attributes.Add(AttributeFactory.CreateDoubleAttribute(
                AttributeAccess.ReadOnly,
                UpdateBehavior.StartNewMeasurement,
                7372805,
                new Dictionary<string, int>() { { "TDSCDMASignal", 0 } },
                true,
                true,
                "Carrier Integration Bandwidth",
                AttributeTag.SEM_Results_Carrier_IntegrationBandwidth.ToString(),
                _measurementFolder,
                new MeasurementResultStateChecker(_measurementEnabledTag),
                double.NaN,
                new DefaultMetricUnitsChecker(Units.Hertz),
                new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                new FrequencyFormatter(),
                true));

            // Same layout as the bandwidth result, but in dBm and shown through the log-units
            // formatter.
            attributes.Add(AttributeFactory.CreateDoubleAttribute(
                AttributeAccess.ReadOnly,
                UpdateBehavior.StartNewMeasurement,
                7372845,
                new Dictionary<string, int>() { { "TDSCDMASignal", 0 }, { "TDSCDMAResult", 0 } },
                true,
                true,
                "Carrier Absolute Integrated Power",
                AttributeTag.SEM_Results_Carrier_AbsoluteIntegratedPower.ToString(),
                _measurementFolder,
                new MeasurementResultStateChecker(_measurementEnabledTag),
                double.NaN,
                new DefaultMetricUnitsChecker(Units.DecibelMilliwatts),
                new DefaultDoubleRangeChecker(double.NegativeInfinity, double.PositiveInfinity),
                new LogUnitsFormatter(),
                true));

            // The list order is status, then bandwidth, then power.
            return attributes;
        }

    }
}
