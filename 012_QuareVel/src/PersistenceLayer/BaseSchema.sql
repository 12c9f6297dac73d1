-- The base tables of a new QuareVel database: the tables that the installed database held and that
-- no updater creates, in the state before ApplicationModelDatabaseUpdater and AudiologyTestUpdater
-- rename them or add their columns and indexes. ConfigurationMaintenanceManager runs it, one
-- statement at a time, on a database that has no SystemConfiguration table yet.

CREATE TABLE [SystemConfiguration] (
  [Id] uniqueidentifier NOT NULL,
  [ComponentId] uniqueidentifier NULL,
  [Key] nvarchar(255) NULL,
  [Value] ntext NULL,
  CONSTRAINT [PK_SystemConfiguration] PRIMARY KEY ([Id])
);

CREATE TABLE [Patient] (
  [Id] uniqueidentifier NOT NULL,
  [PatientRecordNumber] nvarchar(255) NULL,
  [NicuStatus] smallint NULL,
  [ConsentState] smallint NULL,
  [AudioScOverallModficationDate] datetime NULL,
  [Created] datetime NULL,
  [Modified] datetime NULL,
  CONSTRAINT [PK_Patient] PRIMARY KEY ([Id])
);

CREATE TABLE [Contact] (
  [Id] uniqueidentifier NOT NULL,
  [Title] nvarchar(255) NULL,
  [Forename1] nvarchar(255) NULL,
  [Forename2] nvarchar(255) NULL,
  [Surname] nvarchar(255) NULL,
  [Initial] nvarchar(255) NULL,
  [AlsoKnownAs] nvarchar(255) NULL,
  [DateOfBirth] datetime NULL,
  [Gender] smallint NULL,
  [Height] nvarchar(255) NULL,
  [Weight] nvarchar(255) NULL,
  [BirthLocation] nvarchar(255) NULL,
  [LanguageCode] nvarchar(255) NULL,
  [NationalityCode] nvarchar(255) NULL,
  [SocialSecurityNumber] nvarchar(255) NULL,
  [EMail1] nvarchar(255) NULL,
  [EMail2] nvarchar(255) NULL,
  [Created] datetime NULL,
  [Modified] datetime NULL,
  CONSTRAINT [PK_Contact] PRIMARY KEY ([Id])
);

CREATE TABLE [ContactAddress] (
  [Id] uniqueidentifier NOT NULL,
  [Address1] nvarchar(255) NULL,
  [Address2] nvarchar(255) NULL,
  [Zip] nvarchar(255) NULL,
  [City] nvarchar(255) NULL,
  [State] nvarchar(255) NULL,
  [Country] nvarchar(255) NULL,
  [Phone] nvarchar(255) NULL,
  [CellPhone] nvarchar(255) NULL,
  [Fax] nvarchar(255) NULL,
  [Email] nvarchar(255) NULL,
  [Comment] nvarchar(4000) NULL,
  [FreeText1] nvarchar(255) NULL,
  [FreeText2] nvarchar(255) NULL,
  [FreeText3] nvarchar(255) NULL,
  [FreeText4] nvarchar(255) NULL,
  [FreeText5] nvarchar(255) NULL,
  [FreeText6] nvarchar(255) NULL,
  [FreeText7] nvarchar(255) NULL,
  [FreeText8] nvarchar(255) NULL,
  [FreeText9] nvarchar(255) NULL,
  [FreeText10] nvarchar(255) NULL,
  [Created] datetime NULL,
  [Modified] datetime NULL,
  CONSTRAINT [PK_ContactAddress] PRIMARY KEY ([Id])
);

CREATE TABLE [PatientContactAssociation] (
  [PatientId] uniqueidentifier NOT NULL,
  [ContactId] uniqueidentifier NOT NULL,
  [RelationToPatient] smallint NOT NULL,
  [Created] datetime NULL,
  [Modified] datetime NULL,
  CONSTRAINT [PK_PatientContactAssociation] PRIMARY KEY ([PatientId], [ContactId], [RelationToPatient])
);

CREATE TABLE [ContactToContactAddressAssociation] (
  [ContactId] uniqueidentifier NOT NULL,
  [ContactAddressId] uniqueidentifier NOT NULL,
  [AddressType] smallint NULL,
  [Created] datetime NULL,
  [Modified] datetime NULL,
  CONSTRAINT [PK_ContactToContactAddressAssociation] PRIMARY KEY ([ContactId], [ContactAddressId])
);

CREATE TABLE [RiskIndicator] (
  [Id] uniqueidentifier NOT NULL,
  [Name] nvarchar(255) NULL,
  [NameLanguageId] nvarchar(255) NULL,
  [DescriptionLanguageId] nvarchar(255) NULL,
  [IsActive] bit NULL,
  [OrderNumber] int NULL,
  [PreventScreening] bit NULL,
  [Created] datetime NULL,
  [Modified] datetime NULL,
  CONSTRAINT [PK_RiskIndicator] PRIMARY KEY ([Id])
);

