using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFSigAn;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Sem
{
    /// <summary>
    /// This class is used by the MEF infrastructure to pass
    /// a measurement instance to the caller.
    /// </summary>
    [ExportMeasurementFactory("Spectral Emission Mask", "Tdscdma")]
    public sealed class MeasurementFactory : IMeasurementFactory
    {
        /// <summary>
        /// Gets the name of the measurement.
        /// </summary>
        public string MeasurementName
        {
            // The value comes from the static member on the internal measurement, so the factory
            // can report the name without creating a measurement instance.
            get
            {
                return Internal.Measurement.MeasurementName;
            }
        }

        /// <summary>
        /// Gets the identifier of the measurement.
        /// </summary>
        public int MeasurementEnabledAttributeIdentifier
        {
            get
            {
                // This must stay equal to the identifier passed to the measurement enabled
                // attribute, since both read the same static member.
                return Internal.Measurement.MeasurementEnabledAttributeIdentifier;
            }
        }

        /// <summary>
        /// Creates the instance of the measurement.
        /// </summary>
        /// <param name="modeAttributes">Indicates the mode attributes.</param>
        /// <param name="modeMarkerCollection">Indicates the mode marker collection.</param>
        /// <param name="attributeCreationInfo">Indicates the attribute creation info.</param>
        /// <returns>The instance of the measurement.</returns>
        public IMeasurement CreateMeasurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection, AttributeCreationInfo attributeCreationInfo)
        {
            // Each call builds a new measurement with its own settings panel, so instances never
            // share state.
            return new Internal.Measurement(modeAttributes, modeMarkerCollection, attributeCreationInfo);
        }
    }
}
