/*
 * Enumerations of probe type codes, instrument status flags, and the loopback plug subset of the
 * probe codes.
 */
#region Imports

using System;

#endregion

namespace QuareVel.Type1077
{    
    public enum Type1077ProbeType : int
    {
        TeoaeProbe = 0x8711,
        TeoaeProbeChild = 0x8712,
        DpoaeProbe = 0x8811,
        DpoaeProbeChild = 0x8812,
        EccProbe = 0x8600,
        LoopbackBlue = 0x8911,
        LoopbackRed = 0x8912,
        LoopbackGrey = 0x8913,
        Hda280 = 0xA280,
        Hd201 = 0xD201,
        B71 = 0xB71,
        B71Key = 0xB72,
    }   

    /// <summary>
    /// Flag values combine, so 0x0003 means a flash runtime error and an incomplete configuration
    /// together, while Ok (zero) means no flag is set.
    /// </summary>
    [Flags]
    public enum InstrumentStatus : int
    {
        Ok = 0x0000,
        FlashRuntimeError = 0x0001,
        IncompleteConfiguration = 0x0002,        
    }   

    public enum LoopbackPlugType : int
	{
		LoopbackBlue = (int)Type1077ProbeType.LoopbackBlue,
		LoopbackRed = (int)Type1077ProbeType.LoopbackRed,
		LoopbackGrey = (int)Type1077ProbeType.LoopbackGrey,
	}
}
