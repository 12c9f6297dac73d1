using System;
using System.Runtime.InteropServices;
using QuareVel.AudiologyTest;
using QuareVel.ResourceManager;

namespace QuareVel.Assr
{
    /// <summary>
    /// One measured point of an ASSR test (one ear, level and carrier frequency) as the instrument
    /// stores the points one after the other in <see cref="AssrTestInformation.AssrPointData"/>:
    /// packed with no padding, read in declared order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class AssrPoint
    {
        /// <summary>
        /// The number of critical curve values: equal time slots across the test duration.
        /// </summary>
        public const int CriticalCurveLength = 120;

        #region Stored values

        /// <summary>
        /// Gets or sets the ear (<see cref="DeviceEarCode"/>).
        /// </summary>
        public int Ear { get; set; }

        /// <summary>
        /// Gets or sets the stimulus level (dB).
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// Gets or sets the carrier frequency (Hz).
        /// </summary>
        public int Frequency { get; set; }

        /// <summary>
        /// Gets or sets the modulation frequency (1/100 Hz).
        /// </summary>
        public int Fmod { get; set; }

        /// <summary>
        /// Gets or sets the result (<see cref="DeviceTestResultCode"/>).
        /// </summary>
        public int DeviceTestResult { get; set; }

        /// <summary>
        /// Gets or sets the time (s) at which the measurement finished.
        /// </summary>
        public float FinishedAt { get; set; }

        /// <summary>
        /// Gets or sets the recorded duration (s) of the measurement.
        /// </summary>
        public float MaxTime { get; set; }

        /// <summary>
        /// Gets or sets the response amplitude (nV).
        /// </summary>
        public float SignalAmplitude { get; set; }

        /// <summary>
        /// Gets or sets the residual noise amplitude (nV).
        /// </summary>
        public float NoiseAmplitude { get; set; }

        /// <summary>
        /// Gets or sets the impedance of the first electrode at the end (kOhm).
        /// </summary>
        public float Impedance0EndInKOhm { get; set; }

        /// <summary>
        /// Gets or sets the impedance of the second electrode at the end (kOhm).
        /// </summary>
        public float Impedance1EndInKOhm { get; set; }

        /// <summary>
        /// Gets or sets the critical curve (0..100 per time slot, 255 ends it).
        /// </summary>
        [field: MarshalAs(UnmanagedType.ByValArray, SizeConst = CriticalCurveLength)]
        public byte[] CriticalCurve { get; set; }

        #endregion

        #region Derived values

        /// <summary>
        /// Gets the ear as <see cref="DeviceEarCode"/>.
        /// </summary>
        public DeviceEarCode EarCode
        {
            get { return (DeviceEarCode)Ear; }
        }

        /// <summary>
        /// Gets the display name of the ear.
        /// </summary>
        public string EarName
        {
            get { return GlobalResourceEnquirer.Instance.GetResourceByName((Enum)EarCode) as string; }
        }

        /// <summary>
        /// Gets the result code that the result grids show.
        /// </summary>
        public int Result
        {
            get { return DeviceTestResult; }
        }

        /// <summary>
        /// Gets the display name of the result.
        /// </summary>
        public string DeviceTestResultName
        {
            get { return ((DeviceTestResultCode)DeviceTestResult).ToString(); }
        }

        #endregion
    }
}
