namespace QuareVel.Type1077.Communicator.WindowsForms.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("QuareVel.Type1077.Communicator.WindowsForms.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upload patients.
        /// </summary>
        internal static string DataUploadComponentModule_ModuleName {
            get {
                return ResourceManager.GetString("DataUploadComponentModule_ModuleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upload.
        /// </summary>
        internal static string DataUploadComponentModule_ShortcutName {
            get {
                return ResourceManager.GetString("DataUploadComponentModule_ShortcutName", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Firmware {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Firmware", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import firmware.
        /// </summary>
        internal static string FirmwareImportAssistantComponentModule_ModuleName {
            get {
                return ResourceManager.GetString("FirmwareImportAssistantComponentModule_ModuleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware.
        /// </summary>
        internal static string FirmwareImportAssistantComponentModule_ShortcutName {
            get {
                return ResourceManager.GetString("FirmwareImportAssistantComponentModule_ShortcutName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Folder of the firmware archives:.
        /// </summary>
        internal static string FirmwareImportAssistant_Folder {
            get {
                return ResourceManager.GetString("FirmwareImportAssistant_Folder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import.
        /// </summary>
        internal static string FirmwareImportAssistant_Import {
            get {
                return ResourceManager.GetString("FirmwareImportAssistant_Import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include subfolders.
        /// </summary>
        internal static string FirmwareImportAssistant_Recursive {
            get {
                return ResourceManager.GetString("FirmwareImportAssistant_Recursive", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap GN_AccuScreenUpload {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("GN_AccuScreenUpload", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap GN_SearchFirmware {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("GN_SearchFirmware", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sends the configuration, firmware, licences and speech files to a connected instrument..
        /// </summary>
        internal static string InstrumentConfigurationWizard_Description {
            get {
                return ResourceManager.GetString("InstrumentConfigurationWizard_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronize instrument.
        /// </summary>
        internal static string InstrumentConfigurationWizard_Name {
            get {
                return ResourceManager.GetString("InstrumentConfigurationWizard_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Downloads the measurements of a connected instrument into the database..
        /// </summary>
        internal static string InstrumentDataDownloadWizard_Description {
            get {
                return ResourceManager.GetString("InstrumentDataDownloadWizard_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download measurements.
        /// </summary>
        internal static string InstrumentDataDownloadWizard_Name {
            get {
                return ResourceManager.GetString("InstrumentDataDownloadWizard_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Canceled.
        /// </summary>
        internal static string InstrumentDataExchangeWizard_CanceledTitle {
            get {
                return ResourceManager.GetString("InstrumentDataExchangeWizard_CanceledTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Completed.
        /// </summary>
        internal static string InstrumentDataExchangeWizard_CompletedTitle {
            get {
                return ResourceManager.GetString("InstrumentDataExchangeWizard_CompletedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed.
        /// </summary>
        internal static string InstrumentDataExchangeWizard_FailedTitle {
            get {
                return ResourceManager.GetString("InstrumentDataExchangeWizard_FailedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} (serial number {1}).
        /// </summary>
        internal static string InstrumentDataExchangeWizard_InstrumentFormat {
            get {
                return ResourceManager.GetString("InstrumentDataExchangeWizard_InstrumentFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No instrument found. Connect an instrument, switch it on and try again..
        /// </summary>
        internal static string InstrumentDataExchangeWizard_NoInstrumentFound {
            get {
                return ResourceManager.GetString("InstrumentDataExchangeWizard_NoInstrumentFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exchanging data with the instrument.
        /// </summary>
        internal static string InstrumentDataExchangeWizard_ProgressTitle {
            get {
                return ResourceManager.GetString("InstrumentDataExchangeWizard_ProgressTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Searching the connected instruments….
        /// </summary>
        internal static string InstrumentDataExchangeWizard_SearchingText {
            get {
                return ResourceManager.GetString("InstrumentDataExchangeWizard_SearchingText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Searching instruments.
        /// </summary>
        internal static string InstrumentDataExchangeWizard_SearchingTitle {
            get {
                return ResourceManager.GetString("InstrumentDataExchangeWizard_SearchingTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the instrument.
        /// </summary>
        internal static string InstrumentDataExchangeWizard_SelectionTitle {
            get {
                return ResourceManager.GetString("InstrumentDataExchangeWizard_SelectionTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Starts the remote control of a connected instrument..
        /// </summary>
        internal static string InstrumentRemoteControlWizard_Description {
            get {
                return ResourceManager.GetString("InstrumentRemoteControlWizard_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remote control.
        /// </summary>
        internal static string InstrumentRemoteControlWizard_Name {
            get {
                return ResourceManager.GetString("InstrumentRemoteControlWizard_Name", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap InstrumentDownload {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("InstrumentDownload", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap InstrumentSynchronization {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("InstrumentSynchronization", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap RemoteControl {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RemoteControl", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap SentieroUpload {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("SentieroUpload", resourceCulture)));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Downloads measurements from the instruments, uploads patients and synchronizes their configuration..
        /// </summary>
        internal static string Type1077CommunicatorPlugin_PluginDescription {
            get {
                return ResourceManager.GetString("Type1077CommunicatorPlugin_PluginDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Instrument communication.
        /// </summary>
        internal static string Type1077CommunicatorPlugin_PluginName {
            get {
                return ResourceManager.GetString("Type1077CommunicatorPlugin_PluginName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search instruments.
        /// </summary>
        internal static string UploadAssistant_Search {
            get {
                return ResourceManager.GetString("UploadAssistant_Search", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronize configuration.
        /// </summary>
        internal static string UploadAssistant_Synchronize {
            get {
                return ResourceManager.GetString("UploadAssistant_Synchronize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upload patients.
        /// </summary>
        internal static string UploadAssistant_Upload {
            get {
                return ResourceManager.GetString("UploadAssistant_Upload", resourceCulture);
            }
        }
    }
}
