/*
 * Declares the internal fetch operations a TD-SCDMA mode implementation must supply on top of
 * IModeOperations. Each method takes a selector string, or an array of them, plus a timeout,
 * returns an int, and hands back trace data through a ref or out parameter. Ref parameters let the
 * caller pass an existing spectrum or waveform object in, while out parameters oblige the
 * implementation to assign a new result.
 */
using NationalInstruments.InstrumentFramework.RFmx.Mode;
using System.Collections.Generic;
using NationalInstruments;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Internal {
    /// <summary>
    /// Provides access to the internal function interface to be implemented by the mode.
    /// </summary>
    internal interface IModeOperationsInternal : IModeOperations
    {
        // ----------------------------------------
        // Fetch/Read Functions
        int FetchAcpSpectrum(string selectorString, double timeout, ref Spectrum<float> spectrum);

        /// <summary>
        /// Unlike the single-selector spectrum fetches, this takes several selectors and must
        /// assign a fresh spectrum array through out.
        /// </summary>
        int FetchACPAbsolutePowersTrace(string[] selectorStrings, double timeout, out Spectrum<float>[] spectrums);

        int FetchChpSpectrum(string selectorString, double timeout, ref Spectrum<float> spectrum);

        /// <summary>
        /// Constellation data comes back as a sequence of complex-sample waveforms rather than a
        /// spectrum.
        /// </summary>
        int FetchModAccConstellationTrace(string[] selectorStrings, double timeout, out IEnumerable<GenericWaveform<ComplexSingle>> modAccConstellationArray);

        int FetchObwSpectrum(string selectorString, double timeout, ref Spectrum<float> spectrum);

        int FetchSemSpectrum(string selectorString, double timeOut, ref Spectrum<float> spectrum);

        /// <summary>
        /// The absolute and relative mask fetches share the same ref spectrum shape as the measured
        /// spectrum fetch above.
        /// </summary>
        int FetchSemAbsoluteMaskSpectrum(string selectorString, double timeOut, ref Spectrum<float> absoluteMaskSpectrum);

        int FetchSemRelativeMaskTrace(string selectorString, double timeOut, ref Spectrum<float> relativeMaskTrace);

        /// <summary>
        /// Code domain error traces are returned as a PointWaveform through out, not as a spectrum.
        /// </summary>
        int FetchCodeDomainErrorTrace(string selectorString, double timeout, out PointWaveform codeDomainErrorTrace);

        int FetchMaximumCodeDomainErrorTrace(string selectorString, double timeout, out PointWaveform maximumCodeDomainErrorTrace);

        /// <summary>
        /// The EVM, magnitude error and phase error fetches, each with a maximum variant, all pass
        /// a float analog waveform by ref.
        /// </summary>
        int FetchEvmTrace(string selectorString, double timeout, ref AnalogWaveform<float> evmTrace);

        int FetchMaximumEvmTrace(string selectorString, double timeout, ref AnalogWaveform<float> maximumEvmTrace);

        int FetchMagnitudeErrorTrace(string selectorString, double timeout, ref AnalogWaveform<float> magnitudeErrorTrace);

        int FetchMaximumMagnitudeErrorTrace(string selectorString, double timeout, ref AnalogWaveform<float> maximumMagnitudeErrorTrace);

        int FetchPhaseErrorTrace(string selectorString, double timeout, ref AnalogWaveform<float> phaseErrorTrace);

        int FetchMaximumPhaseErrorTrace(string selectorString, double timeout, ref AnalogWaveform<float> maximumPhaseErrorTrace);
    }
}
