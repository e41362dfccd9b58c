/*
 * Checks the Tdscdma fetch helpers of StaticModeOperations against a test host whose signal hands
 * back data planted with SimulateAcquisition under a selector string. Each single-selector fetch
 * is wrapped by Ref into the common Fetch shape, so one loop can drive all of them from a table
 * keyed by trace, with the planted data built per trace by Acquired. The several-selector fetches
 * are called directly with arrays of selectors: first with every selector measured, then with an
 * unmeasured one in the middle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.RFmx.InstrMX;
using Xunit;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Tests
{
    public class FetchApiTests
    {
        /// <summary>
        /// Common shape for every single-selector fetch: the driver status is the return value and
        /// the fetched data comes back boxed through data.
        /// </summary>
        private delegate int Fetch(IDriverOperations driverOperations, string selectorString, out object data);

        /// <summary>
        /// Binds a typed fetch to the Fetch shape with a fixed timeout of 10.0; value starts at
        /// default(T) and is boxed into data whatever status the fetch returns, so a failed call
        /// still sets data.
        /// </summary>
        private static Fetch Ref<T>(StaticFetch<T> fetch) => (IDriverOperations driverOperations, string selectorString, out object data) =>
        {
            T value = default;
            int status = fetch(driverOperations, selectorString, 10.0, ref value);
            data = value;
            return status;
        };

        private delegate int StaticFetch<T>(IDriverOperations driverOperations, string selectorString, double timeout, ref T data);

        /// <summary>
        /// Fourteen single-selector fetches, one per trace; the type argument of each Ref must
        /// match the type Acquired builds for that trace, since the test expects the very object
        /// that was planted to come back.
        /// </summary>
        private static readonly Dictionary<TdscdmaTrace, Fetch> _singleSelectorFetches = new Dictionary<TdscdmaTrace, Fetch>
        {
            { TdscdmaTrace.AcpSpectrum, Ref<Spectrum<float>>(StaticModeOperations.FetchAcpSpectrum) },
            { TdscdmaTrace.ChpSpectrum, Ref<Spectrum<float>>(StaticModeOperations.FetchChpSpectrum) },
            { TdscdmaTrace.ObwSpectrum, Ref<Spectrum<float>>(StaticModeOperations.FetchObwSpectrum) },
            { TdscdmaTrace.SemSpectrum, Ref<Spectrum<float>>(StaticModeOperations.FetchSemSpectrum) },
            { TdscdmaTrace.SemAbsoluteMask, Ref<Spectrum<float>>(StaticModeOperations.FetchSemAbsoluteMaskTrace) },
            { TdscdmaTrace.SemRelativeMask, Ref<Spectrum<float>>(StaticModeOperations.FetchSemRelativeMaskTrace) },
            { TdscdmaTrace.ModAccCodeDomainError, Ref<PointWaveform>(StaticModeOperations.FetchCodeDomainErrorTrace) },
            { TdscdmaTrace.ModAccMaximumCodeDomainError, Ref<PointWaveform>(StaticModeOperations.FetchMaximumCodeDomainErrorTrace) },
            { TdscdmaTrace.ModAccEvm, Ref<AnalogWaveform<float>>(StaticModeOperations.FetchEvmTrace) },
            { TdscdmaTrace.ModAccMaximumEvm, Ref<AnalogWaveform<float>>(StaticModeOperations.FetchMaximumEvmTrace) },
            { TdscdmaTrace.ModAccMagnitudeError, Ref<AnalogWaveform<float>>(StaticModeOperations.FetchMagnitudeErrorTrace) },
            { TdscdmaTrace.ModAccMaximumMagnitudeError, Ref<AnalogWaveform<float>>(StaticModeOperations.FetchMaximumMagnitudeErrorTrace) },
            { TdscdmaTrace.ModAccPhaseError, Ref<AnalogWaveform<float>>(StaticModeOperations.FetchPhaseErrorTrace) },
            { TdscdmaTrace.ModAccMaximumPhaseError, Ref<AnalogWaveform<float>>(StaticModeOperations.FetchMaximumPhaseErrorTrace) },
        };

        /// <summary>
        /// Arms are tried in order, so the two code domain error traces and the constellation get
        /// their own types before the range arm is reached; that arm gives an analog waveform to
        /// every other trace whose value is at least that of ModAccEvm, and all remaining traces
        /// fall through to a one-bin spectrum.
        /// </summary>
        private static object Acquired(TdscdmaTrace trace) => trace switch
        {
            TdscdmaTrace.ModAccCodeDomainError or TdscdmaTrace.ModAccMaximumCodeDomainError => new PointWaveform(new[] { 1.0, 2.0 }, new[] { -40.0, -41.0 }),
            TdscdmaTrace.ModAccConstellation => new GenericWaveform<ComplexSingle>(new[] { new ComplexSingle(1, -1) }),
            >= TdscdmaTrace.ModAccEvm => new AnalogWaveform<float>(1e-6, new[] { 1f, 2f }),
            _ => new Spectrum<float>(2.0e9, 1e3, new[] { -30f }),
        };

        [Fact]
        public void EachSingleSelectorFetchReturnsTheDataAcquiredForItsSelectorOrTheDriversStatus()
        {
            var host = TestHost.Create();
            // One data object per trace in the table, kept so each fetch result can be checked for
            // identity against it.
            var acquired = _singleSelectorFetches.Keys.ToDictionary(trace => trace, Acquired);
            foreach (var (trace, data) in acquired)
            {
                // Every trace is planted under the same selector before any fetch runs, so each
                // fetch has to pick out its own trace rather than whatever was acquired last.
                host.Signal.SimulateAcquisition(trace, "TDSCDMASignal0/TDSCDMAResult0", data);
            }

            foreach (var (trace, fetch) in _singleSelectorFetches)
            {
                // Assert.Same passes only if the fetch returns the planted instance itself, not an
                // equal copy.
                Assert.Equal(0, fetch(host.DriverOperations, "TDSCDMASignal0/TDSCDMAResult0", out object data));
                Assert.Same(acquired[trace], data);
                // Nothing was acquired under Result1, so the fetch must fail with the no-data
                // status; its data is discarded.
                Assert.Equal(RFmxTdscdmaSignal.NoMeasurementDataError, fetch(host.DriverOperations, "TDSCDMASignal0/TDSCDMAResult1", out _));
            }
        }

        [Fact]
        public void TheSeveralSelectorFetchesFetchOncePerSelectorAndStopAtTheFirstFailure()
        {
            var host = TestHost.Create();
            var selectors = new[] { "TDSCDMASignal0/acpOffset0", "TDSCDMASignal0/acpOffset1" };
            // Acquired is called once per selector, so each selector gets its own instance.
            var spectra = selectors.Select(selector => Acquired(TdscdmaTrace.AcpAbsolutePowers)).ToArray();
            var constellations = selectors.Select(selector => Acquired(TdscdmaTrace.ModAccConstellation)).ToArray();
            for (int index = 0; index < selectors.Length; index++)
            {
                host.Signal.SimulateAcquisition(TdscdmaTrace.AcpAbsolutePowers, selectors[index], spectra[index]);
                host.Signal.SimulateAcquisition(TdscdmaTrace.ModAccConstellation, selectors[index], constellations[index]);
            }

            // Each of these fetches takes the whole selector array and returns one result per
            // selector, in selector order.
            Assert.Equal(0, StaticModeOperations.FetchACPAbsolutePowersTrace(host.DriverOperations, selectors, 10.0, out Spectrum<float>[] fetchedSpectra));
            Assert.Equal(spectra, fetchedSpectra);
            Assert.Equal(0, StaticModeOperations.FetchModAccConstellationTrace(host.DriverOperations, selectors, 10.0, out var fetchedConstellations));
            Assert.Equal(constellations, fetchedConstellations);

            // acpOffset7 was never acquired and sits between two measured selectors.
            var withUnmeasured = new[] { selectors[0], "TDSCDMASignal0/acpOffset7", selectors[1] };
            Assert.Equal(RFmxTdscdmaSignal.NoMeasurementDataError, StaticModeOperations.FetchACPAbsolutePowersTrace(host.DriverOperations, withUnmeasured, 10.0, out fetchedSpectra));
            // Only the first slot is filled: the fetch stops at the unmeasured selector and leaves
            // that slot and the third null, even though the third selector has data, while the
            // array still has one slot per selector.
            Assert.Equal(new[] { spectra[0], null, null }, fetchedSpectra);
            Assert.Equal(RFmxTdscdmaSignal.NoMeasurementDataError, StaticModeOperations.FetchModAccConstellationTrace(host.DriverOperations, withUnmeasured, 10.0, out fetchedConstellations));
            Assert.Equal(new[] { constellations[0], null, null }, fetchedConstellations);
        }
    }
}
