/*
 * Fixed binary record for marshaling, with its fields laid out in the order declared. Two bytes,
 * fourteen ushorts (28 bytes), ten bytes, a short and two more bytes make 44 bytes in total.
 */
using System.Runtime.InteropServices;

namespace QuareVel.DpoaeDiagnostic
{
    /// <summary>
    /// Pack = 1 removes alignment padding, so each ushort follows a single byte directly;
    /// reordering or retyping any field shifts every later offset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DpdiagEepromStruct
    {
        public byte version;
        public byte hires_mode;
        public ushort fstart;
        public ushort fstop;
        public ushort fdelta;
        public ushort name0;
        public ushort name1;
        public ushort name2;
        public ushort name3;
        public ushort name4;
        public ushort name5;
        public ushort name6;
        public ushort name7;
        public ushort name8;
        public ushort name9;
        public ushort name10;
        public byte freq_flags;
        public byte level_flags;
        public byte option_flags;
        public byte per_octave;
        public byte l1_mode;
        public byte avg_minmax;
        public byte dp_min_level;
        public byte overall_crit;
        public byte db_crit;
        public byte dummy;
        public short pressure;
        public byte n_recal;
        public byte version_check;
    }
}