CREATE TABLE [PatientRiskIndicator] (
  [PatientId] uniqueidentifier NOT NULL,
  [RiskIndicatorId] uniqueidentifier NOT NULL,
  [RiskIndicatorValue] smallint NULL,
  [Created] datetime NULL,
  [Modified] datetime NULL,
  CONSTRAINT [PK_PatientRiskIndicator] PRIMARY KEY ([PatientId], [RiskIndicatorId])
);

CREATE TABLE [AudiologyTestInformation] (
  [TestDetailId] uniqueidentifier NOT NULL,
  [TestTypeSignature] uniqueidentifier NULL,
  [PatientId] uniqueidentifier NULL,
  [TestType] int NULL,
  [TestObject] int NULL,
  [TestDate] datetime NULL,
  [TestName] nvarchar(255) NULL,
  [LeftEarTestResult] int NULL,
  [RightEarTestResult] int NULL,
  [Duration] int NULL,
  [UserAccountId] uniqueidentifier NULL,
  [FacilityId] uniqueidentifier NULL,
  [FacilityLocationId] uniqueidentifier NULL,
  [InstrumentId] uniqueidentifier NULL,
  [Created] datetime NULL,
  [Modified] datetime NULL,
  CONSTRAINT [PK_AudiologyTestInformation] PRIMARY KEY ([TestDetailId])
);

CREATE TABLE [OverallTestInformation] (
  [Id] uniqueidentifier NOT NULL,
  [PatientId] uniqueidentifier NULL,
  [TestType] int NULL,
  [TestObject] int NULL,
  [OverallTestResult] int NULL,
  [ReferenceToTestId] uniqueidentifier NULL,
  [Created] datetime NULL,
  [Modified] datetime NULL,
  CONSTRAINT [PK_OverallTestInformation] PRIMARY KEY ([Id])
);

CREATE TABLE [PredefinedComment] (
  [Id] uniqueidentifier NOT NULL,
  [CommentLanguageId] nvarchar(255) NULL,
  [Text] nvarchar(4000) NULL,
  [IsActive] bit NULL,
  [UserAccountId] uniqueidentifier NULL,
  [CreationDate] datetime NULL,
  [Created] datetime NULL,
  [Modified] datetime NULL,
  CONSTRAINT [PK_PredefinedComment] PRIMARY KEY ([Id])
);

CREATE TABLE [PredefinedCommentAssociation] (
  [Id] uniqueidentifier NOT NULL,
  [PredefinedCommentId] uniqueidentifier NULL,
  [ReferenceId] uniqueidentifier NULL,
  [CreationDate] datetime NULL,
  [UserAccountId] uniqueidentifier NULL,
  [Created] datetime NULL,
  [Modified] datetime NULL,
  CONSTRAINT [PK_PredefinedCommentAssociation] PRIMARY KEY ([Id])
);

CREATE TABLE [FreeTextComment] (
  [Id] uniqueidentifier NOT NULL,
  [ReferenceId] uniqueidentifier NULL,
  [Text] nvarchar(4000) NULL,
  [CreationDate] datetime NULL,
  [UserAccountId] uniqueidentifier NULL,
  [Created] datetime NULL,
  [Modified] datetime NULL,
  CONSTRAINT [PK_FreeTextComment] PRIMARY KEY ([Id])
);

CREATE TABLE [User] (
  [Id] uniqueidentifier NOT NULL,
  [LoginName] nvarchar(255) NULL,
  [LoginId] nvarchar(255) NULL,
  [Password] nvarchar(255) NULL,
  [PasswordSalt] uniqueidentifier NULL,
  [Forename] nvarchar(255) NULL,
  [Surname] nvarchar(255) NULL,
  [Language] nvarchar(255) NULL,
  [IsActive] bit NULL,
  [LockTimestamp] datetime NULL,
  [ProfileId] uniqueidentifier NULL,
  [FacilityId] uniqueidentifier NULL,
  [Created] datetime NULL,
  [Modified] datetime NULL,
  CONSTRAINT [PK_User] PRIMARY KEY ([Id])
);

CREATE TABLE [UserProfile] (
  [Id] uniqueidentifier NOT NULL,
  [Name] nvarchar(255) NULL,
  [Description] nvarchar(255) NULL,
  [NameLanguageId] nvarchar(255) NULL,
  [DescriptionLanguageId] nvarchar(255) NULL,
  [Created] datetime NULL,
  [Modified] datetime NULL,
  CONSTRAINT [PK_UserProfile] PRIMARY KEY ([Id])
);

CREATE TABLE [AccessPermission] (
  [Id] uniqueidentifier NOT NULL,
  [ComponentId] uniqueidentifier NULL,
  [NameLanguageId] nvarchar(255) NULL,
  [DescriptionLanguageId] nvarchar(255) NULL,
  CONSTRAINT [PK_AccessPermission] PRIMARY KEY ([Id])
);

