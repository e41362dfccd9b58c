// Stand-in for the host framework's shared display strings.
namespace NationalInstruments.InstrumentFramework.RFSigAn.Resources
{
    public static class Strings
    {
        public static string AdjacentChannelPower => "Adjacent Channel Power";
        public static string ACP => "ACP";
        public static string ChannelPower => "Channel Power";
        public static string CHP => "CHP";
        public static string ModulationAccuracy => "Modulation Accuracy";
        public static string ModAcc => "ModAcc";
        public static string OccupiedBandwidth => "Occupied Bandwidth";
        public static string OBW => "OBW";
        public static string SpectralEmissionMask => "Spectral Emission Mask";
        public static string SEM => "SEM";
        public static string TraceLabel => "Trace";
    }
}
