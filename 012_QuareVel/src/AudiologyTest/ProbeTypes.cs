namespace QuareVel.AudiologyTest
{
    /// <summary>
    /// Codes the type of a probe or transducer connected to an instrument
    /// </summary>
    public enum ProbeTypes
    {
        /// <summary>A bone conductor.</summary>
        Bone = 0xb71,

        /// <summary>
        /// Each WithKey variant is its base code plus one: 0xb71 becomes 0xb72 here, and 0xb81
        /// becomes 0xb82 for B81.
        /// </summary>
        BoneWithKey=0xb72,

        /// <summary>B81 bone conductor.</summary>
        B81=0xb81,
        B81WithKey=0xb82,

        PatKey=0xb73,

        Bast = 0x8600,

        /// <summary>
        /// TEOAE probes share the 0x87 high byte, with low bytes 0x11 to 0x13.
        /// </summary>
        TeoaeNewBorn = 0x8711,

        TeoaeChild= 0x8712,

        TeoaeChild2 = 0x8713,

        /// <summary>
        /// DPOAE probes share the 0x88 high byte, with low bytes running from 0x11 to 0x19 without
        /// gaps.
        /// </summary>
        DpoaeNewBorn = 0x8811,
        DpoaeChild=0x8812,
        DpoaeVIP=0x8813,
        DpoaeChild2=0x8814,
        DpoaeAlpha = 0x8815,
        DpoaeTymp = 0x8816,
        DpoaeVIP2=0x8817,
        DpoaeTymp2=0x8818,
        DpoaeLT=0x8819,

        ///<summary>Test probe used for a cable loop back test.</summary>
        Loopback1 = 0x8911,
        ///<summary>Test probe used for a cable loop back test.</summary>
        Loopback2 = 0x8912,
        ///<summary>Test probe used for a cable loop back test.</summary>
        Loopback3 = 0x8913,
        ///<summary>Test probe used for a cable loop back test.</summary>
        Loopback4 = 0x8914,
        ///<summary>Test probe used for a cable loop back test.</summary>
        Loopback5 = 0x8915,
        ///<summary>Test probe used for a cable loop back test.</summary>
        Loopback6 = 0x8916,
        ///<summary>Test probe used for a cable loop back test.</summary>
        Loopback7 = 0x8917,
        ///<summary>Test probe used for a cable loop back test.</summary>
        Loopback8 = 0x8918,
        ///<summary>Test probe used for a cable loop back test.</summary>
        Loopback9 = 0x8919,
        ///<summary>Test probe used for a cable loop back test.</summary>
        Loopback10 = 0x891a,
        ///<summary>Test probe used for a cable loop back test.</summary>
        Loopback11 = 0x891b,
        ///<summary>Test probe used for a cable loop back test.</summary>
        Loopback12 = 0x891C,

        /// <summary>Sennheiser HDA 200 headphone.</summary>
        Hda200 = 0xa200,

        /// <summary>
        /// Codes in this enum are not declared in numeric order, and C# accepts duplicate values
        /// silently. Check every existing code before adding a new one.
        /// </summary>
        Er3A = 0xa23a,
        Er3C = 0xa23d,
        Er3CMono = 0xa24b,
        Ip30 = 0xa23e,
        Ip30Mono = 0xa24c,

        OtoInsert = 0xa23b,

        GbeEarphone = 0xa24a,

        Hda280 = 0xa280,

        /// <summary>External loudspeaker connected to the line output.</summary>
        LineOut = 0xa2f0,

        GalvanicallyIsolatedFreeFieldSpeaker = 0xa2fe,

        FreeField = 0xa2ff,

        /// <summary>Sennheiser HDA 300 headphone.</summary>
        Hda300 = 0xa300,

        ComCable = 0xc0ca,

        LabelPrinter = 0xc0cb,

        Pd81 = 0xd081,

        Pd81New = 0xd082,

        MaicoDD45 = 0xd090,

        /// <summary>
        /// DD45Contra 0xdd66 lies between MaicoDD65 0xdd65 and RadioEarDD65v2 0xdd67, so those
        /// neighbours are already taken.
        /// </summary>
        DD45Contra=0xdd66,

        Tdh39 = 0xd091,

        Me70 = 0xd092,

        Hd201 = 0xd201,

        MaicoDD65 = 0xdd65,

        RadioEarDD65v2 = 0xdd67,

        Dd450=0xd450,

        Piep = 0xa333,

        Piepm=0xa334,

        PiepHF = 0xa335,

        MaicoDD45Uncorrected = 0xdd46,

        MicrophoneExperimental = 0xCEC1,

        TriggerCable = 0xCEC2,

        ///<summary>Ear Canal Cable.</summary>
        PathEcc = 0x8602,

        /// <summary>
        /// PathEccHP is PathEcc plus one (0x8602 to 0x8603). Both sit in the 0x86xx block with Bast
        /// 0x8600.
        /// </summary>
        PathEccHP = 0x8603,

        ECocgGElectrodeCable = 0xECCA,
    }
}