CREATE TABLE [ProfileAccessPermissionAssociation] (
  [ProfileId] uniqueidentifier NOT NULL,
  [AccessPermissionId] uniqueidentifier NOT NULL,
  [AccessPermissionFlag] bit NULL,
  CONSTRAINT [PK_ProfileAccessPermissionAssociation] PRIMARY KEY ([ProfileId], [AccessPermissionId])
);

CREATE TABLE [Site] (
  [Id] uniqueidentifier NOT NULL,
  [Name] nvarchar(255) NULL,
  [Description] nvarchar(255) NULL,
  [Code] nvarchar(255) NULL,
  [Inactive] datetime NULL,
  [Created] datetime NULL,
  [Modified] datetime NULL,
  CONSTRAINT [PK_Site] PRIMARY KEY ([Id])
);

CREATE TABLE [Facility] (
  [Id] uniqueidentifier NOT NULL,
  [SiteId] uniqueidentifier NULL,
  [Name] nvarchar(255) NULL,
  [Description] nvarchar(255) NULL,
  [Code] nvarchar(255) NULL,
  [Inactive] datetime NULL,
  [Created] datetime NULL,
  [Modified] datetime NULL,
  CONSTRAINT [PK_Facility] PRIMARY KEY ([Id])
);

CREATE TABLE [LocationType] (
  [Id] uniqueidentifier NOT NULL,
  [Name] nvarchar(255) NULL,
  [Description] nvarchar(255) NULL,
  [Code] nvarchar(255) NULL,
  [Inactive] datetime NULL,
  [Created] datetime NULL,
  [Modified] datetime NULL,
  CONSTRAINT [PK_LocationType] PRIMARY KEY ([Id])
);

CREATE TABLE [Instrument] (
  [Id] uniqueidentifier NOT NULL,
  [Name] nvarchar(255) NULL,
  [SerialNumber] nvarchar(255) NULL,
  [Description] nvarchar(255) NULL,
  [Code] nvarchar(255) NULL,
  [ClientSignature] uniqueidentifier NULL,
  [InstrumentTypeSignature] uniqueidentifier NULL,
  [InstrumentType] int NULL,
  [FirmwareBuildNumber] bigint NULL,
  [HardwareVersion] nvarchar(255) NULL,
  [SoftwareVersion] nvarchar(255) NULL,
  [Language] nvarchar(255) NULL,
  [LanguagePackName] nvarchar(255) NULL,
  [LastServiceDate] datetime NULL,
  [NextServiceDate] datetime NULL,
  [LastConnected] datetime NULL,
  [LastUpdated] datetime NULL,
  [SiteId] uniqueidentifier NULL,
  [FacilityId] uniqueidentifier NULL,
  [Created] datetime NULL,
  [Modified] datetime NULL,
  CONSTRAINT [PK_Instrument] PRIMARY KEY ([Id])
);

CREATE TABLE [InstrumentUserAssociation] (
  [InstrumentId] uniqueidentifier NOT NULL,
  [UserId] uniqueidentifier NOT NULL,
  [IsOnInstrument] bit NULL,
  CONSTRAINT [PK_InstrumentUserAssociation] PRIMARY KEY ([InstrumentId], [UserId])
);

CREATE TABLE [Type1077FirmwareImage] (
  [Id] uniqueidentifier NOT NULL,
  [InstrumentTypeSignature] uniqueidentifier NULL,
  [InternalName] nvarchar(255) NULL,
  [Version] nvarchar(255) NULL,
  [BuildNumber] bigint NULL,
  [Date] datetime NULL,
  [LanguagePack] nvarchar(255) NULL,
  [Languages] nvarchar(255) NULL,
  [CheckSum] nvarchar(255) NULL,
  [Created] datetime NULL,
  [Modified] datetime NULL,
  [Image] image NULL,
  CONSTRAINT [PK_Type1077FirmwareImage] PRIMARY KEY ([Id])
);

CREATE TABLE [FacilityLocationTypeAssociation] (
  [FacilityId] uniqueidentifier NOT NULL,
  [LocationTypeId] uniqueidentifier NOT NULL,
  CONSTRAINT [PK_FacilityLocationTypeAssociation] PRIMARY KEY ([FacilityId], [LocationTypeId])
);

