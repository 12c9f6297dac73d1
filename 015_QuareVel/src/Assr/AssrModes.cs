using System;

namespace QuareVel.Assr
{
    /// <summary>
    /// The modulation bandwidth of the ASSR stimulus in the adaptive mode of the settings
    /// (<see cref="AssrSetting.AdaptiveMode"/>); <see cref="AmRateHalfOctave"/> masks the bandwidth
    /// bits.
    /// </summary>
    [Flags]
    public enum AssrModes
    {
        AmHalfOctave = 0x0,
        AmOctave = 0x1,
        AmOneThrideOctave = 0x2,
        AmBroadband = 0x3,
        AmRateHalfOctave = 0x3
    }
}
