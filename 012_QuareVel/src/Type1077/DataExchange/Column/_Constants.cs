namespace QuareVel.Type1077.DataExchange.Column
{
    /// <summary>
    /// Identifiers for all records with variable length structure.
    /// Records designated with byte counters need not be entered here
    /// since their length is already contained in the record structure.
    /// </summary>
    public enum RecordIdentifiers
    {
        // ===============================================================
        // ABR records - screening and diagnostic
        // ===============================================================
        /// <summary>
        /// ABR screening record
        /// </summary>
        AbrScreeningRecord = 0x80CC,

        /// <summary>
        /// DPOAE BerlinScreen screening record
        /// </summary>
        DpoaeScreeningRecord = 0x80DD,

        /// <summary>
        /// TEOAE BerlinScreen screening record
        /// </summary>
        TeoaeScreeningRecord = 0x80EE,

        /// <summary>
        /// User id and password record sent from PC to instrument
        /// </summary>
        UserRecord = 0x20FF,

        /// <summary>
        /// User profile for title bar and macro wide localization
        /// </summary>
        UserProfile = 0x7900,

        // ===============================================================
        // Records sent from facility database to instruments
        // ===============================================================

        /// <summary>
        /// Facility information 
        /// </summary>
        FacilityRecord = 0xA100,
        /// <summary>
        /// Several entries below share a value with another entry. In C# such names compare equal,
        /// cannot both appear as case labels in one switch, and Enum.ToString returns only one of
        /// them.
        /// </summary>
        LocationTypeRecord = 0xA200,
        /// <summary>
        /// Patient record including general info, tracking info, woman patient exam info
        /// </summary>
        PatientRecord = 0x7100,
        /// <summary>
        /// The association record follows its base record by 0x10, as 0x7810 does 0x7800.
        /// </summary>
        RiskIndicatorRecord = 0x7800,
        RiskIndicatorAssociationRecord = 0x7810,
        PredefinedCommentRecord = 0x7400,
        FreeTextCommentRecord = 0x7500,
        PredefinedCommentAssociationRecord = 0x7600,
        PatientFieldSetupRecord = 0xA050,
        /// <summary>
        /// Differs from PatientFieldSetupRecord only in the last digit (0xA050 and 0xA051), so a
        /// reader must check the full value to tell the two apart.
        /// </summary>
        PatientFieldSetupRecordNoTracking = 0xA051,

        InstrumentConfiguration = 0xA060,

        InstrumentInformation = 0x7700,

        LicenseInformation = 0xD000,

        // ===============================================================
        // Parameter presets for APOD
        // ===============================================================
        PresetAbr = 0x80CF,
        /// <summary>
        /// Each preset is its screening record plus 3: 0x80CC to 0x80CF, 0x80DD to 0x80DF, and
        /// 0x80EE to 0x80EF.
        /// </summary>
        PresetDpoae = 0x80DF,
        PresetTeoae = 0x80EF,

        // ===============================================================
        // DPOAE parameter records
        // ===============================================================
        DpoaeQuickRecord = 0x80A2,

        /// <summary>
        /// Parameter record 
        /// </summary>
        DpoaeDiagnosticRecord = 0x80A0,

        /// <summary>
        /// Parameter record 
        /// </summary>
        DpoaeFineStructureRecord = 0x80A1,

        /// <summary>
        /// Parameter record for DpgramRecord in older versions (baby pro light)
        /// </summary>
        DpoaeThresholdRecord = 0x80AA,
        MagicScreenRecord = 0x80D0,


        // ===============================================================
        // Reflex records
        // ===============================================================
        ReflexLatencyRecord = 0x80B0,

        EReflexRecord = 0x80B1,

        MagicAudioRecord = 0x80BD,

        SunRecord = 0x80CB,

        // ===============================================================
        // TEOAE parameter record
        // ===============================================================
        TeoaeQuickRecord = 0x80E0,

        /// <summary>
        /// Parameter record 
        /// </summary>
        TeoaeDiagnosticRecord = 0x80E1,

        PtaRecord = 0x80BE,

        /// <summary>
        /// General purpose ABR parameter record incl. test type for APOD v2.0
        /// </summary>
        AbrRecord = 0x80CE,

        QuickAbrRecord = 0x80C7,

        EAbrRecord = 0x80D8,

        ECochGRecord = 0x80C0,



        /// <summary>
        /// Same value as VempPeakRecord, so the identifier alone cannot tell the two apart.
        /// </summary>
        AbrJewettRecord = 0x7200,


        // ===============================================================
        // ASSR parameter record
        // ===============================================================
        AssrRecord = 0x80C1,

        QuickAssrRecord = 0x8088,

        UstRecord = 0x80CA,

        /// <summary>
        /// Live Speech trigger record
        /// </summary>
        LiveSpeechRecord = 0x80D2,
        CdPlayerRecord = 0x80D3,
        MatchRecord = 0x80CD,

        MausRecord = 0x80DE,

        // ===============================================================
        // Middle ear test records
        // ===============================================================
        EtfNonPerforatedRecord = 0x80C2,
        EtfPerforatedRecord = 0x80C3,
        EtfPatulousRecord = 0x80C4,

        TympRecord = 0x80C5,
        ReflexRecord = 0x80C6,
        ReflexDecayRecord = 0x80C8,

        MireRecord = 0x80D1,

        BasdRecord = 0x80BA,

        VempRecord = 0x80D9,
        /// <summary>
        /// Same value as AbrJewettRecord.
        /// </summary>
        VempPeakRecord = 0x7200,

        SoaeRecord = 0x80FC,

        TinnitusRecord = 0x80A4,

        /// <summary>
        /// Same value as MessageOfTheDayRecord, so the identifier alone cannot tell the two apart.
        /// </summary>
        PatientStatusRecord = 0xD100,

        MessageOfTheDayRecord = 0xD100,

        // The names the Type1077 records use for the records above.
        Instrument = InstrumentInformation,
        PatientKey = PatientRecord,
        UserProfileKey = UserProfile,
        User = UserRecord,
        FacilityIdentifier = FacilityRecord,
        Type1077LocationType = LocationTypeRecord,
        PredefinedComment = PredefinedCommentRecord,
        PredefinedCommentAssociation = PredefinedCommentAssociationRecord,
        RiskIndicator = RiskIndicatorRecord,
        PatientStatus = PatientStatusRecord,
        LicenseInformationKey = LicenseInformation
    }


    /// <summary>
    /// Values used to encode value in byte arrays
    /// </summary>
    public enum DefaultDataValues
    {
        /// <summary>
        /// Both markers fit in 16 bits, and Sync repeats the byte 0xC3, so it reads the same in
        /// either byte order.
        /// </summary>
        Sync = 0xC3C3,
        TransmissionHeaderSignal = 0x2468,

        /// <summary>
        /// Both are one-byte flags. They differ only in the low nibble (0xF0 and 0xFF), so test for
        /// equality rather than for set bits.
        /// </summary>
        RecordIsValid = 0xF0,
        RecordIsValidAndNotTransferred = 0xFF,


        /// <summary>
        /// Many groups in this enum reuse the same small numbers (0 to 4, 1 and 2). A raw value
        /// only has meaning once you know which field it came from, and casting it back to this
        /// enum can give a name from another group.
        /// </summary>
        AgeGroupNewBorn = 0,
        AgeGroupChild1 = 1,
        AgeGroupChild2 = 2,
        AgeGroupChild3 = 3,
        AgeGroupAdult = 4,

        DpoaeModeInvalid = 0,
        DpoaeModeDpThreshold = 1,
        DpoaeModeDpDiag = 2,
        DpoaeModeHires = 3,
        DpoaeModeDpQuick = 4,

        DeviceStatusFlashRuntimeError = 0x01,
        DeviceStatusIncompleteConfiguration = 0x02,

        /// <summary>
        /// Each side uses its own nibble, and "both" is the bitwise OR of the two sides: 0x07 |
        /// 0x70 = 0x77 (119) and 0x05 | 0x50 = 0x55 (85).
        /// </summary>
        Type1077LeftEar = 7,
        Type1077RightEar = 112,
        Type1077BothEars = 119,
        Type1077LeftLoudspeaker = 5,
        Type1077RightLoudspeaker = 80,
        Type1077BothLoudspeakers = 85,
        /// <summary>
        /// 28791 is 0x7077, a 16-bit value unlike the one-byte 119 (0x77), so it has to be matched
        /// separately.
        /// </summary>
        Type1077BothEarsObsolete = 28791,

        NicuStatusYes = 28960,
        NicuStatusNo = 19970,

        ConsentStateScreening = 17154,
        ConsentStateFull = 17153,

        GenderMale = 18177,
        GenderFemale = 18178,
        GenderIndeterminate = 18179,

        ScreeningConsentYes = 0x01,
        ScreeningConsentNo = 0x02,

        PatientTypeLocalPatient = 0,
        PatientTypeTrackingPatient = 1,

        CalibrationOk = 4099,
        CalibrationSkipped = 4104,

        TrackingAttendanceAttended = 53761,
        TrackingAttendanceNotAttended = 53762,
        TrackingAttendanceCancelled = 53763,

        /// <summary>
        /// The reassessment values from None to 1Year run in steps of 1 (53777 to 53785), but
        /// Referred jumps to 53796. Do not derive these by adding an offset.
        /// </summary>
        TrackingReassessmentNone = 53777,
        TrackingReassessment14Days = 53778,
        TrackingReassessment1Month = 53779,
        TrackingReassessment2Month = 53780,
        TrackingReassessment3Month = 53781,
        TrackingReassessment4Month = 53782,
        TrackingReassessment6Month = 53783,
        TrackingReassessment9Month = 53784,
        TrackingReassessment1Year = 53785,
        TrackingReassessmentReferred = 53796,

        /// <summary>
        /// Values run downward as the tracking level rises: Full is 21505 and None is 21507.
        /// </summary>
        TrackingConsentNoTracking  = 21507,
        TrackingConsentSimpleTracking = 21506,
        TrackingConsentFullTracking = 21505,

        TrackingResultInClarification = 53793,
        TrackingResultNoHearingLoss = 53795,
        TrackingResultDiagnosis = 53797,


        /// <summary>
        /// 5 is not used, so the software identifiers are not contiguous.
        /// </summary>
        PcSoftwareMira = 1,
        PcSoftwareServiceTool = 2,
        PcSoftwarePathTrack = 3,
        PcSoftwareWirelessModem = 4,
        PcSoftwareBiolink = 6

    }
}