CREATE TABLE [TeoaeDiagnosticTestInformation] (
  [TestResult] int NULL,
  [Version] int NULL,
  [Progress] int NULL,
  [Noise] int NULL,
  [Teoae] int NULL,
  [GraphScale] image NULL,
  [Graph] image NULL,
  [Frames] int NULL,
  [Energy] float NULL,
  [FrequencySamplingRate] int NULL,
  [PeakIndex] image NULL,
  [Artefact] int NULL,
  [Stability] int NULL,
  [FftBinsSignal] image NULL,
  [FftBinsNoise] image NULL,
  [OverallCriterium] int NULL,
  [IloNoise] image NULL,
  [IloSignal] image NULL,
  [IloSnr] image NULL,
  [IloFrequency] image NULL,
  [CalibrationFrames] int NULL,
  [CalibrationValues] int NULL,
  [CalibrationGraphScale] float NULL,
  [CalibrationGraph] image NULL,
  [AudiologyTestId] uniqueidentifier NULL,
  [Id] uniqueidentifier NOT NULL,
  [PatientId] uniqueidentifier NULL,
  [Ear] int NULL,
  [BinauralTestInformationId] uniqueidentifier NULL,
  [TestTimeStamp] datetime NULL,
  [TestName] nvarchar(255) NULL,
  [Duration] int NULL,
  [TestTypeCode] int NULL,
  [SequenceId] uniqueidentifier NULL,
  [TestPresetName] nvarchar(255) NULL,
  [UserAccountId] uniqueidentifier NULL,
  [FacilityId] uniqueidentifier NULL,
  [LocationId] uniqueidentifier NULL,
  [ProbeId] uniqueidentifier NULL,
  [ProbeSerialNumber] bigint NULL,
  [ProbeType] int NULL,
  [ProbeCounter] int NULL,
  [ProbeCalibrationDate] datetime NULL,
  [ProbeNextCalibrationDate] datetime NULL,
  [FirmwareVersion] int NULL,
  [InstrumentSerialNumber] bigint NULL,
  [Created] datetime NULL,
  [Modified] datetime NULL,
  CONSTRAINT [PK_TeoaeDiagnosticTestInformation] PRIMARY KEY ([Id])
);

CREATE TABLE [TeoaeQuickTestInformation] (
  [TestResult] int NULL,
  [Version] int NULL,
  [Progress] int NULL,
  [Noise] int NULL,
  [Teoae] int NULL,
  [GraphScale] image NULL,
  [Graph] image NULL,
  [Frames] int NULL,
  [Energy] float NULL,
  [FrequencySamplingRate] int NULL,
  [PeakIndex] image NULL,
  [Artefact] int NULL,
  [Stability] int NULL,
  [FftBinsSignal] image NULL,
  [FftBinsNoise] image NULL,
  [OverallCriterium] int NULL,
  [IloNoise] image NULL,
  [IloSignal] image NULL,
  [IloSnr] image NULL,
  [IloFrequency] image NULL,
  [StimulusLevel] int NULL,
  [StimulusType] int NULL,
  [CalibrationFrames] int NULL,
  [CalibrationValues] int NULL,
  [CalibrationGraphScale] float NULL,
  [CalibrationGraph] image NULL,
  [AudiologyTestId] uniqueidentifier NULL,
  [Id] uniqueidentifier NOT NULL,
  [PatientId] uniqueidentifier NULL,
  [Ear] int NULL,
  [BinauralTestInformationId] uniqueidentifier NULL,
  [TestTimeStamp] datetime NULL,
  [TestName] nvarchar(255) NULL,
  [Duration] int NULL,
  [TestTypeCode] int NULL,
  [SequenceId] uniqueidentifier NULL,
  [TestPresetName] nvarchar(255) NULL,
  [UserAccountId] uniqueidentifier NULL,
  [FacilityId] uniqueidentifier NULL,
  [LocationId] uniqueidentifier NULL,
  [ProbeId] uniqueidentifier NULL,
  [ProbeSerialNumber] bigint NULL,
  [ProbeType] int NULL,
  [ProbeCounter] int NULL,
  [ProbeCalibrationDate] datetime NULL,
  [ProbeNextCalibrationDate] datetime NULL,
  [FirmwareVersion] int NULL,
  [InstrumentSerialNumber] bigint NULL,
  [Created] datetime NULL,
  [Modified] datetime NULL,
  CONSTRAINT [PK_TeoaeQuickTestInformation] PRIMARY KEY ([Id])
);

