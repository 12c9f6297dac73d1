namespace QuareVel
{
    #region namespaces

    using System;
    using System.Collections.Generic;

    #endregion

    /// <summary>
    /// Signatures for various components in the new Mira (5.0)
    /// </summary>
    public static class Signatures
    {

        #region Constants

        /// <summary>
        /// Dictionary key for GDT report ID.
        /// </summary>
        public const string KeyGdtReportId = "ReportId";

        /// <summary>
        /// Dictionary key for GDT sender ID.
        /// </summary>
        public const string KeyGdtSenderId = "SenderId";

        /// <summary>
        /// Dictionary key for GDT receiver ID.
        /// </summary>
        public const string KeyGdtReceiverId = "ReceiverId";

        /// <summary>
        /// Dictionary key for GDT export folder.
        /// </summary>
        public const string KeyGdtExportFolder = "Folder";

        /// <summary>
        /// Dictionary key for GDT spool folder.
        /// </summary>
        public const string KeyGdtSpoolFolder = "SpoolFolder";

        /// <summary>
        /// Dictionary key for GDT encoding.
        /// </summary>
        public const string KeyGdtEncoding = "Encoding";

        /// <summary>
        /// Dictionary key for GDT mapping.
        /// </summary>
        public const string KeyGdtMapping = "GdtMapping";
        
        #endregion

        #region Partner application names

        /// <summary>
        /// Name of the Mira application.
        /// </summary>
        public static string MiraApplicationName
        {
            // A property rather than a const, so other assemblies read this value at run time
            // instead of copying it into their own build; a change here reaches them without
            // recompiling them.
            get
            {
                // This literal is the name every caller gets for the main application. Any stored
                // or compared copy of it elsewhere has to change with it.
                return "Mira";
            }
        }

        /// <summary>
        /// Name of the BioLink application.
        /// </summary>
        public static string BioLinkApplicationName
        {
            // Same run-time lookup as the other application names, so callers pick up a change
            // without being rebuilt.
            get
            {
                // The returned name is spelt with a hyphen and a lower-case "l". The member name
                // and BioLinkRegistryPath spell it "BioLink", so do not build one from the other.
                return "Bio-link";
            }
        }

        /// <summary>
        /// Name of the PathServiceTool application.
        /// </summary>
        public static string PathServiceToolApplicationName
        {
            // Read at run time like the other names, so consumers see a change without being
            // rebuilt.
            get
            {
                // The returned name matches the member name without its "ApplicationName" suffix.
                return "PathServiceTool";
            }
        }

        /// <summary>
        /// Name of the Audio Transducer Calibration application.
        /// </summary>
        public static string PathAudioTransducerCalibrationToolApplicationName
        {
            // The member name starts with "Path", but the returned name does not. Callers get only
            // "AudioTransducerCalibration".
            get
            {
                // Unlike the other tool names, this literal carries no "Path" prefix.
                return "AudioTransducerCalibration";
            }
        }

        /// <summary>
        /// Name of the Mira print tray application.
        /// </summary>
        public static string MiraPrintTrayApplicationName
        {
            // Read at run time like the other names, so a change here needs no rebuild of callers.
            get
            {
                // This is MiraApplicationName followed by a space and "Print Tray", written out in
                // full rather than joined at run time. If the base name changes, this literal does
                // not follow it.
                return "Mira Print Tray";
            }
        }

        /// <summary>
        /// Name of the BioLink print tray application.
        /// </summary>
        public static string BioLinkPrintTrayApplicationName
        {
            // Read at run time like the other names, so a change here needs no rebuild of callers.
            get
            {
                // This is BioLinkApplicationName ("Bio-link", hyphenated) followed by a space and
                // "Print Tray". It is a separate literal, so keep the two in step by hand.
                return "Bio-link Print Tray";
            }
        }

        #endregion

        /// <summary>
        /// File extension of a generated path support file
        /// </summary>
        public static string PathSupportFileSuffix
        {
            // Being a property, the suffix is resolved at run time in every consumer.
            get
            {
                // The leading dot is part of the value, so callers append it straight to a base
                // name. For example, "support" + suffix gives "support.PathLogFile", and
                // Path.GetExtension on that name returns this exact string.
                return ".PathLogFile";
            }
        }

        /// <summary>
        /// Name of the noah named pipe name (to be extended)
        /// </summary>
        public static string DefaultNoahNamedPipeName
        {
            // Every process reads the same fixed value here. Because it is a property, a change
            // reaches every consumer at run time, and both ends of a pipe must be running builds
            // that read the same value.
            get
            {
                // A fixed literal, identical for every caller and every call. Changing it breaks
                // pipe connections between any processes that were not all given the new value.
                return "B8BA37E884F74E1A97EF7A705E2F9FE9";
            }
        }
        
        #region Mira components, modules and plugin signatures
        
        #region Core component signatures

        /// <summary>
        /// Signature for the Path Track component.
        /// </summary>
        public static readonly Guid TrackingSystemPathTrack = new Guid("D5B75CBC-063A-44DC-8D40-D1CE4220CFF2");

        /// <summary>
        /// Core services.
        /// </summary>
        public static readonly Guid ComponentCoreServices = new Guid("07BAF621-8AB9-41C9-9244-806B11B7B0AA");

        /// <summary>
        /// System configuration.
        /// </summary>
        public static readonly Guid ComponentSystemConfiguration = new Guid("2FD02C7C-E616-4a89-AAF0-E455C5928C74");

        /// <summary>
        /// Patient and test management.
        /// </summary>
        public static readonly Guid ComponentPatientTestManagement = new Guid("0BF386E1-2DA1-423a-9D1E-658F24B753E4");

        /// <summary>
        /// Instrument configuration management.
        /// </summary>
        public static readonly Guid ComponentInstrumentManagement = new Guid("A4465EA9-02B7-4b12-A530-7946D4813552");

        /// <summary>
        /// Site and facility management.
        /// </summary>
        public static readonly Guid ComponentSiteFacilityManagement = new Guid("4C8A53F4-F225-4F81-9744-E7DC52FF8B19");

        /// <summary>
        /// User profile management.
        /// </summary>
        public static readonly Guid ComponentUserProfileManagement = new Guid("0135E402-053D-4696-B68B-F574A1096246");

        /// <summary>
        /// Data integration service.
        /// </summary>
        public static readonly Guid ComponentDataIntegrationService = new Guid("C29B7C89-31A2-4D23-A765-78A7110FB540");

        /// <summary>
        /// Mira patient management.
        /// </summary>
        public static readonly Guid ComponentMiraPatientManagement = new Guid("A255A96F-5A7E-4CA9-8B67-DA37EFB8EFDF");

        /// <summary>
        /// AccuLink patient database management.
        /// </summary>
        public static readonly Guid ComponentAccuLinkPatientManagement = new Guid("6718D365-15E5-4788-9C59-CC8B60400DC0");

        /// <summary>
        /// Multiple test viewer control.
        /// </summary>
        public static readonly Guid ComponentMultipleTestViewer = new Guid("D1C72D61-1CD3-467e-9F41-0343B4AAFA76");

        /// <summary>
        /// Path Track patient management.
        /// </summary>
        public static readonly Guid ComponentPathTrackPatientManagement = new Guid("ED937DA9-994E-413C-8685-D3B5722D6EFC");

        /// <summary>
        /// Old Mira 4.5 system configuration 
        /// </summary>
        /// <remarks>Must be equal to the setting guid in Mira 4.5!</remarks>
        public static readonly Guid ComponentOldMiraSystemConfiguration = new Guid("ABA643CC-82CB-42be-A0A5-A3966B927554");

        /// <summary>
        /// // Path Tracking central system ESP configration signarture 
        /// </summary>
        /// <remarks>Must be equal to the setting guid in Mira 4.5!</remarks>
        public static readonly Guid ComponentTrackingSystemEsp = new Guid("ABA643CC-82CB-42be-A0A5-A3966B927554");

        /// <summary>
        /// Path system configuration 
        /// </summary>
        public static readonly Guid ComponentPathSystemConfiguration = new Guid("B7ACE66E-BCD6-4D28-A29E-9EAC87C037E2");

        /// <summary>
        /// GDT data exchange
        /// </summary>
        public static readonly Guid ComponentGdtDataExchange = new Guid("048E72C3-0DD3-4F55-B491-22296708624A");

        /// <summary>
        /// Excel data exchange
        /// </summary>
        public static readonly Guid ComponentExcelDataExchange = new Guid("1F6F1F4B-D6E3-4848-AC4E-0DE0DBA6FB8B");

        /// <summary>
        /// Mira 5.0 patient editing 
        /// </summary>
        public static readonly Guid ComponentMiraPatientEditing = new Guid("855E41AD-96FA-4B04-84B2-9AABA23B9296");

        /// <summary>
        /// Remote session viewer
        /// </summary>
        public static readonly Guid ComponentRemoteSessionViewer = new Guid("C3C87433-2F21-4436-80B9-3046E5C672B7");

        #endregion
        
        #region Test component signatures

        /// <summary>
        /// ABR Screening
        /// </summary>
        public static readonly Guid TestComponentAbrScreening = new Guid("F533F985-0A9A-4D89-ACD4-F76AE16CDFBA");
        
        /// <summary>
        /// DPOAE screening
        /// </summary>
        public static readonly Guid TestComponentDpoaeScreening = new Guid("6402B7B3-1C6D-4CD2-B30B-E6415C9F2C91");

        /// <summary>
        /// TEOAE screening
        /// </summary>
        public static readonly Guid TestComponentTeoaeScreening = new Guid("8A8448C4-E7EF-494d-BBB1-80EF8800A3BC");

        /// <summary>
        /// ABR Quick
        /// </summary>
        public static readonly Guid TestComponentAbrQuick = new Guid("58882AE6-290E-4D99-975D-80C8E54917A9");

        /// <summary>
        /// DPOAE diagnostic
        /// </summary>
        public static readonly Guid TestComponentDpoaeDiagnostic = new Guid("4BA4A28B-C628-47E6-B032-1ABDB39AD6AC");

        /// <summary>
        /// DPOAE threshold
        /// </summary>
        public static readonly Guid TestComponentDpoaeThreshold = new Guid("E88884C1-DD89-4298-9E22-7F8D902C12A6");

        /// <summary>
        /// Magic Audio
        /// </summary>
        public static readonly Guid TestComponentMagicAudio = new Guid("9653FA11-C25A-49CA-9B64-F4B890D986EE");

        /// <summary>
        /// Magic Screen
        /// </summary>
        public static readonly Guid TestComponentMagicScreen = new Guid("6E2454AE-4D7D-4A20-8B7F-FB6BE12833D8");

        /// <summary>
        /// Match
        /// </summary>
        public static readonly Guid TestComponentMatch = new Guid("50725845-721A-4AE9-BC6C-486B31B96DD6");

        /// <summary>
        /// MAUS
        /// </summary>
        public static readonly Guid TestComponentMaus = new Guid("B11E870F-4B06-40D8-9964-C00483F1C671");

        /// <summary>
        /// Pure Tone Audiometry (PTA)
        /// </summary>
        public static readonly Guid TestComponentPta = new Guid("5E6CECEE-8745-4958-9FA7-FA4821645E1C");

        /// <summary>
        /// SUN
        /// </summary>
        public static readonly Guid TestComponentSun = new Guid("A161016C-B011-40D3-AFF9-9B3C6875B460");

        /// <summary>
        /// TEOAE diagnostic
        /// </summary>
        public static readonly Guid TestComponentTeoaeDiagnostic = new Guid("656A7904-2F13-445F-9248-4A994B5B0E11");

        /// <summary>
        /// TEOAE quick
        /// </summary>
        public static readonly Guid TestComponentTeoaeQuick = new Guid("CFDEA94A-BA8E-4BAC-9EE4-2657A295B936");

        /// <summary>
        /// ASSR
        /// </summary>
        public static readonly Guid TestComponentAssr = new Guid("FA85DC9C-D7D5-4B1D-9A1F-19B5A6AB971A");

        /// <summary>
        /// UST
        /// </summary>
        public static readonly Guid TestComponentUst = new Guid("FBB90CC3-2254-4A89-8617-8CC818F9DCE9");

        /// <summary>
        /// TYMP
        /// </summary>
        public static readonly Guid TestComponentTymp = new Guid("AA55A997-C84F-4992-9C36-8884E1B4500B");

        /// <summary>
        /// REFLEX
        /// </summary>
        public static readonly Guid TestComponentReflex = new Guid("FAF90398-0451-46D5-B4CF-AB59BD3D7835");

        /// <summary>
        /// ETF
        /// </summary>
        public static readonly Guid TestComponentEtf = new Guid("1538C982-D0FC-4287-86C7-F836C71619DB");

        /// <summary>
        /// MIRE
        /// </summary>
        public static readonly Guid TestComponentMire = new Guid("7A0512C3-88DB-43D3-8FC8-B186CAA21B0C");

        /// <summary>
        /// BASD
        /// </summary>
        public static readonly Guid TestComponentBasd = new Guid("D6835C6A-DF9D-47B4-ADA8-0F699A9B2E2B");

        /// <summary>
        /// VEMP
        /// </summary>
        public static readonly Guid TestComponentVemp = new Guid("C4F14D0F-E39F-419A-8956-25B218986191");

        /// <summary>
        /// SOAE
        /// </summary>
        public static readonly Guid TestComponentSoae = new Guid("75B3CBA7-B365-4D4A-9A22-33DC201D0ACD");

        /// <summary>
        /// Tinnitus
        /// </summary>
        public static readonly Guid TestComponentTinnitus = new Guid("E5170C49-1B46-4756-B1A2-114B60A130AD");

        #endregion

        #region Viewer/processor component signatures

        /// <summary>
        /// ABR Screening
        /// </summary>
        public static readonly Guid ViewerAbrScreening = new Guid("3804B10A-F42D-4c84-AB63-31A27465323A");

        /// <summary>
        /// DPOAE Screening
        /// </summary>
        public static readonly Guid ViewerDpoaeScreening = new Guid("01F99DB8-63C5-496f-AB05-58882657C4F1");

        /// <summary>
        /// TEOAE Screening
        /// </summary>
        public static readonly Guid ViewerTeoaeScreening = new Guid("87BD48F6-8F3F-4386-A929-A5C596B1BE03");

        /// <summary>
        /// ABR Quick
        /// </summary>
        public static readonly Guid ViewerAbrQuick = new Guid("69DE950F-4F06-4F35-B02E-BB4E0808EF95");

        /// <summary>
        /// DPOAE diagnostic
        /// </summary>
        public static readonly Guid ViewerDpoaeDiagnostic = new Guid("B525CFB3-CA0D-484D-AB3F-09E5D2321269");

        /// <summary>
        /// DPOAE Threshold
        /// </summary>
        public static readonly Guid ViewerDpoaeThreshold = new Guid("731939C2-2F96-4425-94F9-4B7159236167");

        /// <summary>
        /// Magic Audio
        /// </summary>
        public static readonly Guid ViewerMagicAudio = new Guid("600E60F5-A112-4117-8242-544CA482DA31");

        /// <summary>
        /// Magic Screen
        /// </summary>
        public static readonly Guid ViewerMagicScreen = new Guid("1A4CFC8B-378F-48AC-8AC4-1A8A71FD1339");

        /// <summary>
        /// Match
        /// </summary>
        public static readonly Guid ViewerMatch = new Guid("14E880E3-43F6-486C-A458-AD7AC7E9F839");

        /// <summary>
        /// MAUS
        /// </summary>
        public static readonly Guid ViewerMaus = new Guid("3B17DC2B-8A12-402C-A1EE-749C32AE4749");

        /// <summary>
        /// Pure Tone Audiometry (PTA)
        /// </summary>
        public static readonly Guid ViewerPta = new Guid("1EB48048-7D1C-43C3-99ED-0F35BCE0A0E5");

        /// <summary>
        /// SUN
        /// </summary>
        public static readonly Guid ViewerSun = new Guid("E7C7EFF8-A685-41E9-92C5-04EF1A75D21A");

        /// <summary>
        /// TEOAE diagnostic
        /// </summary>
        public static readonly Guid ViewerTeoaeDiagnostic = new Guid("6C08AE25-DC33-4E9B-A373-7CDCFFDFE40F");

        /// <summary>
        /// TEOAE Quick
        /// </summary>
        public static readonly Guid ViewerTeoaeQuick = new Guid("0E9E92EC-BD3E-42B9-A0DB-CBEB937E464C");

        /// <summary>
        /// ASSR
        /// </summary>
        public static readonly Guid ViewerAssr = new Guid("3F6B2C1E-5A84-4D0B-9E27-C1D84A6F0B53");

        /// <summary>
        /// UST
        /// </summary>
        public static readonly Guid ViewerUstTest = new Guid("DEF0F50B-878F-4E19-AD6D-1A5F058C2EA8");

        /// <summary>
        /// TYMP
        /// </summary>
        public static readonly Guid ViewerTymp = new Guid("8FCE3F4D-A193-49C3-A03B-5E7E24AD7B73");

        /// <summary>
        /// REFLEX
        /// </summary>
        public static readonly Guid ViewerReflex = new Guid("904E267A-614C-44FE-80CF-E134C371448B");

        /// <summary>
        /// ETF
        /// </summary>
        public static readonly Guid ViewerEtf = new Guid("264289F5-79D3-4211-AE05-1485BA778EA2");

        /// <summary>
        /// MIRE
        /// </summary>
        public static readonly Guid ViewerMire = new Guid("EF57E619-E044-48A9-83ED-E89944B6961D");

        /// <summary>
        /// BASD
        /// </summary>
        public static readonly Guid ViewerBasd = new Guid("7E7E87D0-1648-4345-84EF-569887E33E01");

        /// <summary>
        /// VEMP
        /// </summary>
        public static readonly Guid ViewerVemp = new Guid("D8E7D2B8-87C8-48B8-9331-DB00DF914908");

        /// <summary>
        /// SOAE
        /// </summary>
        public static readonly Guid ViewerSoae = new Guid("A869F9CC-B666-449F-9833-8A018485F43B");

        /// <summary>
        /// Tinnitus
        /// </summary>
        public static readonly Guid ViewerTinnitus = new Guid("C7B0DE11-3DFE-4003-85CB-13CA0D1FE263");
        
        #endregion

        #region Data Exchange plugin signatures

        /// <summary>
        /// AudioSc export plugin
        /// </summary>
        public static readonly Guid DataExchangeAudioSc = new Guid("27AE1880-BA91-419B-AC6A-F4DDB96C0E73");

        /// <summary>
        /// Ximple export plug-in
        /// </summary>
        public static readonly Guid DataExchangePathTrackXimple = new Guid("351C9CEE-FE20-4FBE-887A-B600BFE9C9CF");

        /// <summary>
        /// AccuLink (path track plugin)
        /// </summary>
        /// <remarks>Must be equal to the setting guid in Mira 4.5!</remarks>
        public static readonly Guid AccuLinkPathTrack = new Guid("188CCED2-7A6A-4520-A1B5-2E3B83F7AD07");

        /// <summary>
        /// GDT export plugin
        /// </summary>
        public static readonly Guid DataExchangeGdt = new Guid("0F433325-18C7-485A-9BC6-5398B840CDEC");

        /// <summary>
        /// Excel export plugin
        /// </summary>
        public static readonly Guid DataExchangeExcel = new Guid("E5B3A2B0-5CE3-46A4-9CD7-8DB4DACC87FE");

        /// <summary>
        /// Level 2 Report 
        /// </summary>
        public static readonly Guid DataExchangePathTrackLevel2 = new Guid("92EEBEEB-468C-45BB-974C-F9522FAAA88F");

        /// <summary>
        /// AABR Report Hamburg NHS
        /// </summary>
        public static readonly Guid DataExchangeNhsHamburg = new Guid("F97B2EEE-8AC9-4401-B4FD-3B45188BF981");

        /// <summary>
        /// HearingCoach Report
        /// </summary>
        public static readonly Guid DataExchangeHearingCoach = new Guid("12F39ACB-94C9-4FD6-B1B5-DC19B2DB88A7");

        /// <summary>
        /// Noah data exchange plugin
        /// </summary>
        public static readonly Guid DataExchangeNoah = new Guid("4300855F-BE11-45C8-BFC9-6F6398306092");

        /// <summary>
        /// Export bridge which transfers all meta data to a file which AudBase can use
        /// </summary>
        public static readonly Guid DataExchangeAudBase = new Guid("A0DBA5E4-AA4A-4D64-A5C7-9EA0E2A01192");

        /// <summary>
        /// WM5 guid for core type (1077)
        /// </summary>
        public static readonly Guid ComponentCoreType1077 = new Guid("9BCBB607-BD5C-497c-9E7E-FBF4D3E9A763");

        /// <summary>
        /// WM5 guid for path instruments (2178)
        /// </summary>
        public static readonly Guid ComponentCorePathInstruments = new Guid("2178072C-96BA-4358-8B9C-1FAE63B45796");

        /// <summary>
        /// EchoScreen data exchange
        /// </summary>
        public readonly static Guid DataExchangeEchoScreen = new Guid("EC403176-5BE3-439B-B011-C25374DA74FB");

        #endregion Data Exchange Plugin signatures

        #region User interface module signatures
        
        /// <summary>
        /// User private user setting view module
        /// </summary>
        public static readonly Guid ModulePrivateUserSettings = new Guid("5EE518CA-0897-48b0-8A05-8577B1F5882E");

        /// <summary>
        /// Data integration request browser signature
        /// </summary>
        public static readonly Guid ModuleDataIntegrationRequestBrowser = new Guid("C44EAE4C-B3F5-4B77-BB1C-E7EEE7D41422");

        /// <summary>
        /// Mira patient browser module (starter screen)
        /// </summary>
        public static readonly Guid ModuleMiraPatientBrowser = new Guid("922568EB-C8F2-4B8D-8DAB-D0ED4105B409");

        /// <summary>
        /// Mira patient browser dock layout (starter screen)
        /// </summary>
        public static readonly Guid DockLayoutModuleMiraPatientBrowser = new Guid("3CA1B911-C0A1-4EE0-9AC1-264B19046AE1");

        /// <summary>
        /// Mira system configuration
        /// </summary>
        public static readonly Guid ModuleMiraSystemConfigurationViewer = new Guid("F91F104F-B279-40F5-A43D-A34DD8949736");

        /// <summary>
        /// Mira GDT configuration
        /// </summary>
        public static readonly Guid ModuleMiraGdtConfigurationViewer = new Guid("F3069925-D247-46B4-8C40-7AFEE41FA772");

        /// <summary>
        /// Mira patient editor
        /// </summary>
        public static readonly Guid ModuleMiraPatientEditor = new Guid("65384F69-181B-4BE4-99C9-4FDE101EF295");

        /// <summary>
        /// Mira user browser
        /// </summary>
        public static readonly Guid ModuleMiraUserBrowser = new Guid("F96F5617-541B-4DBF-89D3-8F177A9AB9BE");

        /// <summary>
        /// Mira remote session Viewer
        /// </summary>
        public static readonly Guid ModuleRemoteSessionViewer = new Guid("3DEF2CAF-5552-4487-9160-688705983BFC");

        #endregion

        #region Mira product generations

        /// <summary>
        /// GnoAccuScreen feature generation 1
        /// </summary>
        public static readonly Guid GnoAccuScreenFeatureGeneration1 = new Guid("BAC087B8-331E-4CD3-8F6E-12A9C13E7E61");

        /// <summary>
        /// GnoAccuScreen basic generation 1
        /// </summary>
        public static readonly Guid GnoAccuScreenBasicGeneration1 = new Guid("B8E5F3E8-F579-4f58-B3C6-72A082C05430");

        /// <summary>
        /// QuareVel Sentiero generation 1
        /// </summary>
        public static readonly Guid QuareVelSentieroGeneration1 = new Guid("89637017-7985-457a-B6E3-D03A09F635B1");

        /// <summary>
        /// QuareVel Sentiero generation 2
        /// </summary>
        public static readonly Guid QuareVelSentieroGeneration2 = new Guid("E5C84BC2-B0E8-47BE-90D9-393CF15BDFEE");

        /// <summary>
        /// QuareVel Vero generation 1
        /// </summary>
        public static readonly Guid QuareVelVeroGeneration1 = new Guid("E0CC4106-9E7B-48FC-84FB-EF6AC139DFA7");

        /// <summary>
        /// QuareVel Sentiero Tymp generation 1
        /// </summary>
        public static readonly Guid QuareVelSentieroTympGeneration1 = new Guid("AEA75424-5C4E-4225-B1D6-17A03ACB801C");

        /// <summary>
        /// QuareVel unified handheld and desktop.
        /// </summary>
        public static readonly Guid QuareVelUnifiedHandheldDesktop = new Guid("0A5948F0-2012-44F8-B070-9B82C96CE529");

        /// <summary>
        /// AccuScreen Modem TC 65i generation 1
        /// </summary>
        public static readonly Guid QuareVelWirelessAccuScreenModemTc65IGeneration1 = new Guid("DCAFA4C1-97BA-46C1-A968-E626584274FF");

        /// <summary>
        /// AccuScreen Modem EGS-5 generation 1
        /// </summary>
        public static readonly Guid QuareVelWirelessAccuScreenModemEgs5Generation1 = new Guid("EE5AE213-332D-40A5-8FE0-DFBD5FAFBE53");

        /// <summary>
        /// AccuScreen Modem EHSx generation 1
        /// </summary>
        public static readonly Guid QuareVelWirelessAccuScreenModemEhsxGeneration1 = new Guid("568FB9EB-6D78-4259-AB7A-5BA01ABFCE46");

        /// <summary>
        /// Natus EchoScreen 2
        /// </summary>
        public static readonly Guid NatusEchoScreen2 = new Guid("B4BD4E11-904C-436F-B884-8C3B506CE874");

        /// <summary>
        /// Bio-Logics AuDX.
        /// </summary>
        public static readonly Guid BioLogicAuDX = new Guid("F0EEB5CD-6D49-4FE1-95FA-3BB39C1E118B");

        /// <summary>
        /// Bio-Logics all devices.
        /// </summary>
        public static readonly Guid BioLogicAllDevices = new Guid("E2A74B17-2DF3-4279-9BA0-AAA0F2179FC9");
        
        #endregion
        
        #region Language pack options

        /// <summary>
        /// Available PATH language codes for all language packs.
        /// </summary>
        public static readonly string[] PathLanguagePackAllReplacements = new string[] { "JAP", "FARSI", "EU1", "EU2", "L01", "L02", "L03", "L04", "L05", "L06", "LUS", "EN", "ALL" };

        /// <summary>
        /// Dictionary which maps Mira 5.0 instrument signatures to arrays of language packs available for the instrument
        /// </summary>
        public static Dictionary<Guid, string[]> InstrumentLanguagePackReplacements = new Dictionary<Guid, string[]>
                                                                                      {
                                                                                          { QuareVelSentieroGeneration1, PathLanguagePackAllReplacements },
                                                                                          { QuareVelSentieroGeneration2, PathLanguagePackAllReplacements },
                                                                                          { QuareVelVeroGeneration1, PathLanguagePackAllReplacements },
                                                                                          { QuareVelSentieroTympGeneration1, PathLanguagePackAllReplacements },
                                                                                          { QuareVelUnifiedHandheldDesktop, PathLanguagePackAllReplacements }
                                                                                      };

        #endregion

        #region Site type signatures

        /// <summary>
        /// Hospital site type.
        /// </summary>
        public static readonly Guid SiteTypeHospital = new Guid("3587CB0A-4A0A-4189-BE23-1CCF785664D5");

        /// <summary>
        /// Follow up site type.
        /// </summary>
        public static readonly Guid SiteTypeFollowUp = new Guid("B565D391-C155-4BB8-B754-9629F8008755");

        /// <summary>
        /// Tracking site type.
        /// </summary>
        public static readonly Guid SiteTypeTrackingCenter = new Guid("BB88144F-CD6E-4C8B-8756-634E753C5872");

        #endregion

        #region Location type signatures

        /// <summary>
        /// Inpatient location type.
        /// </summary>
        public static readonly Guid LocationTypeDefaultInpatient = new Guid("25dfab68-aa4a-4913-a48b-22c480e94ff7");

        /// <summary>
        /// Outpatient location type.
        /// </summary>
        public static readonly Guid LocationTypeDefaultOutPatient = new Guid("09cdc2ea-8238-4d4f-a31c-24a29d110d9b");

        /// <summary>
        /// HomeVisit location type.
        /// </summary>
        public static readonly Guid LocationTypeDefaultHomeVisit = new Guid("0d6c6da9-3f72-4854-9175-bb0a8c80d63e");

        #endregion

        #region GnoAccuScreen test signatures

        /// <summary>
        /// GnoAccuScreen TEOAE screening signature
        /// </summary>
        public static readonly Guid TestAccuScreenTeoaeScreening = new Guid("12631FA2-9A33-4723-B768-D0FE5502B8CE");

        /// <summary>
        /// GnoAccuScreen DPOAE screening signature
        /// </summary>
        public static readonly Guid TestAccuScreenDpoaeScreening = new Guid("44DC6D54-7FC4-4cd4-B109-9A61F9712013");

        /// <summary>
        /// GnoAccuScreen ABR screening signature
        /// </summary>
        public static readonly Guid TestAccuScreenAbrScreening = new Guid("FA103F74-D1E2-4a38-AC09-7E585B2AC71E");

        #endregion

        #region Type 1077 test signatures

        /// <summary>
        /// ABR Quick test signature
        /// </summary>
        public static readonly Guid TestAbrQuick = new Guid("9CE846EB-E840-4DA2-BDF6-D9DE27F2F7E1");

        /// <summary>
        /// TEOAE Quick test signature
        /// </summary>
        public static readonly Guid TestTeoaeQuick = new Guid("A1E2F984-9D30-4662-8C2E-A7B40D53FBE8");

        /// <summary>
        /// TEOAE diagnostic test signature
        /// </summary>
        public static readonly Guid TestTeoaeDiagnostic = new Guid("7097933E-3090-4BA1-884F-1A04BE754714");

        /// <summary>
        /// DPOAE diagnostic test signature
        /// </summary>
        public static readonly Guid TestDpoaeDiagnostic = new Guid("95281E3D-B9B6-4589-A00D-271DBD772998");

        /// <summary>
        /// DPOAE threshold test signature
        /// </summary>
        public static readonly Guid TestDpoaeThreshold = new Guid("94A608A1-5F87-4363-A363-A9888B514B2F");

        /// <summary>
        /// Magic Audio test signature
        /// </summary>
        public static readonly Guid TestMagicAudio = new Guid("FADE41EA-03B8-4594-B945-372DF8247A34");

        /// <summary>
        /// Magic Screen test signature
        /// </summary>
        public static readonly Guid TestMagicScreen = new Guid("EEF6FB4A-D46D-43D5-851C-6C716182E20C");

        /// <summary>
        /// Match test signature
        /// </summary>
        public static readonly Guid TestMatch = new Guid("C8169B0B-3985-41D4-ACC1-46028C646106");

        /// <summary>
        /// MAUS test signature
        /// </summary>
        public static readonly Guid TestMaus = new Guid("AF77F5FF-B50B-480B-B25D-51B08D7228F0");

        /// <summary>
        /// SUN test signature
        /// </summary>
        public static readonly Guid TestSun = new Guid("3DDB8E11-133E-46B5-8181-8C04A6C326EA");

        /// <summary>
        /// PTA test signature
        /// </summary>
        public static readonly Guid TestPta = new Guid("27089A0E-365A-4A20-80AC-BD77E1BE16AA");

        /// <summary>
        /// UST test signature
        /// </summary>
        public static readonly Guid TestUst = new Guid("5AB66202-E877-4540-8822-218355E10B97");

        /// <summary>
        /// ASSR test signature
        /// </summary>
        public static readonly Guid TestAssr = new Guid("D0E4069E-31D2-41B6-91C5-57B14C324F3C");

        /// <summary>
        /// TYMP test signature
        /// </summary>
        public static readonly Guid TestTymp = new Guid("050AD4AD-8A6F-4682-9DFC-C81F00B9D6F1");

        /// <summary>
        /// Reflex test signature
        /// </summary>
        public static readonly Guid TestReflex = new Guid("8B39614F-20D5-49A0-963F-45CB98264075");

        /// <summary>
        /// ETF test signature
        /// </summary>
        public static readonly Guid TestEtf = new Guid("F856599E-D509-4C3C-A909-36C49B8A3969");

        /// <summary>
        /// MIRE test signature
        /// </summary>
        public static readonly Guid TestMire = new Guid("1A1E9BE2-8ED3-4A6F-9F78-A6EFBEE25B71");

        /// <summary>
        /// BASD test signature
        /// </summary>
        public static readonly Guid TestBasd = new Guid("B23F5783-1D6F-4055-A2BD-470C99489992");

        /// <summary>
        /// VEMP test signature
        /// </summary>
        public static readonly Guid TestVemp = new Guid("DF8213E7-19BE-478E-9188-E15A53395EA2");

        /// <summary>
        /// SOAE test signature
        /// </summary>
        public static readonly Guid TestSoae = new Guid("42EF9B0A-919F-4155-81F5-DFE47054603D");

        /// <summary>
        /// Tinnitus test signature
        /// </summary>
        public static readonly Guid TestTinnitus = new Guid("B491597A-9D3F-4735-86EC-4DBA7A7AB00A");

        #endregion
        
        #region Risk Versions

        /// <summary>
        /// Neurodegenerative disorders.
        /// </summary>
        public static readonly Guid RiskFactorNeurodegenerativeDisorders = new Guid("0A588A2D-575A-4cba-ABD4-6CF0A0BA4F63");

        /// <summary>
        /// Severe asphyxia.
        /// </summary>
        public static readonly Guid RiskFactorSevereAsphyxiaAtBirth = new Guid("2CE17D36-4E13-4db4-B757-6C4F6F80B1C5");

        /// <summary>
        /// Recurrent Otitis Media with effusion, OME.
        /// </summary>
        public static readonly Guid RiskFactorRecurrentOtitisMediaWithEffusionOme = new Guid("2e10f621-fd7f-40bb-8daa-8dd263131335");

        /// <summary>
        /// In Utero infections.
        /// </summary>
        public static readonly Guid RiskFactorInUteroInfections = new Guid("318a84f4-8b2a-49ba-b33b-b7fcd4a63ddd");

        /// <summary>
        /// Hyperbilirubinemia.
        /// </summary>
        public static readonly Guid RiskFactorHyperbilirubinemia = new Guid("3509789c-cd6b-4e4d-8282-6e3693b58ddb");

        /// <summary>
        /// Low birth weight.
        /// </summary>
        public static readonly Guid RiskFactorLowBirthWeight = new Guid("35366ab0-c3a9-4075-82dd-bab53c59922e");

        /// <summary>
        /// Syndrome associated with loss.
        /// </summary>
        public static readonly Guid RiskFactorStigmataSyndromeAssociatedWithLoss = new Guid("48d6f2f8-e668-4496-a073-c2e065b8e1f3");

        /// <summary>
        /// Neonatal intensive care unit.
        /// </summary>
        public static readonly Guid RiskFactorNicu = new Guid("525594AC-5BA3-4225-8FF3-7320788DA0D2");

        /// <summary>
        /// Head trauma.
        /// </summary>
        public static readonly Guid RiskFactorHeadTrauma = new Guid("5308060d-5857-436c-bb0c-a456fbb52172");

        /// <summary>
        /// Ecmo.
        /// </summary>
        public static readonly Guid RiskFactorEcmo = new Guid("5cb1deb5-1490-45b7-920d-0197327b13d0");

        /// <summary>
        /// Ototoxic medication.
        /// </summary>
        public static readonly Guid RiskFactorOtotoxicMedication = new Guid("78a61bcd-c80e-4024-afa3-5f4aa3301b76");

        /// <summary>
        /// Abnormal tympanometry.
        /// </summary>
        public static readonly Guid RiskFactorEffusion = new Guid("7D3ED424-C20B-4121-ACAD-E886AC74F680");

        /// <summary>
        /// Mechanical ventilation.
        /// </summary>
        public static readonly Guid RiskFactorMechanicalVentilation = new Guid("7eb6344b-7f43-440d-87ee-e748d8af9442");

        /// <summary>
        /// Neonatal intensive care.
        /// </summary>
        public static readonly Guid RiskFactorNeonatalIntensiveCare = new Guid("aaae0360-02ff-4a6f-853d-5422ab5805ee");

        /// <summary>
        /// Culture-positive postnatal infections associated with sensorineural hearing loss.
        /// </summary>
        public static readonly Guid RiskFactorCulturePositivePostnatalIinfectionsAssociatedWithSensorineuralHearingLoss = new Guid("baf1285e-e872-44e6-a0c1-ed5bb32a19d7");

        /// <summary>
        /// Syndromes associated with hearing loss.
        /// </summary>
        public static readonly Guid RiskFactorSyndromesAssociatedWithHearingLoss = new Guid("bf00fbed-7d7d-48db-8d8b-20c843fef22e");

        /// <summary>
        /// Chemotherapy.
        /// </summary>
        public static readonly Guid RiskFactorChemotherapy = new Guid("C1B4886F-47C9-49b2-A4CE-98C1E6A14D02");

        /// <summary>
        /// Abnormal Apgar scores.
        /// </summary>
        public static readonly Guid RiskFactorAbnormalApgarScores = new Guid("d7484077-ae63-47f5-a45f-685640bc76fc");

        /// <summary>
        /// Perinatal infection.
        /// </summary>
        public static readonly Guid RiskFactorPerinatalInfection = new Guid("db00dc7a-32bb-4157-aaba-a224d152aa8a");

        /// <summary>
        /// Family history of hearing loss.
        /// </summary>
        public static readonly Guid RiskFactorFamilyHistoryHearingLoss = new Guid("e466b627-6dea-4dd1-a4b8-999e4b6f662a");

        /// <summary>
        /// Craniofacial anomalies.
        /// </summary>
        public static readonly Guid RiskFactorCraniofacialAnomalies = new Guid("e605f75a-a776-4440-901c-d88a843dc1e5");

        /// <summary>
        /// Caregiver concern.
        /// </summary>
        public static readonly Guid RiskFactorCaregiverConcern = new Guid("f2a643f9-c93a-4521-a506-fdf5b4b89c00");

        /// <summary>
        /// Physical Findings
        /// </summary>
        public static readonly Guid RiskFactorPhysicalFindings = new Guid("FDF7C281-A4EC-4bd6-928A-4098BAA9650D");

        /// <summary>
        /// Default/Undefined
        /// </summary>
        public static readonly Guid RiskFactorDefaultOrUndefined = new Guid("71259D59-BF8B-494A-9B84-DF095E91D4AC");

        /// <summary>
        /// Ill Or Disabled
        /// </summary>
        public static readonly Guid RiskFactorIllOrDisabled = new Guid("6F86ACA5-588F-46E0-809B-3A77C27CFD5F");

        /// <summary>
        /// Anomalies
        /// </summary>
        public static readonly Guid RiskFactorAnomalies = new Guid("81BAA9C2-E9AB-4DBA-A797-CBA4F506AEA6");

        /// <summary>
        /// Hearing Defect
        /// </summary>
        public static readonly Guid RiskFactorHearingDefect = new Guid("5DF44E61-C3B6-40E8-B807-0B7AD2E8FF96");

        /// <summary>
        /// High Risk Pregnancy
        /// </summary>
        public static readonly Guid RiskFactorHighRiskPregnancy = new Guid("33AF44BA-9C68-446C-A60F-84F9542407FC");

        #endregion
        
        #region Report selectors

        /// <summary>
        /// Single test detail report.
        /// </summary>
        public static readonly Guid SingleTestDetailReportSelector = new Guid("1023BCBC-B152-4371-8ABD-41CADD97651F");

        /// <summary>
        /// Test overview basic report.
        /// </summary>
        public static readonly Guid TestOverviewBasicReportSelector = new Guid("62D5D5E1-1FB1-43AA-A75E-A1812A0D1E64");

        /// <summary>
        /// Side by side detail report.
        /// </summary>
        public static readonly Guid SideBySideDetailReportSelector = new Guid("223CF259-C649-4884-BC48-A457A6579D0E");

        /// <summary>
        /// Immittance report
        /// </summary>
        public static readonly Guid ImmittanceReportSelector = new Guid("18742315-2EE5-4957-B664-8C41A09159EC");

        /// <summary>
        /// Audiogram report
        /// </summary>
        public static readonly Guid AudiogramReportSelector = new Guid("88BF8A95-C061-4CE2-BD71-E5AA37BAFAB9");

        /// <summary>
        /// Audiogram report combined for PTA, SUN and MAUS
        /// </summary>
        public static readonly Guid AudiogramReportCombinedSelector = new Guid("C6113F85-DA52-4A71-B489-8AC9511C2DB8");

        /// <summary>
        /// Patient follow up report
        /// </summary>
        public static readonly Guid PatientFollowUpReportSelector = new Guid("90A3E2B7-E1BD-4D5F-A1D3-E922A725A730");

        #endregion

        #region Print parameters

        /// <summary>
        /// Test detail id parameter.
        /// </summary>
        public static readonly string PrintParameterNameTestDetailId = "TestDetailId";

        /// <summary>
        /// Parameter name for the audiology test information.
        /// </summary>
        public static readonly string PrintParameterNameAudiologyTestInformation = "AudiologyTestInformation";

        /// <summary>
        /// Parameter name for the test detail information.
        /// </summary>
        public static readonly string PrintParameterNameTestDetailInformation = "TestDetailInformation";

        /// <summary>
        /// Print parameter name for the patient full name.
        /// </summary>
        public static readonly string PrintParameterNamePatientFullName = "PatientFullName";

        /// <summary>
        /// Print parameter name for the patient status information.
        /// </summary>
        public static readonly string PrintParameterPatientStatusInformation = "PatientStatusInformation";

        /// <summary>
        /// Print parameter name for patient list.
        /// </summary>
        public static readonly string PrintParameterPatients = "Patients";

        /// <summary>
        /// Print parameter name for single patient.
        /// </summary>
        public static readonly string PrintParameterPatient = "Patient";

        /// <summary>
        /// Print parameter name for hiding patient demographics.
        /// </summary>
        public static readonly string PrintParameterHidePatientDemographics = "HidePatientDemographics";

        /// <summary>
        /// Print parameter name for audiology test info list.
        /// </summary>
        public static readonly string PrintParameterAudiologyTestInformationList = "AudiologyTestInformationList";

        /// <summary>
        /// Print parameter name for selected audiology test dictionary.
        /// </summary>
        public static readonly string PrintParameterSelectedAudiologyTestDictionary = "SelectedAudiologyTestDictionary";

        /// <summary>
        /// Print parameter name for report format.
        /// </summary>
        public static readonly string PrintParameterReportFormat = "ReportFormat";

        /// <summary>
        /// Print parameter name for test type.
        /// </summary>
        public static readonly string PrintParameterTestType = "TestType";

        /// <summary>
        /// Print parameter name for sub report types.
        /// </summary>
        public static readonly string PrintParameterSubReportTypes = "SubReportTypes";

        /// <summary>
        /// Print parameter name for output format.
        /// </summary>
        public static readonly string PrintParameterOutputFormat = "OutputFormat";

        /// <summary>
        /// Print parameter name for the report type.
        /// </summary>
        public static readonly string PrintParameterReportType = "ReportType";

        /// <summary>
        /// Print parameter name for the report file name.
        /// </summary>
        public static readonly string PrintParameterFileName = "FileName";

        /// <summary>
        /// Print parameter name for the stimulus levels.
        /// </summary>
        public static readonly string PrintParameterAbrStimulusLevels = "AbrStimulusLevels";

        /// <summary>
        /// Print parameter name for the nano volt scale.
        /// </summary>
        public static readonly string PrintParameterAbrNanoVoltScale = "AbrNanoVoltScale";

        /// <summary>
        /// Print parameter name for test details.
        /// </summary>
        public static readonly string PrintParameterTestDetails = "DetailTests";

        /// <summary>
        /// Print parameter name for report category.
        /// </summary>
        public static readonly string PrintParameterReportCategory = "ReportCategory";

        /// <summary>
        /// Print parameter name for test viewer setting.
        /// </summary>
        public static readonly string PrintParameterTestViewerSettings = "TestViewerSettings";

        /// <summary>
        /// Print parameter name for current test detail id in current tet viewer.
        /// </summary>
        public static readonly string PrintParameterCurrentTestDetailIdInCurrentTestViewer = "TestDetailsOfCurrentTestViewer";

        #endregion
        
        #region ABR Quick norm area signatures

        /// <summary>
        /// Norm area new born.
        /// </summary>
        public static readonly Guid AbrQuickNormAreaNewBorn = new Guid("9E4C87C5-5369-4856-9309-FB895AE55D4F");

        /// <summary>
        /// Norm area child 1 (50% - 53 weeks).
        /// </summary>
        public static readonly Guid AbrQuickNormChild1 = new Guid("04D00072-E88E-43A5-8626-00B1B4A52226");

        /// <summary>
        /// Norm area child 2 (54 weeks - 11 years).
        /// </summary>
        public static readonly Guid AbrQuickNormChild2 = new Guid("FADB637D-B835-4367-B1BF-250380826422");

        /// <summary>
        /// Norm area child 3 (12 - 21 years).
        /// </summary>
        public static readonly Guid AbrQuickNormChild3 = new Guid("0602D736-0946-480E-AE2E-DD1082052863");

        /// <summary>
        /// Norm area adult  (23 - 45 years).
        /// </summary>
        public static readonly Guid AbrQuickNormAdult = new Guid("C9A69E71-516D-4A51-96C3-3562666E78C7");

        #endregion

        #region Other signatures

        /// <summary>
        /// Signature of the 'Record patient status information'.
        /// </summary>
        public readonly static Guid RecordPatientStatusInformation = new Guid("E1A77178-0E2D-4821-AA0F-8DBFD94FCDD4");

        /// <summary>
        /// Signature of the 'Anonymous'.
        /// </summary>
        public readonly static Guid PatientAnonymous = new Guid("25A7D1E1-FC81-44DB-BAA3-EB70E0E82C50");

        /// <summary>
        /// Command signature of the 'Print patient report'.
        /// </summary>
        /// <remarks>Note! This is the equivalent to the launch menu with the parent menu guid: 87b71150-f855-4447-ba9b-42cba7bd87d9 and has to be equal to 
        ///          the one in the WM5!</remarks>
        public static readonly Guid PrintPatientReportCommandSignature = new Guid("7F2EB8B3-F15A-4EE6-80D1-A12E3C9426FF");
        
        /// <summary>
        /// Abr viewer layout configuration setting name
        /// </summary>
        public static readonly string AbrViewerLayoutConfigurationSettingName = "AbrViewerLayoutConfiguration";

        /// <summary>
        /// Abr quick viewer layout configuration setting name
        /// </summary>
        public static readonly string AbrQuickViewerLayoutConfigurationSettingName = "AbrQuickViewerLayoutConfiguration";

        /// <summary>
        /// Eabr viewer layout configuration setting name
        /// </summary>
        public static readonly string EAbrViewerLayoutConfigurationSettingName = "EAbrViewerLayoutConfiguration";

        /// <summary>
        /// Test type code of the quick ABR tests with headphone (record 0x80C7).
        /// </summary>
        public static readonly int AbrQuickAuditoryBrainstemResponseHeadphoneTestSchemaCode = 0x80C7;

        /// <summary>
        /// Test type code of the quick ABR tests with bone conductor (record 0x80C0).
        /// </summary>
        public static readonly int AbrQuickAuditoryBrainstemResponseBoneTestSchemaCode = 0x80C0;

        /// <summary>
        /// Test type code of the EAbr tests (record 0x80D8).
        /// </summary>
        public static readonly int TestTypeCodeEAbr = 0x80D8;

        /// <summary>
        /// Vemp viewer layout configuration setting name
        /// </summary>
        public static readonly string VempViewerLayoutConfigurationSettingName = "VempViewerLayoutConfiguration";
        #endregion

        #region Database version signatures

        /// <summary>
        /// The database structure version.
        /// </summary>
        public static readonly Guid DatabaseVersion = new Guid("69ECEB09-7B87-4749-9AA8-6E047A278AFD");

        /// <summary>
        /// The developer database structure version.
        /// </summary>
        public static readonly Guid DeveloperDatabaseVersion = new Guid("536EA70C-9EAB-46A1-922C-25ACBF2E2292");

        #endregion

        #region Path Registry signatures

        /// <summary>
        /// Name of the Mira registry location.
        /// </summary>
        public static readonly string MiraRegistryPath = @"SOFTWARE\QuareVel GmbH\Mira";

        /// <summary>
        /// Name of the Mira registry location in the local machine's 'Software'-section.
        /// </summary>
        [Obsolete("No useage", true)]
        public static readonly string MiraRegistryPathInSoftware = @"QuareVel GmbH\Mira";

        /// <summary>
        /// Name of the BioLink registry location.
        /// </summary>
        public static readonly string BioLinkRegistryPath = @"SOFTWARE\Jaltatec\BioLink";

        /// <summary>
        /// Name of the Path Track registry location.
        /// </summary>
        public static readonly string PathTrackRegistryPath = @"SOFTWARE\QuareVel GmbH\pathTrack";

        /// <summary>
        /// Name of the base key for the multi language support configuration
        /// </summary>
        public static readonly string ApplicationSettingMultiLanguageBaseKey = "MultiLanguageBase";

        /// <summary>
        /// Key base for the multi language support of instruments.
        /// </summary>
        public static readonly string ApplicationSettingMultiLanguageSupportKey = "MultiLanguageSupport";

        /// <summary>
        /// Name of the base key for the remote instruments configuration
        /// </summary>
        public static readonly string ApplicationSettingRemoteInstrumentsKey = "RemoteSessionHost";

        #endregion

        #region Profile signatures

        /// <summary>
        /// Administrator user id
        /// </summary>
        public static readonly Guid AdministratorUserId = new Guid("5CEA63CB-F36F-4325-BC39-FC96B3FBC38B");

        /// <summary>
        /// Standard user id
        /// </summary>
        public static readonly Guid StandardUserId = new Guid("24E0BF29-6DDF-49fa-B8D0-F222A280A947");

        /// <summary>
        /// Administrator profile id
        /// </summary>
        public static readonly Guid AdministrativeProfileId = new Guid("29FEC285-F8BD-4eae-937A-888B8B8DC92B");

        /// <summary>
        /// Standard profile id
        /// </summary>
        public static readonly Guid StandardUserProfileId = new Guid("D9E01228-B83D-477d-BF7C-7006982DA8E4");

        #endregion
        
        #region Path core version 0.26 compatible permission signatures

        /// <summary>
        /// Edit patient
        /// </summary>
        public readonly static Guid InstrumentPermissionEditPatient = new Guid("b096ce4b-f0ef-425d-bfd8-2d3dd28e7881");

        /// <summary>
        /// Delete patient data
        /// </summary>
        public readonly static Guid InstrumentPermissionDeletePatient = new Guid("70408fad-0a8f-4373-a66d-be4c16e2ccaa");

        /// <summary>
        /// Execute quick tests
        /// </summary>
        public readonly static Guid InstrumentPermissionExecuteQuickTests = new Guid("f19e159c-a77c-4d8b-805b-f8a8089ff5d4");

        /// <summary>
        /// Execute all test presets
        /// </summary>
        public readonly static Guid InstrumentPermissionExecuteAllTestPresets = new Guid("b3ee7aad-5707-4645-a55f-ef16ce28dec1");

        /// <summary>
        /// Configure all test presets
        /// </summary>
        public readonly static Guid InstrumentPermissionConfigureTestPresets = new Guid("9d504a7f-0fa9-388d-a53f-cbad0b60fe9c");

        /// <summary>
        /// Configure instruments
        /// </summary>
        public readonly static Guid InstrumentPermissionConfigureInstrument = new Guid("bfff8699-aa19-39bf-a365-8a968f6f3df1");

        /// <summary>
        /// Execute modem transfer
        /// </summary>
        public readonly static Guid InstrumentPermissionExecuteModemTransfer = new Guid("6c18eb6f-a11a-3e83-8e47-4a20ad635112");

        /// <summary>
        /// Edit patient status information
        /// </summary>
        public readonly static Guid InstrumentPermissionEditPatientStatus = new Guid("69951040-c97f-35f4-b1ec-251f27149227");

        /// <summary>
        /// Diagnose patient
        /// </summary>
        public readonly static Guid InstrumentPermissionDiagnosePatient = new Guid("e9c4aab2-e7d5-3079-7eaa-ad16d26fe406");

        #endregion

        #region Configuration component and setting signatures

        /// <summary>
        /// ID of path track system configuration component.
        /// </summary>
        public readonly static Guid ConfigurationComponentIdSystemConfiguration = new Guid("B7ACE66E-BCD6-4D28-A29E-9EAC87C037E2");

        /// <summary>
        /// ID of path application language configuration.
        /// </summary>
        public readonly static string ConfigurationSettingSystemLanguage = "DefaultSystemLanguage";

        /// <summary>
        /// ID of the multiple application language configuration
        /// </summary>
        public readonly static string ConfigurationSettingSystemLanguages = "DefaultSystemLanguages";

        /// <summary>
        /// ID of the license key
        /// </summary>
        public readonly static string ConfigurationSettingApplicationLicense = "ApplicationLicense";

        /// <summary>
        /// ID of the default instrument language.
        /// </summary>
        public readonly static string ConfigurationSettingClientLanguages = "DefaultClientLanguages";

        /// <summary>
        /// ID of the client's company name.
        /// </summary>
        public readonly static string ConfigurationSettingCustomerName = "CustomerName";

        /// <summary>
        /// ID for the list page size.
        /// </summary>
        public readonly static string ConfigurationSettingListsPageItemsCount = "ListsPageItemsCount";

        #endregion

        #endregion
        
    }
}
