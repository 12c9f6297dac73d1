/*
 * Defines a byte-packed Tymp EEPROM settings record and a set of combinable Tymp state flags.
 */
namespace QuareVel.Tymp
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Sequential layout with Pack = 1 keeps the fields in declared order with no padding, so
    /// 2+2+2+1+1+2 = 10 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TympEepromSettings
    {
        public short daPa_max;
        public short daPa_min;
        public short daPa_per_sec;
        public byte version;
        public byte dummy_to_become_flags;
        public UInt16 tone_freq;
    }

	/// <summary>
	/// Each member is one bit, so states combine; for example, EcvValid | PeakValid equals 3.
	/// </summary>
	[Flags()]
    public enum TympStateType
    {
        Empty = 0,
        EcvValid = 1,
        PeakValid = 2,
        PressureReversal = 4,
        Aborted = 8,
        TwValid = 16
    }
}