CREATE TABLE [DpoaeDiagnosticTestInformation] (
  [TestResult] int NULL,
  [Version] int NULL,
  [DpDiagnosticMode] int NULL,
  [NumberOfFrequncies] int NULL,
  [NumberOfPoints] int NULL,
  [F2Array] image NULL,
  [EstimatedThresholdTypecodes] image NULL,
  [EstimatedThresholdValues] image NULL,
  [EstimatedThresholdL2Minimums] image NULL,
  [QuickModeSingleResults] image NULL,
  [FrequencySamplingRate] int NULL,
  [CalibrationFrames] int NULL,
  [CalibrationValues] int NULL,
  [CalibrationGraphScale] float NULL,
  [CalibrationGraph] image NULL,
  [Frequency1List] image NULL,
  [Frequency2List] image NULL,
  [NormalizedFrequency1List] image NULL,
  [NormalizedFrequency2List] image NULL,
  [Frequency1NominalLevels] image NULL,
  [Frequency2NominalLevels] image NULL,
  [Frequency1DspmultList] image NULL,
  [Frequency2DspmultList] image NULL,
  [Frequency1AttList] image NULL,
  [Frequency2AttList] image NULL,
  [SingleResultList] image NULL,
  [DpoaeList] image NULL,
  [NoiseList] image NULL,
  [FrameCounterList] image NULL,
  [ReList] image NULL,
  [ImList] image NULL,
  [EnergyList] image NULL,
  [AudiologyTestId] uniqueidentifier NULL,
  [Id] uniqueidentifier NOT NULL,
  [PatientId] uniqueidentifier NULL,
  [Ear] int NULL,
  [BinauralTestInformationId] uniqueidentifier NULL,
  [TestTimeStamp] datetime NULL,
  [TestName] nvarchar(255) NULL,
  [Duration] int NULL,
  [TestTypeCode] int NULL,
  [SequenceId] uniqueidentifier NULL,
  [TestPresetName] nvarchar(255) NULL,
  [UserAccountId] uniqueidentifier NULL,
  [FacilityId] uniqueidentifier NULL,
  [LocationId] uniqueidentifier NULL,
  [ProbeId] uniqueidentifier NULL,
  [ProbeSerialNumber] bigint NULL,
  [ProbeType] int NULL,
  [ProbeCounter] int NULL,
  [ProbeCalibrationDate] datetime NULL,
  [ProbeNextCalibrationDate] datetime NULL,
  [FirmwareVersion] int NULL,
  [InstrumentSerialNumber] bigint NULL,
  [Created] datetime NULL,
  [Modified] datetime NULL,
  CONSTRAINT [PK_DpoaeDiagnosticTestInformation] PRIMARY KEY ([Id])
);

CREATE TABLE [MagicScreenTestInformation] (
  [TestResult] int NULL,
  [Version] int NULL,
  [AudiogramFrequencies] image NULL,
  [AudiogramThresholds] image NULL,
  [Levels125Hz] image NULL,
  [Levels250Hz] image NULL,
  [Levels500Hz] image NULL,
  [Levels1kHz] image NULL,
  [Levels2kHz] image NULL,
  [Levels3kHz] image NULL,
  [Levels4kHz] image NULL,
  [Levels6kHz] image NULL,
  [Levels8kHz] image NULL,
  [ResponseTime] image NULL,
  [ButtonsPressed] image NULL,
  [MeasurementDuration] int NULL,
  [MeasurementNumber] int NULL,
  [MuteCounter] image NULL,
  [PreceedingNo] int NULL,
  [BmStimulusType] int NULL,
  [FrequencyList] image NULL,
  [ScreeningLevel] int NULL,
  [AudiologyTestId] uniqueidentifier NULL,
  [Id] uniqueidentifier NOT NULL,
  [PatientId] uniqueidentifier NULL,
  [Ear] int NULL,
  [BinauralTestInformationId] uniqueidentifier NULL,
  [TestTimeStamp] datetime NULL,
  [TestName] nvarchar(255) NULL,
  [Duration] int NULL,
  [TestTypeCode] int NULL,
  [SequenceId] uniqueidentifier NULL,
  [TestPresetName] nvarchar(255) NULL,
  [UserAccountId] uniqueidentifier NULL,
  [FacilityId] uniqueidentifier NULL,
  [LocationId] uniqueidentifier NULL,
  [ProbeId] uniqueidentifier NULL,
  [ProbeSerialNumber] bigint NULL,
  [ProbeType] int NULL,
  [ProbeCounter] int NULL,
  [ProbeCalibrationDate] datetime NULL,
  [ProbeNextCalibrationDate] datetime NULL,
  [FirmwareVersion] int NULL,
  [InstrumentSerialNumber] bigint NULL,
  [Created] datetime NULL,
  [Modified] datetime NULL,
  CONSTRAINT [PK_MagicScreenTestInformation] PRIMARY KEY ([Id])
);

