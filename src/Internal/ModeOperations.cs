/*
 * Implements the mode operations by forwarding every fetch to RFmxTdscdmaSignal.FetchTrace, with a
 * TdscdmaTrace value naming the trace. Initialize must run before any fetch, since it sets the
 * signal field that each fetch calls through. Single-selector fetches pass the caller's buffer by
 * reference. Methods with an out parameter first set it to null so it can be passed by reference.
 * Multi-selector fetches go through FetchEach, which loops over the selectors in order.
 */
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.RFmx.InstrMX;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Internal
{
    /// <summary>
    /// The mode's operations: each fetch asks the instrument's TD-SCDMA signal for the trace of the
    /// selector string given and returns the driver's status code unchanged.
    /// </summary>
    internal sealed class ModeOperations : IModeOperationsInternal
    {
        /// <summary>
        /// Kept only for its SignalName, read when Initialize looks up the signal.
        /// </summary>
        private readonly RFmxEnumAttributeInfo _limitedConfigurationChangeAttributeInfo;
        /// <summary>
        /// Null until Initialize; calling Initialize again replaces it with the signal looked up on
        /// the new session.
        /// </summary>
        private RFmxTdscdmaSignal _signal;

        public ModeOperations(RFmxEnumAttributeInfo limitedConfigurationChangeAttributeInfo)
        {
            _limitedConfigurationChangeAttributeInfo = limitedConfigurationChangeAttributeInfo;
        }

        /// <summary>
        /// The signal is the one named by the limited configuration change attribute, the signal that
        /// every attribute of this mode is bound to.
        /// </summary>
        public void Initialize(RFmxInstrMX instrumentSession)
        {
            _signal = instrumentSession.GetTdscdmaSignal(_limitedConfigurationChangeAttributeInfo.SignalName);
        }

        /// <summary>
        /// The caller's spectrum is handed to the driver by reference, and whatever it holds after
        /// the call is the caller's result.
        /// </summary>
        public int FetchAcpSpectrum(string selectorString, double timeout, ref Spectrum<float> spectrum) =>
            _signal.FetchTrace(TdscdmaTrace.AcpSpectrum, selectorString, timeout, ref spectrum);

        /// <summary>
        /// Array fetches share FetchEach, so a failure on one selector stops the rest.
        /// </summary>
        public int FetchACPAbsolutePowersTrace(string[] selectorStrings, double timeout, out Spectrum<float>[] spectrums) =>
            FetchEach(TdscdmaTrace.AcpAbsolutePowers, selectorStrings, timeout, out spectrums);

        public int FetchChpSpectrum(string selectorString, double timeout, ref Spectrum<float> spectrum) =>
            _signal.FetchTrace(TdscdmaTrace.ChpSpectrum, selectorString, timeout, ref spectrum);

        /// <summary>
        /// The array is exposed as the enumerable even when FetchEach stops early, so a caller that
        /// checks only the data may see default slots.
        /// </summary>
        public int FetchModAccConstellationTrace(string[] selectorStrings, double timeout, out IEnumerable<GenericWaveform<ComplexSingle>> modAccConstellationArray)
        {
            int status = FetchEach(TdscdmaTrace.ModAccConstellation, selectorStrings, timeout, out GenericWaveform<ComplexSingle>[] constellations);
            modAccConstellationArray = constellations;
            return status;
        }

        public int FetchObwSpectrum(string selectorString, double timeout, ref Spectrum<float> spectrum) =>
            _signal.FetchTrace(TdscdmaTrace.ObwSpectrum, selectorString, timeout, ref spectrum);

        /// <summary>
        /// Same pattern as the other spectrum fetches; timeOut is the timeout under another
        /// spelling.
        /// </summary>
        public int FetchSemSpectrum(string selectorString, double timeOut, ref Spectrum<float> spectrum) =>
            _signal.FetchTrace(TdscdmaTrace.SemSpectrum, selectorString, timeOut, ref spectrum);

        public int FetchSemAbsoluteMaskSpectrum(string selectorString, double timeOut, ref Spectrum<float> absoluteMaskSpectrum) =>
            _signal.FetchTrace(TdscdmaTrace.SemAbsoluteMask, selectorString, timeOut, ref absoluteMaskSpectrum);

        public int FetchSemRelativeMaskTrace(string selectorString, double timeOut, ref Spectrum<float> relativeMaskTrace) =>
            _signal.FetchTrace(TdscdmaTrace.SemRelativeMask, selectorString, timeOut, ref relativeMaskTrace);

        public int FetchCodeDomainErrorTrace(string selectorString, double timeout, out PointWaveform codeDomainErrorTrace)
        {
            // An out parameter must be assigned before it can be passed by ref, so it starts as
            // null and the driver's value replaces it.
            codeDomainErrorTrace = null;
            return _signal.FetchTrace(TdscdmaTrace.ModAccCodeDomainError, selectorString, timeout, ref codeDomainErrorTrace);
        }

        public int FetchMaximumCodeDomainErrorTrace(string selectorString, double timeout, out PointWaveform maximumCodeDomainErrorTrace)
        {
            maximumCodeDomainErrorTrace = null;
            return _signal.FetchTrace(TdscdmaTrace.ModAccMaximumCodeDomainError, selectorString, timeout, ref maximumCodeDomainErrorTrace);
        }

        /// <summary>
        /// Waveform fetches pass the caller's buffer through, as the spectrum fetches do.
        /// </summary>
        public int FetchEvmTrace(string selectorString, double timeout, ref AnalogWaveform<float> evmTrace) =>
            _signal.FetchTrace(TdscdmaTrace.ModAccEvm, selectorString, timeout, ref evmTrace);

        public int FetchMaximumEvmTrace(string selectorString, double timeout, ref AnalogWaveform<float> maximumEvmTrace) =>
            _signal.FetchTrace(TdscdmaTrace.ModAccMaximumEvm, selectorString, timeout, ref maximumEvmTrace);

        public int FetchMagnitudeErrorTrace(string selectorString, double timeout, ref AnalogWaveform<float> magnitudeErrorTrace) =>
            _signal.FetchTrace(TdscdmaTrace.ModAccMagnitudeError, selectorString, timeout, ref magnitudeErrorTrace);

        public int FetchMaximumMagnitudeErrorTrace(string selectorString, double timeout, ref AnalogWaveform<float> maximumMagnitudeErrorTrace) =>
            _signal.FetchTrace(TdscdmaTrace.ModAccMaximumMagnitudeError, selectorString, timeout, ref maximumMagnitudeErrorTrace);

        public int FetchPhaseErrorTrace(string selectorString, double timeout, ref AnalogWaveform<float> phaseErrorTrace) =>
            _signal.FetchTrace(TdscdmaTrace.ModAccPhaseError, selectorString, timeout, ref phaseErrorTrace);

        public int FetchMaximumPhaseErrorTrace(string selectorString, double timeout, ref AnalogWaveform<float> maximumPhaseErrorTrace) =>
            _signal.FetchTrace(TdscdmaTrace.ModAccMaximumPhaseError, selectorString, timeout, ref maximumPhaseErrorTrace);

        /// <summary>
        /// Fetches once per selector, in order, and stops at the first non-zero status, which it
        /// returns; the array holds what was fetched up to there.
        /// </summary>
        private int FetchEach<T>(TdscdmaTrace trace, string[] selectorStrings, double timeout, out T[] traces)
        {
            // One slot per selector; with an empty array the loop is skipped and the method
            // returns 0 with an empty result. A null array throws at Length.
            traces = new T[selectorStrings.Length];
            for (int index = 0; index < selectorStrings.Length; index++)
            {
                // Passing the array element by ref lets the driver write directly into that slot.
                int status = _signal.FetchTrace(trace, selectorStrings[index], timeout, ref traces[index]);
                if (status != 0)
                {
                    // Example: with three selectors and a non-zero status s on the second, the
                    // method returns s, slot 0 holds the first trace, and slot 2 is still the
                    // default of T.
                    return status;
                }
            }

            // Reached only when every fetch returned 0.
            return 0;
        }
    }
}
