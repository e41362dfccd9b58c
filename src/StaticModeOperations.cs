using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Internal;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma
{
	/// <summary>
	/// Every method here casts ModeOperations to IModeOperationsInternal. That throws
	/// InvalidCastException if the driver's mode operations are not this mode's implementation.
	/// Each method returns the driver's status code unchanged.
	/// </summary>
	public static class StaticModeOperations
	{
		/// <summary>
		/// Fetches the ACP spectrum for the specified offset.
		/// </summary>
		/// <param name="driverOperations">An instance of IDriverOperations to call into.</param>
		/// <param name="selectorString">Specifies the Carrier string.</param>
		/// <param name="timeOut">Specifies the maximum time (in seconds) allowed for this method to complete.</param>
		/// <param name="spectrum">Returns the ACP spectrum trace for the specified offset in the specified spectrum object</param>
		public static int FetchAcpSpectrum(IDriverOperations driverOperations, string selectorString, double timeOut, ref NationalInstruments.Spectrum<float> spectrum)
		{
			// The spectrum is passed by ref, so the caller's object may be reused or replaced. The
			// offset is chosen by the selector string.
			return ((IModeOperationsInternal)((IDriverOperations)driverOperations).ModeOperations).FetchAcpSpectrum(selectorString, timeOut, ref spectrum);
		}

		/// <summary>
		/// Fetch the ACP spectrum one by one.
		/// </summary>
		/// <param name="driverOperations">Reference to the driver</param>
		/// <param name="selectorString">Selector string indicating offset.</param>
		/// <param name="timeOut">Maximum time out</param>
		/// <param name="spectrums">spectrums</param>
		/// <returns>TimedOut and error code</returns>
		public static int FetchACPAbsolutePowersTrace(IDriverOperations driverOperations, string[] selectorString, double timeOut, out NationalInstruments.Spectrum<float>[] spectrums)
		{
			// Takes one selector per offset and returns one spectrum per selector through the out
			// array.
			return ((IModeOperationsInternal)((IDriverOperations)driverOperations).ModeOperations).FetchACPAbsolutePowersTrace(selectorString, timeOut, out spectrums);
		}

		/// <summary>
		/// Gets an ModAcc constellation trace.
		/// </summary>
		/// <param name="driverOperations">An instance of IDriverOperations to call into.</param>
		/// <param name="selectorStrings">Specifies the Selector strings.</param>
		/// <param name="timeout">Specifies the maximum time (in seconds) allowed for this method to complete.</param>
		/// <param name="constellationsArray">Returns the constellation traces.</param>
		public static int FetchModAccConstellationTrace(IDriverOperations driverOperations, string[] selectorStrings, double timeout, out IEnumerable<GenericWaveform<NationalInstruments.ComplexSingle>> constellationsArray)
		{
			// Returns one constellation waveform per selector string in the array.
			return ((IModeOperationsInternal)((IDriverOperations)driverOperations).ModeOperations).FetchModAccConstellationTrace(selectorStrings, timeout, out constellationsArray);
		}

		/// <summary>
		/// Fetches the CHP spectrum for the specified carrier and specified timeslot indices.
		/// </summary>
		/// <param name="driverOperations">An instance of IDriverOperations to call into.</param>
		/// <param name="selectorString">Specifies the Selector string.</param>
		/// <param name="timeout">Specifies the maximum time (in seconds) allowed for this method to complete.</param>
		/// <param name="spectrum">Returns the CHP spectrum trace for the specified carrier and timeslots in the specified spectrum object</param>
		public static int FetchChpSpectrum(IDriverOperations driverOperations, string selectorString, double timeout, ref NationalInstruments.Spectrum<float> spectrum)
		{
			// The selector string picks the carrier and timeslots; the timeout is in seconds.
			return ((IModeOperationsInternal)((IDriverOperations)driverOperations).ModeOperations).FetchChpSpectrum(selectorString, timeout, ref spectrum);
		}

		/// <summary>
		/// Fetches the OBW spectrum for the specified carrier.
		/// </summary>
		/// <param name="driverOperations">Specifies an instance of IDriverOperations to call into</param>
		/// <param name="selectorString">Specifies the Carrier string.</param>
		/// <param name="timeout">Specifies the maximum time (in seconds) allowed for this method to complete.</param>
		/// <param name="spectrum">Returns the OBW spectrum trace for the specified result name in the specified spectrum object</param>
		public static int FetchObwSpectrum(IDriverOperations driverOperations, string selectorString, double timeout, ref NationalInstruments.Spectrum<float> spectrum)
		{
			// The result is written into the caller's spectrum reference.
			return ((IModeOperationsInternal)((IDriverOperations)driverOperations).ModeOperations).FetchObwSpectrum(selectorString, timeout, ref spectrum);
		}

		/// <summary>
		/// Fetches the SEM spectrum.
		/// </summary>
		/// <param name="driverOperations">An instance of IDriverOperations to call into.</param>
		/// <param name="selectorString">Specifies the Carrier string.</param>
		/// <param name="timeOut">Specifies the maximum time (in seconds) allowed for this method to complete.</param>
		/// <param name="spectrum">Returns the SEM spectrum trace for the specified result name in the specified spectrum object</param>
		public static int FetchSemSpectrum(IDriverOperations driverOperations, string selectorString, double timeOut, ref NationalInstruments.Spectrum<float> spectrum)
		{
			// This fetches the measured SEM spectrum, not the masks; use the mask methods for
			// those.
			return ((IModeOperationsInternal)((IDriverOperations)driverOperations).ModeOperations).FetchSemSpectrum(selectorString, timeOut, ref spectrum);
		}

		/// <summary>
		/// Fetches the SEM absolute mask trace.
		/// </summary>
		/// <param name="driverOperations">An instance of IDriverOperations to call into.</param>
		/// <param name="selectorString">Specifies the Carrier string.</param>
		/// <param name="timeOut">Specifies the maximum time (in seconds) allowed for this method to complete.</param>
		/// <param name="spectrum">Returns the SEM absolute mask spectrum trace for the specified result name in the specified spectrum object</param>
		public static int FetchSemAbsoluteMaskTrace(IDriverOperations driverOperations, string selectorString, double timeOut, ref NationalInstruments.Spectrum<float> spectrum)
		{
			// This wrapper's name says "Trace" but it calls the internal
			// FetchSemAbsoluteMaskSpectrum.
			return ((IModeOperationsInternal)((IDriverOperations)driverOperations).ModeOperations).FetchSemAbsoluteMaskSpectrum(selectorString, timeOut, ref spectrum);
		}

		/// <summary>
		/// Fetches the SEM relative mask trace.
		/// </summary>
		/// <param name="driverOperations">An instance of IDriverOperations to call into.</param>
		/// <param name="selectorString">Specifies the Carrier string.</param>
		/// <param name="timeOut">Specifies the maximum time (in seconds) allowed for this method to complete.</param>
		/// <param name="spectrum">Returns the SEM relative mask spectrum trace for the result name in the specified spectrum object.</param>
		public static int FetchSemRelativeMaskTrace(IDriverOperations driverOperations, string selectorString, double timeOut, ref NationalInstruments.Spectrum<float> spectrum)
		{
			// The relative mask is fetched separately from the absolute mask and the measured
			// spectrum.
			return ((IModeOperationsInternal)((IDriverOperations)driverOperations).ModeOperations).FetchSemRelativeMaskTrace(selectorString, timeOut, ref spectrum);
		}

		/// <summary>
		/// Fetches the code domain error trace.
		/// </summary>
		/// <param name="driverOperations">An instance of IDriverOperations to call into.</param>
		/// <param name="selectorString">Specifies the Selector string.</param>
		/// <param name="timeout">Specifies the maximum time (in seconds) allowed for this method to complete.</param>
		/// <param name="codeDomainErrorTrace">codeDomainErrorTrace</param>
		public static int FetchCodeDomainErrorTrace(IDriverOperations driverOperations, string selectorString, double timeout, ref NationalInstruments.InstrumentFramework.RFSigAn.PointWaveform codeDomainErrorTrace)
		{
			// The caller's ref is passed on as out, so the trace is replaced by the callee and any
			// incoming value is not read.
			return ((IModeOperationsInternal)((IDriverOperations)driverOperations).ModeOperations).FetchCodeDomainErrorTrace(selectorString, timeout, out codeDomainErrorTrace);
		}

		/// <summary>
		/// Fetches the maximum code domain error trace.
		/// </summary>
		/// <param name="driverOperations">An instance of IDriverOperations to call into.</param>
		/// <param name="selectorString">String that identifies the subblock index and/or timeslot index.</param>
		/// <param name="timeout">Specifies the maximum time (in seconds) allowed for this method to complete.</param>
		/// <param name="maximumcodeDomainErrorTrace">maximumcodeDomainErrorTrace</param>
		public static int FetchMaximumCodeDomainErrorTrace(IDriverOperations driverOperations, string selectorString, double timeout, ref NationalInstruments.InstrumentFramework.RFSigAn.PointWaveform maximumcodeDomainErrorTrace)
		{
			// As with the code domain error trace, the incoming reference is overwritten through
			// out.
			return ((IModeOperationsInternal)((IDriverOperations)driverOperations).ModeOperations).FetchMaximumCodeDomainErrorTrace(selectorString, timeout, out maximumcodeDomainErrorTrace);
		}

		/// <summary>
		/// Fetches the EVM trace.
		/// </summary>
		/// <param name="driverOperations">An instance of IDriverOperations to call into.</param>
		/// <param name="selectorString">Specifies the Selector string.</param>
		/// <param name="timeout">Specifies the maximum time (in seconds) allowed for this method to complete.</param>
		/// <param name="evmTrace">evmTrace</param>
		public static int FetchEvmTrace(IDriverOperations driverOperations, string selectorString, double timeout, ref NationalInstruments.AnalogWaveform<float> evmTrace)
		{
			// Modulation-accuracy traces use AnalogWaveform<float>, while code domain error traces
			// use PointWaveform.
			return ((IModeOperationsInternal)((IDriverOperations)driverOperations).ModeOperations).FetchEvmTrace(selectorString, timeout, ref evmTrace);
		}

		/// <summary>
		/// Fetches the Maximum EVM trace.
		/// </summary>
		/// <param name="driverOperations">An instance of IDriverOperations to call into.</param>
		/// <param name="selectorString">Specifies the Selector string.</param>
		/// <param name="timeout">Specifies the maximum time (in seconds) allowed for this method to complete.</param>
		/// <param name="maximumEvmTrace">maximumEvmTrace</param>
		public static int FetchMaximumEvmTrace(IDriverOperations driverOperations, string selectorString, double timeout, ref NationalInstruments.AnalogWaveform<float> maximumEvmTrace)
		{
			// This is the maximum-hold counterpart of the EVM trace, fetched with the same
			// selector and timeout rules.
			return ((IModeOperationsInternal)((IDriverOperations)driverOperations).ModeOperations).FetchMaximumEvmTrace(selectorString, timeout, ref maximumEvmTrace);
		}

		/// <summary>
		/// Fetches the magnitude error trace.
		/// </summary>
		/// <param name="driverOperations">An instance of IDriverOperations to call into.</param>
		/// <param name="selectorString">Specifies the Selector string.</param>
		/// <param name="timeout">Specifies the maximum time (in seconds) allowed for this method to complete.</param>
		/// <param name="magnitudeErrorTrace">magnitudeErrorTrace</param>
		public static int FetchMagnitudeErrorTrace(IDriverOperations driverOperations, string selectorString, double timeout, ref NationalInstruments.AnalogWaveform<float> magnitudeErrorTrace)
		{
			// The magnitude error trace is returned by ref into the caller's waveform.
			return ((IModeOperationsInternal)((IDriverOperations)driverOperations).ModeOperations).FetchMagnitudeErrorTrace(selectorString, timeout, ref magnitudeErrorTrace);
		}

		/// <summary>
		/// Fetches the maximum magnitude error trace.
		/// </summary>
		/// <param name="driverOperations">An instance of IDriverOperations to call into.</param>
		/// <param name="selectorString">Specifies the Selector string.</param>
		/// <param name="timeout">Specifies the maximum time (in seconds) allowed for this method to complete.</param>
		/// <param name="maximumMagnitudeErrorTrace">maximumMagnitudeErrorTrace</param>
		public static int FetchMaximumMagnitudeErrorTrace(IDriverOperations driverOperations, string selectorString, double timeout, ref NationalInstruments.AnalogWaveform<float> maximumMagnitudeErrorTrace)
		{
			// This is the maximum counterpart of the magnitude error trace.
			return ((IModeOperationsInternal)((IDriverOperations)driverOperations).ModeOperations).FetchMaximumMagnitudeErrorTrace(selectorString, timeout, ref maximumMagnitudeErrorTrace);
		}

		/// <summary>
		/// Fetches the phase error trace.
		/// </summary>
		/// <param name="driverOperations">An instance of IDriverOperations to call into.</param>
		/// <param name="selectorString">Specifies the Selector string.</param>
		/// <param name="timeout">Specifies the maximum time (in seconds) allowed for this method to complete.</param>
		/// <param name="phaseErrorTrace">phaseErrorTrace</param>
		public static int FetchPhaseErrorTrace(IDriverOperations driverOperations, string selectorString, double timeout, ref NationalInstruments.AnalogWaveform<float> phaseErrorTrace)
		{
			// The phase error trace is returned by ref into the caller's waveform.
			return ((IModeOperationsInternal)((IDriverOperations)driverOperations).ModeOperations).FetchPhaseErrorTrace(selectorString, timeout, ref phaseErrorTrace);
		}

		/// <summary>
		/// Fetches the maximum phase error trace.
		/// </summary>
		/// <param name="driverOperations">An instance of IDriverOperations to call into.</param>
		/// <param name="selectorString">Specifies the Selector string.</param>
		/// <param name="timeout">Specifies the maximum time (in seconds) allowed for this method to complete.</param>
		/// <param name="maximumPhaseErrorTrace">maximumPhaseErrorTrace</param>
		public static int FetchMaximumPhaseErrorTrace(IDriverOperations driverOperations, string selectorString, double timeout, ref NationalInstruments.AnalogWaveform<float> maximumPhaseErrorTrace)
		{
			// This is the maximum counterpart of the phase error trace, and the last of the ModAcc
			// fetch wrappers.
			return ((IModeOperationsInternal)((IDriverOperations)driverOperations).ModeOperations).FetchMaximumPhaseErrorTrace(selectorString, timeout, ref maximumPhaseErrorTrace);
		}
	}
}