CREATE TABLE [MagicAudioTestInformation] (
  [AudiogramThresholds] image NULL,
  [TestResult] int NULL,
  [Version] int NULL,
  [AudiogramFrequencies] image NULL,
  [Levels125Hz] image NULL,
  [Levels250Hz] image NULL,
  [Levels500Hz] image NULL,
  [Levels1kHz] image NULL,
  [Levels2kHz] image NULL,
  [Levels3kHz] image NULL,
  [Levels4kHz] image NULL,
  [Levels6kHz] image NULL,
  [Levels8kHz] image NULL,
  [ResponseTime] image NULL,
  [ButtonsPressed] image NULL,
  [MeasurementDuration] int NULL,
  [MeasurementNumber] int NULL,
  [MuteCounter] image NULL,
  [PreceedingNo] int NULL,
  [BmStimulusType] int NULL,
  [FrequencyList] image NULL,
  [ScreeningLevel] int NULL,
  [FlashSettings] image NULL,
  [AudioHistory] image NULL,
  [AudiologyTestId] uniqueidentifier NULL,
  [Id] uniqueidentifier NOT NULL,
  [PatientId] uniqueidentifier NULL,
  [Ear] int NULL,
  [BinauralTestInformationId] uniqueidentifier NULL,
  [TestTimeStamp] datetime NULL,
  [TestName] nvarchar(255) NULL,
  [Duration] int NULL,
  [TestTypeCode] int NULL,
  [SequenceId] uniqueidentifier NULL,
  [TestPresetName] nvarchar(255) NULL,
  [UserAccountId] uniqueidentifier NULL,
  [FacilityId] uniqueidentifier NULL,
  [LocationId] uniqueidentifier NULL,
  [ProbeId] uniqueidentifier NULL,
  [ProbeSerialNumber] bigint NULL,
  [ProbeType] int NULL,
  [ProbeCounter] int NULL,
  [ProbeCalibrationDate] datetime NULL,
  [ProbeNextCalibrationDate] datetime NULL,
  [FirmwareVersion] int NULL,
  [InstrumentSerialNumber] bigint NULL,
  [Created] datetime NULL,
  [Modified] datetime NULL,
  CONSTRAINT [PK_MagicAudioTestInformation] PRIMARY KEY ([Id])
);

CREATE TABLE [DpoaeThresholdTestInformation] (
  [TestResult] int NULL,
  [Version] int NULL,
  [DpDiagnosticMode] int NULL,
  [NumberOfFrequncies] int NULL,
  [NumberOfPoints] int NULL,
  [F2Array] image NULL,
  [EstimatedThresholdTypecodes] image NULL,
  [EstimatedThresholdValues] image NULL,
  [EstimatedThresholdL2Minimums] image NULL,
  [QuickModeSingleResults] image NULL,
  [FrequencySamplingRate] int NULL,
  [CalibrationFrames] int NULL,
  [CalibrationValues] int NULL,
  [CalibrationGraphScale] float NULL,
  [CalibrationGraph] image NULL,
  [Frequency1List] image NULL,
  [Frequency2List] image NULL,
  [NormalizedFrequency1List] image NULL,
  [NormalizedFrequency2List] image NULL,
  [Frequency1NominalLevels] image NULL,
  [Frequency2NominalLevels] image NULL,
  [Frequency1DspmultList] image NULL,
  [Frequency2DspmultList] image NULL,
  [Frequency1AttList] image NULL,
  [Frequency2AttList] image NULL,
  [SingleResultList] image NULL,
  [DpoaeList] image NULL,
  [NoiseList] image NULL,
  [FrameCounterList] image NULL,
  [ReList] image NULL,
  [ImList] image NULL,
  [EnergyList] image NULL,
  [AudiologyTestId] uniqueidentifier NULL,
  [Id] uniqueidentifier NOT NULL,
  [PatientId] uniqueidentifier NULL,
  [Ear] int NULL,
  [BinauralTestInformationId] uniqueidentifier NULL,
  [TestTimeStamp] datetime NULL,
  [TestName] nvarchar(255) NULL,
  [Duration] int NULL,
  [TestTypeCode] int NULL,
  [SequenceId] uniqueidentifier NULL,
  [TestPresetName] nvarchar(255) NULL,
  [UserAccountId] uniqueidentifier NULL,
  [FacilityId] uniqueidentifier NULL,
  [LocationId] uniqueidentifier NULL,
  [ProbeId] uniqueidentifier NULL,
  [ProbeSerialNumber] bigint NULL,
  [ProbeType] int NULL,
  [ProbeCounter] int NULL,
  [ProbeCalibrationDate] datetime NULL,
  [ProbeNextCalibrationDate] datetime NULL,
  [FirmwareVersion] int NULL,
  [InstrumentSerialNumber] bigint NULL,
  [Created] datetime NULL,
  [Modified] datetime NULL,
  CONSTRAINT [PK_DpoaeThresholdTestInformation] PRIMARY KEY ([Id])
);

