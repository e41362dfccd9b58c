/*
 * Supplies the TD-SCDMA mode's markers by returning the factory's default marker collection with
 * nothing added.
 */
namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Internal
{
    using NationalInstruments.InstrumentFramework.RFSigAn;

    internal static class ModeMarkerCollection
    {
        public static IMarkerCollection CreateModeMarkerCollection() =>
            MarkerCollectionFactory.CreateDefaultMarkerCollection();
    }
}
