/*
 * Registers the TD-SCDMA occupied bandwidth measurement with the framework through its export
 * attribute. The name and enable identifier come straight from the internal Obw Measurement, so
 * the factory keeps no state. Each CreateMeasurement call hands the mode's attributes, markers and
 * creation info to a new Measurement, whose constructor passes them to BaseMeasurement and creates
 * a settings panel.
 */
using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Obw.Internal;
using NationalInstruments.InstrumentFramework.RFSigAn;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Obw
{
    [ExportMeasurementFactory("Occupied Bandwidth", "Tdscdma")]
    public sealed class MeasurementFactory : IMeasurementFactory
    {
        public string MeasurementName
        {
            get { return Measurement.MeasurementName; }
        }

        public int MeasurementEnabledAttributeIdentifier
        {
            get { return Measurement.MeasurementEnabledAttributeIdentifier; }
        }

        public IMeasurement CreateMeasurement(
                IEnumerable<IDriverAttribute> modeAttributes,
                IMarkerCollection modeMarkerCollection,
                AttributeCreationInfo attributeCreationInfo)
        {
            return new Measurement(
                    modeAttributes,
                    modeMarkerCollection,
                    attributeCreationInfo);
        }
    }
}
