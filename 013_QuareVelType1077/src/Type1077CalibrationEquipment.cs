using QuareVel.DataExchange.Description;
using QuareVel.Type1077.DataExchange;

namespace QuareVel.Type1077
{
    /// <summary>
    /// Exchange record for the equipment used in a calibration. The attribute gives no identifier.
    /// Every calibration date is a string, so no format or validity is checked here.
    /// </summary>
    [DataExchangeRecord]
    public class Type1077CalibrationEquipment
    {
        /// <summary>
        /// Bezeichnung des Messgeraetes
        /// </summary>
        public string AcVoltmeterType { get; set; }

        /// <summary>
        /// Seriennummer des Messgeraetes
        /// </summary>
        public string AcVoltmeterSerialNumber { get; set; }

        /// <summary>
        /// Datum der letzten Kalibrierung
        /// </summary>
        public string AcVoltmeterCalibrationDate { get; set; }

        /// <summary>
        /// Bezeichnung des Messgeraetes
        /// </summary>
        public string CalibratorType { get; set; }

        /// <summary>
        /// Seriennummer des Messgeraetes
        /// </summary>
        public string CalibratorSerialNumber { get; set; }

        /// <summary>
        /// Datum der letzten Kalibrierung
        /// </summary>
        public string CalibratorCalibrationDate { get; set; }

        /// <summary>
        /// Bezeichnung des Messgeraetes
        /// </summary>
        public string MicrophoneType { get; set; }

        /// <summary>
        /// Seriennummer des Messgeraetes
        /// </summary>
        public string MicrophoneSerialNumber { get; set; }

        /// <summary>
        /// Datum der letzten Kalibrierung
        /// </summary>
        public string MicrophoneCalibrationDate { get; set; }

        /// <summary>
        /// Bezeichnung des Messgeraetes
        /// </summary>
        public string SoundLevelMeterType { get; set; }

        /// <summary>
        /// Seriennummer des Messgeraetes
        /// </summary>
        public string SoundLevelMeterSerialNumber { get; set; }

        /// <summary>
        /// Datum der letzten Kalibrierung
        /// </summary>
        public string SoundLevelMeterCalibrationDate { get; set; }

        /// <summary>
        /// The coupler has a type and a serial number but, unlike the other devices, no calibration
        /// date.
        /// </summary>
        public string CouplerType { get; set; }

        public string CouplerSerialNumber { get; set; }

        /// <summary>
        /// Free-text name of the person who performed the calibration.
        /// </summary>
        public string CalibratedByName { get; set; }
    }
}
