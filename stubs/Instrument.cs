// Stand-in for the instrument driver: a session whose TD-SCDMA signal returns what was acquired for a
// selector string. No hardware is driven; an acquisition is simulated by the caller.
using System.Collections.Generic;

namespace NationalInstruments.RFmx.InstrMX
{
    public enum RFmxInstrMXPersonalities
    {
        Tdscdma,
    }

    /// <summary>The traces the TD-SCDMA signal can return.</summary>
    public enum TdscdmaTrace
    {
        AcpSpectrum,
        AcpAbsolutePowers,
        ChpSpectrum,
        ObwSpectrum,
        SemSpectrum,
        SemAbsoluteMask,
        SemRelativeMask,
        ModAccConstellation,
        ModAccCodeDomainError,
        ModAccMaximumCodeDomainError,
        ModAccEvm,
        ModAccMaximumEvm,
        ModAccMagnitudeError,
        ModAccMaximumMagnitudeError,
        ModAccPhaseError,
        ModAccMaximumPhaseError,
    }

    /// <summary>An instrument session holding one TD-SCDMA signal per signal name.</summary>
    public sealed class RFmxInstrMX
    {
        private readonly Dictionary<string, RFmxTdscdmaSignal> _signals = new Dictionary<string, RFmxTdscdmaSignal>();

        public RFmxTdscdmaSignal GetTdscdmaSignal(string signalName)
        {
            if (!_signals.TryGetValue(signalName, out var signal))
            {
                signal = new RFmxTdscdmaSignal();
                _signals.Add(signalName, signal);
            }

            return signal;
        }
    }

    public sealed class RFmxTdscdmaSignal
    {
        /// <summary>Status of a fetch for which nothing was measured.</summary>
        public const int NoMeasurementDataError = -380_100;

        private readonly Dictionary<(TdscdmaTrace, string), object> _acquired = new Dictionary<(TdscdmaTrace, string), object>();

        /// <summary>Stores what a measurement of the trace would return for the selector string.</summary>
        public void SimulateAcquisition(TdscdmaTrace trace, string selectorString, object data)
        {
            _acquired[(trace, selectorString)] = data;
        }

        /// <summary>Returns 0 with the acquired data, or a non-zero status and leaves data as it was.</summary>
        public int FetchTrace<T>(TdscdmaTrace trace, string selectorString, double timeout, ref T data)
        {
            if (!_acquired.TryGetValue((trace, selectorString), out var acquired))
            {
                return NoMeasurementDataError;
            }

            data = (T)acquired;
            return 0;
        }
    }
}