CREATE TABLE [PtaTestInformation] (
  [TestResult] int NULL,
  [Version] int NULL,
  [AudiogramFrequencies] image NULL,
  [AudiogramThresholds] image NULL,
  [AudiogramThresholdResult] image NULL,
  [PtaAblb250Hz] image NULL,
  [PtaAblb500Hz] image NULL,
  [PtaAblb1kHz] image NULL,
  [PtaAblb2kHz] image NULL,
  [PtaAblb3kHz] image NULL,
  [PtaAblb4kHz] image NULL,
  [PtaAblb6kHz] image NULL,
  [AudiologyTestId] uniqueidentifier NULL,
  [Id] uniqueidentifier NOT NULL,
  [PatientId] uniqueidentifier NULL,
  [Ear] int NULL,
  [BinauralTestInformationId] uniqueidentifier NULL,
  [TestTimeStamp] datetime NULL,
  [TestName] nvarchar(255) NULL,
  [Duration] int NULL,
  [TestTypeCode] int NULL,
  [SequenceId] uniqueidentifier NULL,
  [TestPresetName] nvarchar(255) NULL,
  [UserAccountId] uniqueidentifier NULL,
  [FacilityId] uniqueidentifier NULL,
  [LocationId] uniqueidentifier NULL,
  [ProbeId] uniqueidentifier NULL,
  [ProbeSerialNumber] bigint NULL,
  [ProbeType] int NULL,
  [ProbeCounter] int NULL,
  [ProbeCalibrationDate] datetime NULL,
  [ProbeNextCalibrationDate] datetime NULL,
  [FirmwareVersion] int NULL,
  [InstrumentSerialNumber] bigint NULL,
  [Created] datetime NULL,
  [Modified] datetime NULL,
  CONSTRAINT [PK_PtaTestInformation] PRIMARY KEY ([Id])
);

CREATE TABLE [SunTestInformation] (
  [TestResult] int NULL,
  [Version] int NULL,
  [Score] int NULL,
  [TotalNr] int NULL,
  [NoiseRms] int NULL,
  [Progress] image NULL,
  [TestLevel] int NULL,
  [AudiologyTestId] uniqueidentifier NULL,
  [Id] uniqueidentifier NOT NULL,
  [PatientId] uniqueidentifier NULL,
  [Ear] int NULL,
  [BinauralTestInformationId] uniqueidentifier NULL,
  [TestTimeStamp] datetime NULL,
  [TestName] nvarchar(255) NULL,
  [Duration] int NULL,
  [TestTypeCode] int NULL,
  [SequenceId] uniqueidentifier NULL,
  [TestPresetName] nvarchar(255) NULL,
  [UserAccountId] uniqueidentifier NULL,
  [FacilityId] uniqueidentifier NULL,
  [LocationId] uniqueidentifier NULL,
  [ProbeId] uniqueidentifier NULL,
  [ProbeSerialNumber] bigint NULL,
  [ProbeType] int NULL,
  [ProbeCounter] int NULL,
  [ProbeCalibrationDate] datetime NULL,
  [ProbeNextCalibrationDate] datetime NULL,
  [FirmwareVersion] int NULL,
  [InstrumentSerialNumber] bigint NULL,
  [Created] datetime NULL,
  [Modified] datetime NULL,
  CONSTRAINT [PK_SunTestInformation] PRIMARY KEY ([Id])
);

