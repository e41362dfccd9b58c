// Stand-in for the host framework's data types: plain holders of what the instrument returns.
using System.Collections.Generic;

namespace NationalInstruments
{
    /// <summary>A power spectrum: one value per frequency bin from the start frequency on.</summary>
    public sealed record Spectrum<T>(double StartFrequency, double FrequencyIncrement, IReadOnlyList<T> Data);

    /// <summary>Samples taken at a fixed increment.</summary>
    public sealed record AnalogWaveform<T>(double Increment, IReadOnlyList<T> Samples);

    public readonly record struct ComplexSingle(float Real, float Imaginary);
}

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>Samples with no time axis, such as constellation points.</summary>
    public sealed record GenericWaveform<T>(IReadOnlyList<T> Samples);

    /// <summary>Values at arbitrary points, such as one per code.</summary>
    public sealed record PointWaveform(IReadOnlyList<double> X, IReadOnlyList<double> Y);
}
