using System.Runtime.InteropServices;

namespace QuareVel.Assr
{
    /// <summary>
    /// The settings of an ASSR test as the instrument stores them in
    /// <see cref="AssrTestInformation.Settings"/>: packed with no padding, read in declared order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class AssrSetting
    {
        /// <summary>
        /// The time per frequency (s) after which the test gives up.
        /// </summary>
        public ushort Timeout;

        /// <summary>
        /// The residual noise (nV) below which a frequency is measured.
        /// </summary>
        public ushort MinimumNoise;

        /// <summary>
        /// The adaptive mode, whose bandwidth bits are <see cref="AssrModes"/>.
        /// </summary>
        public ushort AdaptiveMode;
    }
}
