/*
 * Exercises each of the five TD-SCDMA measurements through a freshly loaded ModeHost. The tests
 * check default values and range checks, and which settings become enabled or visible as other
 * settings change. They also check which result attributes and traces appear once a measurement is
 * switched on, and which tags its settings panels show. The trace checks store a known object in
 * the signal with SimulateAcquisition under the trace's own selector string, then Fetch it back
 * and require the very same instance, which tests the route from trace tag to selector to driver
 * data end to end. Each test builds its own host, so only the read-only _carrier reference is
 * shared between them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.RFmx.InstrMX;
using Xunit;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Tests
{
    public class MeasurementTests
    {
        /// <summary>
        /// Shared four-point spectrum. Its values don't matter, because the fetch checks use
        /// Assert.Same and so only compare this instance by reference.
        /// </summary>
        private static readonly Spectrum<float> _carrier = new Spectrum<float>(1.9092e9, 1e5, new[] { -90f, -30f, -30f, -90f });

        [Fact]
        public void ChannelPowerRunsWithItsDefaultsAndFetchesItsSpectrum()
        {
            var host = TestHost.Create();

            // Channel power defaults come straight from a new host. An averaging count of 0 is
            // refused with ArgumentOutOfRangeException, so the lowest count accepted is above
            // zero.
            Assert.Equal(5636.0, host.Get(AttributeTag.CHP_RBWFilter_Bandwidth).Value);
            Assert.Equal(660e-6, host.Get(AttributeTag.CHP_SweepTime_Interval).Value);
            Assert.Equal(10L, host.Get(AttributeTag.CHP_Averaging_Count).Value);
            Assert.Throws<ArgumentOutOfRangeException>(() => host.Set(AttributeTag.CHP_Averaging_Count, 0L));
            // The RBW bandwidth stays disabled while its auto flag is on, and clearing the flag
            // enables it.
            Assert.False(host.Enabled(AttributeTag.CHP_RBWFilter_Bandwidth));
            host.Set(AttributeTag.CHP_RBWFilter_AutoBandwidth, false);
            Assert.True(host.Enabled(AttributeTag.CHP_RBWFilter_Bandwidth));

            // The result attributes stay hidden and the spectrum trace stays unavailable until the
            // measurement's enabled attribute is set true. The same trace object is read before
            // and after the switch.
            var results = new[] { AttributeTag.CHP_Results_IntegrationBandwidth, AttributeTag.CHP_Results_CarrierAbsolutePower };
            Assert.All(results, tag => Assert.False(host.Visible(tag)));
            var trace = host.Trace(AttributeTag.CHP_Trace_SpectrumTrace);
            Assert.False(trace.IsAvailable);
            host.Measurement("Channel Power").MeasurementEnabledAttribute.Value = true;
            Assert.All(results, tag => Assert.True(host.Visible(tag)));
            Assert.True(trace.IsAvailable);

            // The panels include the sweep-time interval, and the trace is keyed by the lexicon's
            // CHP trace name.
            Assert.Contains("CHP_SweepTime_Interval", host.BuildPanels("Channel Power").Tags());
            Assert.Equal(ConfigurationLexicon.CHPTrace, trace.Key);
            // Before any acquisition, a fetch returns the signal's no-data error code rather than
            // throwing. After SimulateAcquisition under the trace's selector, it returns 0 and
            // hands back the stored object itself.
            Assert.Equal(RFmxTdscdmaSignal.NoMeasurementDataError, host.Fetch(AttributeTag.CHP_Trace_SpectrumTrace, out _));
            host.Signal.SimulateAcquisition(TdscdmaTrace.ChpSpectrum, trace.Selector(), _carrier);
            Assert.Equal(0, host.Fetch(AttributeTag.CHP_Trace_SpectrumTrace, out object data));
            Assert.Same(_carrier, data);
        }

        [Fact]
        public void AdjacentChannelPowerRunsWithItsDefaultsAndFetchesPerOffset()
        {
            var host = TestHost.Create();

            // Defaults: one offset, the same RBW bandwidth as channel power, and a sequential FFT
            // size of 512.
            Assert.Equal(1L, host.Get(AttributeTag.ACP_Offset_NumberofOffsets).Value);
            Assert.Equal(5636.0, host.Get(AttributeTag.ACP_RBWFilter_Bandwidth).Value);
            Assert.Equal(512L, host.Get(AttributeTag.ACP_Advanced_SequentialFFTSize).Value);
            var ifOffsets = new[] { AttributeTag.ACP_Advanced_IFOutputPowerOffsetAuto, AttributeTag.ACP_Advanced_NearIFOutputPowerOffset, AttributeTag.ACP_Advanced_FarIFOutputPowerOffset };
            // Under the default measurement method, all three IF output power offset settings and
            // the sequential FFT size start disabled.
            Assert.All(ifOffsets.Append(AttributeTag.ACP_Advanced_SequentialFFTSize), tag => Assert.False(host.Enabled(tag)));
            // With method 1, only the IF offset auto flag becomes enabled. The near and far
            // offsets follow once auto is false, while the FFT size stays disabled.
            host.Set(AttributeTag.ACP_MeasurementMethod, 1L);
            Assert.True(host.Enabled(AttributeTag.ACP_Advanced_IFOutputPowerOffsetAuto));
            Assert.False(host.Enabled(AttributeTag.ACP_Advanced_NearIFOutputPowerOffset));
            host.Set(AttributeTag.ACP_Advanced_IFOutputPowerOffsetAuto, false);
            Assert.All(ifOffsets, tag => Assert.True(host.Enabled(tag)));
            Assert.False(host.Enabled(AttributeTag.ACP_Advanced_SequentialFFTSize));
            // Method 2 reverses this: the FFT size is enabled and all three IF settings go
            // disabled again, even though auto is still false.
            host.Set(AttributeTag.ACP_MeasurementMethod, 2L);
            Assert.True(host.Enabled(AttributeTag.ACP_Advanced_SequentialFFTSize));
            Assert.All(ifOffsets, tag => Assert.False(host.Enabled(tag)));

            // The carrier result and the absolute power trace appear only once the measurement is
            // enabled.
            Assert.False(host.Visible(AttributeTag.ACP_Results_Carrier_AbsolutePower));
            host.Measurement("Adjacent Channel Power").MeasurementEnabledAttribute.Value = true;
            Assert.True(host.Visible(AttributeTag.ACP_Results_Carrier_AbsolutePower));
            Assert.True(host.Trace(AttributeTag.ACP_Trace_AbsolutePowerTrace).IsAvailable);
            Assert.Contains("ACP_Offset_NumberofOffsets", host.BuildPanels("Adjacent Channel Power").Tags());

            // With three offsets, the absolute power trace is fetched as an array holding one
            // spectrum per offset, in offset order.
            host.Set(AttributeTag.ACP_Offset_NumberofOffsets, 3L);
            // Builds one single-point spectrum per offset from the offset index, so the three
            // instances differ.
            var offsets = Enumerable.Range(0, 3).Select(offset => new Spectrum<float>(offset, 1e5, new[] { -60f })).ToArray();
            for (int offset = 0; offset < 3; offset++)
            {
                // The selector is written out literally, which pins the exact string the trace
                // fetch must look up for each offset index.
                host.Signal.SimulateAcquisition(TdscdmaTrace.AcpAbsolutePowers, $"TDSCDMASignal0/TDSCDMAResult0/acpOffset{offset}", offsets[offset]);
            }

            Assert.Equal(0, host.Fetch(AttributeTag.ACP_Trace_AbsolutePowerTrace, out object data));
            Assert.Equal(offsets, (Spectrum<float>[])data);
            // A count of 0 still fetches successfully, but yields an empty array.
            host.Set(AttributeTag.ACP_Offset_NumberofOffsets, 0L);
            Assert.Equal(0, host.Fetch(AttributeTag.ACP_Trace_AbsolutePowerTrace, out data));
            Assert.Empty((Spectrum<float>[])data);

            // The ACP spectrum is a single trace with its own selector, fetched independently of
            // the offset count.
            var spectrumTrace = host.Trace(AttributeTag.ACP_Trace_SpectrumTrace);
            host.Signal.SimulateAcquisition(TdscdmaTrace.AcpSpectrum, spectrumTrace.Selector(), _carrier);
            Assert.Equal(0, host.Fetch(AttributeTag.ACP_Trace_SpectrumTrace, out data));
            Assert.Same(_carrier, data);
        }

        [Fact]
        public void TheAcpSelectorBuilderHandsOutOneSelectorPerOffsetWithoutChangingItsBase()
        {
            var host = TestHost.Create();
            // The base already holds acpOffset 9. The builder has to make its own per-offset
            // selectors and leave this dictionary at 9.
            var baseSelector = new Dictionary<string, int> { { "TDSCDMASignal", 0 }, { "acpOffset", 9 } };
            // The builder gets the offset key, the name of the count attribute and the base.
            // UpdateRequiredAttributes hands it the host's attributes, from which the count is
            // then read.
            var builder = new ACPTraceSelectorStringsBuilder("acpOffset", AttributeTag.ACP_Offset_NumberofOffsets.ToString(), baseSelector);
            builder.UpdateRequiredAttributes(host.Attributes);

            // The count is set after UpdateRequiredAttributes, so GetSelectors sees the current
            // value. Count 2 yields offsets 0 and 1, with TDSCDMASignal written before acpOffset.
            host.Set(AttributeTag.ACP_Offset_NumberofOffsets, 2L);
            Assert.Equal(new[] { "TDSCDMASignal0/acpOffset0", "TDSCDMASignal0/acpOffset1" }, builder.GetSelectors().Select(SelectorString.Build));
            Assert.Equal(9, baseSelector["acpOffset"]);
            // A negative count yields no selectors rather than an error.
            host.Set(AttributeTag.ACP_Offset_NumberofOffsets, -1L);
            Assert.Empty(builder.GetSelectors());
        }

        [Fact]
        public void OccupiedBandwidthRunsWithItsDefaultsAndFetchesItsSpectrum()
        {
            var host = TestHost.Create();

            // Defaults are a 30 kHz Gaussian RBW filter. A bandwidth of 0.5 is refused with
            // ArgumentOutOfRangeException.
            Assert.Equal(30e3, host.Get(AttributeTag.OBW_RBWFilter_Bandwidth).Value);
            Assert.Equal((long)OccupiedBandwidthRbwFilterType.Gaussian, host.Get(AttributeTag.OBW_RBWFilter_Type).Value);
            Assert.Throws<ArgumentOutOfRangeException>(() => host.Set(AttributeTag.OBW_RBWFilter_Bandwidth, 0.5));
            var results = new[] { AttributeTag.OBW_Results_OccupiedBandwidth, AttributeTag.OBW_Results_AbsolutePower, AttributeTag.OBW_Results_StartFrequency, AttributeTag.OBW_Results_StopFrequency, AttributeTag.OBW_Results_Span };
            Assert.All(results, tag => Assert.False(host.Visible(tag)));
            host.Measurement("Occupied Bandwidth").MeasurementEnabledAttribute.Value = true;
            Assert.All(results, tag => Assert.True(host.Visible(tag)));
            // The data capture list holds exactly these four sweep-time and averaging tags in this
            // order. The RBW filter settings are not in it.
            Assert.Equal(
                new[] { "OBW_SweepTime_Auto", "OBW_SweepTime_Interval", "OBW_Averaging_Enabled", "OBW_Averaging_Count" },
                host.Measurement("Occupied Bandwidth").GetDataCaptureConfigurationAttributesTag());
            Assert.Contains("OBW_RBWFilter_Type", host.BuildPanels("Occupied Bandwidth").Tags());

            // Same store-then-fetch round trip as channel power, under the OBW spectrum trace's
            // selector.
            var trace = host.Trace(AttributeTag.OBW_Trace_SpectrumTrace);
            host.Signal.SimulateAcquisition(TdscdmaTrace.ObwSpectrum, trace.Selector(), _carrier);
            Assert.Equal(0, host.Fetch(AttributeTag.OBW_Trace_SpectrumTrace, out object data));
            Assert.Same(_carrier, data);
        }

        [Fact]
        public void SpectralEmissionMaskRepeatsItsOffsetsAndFetchesItsThreeTraces()
        {
            var host = TestHost.Create();
            // The offset settings form a repeated collection keyed by the offset index tag. It
            // starts with three groups, and each group has the same start, stop and RBW defaults.
            var offsets = host.CollectionsByIndexTag[AttributeTag.SEM_Offset_OffsetIndex.ToString()];

            Assert.Equal(3, offsets.Groups.Count);
            foreach (var offset in offsets.Groups)
            {
                Assert.Equal(800e3, offset.Attributes.GetAttributeFromTag(AttributeTag.SEM_Offset_StartFrequency.ToString()).Value);
                Assert.Equal(1.8e6, offset.Attributes.GetAttributeFromTag(AttributeTag.SEM_Offset_StopFrequency.ToString()).Value);
                Assert.Equal(30e3, offset.Attributes.GetAttributeFromTag(AttributeTag.SEM_Offset_RBWFilter_Bandwidth.ToString()).Value);
            }

            // Result offsets repeat by their own count. Setting it to 2 gives two groups, and the
            // second group's attributes carry semOffset 1 in their selector.
            var offsetResults = host.CollectionsByIndexTag[AttributeTag.SEM_Result_Offset_OffsetIndex.ToString()];
            offsetResults.NumberOfRepeatsAttribute.Value = 2L;
            Assert.Equal(2, offsetResults.Groups.Count);
            var upperMargin = offsetResults.Groups[1].Attributes.GetAttributeFromTag(AttributeTag.SEM_Results_UpperOffset_Margin.ToString());
            Assert.Equal(1, upperMargin.SelectorDictionary["semOffset"]);
            // The upper margin result is hidden until the measurement is enabled.
            Assert.False(host.StateOf(upperMargin).Visible);
            host.Measurement("Spectral Emission Mask").MeasurementEnabledAttribute.Value = true;
            Assert.True(host.StateOf(upperMargin).Visible);

            // Results are grouped into three titled tables, and the upper offset margin sits in
            // the third one.
            var groupings = host.Measurement("Spectral Emission Mask").ResultsTablesGroupings.ToList();
            Assert.Equal(new[] { "Carrier", "Lower Offset", "Upper Offset" }, groupings.Select(grouping => grouping.Title));
            Assert.Contains("SEM_Results_UpperOffset_Margin", groupings[2].ResultTags);
            // The start frequency is shown once per offset group, so three times for the three
            // default offsets.
            var shown = host.BuildPanels("Spectral Emission Mask").Tags().ToList();
            Assert.Equal(3, shown.Count(tag => tag == "SEM_Offset_StartFrequency"));

            var traces = new Dictionary<AttributeTag, TdscdmaTrace>
            {
                { AttributeTag.SEM_Trace_SpectrumTrace, TdscdmaTrace.SemSpectrum },
                { AttributeTag.SEM_Trace_AbsoluteMaskTrace, TdscdmaTrace.SemAbsoluteMask },
                { AttributeTag.SEM_Trace_RelativeMaskTrace, TdscdmaTrace.SemRelativeMask },
            };
            // Each of the three traces gets a spectrum whose single value is the trace enum cast
            // to float, so every acquired instance is distinct. Fetch must return that same
            // instance.
            foreach (var (tag, trace) in traces)
            {
                var acquired = new Spectrum<float>(1.9e9, 1e5, new[] { (float)trace });
                host.Signal.SimulateAcquisition(trace, host.Trace(tag).Selector(), acquired);
                Assert.True(host.Trace(tag).IsAvailable);
                Assert.Equal(0, host.Fetch(tag, out object data));
                Assert.Same(acquired, data);
            }
        }

        [Fact]
        public void ModulationAccuracyShowsResultsBySlotTypeAndFetchesItsNineTraces()
        {
            var host = TestHost.Create();

            // Defaults are the Traffic slot type and an averaging count of 10. The panels show 12
            // distinct attributes.
            Assert.Equal((long)ModAccSlotType.Traffic, host.Get(AttributeTag.ModAcc_SlotType).Value);
            Assert.Equal(10L, host.Get(AttributeTag.ModAcc_Averaging_Count).Value);
            Assert.Equal(12, host.BuildPanels("Modulation Accuracy").Distinct().Count());
            // Result visibility follows the slot type even before the measurement is enabled.
            // Traffic shows data EVM and midamble power but not pilot EVM, and Pilot flips all
            // three.
            Assert.True(host.Visible(AttributeTag.ModAcc_Results_Data_RMSEVM));
            Assert.True(host.Visible(AttributeTag.ModAcc_Results_Midamble_Power));
            Assert.False(host.Visible(AttributeTag.ModAcc_Results_Pilot_RMSEVM));
            host.Set(AttributeTag.ModAcc_SlotType, (long)ModAccSlotType.Pilot);
            Assert.False(host.Visible(AttributeTag.ModAcc_Results_Data_RMSEVM));
            Assert.False(host.Visible(AttributeTag.ModAcc_Results_Midamble_Power));
            Assert.True(host.Visible(AttributeTag.ModAcc_Results_Pilot_RMSEVM));
            // Composite EVM does not depend on the slot type, and it stays hidden until the
            // measurement is enabled.
            Assert.False(host.Visible(AttributeTag.ModAcc_Results_RMSCompositeEVM));

            var traces = new Dictionary<AttributeTag, TdscdmaTrace>
            {
                { AttributeTag.ModAcc_Trace_ConstellationTrace, TdscdmaTrace.ModAccConstellation },
                { AttributeTag.ModAcc_Trace_CodeDomainErrorTrace, TdscdmaTrace.ModAccCodeDomainError },
                { AttributeTag.ModAcc_Trace_MaximumCodeDomainErrorTrace, TdscdmaTrace.ModAccMaximumCodeDomainError },
                { AttributeTag.ModAcc_Trace_EVMTrace, TdscdmaTrace.ModAccEvm },
                { AttributeTag.ModAcc_Trace_MaximumEVMTrace, TdscdmaTrace.ModAccMaximumEvm },
                { AttributeTag.ModAcc_Trace_MagnitudeErrorTrace, TdscdmaTrace.ModAccMagnitudeError },
                { AttributeTag.ModAcc_Trace_MaximumMagnitudeErrorTrace, TdscdmaTrace.ModAccMaximumMagnitudeError },
                { AttributeTag.ModAcc_Trace_PhaseErrorTrace, TdscdmaTrace.ModAccPhaseError },
                { AttributeTag.ModAcc_Trace_MaximumPhaseErrorTrace, TdscdmaTrace.ModAccMaximumPhaseError },
            };
            host.Measurement("Modulation Accuracy").MeasurementEnabledAttribute.Value = true;
            Assert.True(host.Visible(AttributeTag.ModAcc_Results_RMSCompositeEVM));
            // Before any acquisition, the EVM trace fetch returns the no-data error code.
            Assert.Equal(RFmxTdscdmaSignal.NoMeasurementDataError, host.Fetch(AttributeTag.ModAcc_Trace_EVMTrace, out _));
            foreach (var (tag, trace) in traces)
            {
                // Each trace family gets its own data type: a complex waveform for the
                // constellation, point waveforms for the two code domain error traces, and analog
                // waveforms for the rest. Each is seeded with the enum value so the instances
                // differ.
                object acquired = trace switch
                {
                    TdscdmaTrace.ModAccConstellation => new GenericWaveform<ComplexSingle>(new[] { new ComplexSingle(0.7f, -0.7f) }),
                    TdscdmaTrace.ModAccCodeDomainError or TdscdmaTrace.ModAccMaximumCodeDomainError => new PointWaveform(new[] { 1.0 }, new[] { (double)trace }),
                    _ => new AnalogWaveform<float>(1e-6, new[] { (float)trace }),
                };
                host.Signal.SimulateAcquisition(trace, host.Trace(tag).Selector(), acquired);
                Assert.True(host.Trace(tag).IsAvailable);
                Assert.Equal(0, host.Fetch(tag, out object data));
                // The constellation fetch returns a sequence wrapping the stored waveform, so its
                // single element is compared. Every other trace returns the stored object itself.
                Assert.Same(acquired, trace == TdscdmaTrace.ModAccConstellation ? Assert.Single((IEnumerable<GenericWaveform<ComplexSingle>>)data) : data);
            }
        }
    }
}