-- The rows that the installed database shipped and no updater inserts. The administrative and the
-- standard profile (the updater grants its newer permissions to them) with their users: the
-- administrator account that AccessRecoveryViewModel resets (login Admin) and the standard user,
-- both without a password until one is set. The access permissions that the code checks and that
-- the updater does not add (patients, system configuration, sites and facilities, users and
-- profiles, the instrument's patient and test permissions), all granted to the administrative
-- profile.
INSERT INTO [UserProfile] ([Id], [Name], [Description], [Created], [Modified]) VALUES ('29FEC285-F8BD-4eae-937A-888B8B8DC92B', 'Administrator', 'All access permissions', GETDATE(), GETDATE());
INSERT INTO [UserProfile] ([Id], [Name], [Description], [Created], [Modified]) VALUES ('D9E01228-B83D-477d-BF7C-7006982DA8E4', 'Standard user', 'Daily work', GETDATE(), GETDATE());
INSERT INTO [User] ([Id], [LoginName], [Surname], [IsActive], [ProfileId], [Created], [Modified]) VALUES ('5CEA63CB-F36F-4325-BC39-FC96B3FBC38B', 'Admin', 'Administrator', 1, '29FEC285-F8BD-4eae-937A-888B8B8DC92B', GETDATE(), GETDATE());
INSERT INTO [User] ([Id], [LoginName], [Surname], [IsActive], [ProfileId], [Created], [Modified]) VALUES ('24E0BF29-6DDF-49fa-B8D0-F222A280A947', 'User', 'Standard user', 1, 'D9E01228-B83D-477d-BF7C-7006982DA8E4', GETDATE(), GETDATE());
INSERT INTO [AccessPermission] ([Id], [ComponentId]) VALUES ('A4212D3E-3595-43C7-ACE0-CD8DAB44BE70', '0BF386E1-2DA1-423a-9D1E-658F24B753E4');
INSERT INTO [AccessPermission] ([Id], [ComponentId]) VALUES ('F13515FB-0046-4185-8F3F-28894858277E', '0BF386E1-2DA1-423a-9D1E-658F24B753E4');
INSERT INTO [AccessPermission] ([Id], [ComponentId]) VALUES ('8A9AEC5B-8F00-422B-9CC9-D36AAA5DCC6D', '0BF386E1-2DA1-423a-9D1E-658F24B753E4');
INSERT INTO [AccessPermission] ([Id], [ComponentId]) VALUES ('3AAE3BDD-F2A1-456b-B042-41F68A12C6CB', '2FD02C7C-E616-4a89-AAF0-E455C5928C74');
INSERT INTO [AccessPermission] ([Id], [ComponentId]) VALUES ('486BEA8A-EE94-4610-AB58-3E70BFA12BC9', '2FD02C7C-E616-4a89-AAF0-E455C5928C74');
INSERT INTO [AccessPermission] ([Id], [ComponentId]) VALUES ('322E47A8-B502-4535-966F-E08D6914C536', '4C8A53F4-F225-4F81-9744-E7DC52FF8B19');
INSERT INTO [AccessPermission] ([Id], [ComponentId]) VALUES ('9C2874CB-2529-4fc9-8144-AF69BD526161', '4C8A53F4-F225-4F81-9744-E7DC52FF8B19');
INSERT INTO [AccessPermission] ([Id], [ComponentId]) VALUES ('482C1981-94DC-4c5c-B425-D13DF14EF7CA', '4C8A53F4-F225-4F81-9744-E7DC52FF8B19');
INSERT INTO [AccessPermission] ([Id], [ComponentId]) VALUES ('DD30B85E-4877-4293-8D1D-59F00EF03256', '4C8A53F4-F225-4F81-9744-E7DC52FF8B19');
INSERT INTO [AccessPermission] ([Id], [ComponentId]) VALUES ('16DD1F67-0117-4e88-BAF6-5E15009A134F', '4C8A53F4-F225-4F81-9744-E7DC52FF8B19');
INSERT INTO [AccessPermission] ([Id], [ComponentId]) VALUES ('BABBAB6E-2E3A-4f6f-A48F-9AD2E44D9795', '4C8A53F4-F225-4F81-9744-E7DC52FF8B19');
INSERT INTO [AccessPermission] ([Id], [ComponentId]) VALUES ('991D165C-A702-4729-8B30-5898E3CEAB2B', '4C8A53F4-F225-4F81-9744-E7DC52FF8B19');
INSERT INTO [AccessPermission] ([Id], [ComponentId]) VALUES ('1A594128-5655-4d8b-98FC-036E614C5145', '0135E402-053D-4696-B68B-F574A1096246');
INSERT INTO [AccessPermission] ([Id], [ComponentId]) VALUES ('51AD22BD-2512-49e7-A9C0-6EE58E6EBFB9', '0135E402-053D-4696-B68B-F574A1096246');
INSERT INTO [AccessPermission] ([Id], [ComponentId]) VALUES ('BBB96902-EE62-44c7-ADD9-045B2DA35C73', '0135E402-053D-4696-B68B-F574A1096246');
INSERT INTO [AccessPermission] ([Id], [ComponentId]) VALUES ('3EE48430-8256-41D7-B54C-7B4B50D1355B', '0135E402-053D-4696-B68B-F574A1096246');
INSERT INTO [AccessPermission] ([Id], [ComponentId]) VALUES ('226FE84C-BCA6-4d59-9DC8-345785871B24', '0135E402-053D-4696-B68B-F574A1096246');
INSERT INTO [AccessPermission] ([Id], [ComponentId]) VALUES ('884D720F-54BF-41dc-BFD1-7D72AD57710A', '0135E402-053D-4696-B68B-F574A1096246');
INSERT INTO [AccessPermission] ([Id], [ComponentId]) VALUES ('AAF8FAE9-0FC8-401f-B5D8-B23533D13AAE', '0135E402-053D-4696-B68B-F574A1096246');
INSERT INTO [AccessPermission] ([Id], [ComponentId]) VALUES ('1EEB95DC-6A1D-471d-A3F4-CF21B3214584', '0135E402-053D-4696-B68B-F574A1096246');
INSERT INTO [AccessPermission] ([Id], [ComponentId]) VALUES ('b096ce4b-f0ef-425d-bfd8-2d3dd28e7881', '2178072C-96BA-4358-8B9C-1FAE63B45796');
INSERT INTO [AccessPermission] ([Id], [ComponentId]) VALUES ('70408fad-0a8f-4373-a66d-be4c16e2ccaa', '2178072C-96BA-4358-8B9C-1FAE63B45796');
INSERT INTO [AccessPermission] ([Id], [ComponentId]) VALUES ('f19e159c-a77c-4d8b-805b-f8a8089ff5d4', '2178072C-96BA-4358-8B9C-1FAE63B45796');
INSERT INTO [AccessPermission] ([Id], [ComponentId]) VALUES ('b3ee7aad-5707-4645-a55f-ef16ce28dec1', '2178072C-96BA-4358-8B9C-1FAE63B45796');
INSERT INTO [ProfileAccessPermissionAssociation] ([ProfileId], [AccessPermissionId], [AccessPermissionFlag]) SELECT '29FEC285-F8BD-4eae-937A-888B8B8DC92B', [Id], 1 FROM [AccessPermission];
