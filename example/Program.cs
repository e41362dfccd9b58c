// The host's part, and no more: MEF composes the plug-in's assembly, the TD-SCDMA mode creates its
// settings and measurements, Channel Power is enabled, and the CHP trace fetches through the mode
// operations the spectrum that the stand-in instrument was given as a simulated acquisition.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using NationalInstruments;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.RFmx.InstrMX;

var plugin = Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, "NationalInstruments.InstrumentFramework.RFmx.Tdscdma.dll"));
var factory = ModeHost.ComposeModeFactories(plugin).Single(mode => mode.Metadata.ModeName == "Tdscdma");
Console.WriteLine($"Mode {factory.Metadata.ModeName}: {factory.Metadata.ModeDisplayName}, weight {factory.Metadata.Weight}");
foreach (var name in factory.Value.GetSupportedMeasurements())
{
    Console.WriteLine($"  {name} (enabled by attribute {factory.Value.MeasurementEnabledAttributeIdentifiersByName[name]})");
}

var host = new ModeHost(factory.Value);
var centerFrequency = host.Attribute<IDoubleAttribute>("CenterFrequency");
centerFrequency.CurrentValue = 2.01e9;
host.Measurement("Channel Power").MeasurementEnabledAttribute.Value = true;
Console.WriteLine($"{centerFrequency}; Channel Power enabled");

// A simulated acquisition: a 1.6 MHz wide carrier at -30 dBm on a -90 dBm floor, 100 kHz a bin.
const double binWidth = 100e3;
var levels = Enumerable.Range(-16, 33).Select(bin => Math.Abs(bin) <= 8 ? -30f : -90f).ToArray();
var trace = host.TracesByTag["CHP_Trace_SpectrumTrace"];
var selector = SelectorString.Build(trace.DataAttribute.SelectorDictionary);
host.Signal.SimulateAcquisition(TdscdmaTrace.ChpSpectrum, selector, new Spectrum<float>(centerFrequency.CurrentValue - 16 * binWidth, binWidth, levels));

int status = trace.Fetch(host.DriverOperations, 10.0, out object data);
var spectrum = (Spectrum<float>)data;
Console.WriteLine($"CHP trace for {selector}: available {trace.IsAvailable}, status {status}, {spectrum.Data.Count} bins");
for (int bin = 0; bin < spectrum.Data.Count; bin += 4)
{
    Console.WriteLine($"  {(spectrum.StartFrequency + bin * spectrum.FrequencyIncrement) / 1e9:F4} GHz  {spectrum.Data[bin],6:F1} dBm");
}
