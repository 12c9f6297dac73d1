namespace QuareVel.InstrumentManagement
{
    /// <summary>
    /// All supported hardware device types that are intended to carry out a hearing related test.
    /// </summary>
    public enum InstrumentTypes 
    {
        /// <summary> All kinds of unknown instrument will fit under this.</summary>
        Unknown = 0,
        /// <summary>
        /// Most types are in the 0x75xx and 0x76xx blocks. The declaration order is not numeric
        /// (Vero2019 0x7512 follows Vero2 0x7509), so check that a value is unused before adding
        /// one.
        /// </summary>
        AccuScreenFeatureInstrument = 0x7500,
        Senti = 0x7501,
        Sentiero = 0x7502,
        SentieroScreen = 0x7530,
        AccuScreenBasicInstrument = 0x7503,
        AccuScreenDockingStationWithWirelessModem = 0x7504,
        SentiPlus = 0x7505,
        SentieroAdvanced = 0x7506,
        CaliPro=0x7507,
        CaliProT = 0x750f,
        Vero = 0x7508,
        Vero2 = 0x7509,
        Vero2019 = 0x7512,
        Vera=0x750a,

        AlphaOaePlus = 0x750b,
        AlphaOae = 0x750c,
        SentieroPlus = 0x750d,
        SentieroTymp = 0x750e,
        SentieroTympScreen = 0x7531,
        SentieroAbrScreen = 0x7532,
        AlphaAudPta3=0x7510,
        AlphaAudPta4=0x7511,
        WirelessModemAccuScreen = 0x7526,
        WirelessModemSentieroAdvanced = 0x7527,
        WirelessModemEchoScreen=0x7528,
        BiologicAudX=0x7600,
        BiologicAudXPro=0x7601,
        BiologicAudXProFlex=0x7602,
        BiologicNavProOne=0x7603,
        /// <summary>
        /// These three values lie outside both blocks: 0x457, 0x64 and 0x458.
        /// </summary>
        EchoScreenClassicInstrument=0x457,
        AccuLink=0x64,
        PathTrackFolderMonitor=0x458,
    }
}
