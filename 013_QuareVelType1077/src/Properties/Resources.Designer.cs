namespace QuareVel.Type1077.Properties {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuareVel.Type1077.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap AccuScreen {
            get {
                object obj = ResourceManager.GetObject("AccuScreen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap BioLogic_AuDX {
            get {
                object obj = ResourceManager.GetObject("BioLogic_AuDX", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap BioLogic_AuDXPro {
            get {
                object obj = ResourceManager.GetObject("BioLogic_AuDXPro", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap BioLogic_AuDXProFlex {
            get {
                object obj = ResourceManager.GetObject("BioLogic_AuDXProFlex", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap BioLogic_NavProOne {
            get {
                object obj = ResourceManager.GetObject("BioLogic_NavProOne", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while connecting to the instrument..
        /// </summary>
        public static string CantConnectToInstrument {
            get {
                return ResourceManager.GetString("CantConnectToInstrument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can&apos;t disconnect the instrument..
        /// </summary>
        public static string CantDisconnectFromInstrument {
            get {
                return ResourceManager.GetString("CantDisconnectFromInstrument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The command to execute is undefined..
        /// </summary>
        public static string CommandForExecutionUndefined {
            get {
                return ResourceManager.GetString("CommandForExecutionUndefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The communication channel is not ready..
        /// </summary>
        public static string CommunicationChannelNotReady {
            get {
                return ResourceManager.GetString("CommunicationChannelNotReady", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The communication channel is not defined..
        /// </summary>
        public static string CommunicationChannelUndefined {
            get {
                return ResourceManager.GetString("CommunicationChannelUndefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The following data conversion from net to device exception occurred: {0}.
        /// </summary>
        public static string DataConversionFailure_Net2Instrument {
            get {
                return ResourceManager.GetString("DataConversionFailure_Net2Instrument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The data conversion Net-&gt;Device wasn&apos;t successful because the data type is invalid..
        /// </summary>
        public static string DataConverter_DataConversionFailure_Net2Dsp_InvalidDataType {
            get {
                return ResourceManager.GetString("DataConverter_DataConversionFailure_Net2Dsp_InvalidDataType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The instrument &apos;{0}&apos; contains an unsupported data format revision number {2} (0x{2:X4}) for data type {1:N0}..
        /// </summary>
        public static string DataConverter_UnsupportedInstrumentDataType {
            get {
                return ResourceManager.GetString("DataConverter_UnsupportedInstrumentDataType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record description undefined..
        /// </summary>
        public static string DataExportLexer_RecordDescriptionUndefined {
            get {
                return ResourceManager.GetString("DataExportLexer_RecordDescriptionUndefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The data export structure for the lexer wasn&apos;t found. Unfortunately, the lexer can not generate output..
        /// </summary>
        public static string DataExportLexer_StructureForLexerNotFound {
            get {
                return ResourceManager.GetString("DataExportLexer_StructureForLexerNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A failure occurred while converting raw data. Rejecting remaining data chunk ..
        /// </summary>
        public static string DataImportLexer_Tokenize_A_failure_occurred_while_converting_raw_data_ {
            get {
                return ResourceManager.GetString("DataImportLexer_Tokenize_A_failure_occurred_while_converting_raw_data_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &apos;The instrument contains an invalid data architecture. Processing aborted..
        /// </summary>
        public static string DataImportLexer_Tokenize_The_instrument_contains_invalid_flash_data_ {
            get {
                return ResourceManager.GetString("DataImportLexer_Tokenize_The_instrument_contains_invalid_flash_data_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while uploading the protocol to the instrument..
        /// </summary>
        public static string DataUploadFailure {
            get {
                return ResourceManager.GetString("DataUploadFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file &apos;{0}&apos; cannot be accessed. Please make sure you have proper permissions to read the content and that no other application is currently accessing the file. Error: {1}.
        /// </summary>
        public static string FirmwareManager_CreateBase64EncodedImage_FileAccessDenied {
            get {
                return ResourceManager.GetString("FirmwareManager_CreateBase64EncodedImage_FileAccessDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File access error {0} occurred. Please try again..
        /// </summary>
        public static string FirmwareManager_FileAccessError {
            get {
                return ResourceManager.GetString("FirmwareManager_FileAccessError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The firmware image has not been imported. Restart the imporer and try again..
        /// </summary>
        public static string FirmwareManager_FirmwareImageImportFailed {
            get {
                return ResourceManager.GetString("FirmwareManager_FirmwareImageImportFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The firmware source folder can&apos;t be found..
        /// </summary>
        public static string FirmwareManager_FolderNotFound {
            get {
                return ResourceManager.GetString("FirmwareManager_FolderNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import has been canceled!.
        /// </summary>
        public static string FirmwareManager_Import_canceled {
            get {
                return ResourceManager.GetString("FirmwareManager_Import_canceled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The list of firmware updates has been updated!.
        /// </summary>
        public static string FirmwareManager_Import_CheckingUpdate {
            get {
                return ResourceManager.GetString("FirmwareManager_Import_CheckingUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import completed!.
        /// </summary>
        public static string FirmwareManager_Import_completed {
            get {
                return ResourceManager.GetString("FirmwareManager_Import_completed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import failed!.
        /// </summary>
        public static string FirmwareManager_Import_Failed {
            get {
                return ResourceManager.GetString("FirmwareManager_Import_Failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import started!.
        /// </summary>
        public static string FirmwareManager_Import_Searching {
            get {
                return ResourceManager.GetString("FirmwareManager_Import_Searching", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File validated!.
        /// </summary>
        public static string FirmwareManager_Import_Validating {
            get {
                return ResourceManager.GetString("FirmwareManager_Import_Validating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The content of the firmware folder is read..
        /// </summary>
        public static string FirmwareManager_InspectingFiles {
            get {
                return ResourceManager.GetString("FirmwareManager_InspectingFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap GN_WirelessModem {
            get {
                object obj = ResourceManager.GetObject("GN_WirelessModem", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Updating license files... .
        /// </summary>
        public static string Importer_ImportingLicenseFiles {
            get {
                return ResourceManager.GetString("Importer_ImportingLicenseFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Updating speech files... .
        /// </summary>
        public static string Importer_ImportingSpeechFiles {
            get {
                return ResourceManager.GetString("Importer_ImportingSpeechFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error reading instrument license..
        /// </summary>
        public static string Instrument_LicenseReadError {
            get {
                return ResourceManager.GetString("Instrument_LicenseReadError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failure while converting instrument &apos;{0}&apos; at slot {1} in column definition &apos;{2}&apos; on field {3}..
        /// </summary>
        public static string InstrumentColumn_DataCconversionFailure {
            get {
                return ResourceManager.GetString("InstrumentColumn_DataCconversionFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while creating the instrument instance for slot {0}..
        /// </summary>
        public static string InstrumentColumn_InstrumentCreationError {
            get {
                return ResourceManager.GetString("InstrumentColumn_InstrumentCreationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while creating the instrument instance for slot {0}. Failing class {1}..
        /// </summary>
        public static string InstrumentColumn_InstrumentCreationErrorDump {
            get {
                return ResourceManager.GetString("InstrumentColumn_InstrumentCreationErrorDump", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &apos;UniqueFieldIdentifier&apos; is missing in structure &apos;{0}&apos; of structure group &apos;{1}&apos;. Generic Type 1077 data will be deleted causing unpredictable results..
        /// </summary>
        public static string InstrumentColumn_UniqueFieldIdentifier {
            get {
                return ResourceManager.GetString("InstrumentColumn_UniqueFieldIdentifier", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set instrument application.
        /// </summary>
        public static string InstrumentCommands_App_Set {
            get {
                return ResourceManager.GetString("InstrumentCommands_App_Set", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Append data to flash.
        /// </summary>
        public static string InstrumentCommands_AppendToInstrumentFlash_Append_data_to_flash {
            get {
                return ResourceManager.GetString("InstrumentCommands_AppendToInstrumentFlash_Append_data_to_flash", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transmitting data to instrument.
        /// </summary>
        public static string InstrumentCommands_AppendToInstrumentFlash_Sending_data {
            get {
                return ResourceManager.GetString("InstrumentCommands_AppendToInstrumentFlash_Sending_data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuring the instrument....
        /// </summary>
        public static string InstrumentCommands_BeginConfiguartion_Starting_configuration {
            get {
                return ResourceManager.GetString("InstrumentCommands_BeginConfiguartion_Starting_configuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Begin configuration.
        /// </summary>
        public static string InstrumentCommands_BeginConfiguration_Begin_Configuration {
            get {
                return ResourceManager.GetString("InstrumentCommands_BeginConfiguration_Begin_Configuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close message panel.
        /// </summary>
        public static string InstrumentCommands_CloseMessagePanel_Close_Message_Panel {
            get {
                return ResourceManager.GetString("InstrumentCommands_CloseMessagePanel_Close_Message_Panel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Closing user information panel.
        /// </summary>
        public static string InstrumentCommands_CloseMessagePanel_Closing_user_information_panel {
            get {
                return ResourceManager.GetString("InstrumentCommands_CloseMessagePanel_Closing_user_information_panel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Collect Garbage.
        /// </summary>
        public static string InstrumentCommands_CollectGarbage_Collect_Garbage {
            get {
                return ResourceManager.GetString("InstrumentCommands_CollectGarbage_Collect_Garbage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Commit configration.
        /// </summary>
        public static string InstrumentCommands_CommitConfiguration_Commit_Configuration {
            get {
                return ResourceManager.GetString("InstrumentCommands_CommitConfiguration_Commit_Configuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finalizing configuration....
        /// </summary>
        public static string InstrumentCommands_CommitConfiguration_Finalizing_configuration {
            get {
                return ResourceManager.GetString("InstrumentCommands_CommitConfiguration_Finalizing_configuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy data from flash to file.
        /// </summary>
        public static string InstrumentCommands_CopyToFile_Copy_Data {
            get {
                return ResourceManager.GetString("InstrumentCommands_CopyToFile_Copy_Data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Send debug message.
        /// </summary>
        public static string InstrumentCommands_DebugInstrument_DebugInstrument {
            get {
                return ResourceManager.GetString("InstrumentCommands_DebugInstrument_DebugInstrument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sending debug message to the instrument.....
        /// </summary>
        public static string InstrumentCommands_DebugInstrument_Send_Debug_Message_to_instrument {
            get {
                return ResourceManager.GetString("InstrumentCommands_DebugInstrument_Send_Debug_Message_to_instrument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Duplicates.
        /// </summary>
        public static string InstrumentCommands_DeleteDuplicates_Delete_Duplicates {
            get {
                return ResourceManager.GetString("InstrumentCommands_DeleteDuplicates_Delete_Duplicates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deleting obsolete data.....
        /// </summary>
        public static string InstrumentCommands_DeleteDuplicates_Deleting_obsolete_data {
            get {
                return ResourceManager.GetString("InstrumentCommands_DeleteDuplicates_Deleting_obsolete_data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove Data.
        /// </summary>
        public static string InstrumentCommands_DeleteFile_Remove_Data {
            get {
                return ResourceManager.GetString("InstrumentCommands_DeleteFile_Remove_Data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Idle.
        /// </summary>
        public static string InstrumentCommands_Device_Idle {
            get {
                return ResourceManager.GetString("InstrumentCommands_Device_Idle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User information.
        /// </summary>
        public static string InstrumentCommands_DisplayMessage_Display_Message {
            get {
                return ResourceManager.GetString("InstrumentCommands_DisplayMessage_Display_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Erase instrument flash.
        /// </summary>
        public static string InstrumentCommands_EraseInstrumentFlash_Erase_instrument_flash {
            get {
                return ResourceManager.GetString("InstrumentCommands_EraseInstrumentFlash_Erase_instrument_flash", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Removing data.....
        /// </summary>
        public static string InstrumentCommands_EraseInstrumentFlash_Removing_data {
            get {
                return ResourceManager.GetString("InstrumentCommands_EraseInstrumentFlash_Removing_data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get Date and Time.
        /// </summary>
        public static string InstrumentCommands_GetDateTime_Get_Date_and_Time {
            get {
                return ResourceManager.GetString("InstrumentCommands_GetDateTime_Get_Date_and_Time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Getting date and time.....
        /// </summary>
        public static string InstrumentCommands_GetDateTime_Getting_date_and_time {
            get {
                return ResourceManager.GetString("InstrumentCommands_GetDateTime_Getting_date_and_time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get device information.
        /// </summary>
        public static string InstrumentCommands_GetDeviceInformation_AlreadyLoggedIn_Get_device_information {
            get {
                return ResourceManager.GetString("InstrumentCommands_GetDeviceInformation_AlreadyLoggedIn_Get_device_information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Getting user information.
        /// </summary>
        public static string InstrumentCommands_GetDeviceInformation_AlreadyLoggedIn_Getting_user_information {
            get {
                return ResourceManager.GetString("InstrumentCommands_GetDeviceInformation_AlreadyLoggedIn_Getting_user_information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get device information.
        /// </summary>
        public static string InstrumentCommands_GetDeviceInformation_Get_device_information {
            get {
                return ResourceManager.GetString("InstrumentCommands_GetDeviceInformation_Get_device_information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Getting user information.
        /// </summary>
        public static string InstrumentCommands_GetDeviceInformation_Getting_information {
            get {
                return ResourceManager.GetString("InstrumentCommands_GetDeviceInformation_Getting_information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get Directory.
        /// </summary>
        public static string InstrumentCommands_GetDirectoryFileNames_Get_Directory {
            get {
                return ResourceManager.GetString("InstrumentCommands_GetDirectoryFileNames_Get_Directory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reading storage content.....
        /// </summary>
        public static string InstrumentCommands_GetDirectoryFileNames_Reading_storage_content {
            get {
                return ResourceManager.GetString("InstrumentCommands_GetDirectoryFileNames_Reading_storage_content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get flash data.
        /// </summary>
        public static string InstrumentCommands_GetInstrumentFlash_Get_Flash_Data {
            get {
                return ResourceManager.GetString("InstrumentCommands_GetInstrumentFlash_Get_Flash_Data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Receiving data.....
        /// </summary>
        public static string InstrumentCommands_GetInstrumentFlash_Getting_data {
            get {
                return ResourceManager.GetString("InstrumentCommands_GetInstrumentFlash_Getting_data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get device information.
        /// </summary>
        public static string InstrumentCommands_GetInstrumentInformation_Get_Device_Information {
            get {
                return ResourceManager.GetString("InstrumentCommands_GetInstrumentInformation_Get_Device_Information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Getting device information.....
        /// </summary>
        public static string InstrumentCommands_GetInstrumentInformation_Getting_device_information {
            get {
                return ResourceManager.GetString("InstrumentCommands_GetInstrumentInformation_Getting_device_information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get License.
        /// </summary>
        public static string InstrumentCommands_GetLicense_Get_License {
            get {
                return ResourceManager.GetString("InstrumentCommands_GetLicense_Get_License", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Getting license information.....
        /// </summary>
        public static string InstrumentCommands_GetLicense_Getting_license_information {
            get {
                return ResourceManager.GetString("InstrumentCommands_GetLicense_Getting_license_information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last patient data.
        /// </summary>
        public static string InstrumentCommands_Last_Patient {
            get {
                return ResourceManager.GetString("InstrumentCommands_Last_Patient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open message panel.
        /// </summary>
        public static string InstrumentCommands_OpenMessagePanel_Open_Message_Panel {
            get {
                return ResourceManager.GetString("InstrumentCommands_OpenMessagePanel_Open_Message_Panel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sending user information.
        /// </summary>
        public static string InstrumentCommands_OpenMessagePanel_Sending_user_information {
            get {
                return ResourceManager.GetString("InstrumentCommands_OpenMessagePanel_Sending_user_information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Initializing storage.....
        /// </summary>
        public static string InstrumentCommands_QuickFormat_Initializing_storage {
            get {
                return ResourceManager.GetString("InstrumentCommands_QuickFormat_Initializing_storage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quick Format.
        /// </summary>
        public static string InstrumentCommands_QuickFormat_Quick_format_storage {
            get {
                return ResourceManager.GetString("InstrumentCommands_QuickFormat_Quick_format_storage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reboot.
        /// </summary>
        public static string InstrumentCommands_RebootInstrument_Reboot_Device {
            get {
                return ResourceManager.GetString("InstrumentCommands_RebootInstrument_Reboot_Device", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rebooting.....
        /// </summary>
        public static string InstrumentCommands_RebootInstrument_Rebooting___ {
            get {
                return ResourceManager.GetString("InstrumentCommands_RebootInstrument_Rebooting___", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove Blcok Types.
        /// </summary>
        public static string InstrumentCommands_RemoveBlockTypesFromInstrumentFlash_Remove_blocks_from_instrument_flash {
            get {
                return ResourceManager.GetString("InstrumentCommands_RemoveBlockTypesFromInstrumentFlash_Remove_blocks_from_instrument_flash", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Removing obsolete data.....
        /// </summary>
        public static string InstrumentCommands_RemoveBlockTypesFromInstrumentFlash_Removing_obsolete_data {
            get {
                return ResourceManager.GetString("InstrumentCommands_RemoveBlockTypesFromInstrumentFlash_Removing_obsolete_data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset all User Locks.
        /// </summary>
        public static string InstrumentCommands_ResetAllUserLocks_Reseting_all_user_locks {
            get {
                return ResourceManager.GetString("InstrumentCommands_ResetAllUserLocks_Reseting_all_user_locks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Change serial port baudrate.....
        /// </summary>
        public static string InstrumentCommands_SetBaudRate_Changing_communication_speed {
            get {
                return ResourceManager.GetString("InstrumentCommands_SetBaudRate_Changing_communication_speed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Change serial port baudrate.
        /// </summary>
        public static string InstrumentCommands_SetBaudRate_Set_communication_speed {
            get {
                return ResourceManager.GetString("InstrumentCommands_SetBaudRate_Set_communication_speed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Date and Time.
        /// </summary>
        public static string InstrumentCommands_SetDateTime_Set_Date_and_Time {
            get {
                return ResourceManager.GetString("InstrumentCommands_SetDateTime_Set_Date_and_Time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setting date and time.....
        /// </summary>
        public static string InstrumentCommands_SetDateTime_Setting_date_and_time {
            get {
                return ResourceManager.GetString("InstrumentCommands_SetDateTime_Setting_date_and_time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Licensing module.....
        /// </summary>
        public static string InstrumentCommands_SetFirmwareLicence_Licensing_module {
            get {
                return ResourceManager.GetString("InstrumentCommands_SetFirmwareLicence_Licensing_module", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set the new firmware license.
        /// </summary>
        public static string InstrumentCommands_SetFirmwareLicence_Set_the_new_firmware_licence {
            get {
                return ResourceManager.GetString("InstrumentCommands_SetFirmwareLicence_Set_the_new_firmware_licence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set License.
        /// </summary>
        public static string InstrumentCommands_SetLicense_Set_License {
            get {
                return ResourceManager.GetString("InstrumentCommands_SetLicense_Set_License", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware Update.
        /// </summary>
        public static string InstrumentCommands_UpdateInstrumentFirmware_Update_Firmware {
            get {
                return ResourceManager.GetString("InstrumentCommands_UpdateInstrumentFirmware_Update_Firmware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Updating firmware.....
        /// </summary>
        public static string InstrumentCommands_UpdateInstrumentFirmware_Updating_firmware {
            get {
                return ResourceManager.GetString("InstrumentCommands_UpdateInstrumentFirmware_Updating_firmware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All licenses are up-to-date..
        /// </summary>
        public static string InstrumentConfiguration_AllLicensesUpToDate {
            get {
                return ResourceManager.GetString("InstrumentConfiguration_AllLicensesUpToDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Configuration has been cancelled..
        /// </summary>
        public static string InstrumentConfiguration_CancelledInstrumentConfiguration {
            get {
                return ResourceManager.GetString("InstrumentConfiguration_CancelledInstrumentConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Speech File Update has been cancelled..
        /// </summary>
        public static string InstrumentConfiguration_CancelledSpeechFileUdpate {
            get {
                return ResourceManager.GetString("InstrumentConfiguration_CancelledSpeechFileUdpate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failure while waiting for the instrument..
        /// </summary>
        public static string InstrumentConfiguration_FailureWhileWaitingForInstrument {
            get {
                return ResourceManager.GetString("InstrumentConfiguration_FailureWhileWaitingForInstrument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware update failure..
        /// </summary>
        public static string InstrumentConfiguration_FirmwareUpdateFailure {
            get {
                return ResourceManager.GetString("InstrumentConfiguration_FirmwareUpdateFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update Failure..
        /// </summary>
        public static string InstrumentConfiguration_InstrumentConfigurationFailed {
            get {
                return ResourceManager.GetString("InstrumentConfiguration_InstrumentConfigurationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The instrument can&apos;t be found after the firmware update..
        /// </summary>
        public static string InstrumentConfiguration_InstrumentNotFoundAfterFirmwareUpdate {
            get {
                return ResourceManager.GetString("InstrumentConfiguration_InstrumentNotFoundAfterFirmwareUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to licenses updated..
        /// </summary>
        public static string InstrumentConfiguration_LicensesUpdated {
            get {
                return ResourceManager.GetString("InstrumentConfiguration_LicensesUpdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License update failure..
        /// </summary>
        public static string InstrumentConfiguration_LicenseUpdateFailure {
            get {
                return ResourceManager.GetString("InstrumentConfiguration_LicenseUpdateFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Instrument content not downloaded because the setting is not enabled..
        /// </summary>
        public static string InstrumentConfiguration_SkippedUploadBecausePathTrack {
            get {
                return ResourceManager.GetString("InstrumentConfiguration_SkippedUploadBecausePathTrack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upload failure..
        /// </summary>
        public static string InstrumentConfiguration_UploadFailure {
            get {
                return ResourceManager.GetString("InstrumentConfiguration_UploadFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Instrument was configured..
        /// </summary>
        public static string InstrumentConfigurationViewModel_CommonConfigurationUpdated {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_CommonConfigurationUpdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &apos;{0}&apos; has been copied to instrument..
        /// </summary>
        public static string InstrumentConfigurationViewModel_CopiedSpeechFile {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_CopiedSpeechFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deleting unlicensed speech file &apos;{0}&apos; from instrument..
        /// </summary>
        public static string InstrumentConfigurationViewModel_DeletingUnlicensedSpeechFile {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_DeletingUnlicensedSpeechFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while deleting speech file &apos;{0}&apos;..
        /// </summary>
        public static string InstrumentConfigurationViewModel_FileDeletionFailure {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_FileDeletionFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Instrument firmware has been updated..
        /// </summary>
        public static string InstrumentConfigurationViewModel_FirmwareUpdated {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_FirmwareUpdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Instrument firmware is up to date..
        /// </summary>
        public static string InstrumentConfigurationViewModel_FirmwareUpToDate {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_FirmwareUpToDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Forced update of speech file &apos;{0}&apos;....
        /// </summary>
        public static string InstrumentConfigurationViewModel_ForcedSpeechFileUpdate {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_ForcedSpeechFileUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Searching for a new firmware license....
        /// </summary>
        public static string InstrumentConfigurationViewModel_FoundLicense {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_FoundLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0:N0} bytes of free space is available on the instrument. Its storage capacity is {1:N0} bytes..
        /// </summary>
        public static string InstrumentConfigurationViewModel_FreeInstrumentSpaceInformation {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_FreeInstrumentSpaceInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Estimated instrument configuration time is {0}..
        /// </summary>
        public static string InstrumentConfigurationViewModel_InstrumentConfigurationTime {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_InstrumentConfigurationTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Speech file &apos;{0}&apos;..
        /// </summary>
        public static string InstrumentConfigurationViewModel_InvalidSpeechFile {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_InvalidSpeechFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Speech file &apos;{0}&apos; on instrument has an invalid file size (Src {1} dst {2}) and will be updated..
        /// </summary>
        public static string InstrumentConfigurationViewModel_InvalidSpeechFileSizeOnInstrument {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_InvalidSpeechFileSizeOnInstrument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License was sent to the instrument..
        /// </summary>
        public static string InstrumentConfigurationViewModel_LicenseAdded {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_LicenseAdded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A new firmware version for the device is available...
        /// </summary>
        public static string InstrumentConfigurationViewModel_NewFirmwareFound {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_NewFirmwareFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No matching license for the instrument in the license file..
        /// </summary>
        public static string InstrumentConfigurationViewModel_NoLicensesFound {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_NoLicensesFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Speech file &apos;{0}&apos; cannot be copied because not enough space is left on the instrument..
        /// </summary>
        public static string InstrumentConfigurationViewModel_NotEnoughSpaceForSpeechFileOnInstrument {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_NotEnoughSpaceForSpeechFileOnInstrument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not enough storage available for further files..
        /// </summary>
        public static string InstrumentConfigurationViewModel_NotEnoughStorageForSpeechFiles {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_NotEnoughStorageForSpeechFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Put file &apos;{0}&apos; into deletion queue..
        /// </summary>
        public static string InstrumentConfigurationViewModel_PutFileToDeletionQueue {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_PutFileToDeletionQueue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Queued speech file &apos;{0}&apos; for update..
        /// </summary>
        public static string InstrumentConfigurationViewModel_QueuedSpeechFileForUpdate {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_QueuedSpeechFileForUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &apos;{0}&apos; has been removed..
        /// </summary>
        public static string InstrumentConfigurationViewModel_RemovedFile {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_RemovedFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Removed obsolete Speech file &apos;{0}&apos; from instrument..
        /// </summary>
        public static string InstrumentConfigurationViewModel_RemovedObsoleteSpeechFile {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_RemovedObsoleteSpeechFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Speech file &apos;{0}&apos; is empty and will be skipped..
        /// </summary>
        public static string InstrumentConfigurationViewModel_SkippingEmptySpeechFile {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_SkippingEmptySpeechFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copying of speech file &apos;{0}&apos; failed..
        /// </summary>
        public static string InstrumentConfigurationViewModel_SpeechFileCopyFailed {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_SpeechFileCopyFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Missing an updated speech file, aborting configuration..
        /// </summary>
        public static string InstrumentConfigurationViewModel_SpeechFileMissing {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_SpeechFileMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Speech file &apos;{0}&apos; for sound metric &apos;{1}&apos; is not available on selected instrument configuration. Enforced configuration update for this file type has been specified in the parameters..
        /// </summary>
        public static string InstrumentConfigurationViewModel_SpeechFileNotAvailable {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_SpeechFileNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Speech file &apos;{0}&apos; on instrument is outdated and will be updated..
        /// </summary>
        public static string InstrumentConfigurationViewModel_SpeechFileOutdated {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_SpeechFileOutdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Speech file &apos;{0}&apos; has been updated..
        /// </summary>
        public static string InstrumentConfigurationViewModel_SpeechFileUpdated {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_SpeechFileUpdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Speech files are up to date..
        /// </summary>
        public static string InstrumentConfigurationViewModel_SpeechFileUpToDate {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_SpeechFileUpToDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Speech module update failure..
        /// </summary>
        public static string InstrumentConfigurationViewModel_SpeechModuleUpdateFailure {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_SpeechModuleUpdateFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Speech file &apos;{0}&apos; and will be skipped..
        /// </summary>
        public static string InstrumentConfigurationViewModel_UnsupportedSpeechFile {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_UnsupportedSpeechFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Waiting this time for setup of the instrument....
        /// </summary>
        public static string InstrumentConfigurationViewModel_WaitingOnInstrument {
            get {
                return ResourceManager.GetString("InstrumentConfigurationViewModel_WaitingOnInstrument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Analyzing data.
        /// </summary>
        public static string InstrumentDataDownload_AnalyzingData {
            get {
                return ResourceManager.GetString("InstrumentDataDownload_AnalyzingData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Analyzing flash data.
        /// </summary>
        public static string InstrumentDataDownload_AnalyzingFlashData {
            get {
                return ResourceManager.GetString("InstrumentDataDownload_AnalyzingFlashData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transmission was canceled..
        /// </summary>
        public static string InstrumentDataDownload_Cancelled {
            get {
                return ResourceManager.GetString("InstrumentDataDownload_Cancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transmission aborted..
        /// </summary>
        public static string InstrumentDataDownload_CancelledWithFlashError {
            get {
                return ResourceManager.GetString("InstrumentDataDownload_CancelledWithFlashError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aborting...
        /// </summary>
        public static string InstrumentDataDownload_Cancelling {
            get {
                return ResourceManager.GetString("InstrumentDataDownload_Cancelling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data has been downloaded..
        /// </summary>
        public static string InstrumentDataDownload_CompletedDataDownload {
            get {
                return ResourceManager.GetString("InstrumentDataDownload_CompletedDataDownload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while downloading the protocol from the instrument..
        /// </summary>
        public static string InstrumentDataDownload_DownloadFailure {
            get {
                return ResourceManager.GetString("InstrumentDataDownload_DownloadFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed.
        /// </summary>
        public static string InstrumentDataDownload_Failed {
            get {
                return ResourceManager.GetString("InstrumentDataDownload_Failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Analysis completed.
        /// </summary>
        public static string InstrumentDataDownload_FlashAnalysisCompleted {
            get {
                return ResourceManager.GetString("InstrumentDataDownload_FlashAnalysisCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Flash data has been downloaded..
        /// </summary>
        public static string InstrumentDataDownload_FlashDataImportCompleted {
            get {
                return ResourceManager.GetString("InstrumentDataDownload_FlashDataImportCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while downloading the protocol from the instrument..
        /// </summary>
        public static string InstrumentDataDownload_FlashDataImportFailure {
            get {
                return ResourceManager.GetString("InstrumentDataDownload_FlashDataImportFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transmission aborted..
        /// </summary>
        public static string InstrumentDataDownload_FlashRuntimeError {
            get {
                return ResourceManager.GetString("InstrumentDataDownload_FlashRuntimeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Importing data....
        /// </summary>
        public static string InstrumentDataDownload_ImportingData {
            get {
                return ResourceManager.GetString("InstrumentDataDownload_ImportingData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Importing tests.....
        /// </summary>
        public static string InstrumentDataDownload_ImportingTests {
            get {
                return ResourceManager.GetString("InstrumentDataDownload_ImportingTests", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Importing patient data.
        /// </summary>
        public static string InstrumentDataDownload_ImportPatientData {
            get {
                return ResourceManager.GetString("InstrumentDataDownload_ImportPatientData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No matching patient management plugin found..
        /// </summary>
        public static string InstrumentDataDownload_NoPatientManagementPluginFound {
            get {
                return ResourceManager.GetString("InstrumentDataDownload_NoPatientManagementPluginFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patient import failed. Server doesnt support this kind of feature.
        ///Please upgrade to a current version or contact Support..
        /// </summary>
        public static string InstrumentDataDownload_PatientImportNotSupported {
            get {
                return ResourceManager.GetString("InstrumentDataDownload_PatientImportNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Processed {0} bytes..
        /// </summary>
        public static string InstrumentDataDownload_ReceivedAndProcessedData {
            get {
                return ResourceManager.GetString("InstrumentDataDownload_ReceivedAndProcessedData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start analyzing the raw data.....
        /// </summary>
        public static string InstrumentDataDownload_StartRawDataAnalysis {
            get {
                return ResourceManager.GetString("InstrumentDataDownload_StartRawDataAnalysis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please wait..
        /// </summary>
        public static string InstrumentDataExchangeWizard_PleaseWait {
            get {
                return ResourceManager.GetString("InstrumentDataExchangeWizard_PleaseWait", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data has been transmitted..
        /// </summary>
        public static string InstrumentDataUploadViewModel_UploadData_Data_has_been_transmitted_ {
            get {
                return ResourceManager.GetString("InstrumentDataUploadViewModel_UploadData_Data_has_been_transmitted_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while downloading the protocol from the instrument..
        /// </summary>
        public static string InstrumentDownloadFailure {
            get {
                return ResourceManager.GetString("InstrumentDownloadFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while deleting instrument data..
        /// </summary>
        public static string InstrumentFlashDeletionError {
            get {
                return ResourceManager.GetString("InstrumentFlashDeletionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while deleting user data..
        /// </summary>
        public static string InstrumentFlashUserDeletionError {
            get {
                return ResourceManager.GetString("InstrumentFlashUserDeletionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The instrument &quot;{0}&quot; with the serial number &quot;{1}&quot; has not a valid communication license. Please obtain a valid point of care communication license and install it into the instrument before connecting to a computer..
        /// </summary>
        public static string InstrumentManager_NoCommunicationLicence {
            get {
                return ResourceManager.GetString("InstrumentManager_NoCommunicationLicence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transmission aborted..
        /// </summary>
        public static string InstrumentPatientDataUpload_Cancelled {
            get {
                return ResourceManager.GetString("InstrumentPatientDataUpload_Cancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while downloading the protocol from the instrument..
        /// </summary>
        public static string InstrumentPatientDataUpload_Device_Busy {
            get {
                return ResourceManager.GetString("InstrumentPatientDataUpload_Device_Busy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operator was logged out..
        /// </summary>
        public static string InstrumentPatientDataUpload_Not_Logged_In {
            get {
                return ResourceManager.GetString("InstrumentPatientDataUpload_Not_Logged_In", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while downloading the protocol from the instrument..
        /// </summary>
        public static string InstrumentPatientDataUpload_PatientUploadFailure {
            get {
                return ResourceManager.GetString("InstrumentPatientDataUpload_PatientUploadFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Instrument Patient Management Plugin isnot available..
        /// </summary>
        public static string InstrumentPatientDataUpload_SkippedPatientUploadBecausePathTrack {
            get {
                return ResourceManager.GetString("InstrumentPatientDataUpload_SkippedPatientUploadBecausePathTrack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while downloading the protocol from the instrument..
        /// </summary>
        public static string InstrumentPatientDataUpload_UploadFailure {
            get {
                return ResourceManager.GetString("InstrumentPatientDataUpload_UploadFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while uploading the licence data..
        /// </summary>
        public static string InstrumentPatientDataUpload_UploadFaliure {
            get {
                return ResourceManager.GetString("InstrumentPatientDataUpload_UploadFaliure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancelling....
        /// </summary>
        public static string InstrumentSearch_Cancelling {
            get {
                return ResourceManager.GetString("InstrumentSearch_Cancelling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please wait while the configuration will be aborted..
        /// </summary>
        public static string InstrumentSearch_CancellingUpload {
            get {
                return ResourceManager.GetString("InstrumentSearch_CancellingUpload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Importing license files.....
        /// </summary>
        public static string InstrumentSearch_ImportingLicenseFiles {
            get {
                return ResourceManager.GetString("InstrumentSearch_ImportingLicenseFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failure while searching instruments. Error: {0}.
        /// </summary>
        public static string InstrumentSearchModel_FailureWhileSearchingForConnectedInstruments {
            get {
                return ResourceManager.GetString("InstrumentSearchModel_FailureWhileSearchingForConnectedInstruments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failure while parsing raw data for instrument {0}..
        /// </summary>
        public static string InstrumentSearchViewModel_OnConnectedInstrumentFound_Failure_while_parsing_raw_data_for_instrument {
            get {
                return ResourceManager.GetString("InstrumentSearchViewModel_OnConnectedInstrumentFound_Failure_while_parsing_raw_data_for_instrument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failure while registering instrument with serial: {0}..
        /// </summary>
        public static string InstrumentSearchViewModel_RegisterInstrumentConnections_Failure_while_registering_instrument_with_serial {
            get {
                return ResourceManager.GetString("InstrumentSearchViewModel_RegisterInstrumentConnections_Failure_while_registering_instrument_with_serial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while uploading data to the instrument..
        /// </summary>
        public static string InstrumentStorageFailure {
            get {
                return ResourceManager.GetString("InstrumentStorageFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failure while importing license files ({0}).
        /// </summary>
        public static string LicenseDataImporter_ImportLicenseFiles_Failure_while_importing_license_files {
            get {
                return ResourceManager.GetString("LicenseDataImporter_ImportLicenseFiles_Failure_while_importing_license_files", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No license files for import files found..
        /// </summary>
        public static string LicenseDataImporter_ImportLicenseFiles_No_licenses_files_for_import_found {
            get {
                return ResourceManager.GetString("LicenseDataImporter_ImportLicenseFiles_No_licenses_files_for_import_found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} of {1} license files has been processed..
        /// </summary>
        public static string LicenseDataImporter_StoreLicenseFiles__0__of__1__license_files_has_been_processed {
            get {
                return ResourceManager.GetString("LicenseDataImporter_StoreLicenseFiles__0__of__1__license_files_has_been_processed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while importing license file &apos;{0}&apos; ({1}).
        /// </summary>
        public static string LicenseDataImporter_StoreLicenseFiles_Error_while_importing_license_file {
            get {
                return ResourceManager.GetString("LicenseDataImporter_StoreLicenseFiles_Error_while_importing_license_file", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware is already on the instrument and not needed to be updated..
        /// </summary>
        public static string QuareVel__Type1077__FirmwareUpdateStatus__AlreadyOnInstrument {
            get {
                return ResourceManager.GetString("QuareVel__Type1077__FirmwareUpdateStatus__AlreadyOnInstrument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while updating the firmware. New firmware was not successfully uploaded to instrument..
        /// </summary>
        public static string QuareVel__Type1077__FirmwareUpdateStatus__Failed {
            get {
                return ResourceManager.GetString("QuareVel__Type1077__FirmwareUpdateStatus__Failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware was successfully uploaded to instrument..
        /// </summary>
        public static string QuareVel__Type1077__FirmwareUpdateStatus__Uploaded {
            get {
                return ResourceManager.GetString("QuareVel__Type1077__FirmwareUpdateStatus__Uploaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred while setting up the data representation..
        /// </summary>
        public static string RawDataParserFailure {
            get {
                return ResourceManager.GetString("RawDataParserFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Senti_64x64 {
            get {
                object obj = ResourceManager.GetObject("Senti_64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Sentiero_128x128 {
            get {
                object obj = ResourceManager.GetObject("Sentiero_128x128", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Sentiero_32x32 {
            get {
                object obj = ResourceManager.GetObject("Sentiero_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Sentiero_64x64 {
            get {
                object obj = ResourceManager.GetObject("Sentiero_64x64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while importing speech file &apos;{0}&apos; (Error: {1}).
        /// </summary>
        public static string SpeechFileDataImporter_ImportSpeechFiles_Error_while_importing_speech_file {
            get {
                return ResourceManager.GetString("SpeechFileDataImporter_ImportSpeechFiles_Error_while_importing_speech_file", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failure while importing speech files ({0}).
        /// </summary>
        public static string SpeechFileDataImporter_ImportSpeechFiles_Failure_while_importing_license_files {
            get {
                return ResourceManager.GetString("SpeechFileDataImporter_ImportSpeechFiles_Failure_while_importing_license_files", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Imported {0} of {1} speech files..
        /// </summary>
        public static string SpeechFileDataImporter_ImportSpeechFiles_Imported__0__of__1__speech_files {
            get {
                return ResourceManager.GetString("SpeechFileDataImporter_ImportSpeechFiles_Imported__0__of__1__speech_files", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Instrument &apos;{0}&apos; is outdated and will be updated..
        /// </summary>
        public static string SpeechFileSync_ForceUpdateSpeechFile {
            get {
                return ResourceManager.GetString("SpeechFileSync_ForceUpdateSpeechFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed while creating all patients for instrument.
        /// </summary>
        public static string Type1077_FailureWhileCreatingPatientsForInstrument {
            get {
                return ResourceManager.GetString("Type1077_FailureWhileCreatingPatientsForInstrument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Received invalid instrument data..
        /// </summary>
        public static string Type1077CommandManager_InvalidInstrumentData {
            get {
                return ResourceManager.GetString("Type1077CommandManager_InvalidInstrumentData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to while processing received data packages.
        /// </summary>
        public static string Type1077CommandManager_ProcessReceivedDataPackages {
            get {
                return ResourceManager.GetString("Type1077CommandManager_ProcessReceivedDataPackages", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to while running {0} instrument command.
        /// </summary>
        public static string Type1077CommandManager_RunningNamedCommand {
            get {
                return ResourceManager.GetString("Type1077CommandManager_RunningNamedCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Collecting Configuration Data..
        /// </summary>
        public static string Type1077ConfigurationService_GetClientConfiguration_Collecting_Configuration_Data {
            get {
                return ResourceManager.GetString("Type1077ConfigurationService_GetClientConfiguration_Collecting_Configuration_Data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update data not saved due to validation errors..
        /// </summary>
        public static string Type1077Context_Save_Type_1077_data_not_saved_due_to_validation_errors {
            get {
                return ResourceManager.GetString("Type1077Context_Save_Type_1077_data_not_saved_due_to_validation_errors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronize the configuration of the instrument.
        /// </summary>
        public static string Type1077DataExchangeService_BeginConfiguration_SynchronizeConfiguration {
            get {
                return ResourceManager.GetString("Type1077DataExchangeService_BeginConfiguration_SynchronizeConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Type1077DataExchangeService_LoadData_Abort {
            get {
                return ResourceManager.GetString("Type1077DataExchangeService_LoadData_Abort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while downloading data. Please try again..
        /// </summary>
        public static string Type1077DataExchangeService_LoadData_FailureDownloadingData {
            get {
                return ResourceManager.GetString("Type1077DataExchangeService_LoadData_FailureDownloadingData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timeout. Please try again..
        /// </summary>
        public static string Type1077DataExchangeService_LoadData_Timeout {
            get {
                return ResourceManager.GetString("Type1077DataExchangeService_LoadData_Timeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transmission error. Please try again..
        /// </summary>
        public static string Type1077DataExchangeService_LoadData_TransmissionError {
            get {
                return ResourceManager.GetString("Type1077DataExchangeService_LoadData_TransmissionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Type1077DataExchangeService_UpdateFacilities_Abort {
            get {
                return ResourceManager.GetString("Type1077DataExchangeService_UpdateFacilities_Abort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while updating facilities. Please upgrade to a current version or contact Support..
        /// </summary>
        public static string Type1077DataExchangeService_UpdateFacilities_Failed {
            get {
                return ResourceManager.GetString("Type1077DataExchangeService_UpdateFacilities_Failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timeout. Please try again..
        /// </summary>
        public static string Type1077DataExchangeService_UpdateFacilities_Timeout {
            get {
                return ResourceManager.GetString("Type1077DataExchangeService_UpdateFacilities_Timeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transmission error. Please try again..
        /// </summary>
        public static string Type1077DataExchangeService_UpdateFacilities_TransmissionError {
            get {
                return ResourceManager.GetString("Type1077DataExchangeService_UpdateFacilities_TransmissionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Type1077DataExchangeService_UpdateLocations_Abort {
            get {
                return ResourceManager.GetString("Type1077DataExchangeService_UpdateLocations_Abort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while updating locations. Please upgrade to a current version or contact Support..
        /// </summary>
        public static string Type1077DataExchangeService_UpdateLocations_Failed {
            get {
                return ResourceManager.GetString("Type1077DataExchangeService_UpdateLocations_Failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timeout. Please try again..
        /// </summary>
        public static string Type1077DataExchangeService_UpdateLocations_Timeout {
            get {
                return ResourceManager.GetString("Type1077DataExchangeService_UpdateLocations_Timeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transmission error. Please try again..
        /// </summary>
        public static string Type1077DataExchangeService_UpdateLocations_TransmissionError {
            get {
                return ResourceManager.GetString("Type1077DataExchangeService_UpdateLocations_TransmissionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Type1077DataExchangeService_UpdateProfiles_Abort {
            get {
                return ResourceManager.GetString("Type1077DataExchangeService_UpdateProfiles_Abort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while updating profiles. Please upgrade to a current version or contact Support..
        /// </summary>
        public static string Type1077DataExchangeService_UpdateProfiles_Failed {
            get {
                return ResourceManager.GetString("Type1077DataExchangeService_UpdateProfiles_Failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timeout. Please try again..
        /// </summary>
        public static string Type1077DataExchangeService_UpdateProfiles_Timeout {
            get {
                return ResourceManager.GetString("Type1077DataExchangeService_UpdateProfiles_Timeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transmission error. Please try again..
        /// </summary>
        public static string Type1077DataExchangeService_UpdateProfiles_TransmissionError {
            get {
                return ResourceManager.GetString("Type1077DataExchangeService_UpdateProfiles_TransmissionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Type1077DataExchangeService_UpdateRiskIndicators_Abort {
            get {
                return ResourceManager.GetString("Type1077DataExchangeService_UpdateRiskIndicators_Abort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while updating unilateral diagnosis. Please upgrade to a current version or contact Support..
        /// </summary>
        public static string Type1077DataExchangeService_UpdateRiskIndicators_Failed {
            get {
                return ResourceManager.GetString("Type1077DataExchangeService_UpdateRiskIndicators_Failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timeout. Please try again..
        /// </summary>
        public static string Type1077DataExchangeService_UpdateRiskIndicators_Timeout {
            get {
                return ResourceManager.GetString("Type1077DataExchangeService_UpdateRiskIndicators_Timeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transmission error. Please try again..
        /// </summary>
        public static string Type1077DataExchangeService_UpdateRiskIndicators_TransmissionError {
            get {
                return ResourceManager.GetString("Type1077DataExchangeService_UpdateRiskIndicators_TransmissionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string Type1077DataExchangeService_UpdateUsers_Abort {
            get {
                return ResourceManager.GetString("Type1077DataExchangeService_UpdateUsers_Abort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while updating users. Please upgrade to a current version or contact Support..
        /// </summary>
        public static string Type1077DataExchangeService_UpdateUsers_Failure {
            get {
                return ResourceManager.GetString("Type1077DataExchangeService_UpdateUsers_Failure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timeout. Please try again..
        /// </summary>
        public static string Type1077DataExchangeService_UpdateUsers_Timeout {
            get {
                return ResourceManager.GetString("Type1077DataExchangeService_UpdateUsers_Timeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transmission error. Please try again..
        /// </summary>
        public static string Type1077DataExchangeService_UpdateUsers_TransmissionError {
            get {
                return ResourceManager.GetString("Type1077DataExchangeService_UpdateUsers_TransmissionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No instrument plugins installed. Please install instrument plugin matching your instruments..
        /// </summary>
        public static string Type1077DataIntegrationService_NoPluginsFound {
            get {
                return ResourceManager.GetString("Type1077DataIntegrationService_NoPluginsFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are multiple record identifiers in the incoming data stream..
        /// </summary>
        public static string Type1077GenericStreamWriter_Write_Multiple_Record_Identifiers_when_writing_data {
            get {
                return ResourceManager.GetString("Type1077GenericStreamWriter_Write_Multiple_Record_Identifiers_when_writing_data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data contains {0} patients..
        /// </summary>
        public static string Type1077InstrumentComponent_AddToDataExchangeResultSet_Data_contains__0__patients {
            get {
                return ResourceManager.GetString("Type1077InstrumentComponent_AddToDataExchangeResultSet_Data_contains__0__patients", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to While converting data of type {0} from the instrument..
        /// </summary>
        public static string Type1077InstrumentComponent_AddToDataExchangeResultSet_Failure_while_converting_data_of_type {
            get {
                return ResourceManager.GetString("Type1077InstrumentComponent_AddToDataExchangeResultSet_Failure_while_converting_data_of_type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This operation requires patience. Software will wait for availability of instrument 10 min..
        /// </summary>
        public static string Type1077InstrumentManager_SynchronizingConfigurationMessage {
            get {
                return ResourceManager.GetString("Type1077InstrumentManager_SynchronizingConfigurationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while updating the instrument..
        /// </summary>
        public static string Type1077Manager_CantConfigureInstrument {
            get {
                return ResourceManager.GetString("Type1077Manager_CantConfigureInstrument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while updating the instrument. Please disconnect and reconnect the instrument from USB to retry the operation..
        /// </summary>
        public static string Type1077Manager_CantUpdateInstrument {
            get {
                return ResourceManager.GetString("Type1077Manager_CantUpdateInstrument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Microphone correction value above 4 dB. Check testing chamber..
        /// </summary>
        public static string Type1077Manager_ComputeMicrofoneCorrectionValueOutOf4dB {
            get {
                return ResourceManager.GetString("Type1077Manager_ComputeMicrofoneCorrectionValueOutOf4dB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Microphone correction value %1 out of range. Check testing chamber..
        /// </summary>
        public static string Type1077Manager_ComputeMicrofoneCorrectionValueOutOfRange {
            get {
                return ResourceManager.GetString("Type1077Manager_ComputeMicrofoneCorrectionValueOutOfRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Speaker difference between left and right too large..
        /// </summary>
        public static string Type1077Manager_ComputeSpeakerCorrectionValueDifferenceTooLarge {
            get {
                return ResourceManager.GetString("Type1077Manager_ComputeSpeakerCorrectionValueDifferenceTooLarge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Speaker correction value out of 4 dB.
        /// </summary>
        public static string Type1077Manager_ComputeSpeakerCorrectionValueOutOf4dB {
            get {
                return ResourceManager.GetString("Type1077Manager_ComputeSpeakerCorrectionValueOutOf4dB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Building configuration for instrument..
        /// </summary>
        public static string Type1077Manager_ConfigureInstrument_BuildingConfiguration {
            get {
                return ResourceManager.GetString("Type1077Manager_ConfigureInstrument_BuildingConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Checking firmware for instrument..
        /// </summary>
        public static string Type1077Manager_ConfigureInstrument_CheckingFirmware {
            get {
                return ResourceManager.GetString("Type1077Manager_ConfigureInstrument_CheckingFirmware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Collecting configuration data for instrument..
        /// </summary>
        public static string Type1077Manager_ConfigureInstrument_CollectingConfigurationData {
            get {
                return ResourceManager.GetString("Type1077Manager_ConfigureInstrument_CollectingConfigurationData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Common configuration has been uploaded to the instrument..
        /// </summary>
        public static string Type1077Manager_ConfigureInstrument_Common_configuration_has_been_updated {
            get {
                return ResourceManager.GetString("Type1077Manager_ConfigureInstrument_Common_configuration_has_been_updated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Instrument settings were uploaded to the instrument..
        /// </summary>
        public static string Type1077Manager_ConfigureInstrument_CommonConfigurationUpdated {
            get {
                return ResourceManager.GetString("Type1077Manager_ConfigureInstrument_CommonConfigurationUpdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration update completed..
        /// </summary>
        public static string Type1077Manager_ConfigureInstrument_ConfigurationUpdateCompleted {
            get {
                return ResourceManager.GetString("Type1077Manager_ConfigureInstrument_ConfigurationUpdateCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Instrument firmware has been uploaded to the instrument..
        /// </summary>
        public static string Type1077Manager_ConfigureInstrument_Instrument_firmware_has_been_updated {
            get {
                return ResourceManager.GetString("Type1077Manager_ConfigureInstrument_Instrument_firmware_has_been_updated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Instrument firmware was updated..
        /// </summary>
        public static string Type1077Manager_ConfigureInstrument_InstrumentFirmwareUpdated {
            get {
                return ResourceManager.GetString("Type1077Manager_ConfigureInstrument_InstrumentFirmwareUpdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sending configuration to instrument..
        /// </summary>
        public static string Type1077Manager_ConfigureInstrument_SendingConfiguration {
            get {
                return ResourceManager.GetString("Type1077Manager_ConfigureInstrument_SendingConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Updating speech file for test &apos;{0}&apos;....
        /// </summary>
        public static string Type1077Manager_CopyMissingSpeechImages__UpdateSpeechFileForTest {
            get {
                return ResourceManager.GetString("Type1077Manager_CopyMissingSpeechImages__UpdateSpeechFileForTest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cleaning up speech file &apos;{0}&apos; on instrument because file is invalid.
        /// </summary>
        public static string Type1077Manager_CopyMissingSpeechImages_CleaningUpSpeechFile {
            get {
                return ResourceManager.GetString("Type1077Manager_CopyMissingSpeechImages_CleaningUpSpeechFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enough space on instrument to upload speech files..
        /// </summary>
        public static string Type1077Manager_CopyMissingSpeechImages_NotEnoughStorage {
            get {
                return ResourceManager.GetString("Type1077Manager_CopyMissingSpeechImages_NotEnoughStorage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Space on instrument not enough to store speech file &apos;{0}&apos;. Please create space by cleaning up instrument storage..
        /// </summary>
        public static string Type1077Manager_CopyMissingSpeechImages_NotEnoughStorageOnInstrument {
            get {
                return ResourceManager.GetString("Type1077Manager_CopyMissingSpeechImages_NotEnoughStorageOnInstrument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sending speech file &apos;{0}&apos; to instrument.
        /// </summary>
        public static string Type1077Manager_CopyMissingSpeechImages_SendingSpeechFile {
            get {
                return ResourceManager.GetString("Type1077Manager_CopyMissingSpeechImages_SendingSpeechFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skipping speech file &apos;{0}&apos;..
        /// </summary>
        public static string Type1077Manager_CopyMissingSpeechImages_SkippingSpeechFile {
            get {
                return ResourceManager.GetString("Type1077Manager_CopyMissingSpeechImages_SkippingSpeechFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sending Speech file &apos;{0}&apos; has been cancelled..
        /// </summary>
        public static string Type1077Manager_CopyMissingSpeechImages_SpeechFileCantBeCopied {
            get {
                return ResourceManager.GetString("Type1077Manager_CopyMissingSpeechImages_SpeechFileCantBeCopied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Speech file &apos;{0}&apos; was updated..
        /// </summary>
        public static string Type1077Manager_CopyMissingSpeechImages_SpeechFileUpdated {
            get {
                return ResourceManager.GetString("Type1077Manager_CopyMissingSpeechImages_SpeechFileUpdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Speech file &apos;{0}&apos; can not be updated..
        /// </summary>
        public static string Type1077Manager_CopyMissingSpeechImages_SpeechFileUpdateFailure {
            get {
                return ResourceManager.GetString("Type1077Manager_CopyMissingSpeechImages_SpeechFileUpdateFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Updating speech file &apos;{0}&apos;....
        /// </summary>
        public static string Type1077Manager_CopyMissingSpeechImages_UpdatingSpeechFile {
            get {
                return ResourceManager.GetString("Type1077Manager_CopyMissingSpeechImages_UpdatingSpeechFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data download failure..
        /// </summary>
        public static string Type1077Manager_DataDownloadFailure {
            get {
                return ResourceManager.GetString("Type1077Manager_DataDownloadFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Command execution has failed..
        /// </summary>
        public static string Type1077Manager_ExecuteCommand_Failed {
            get {
                return ResourceManager.GetString("Type1077Manager_ExecuteCommand_Failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operation has been canceled..
        /// </summary>
        public static string Type1077Manager_ExecuteCommand_InstrumentAbort {
            get {
                return ResourceManager.GetString("Type1077Manager_ExecuteCommand_InstrumentAbort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Command execution has timed out..
        /// </summary>
        public static string Type1077Manager_ExecuteCommand_Timeout {
            get {
                return ResourceManager.GetString("Type1077Manager_ExecuteCommand_Timeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Communication error. Data transmission failed..
        /// </summary>
        public static string Type1077Manager_ExecuteCommand_TransmissionError {
            get {
                return ResourceManager.GetString("Type1077Manager_ExecuteCommand_TransmissionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The instrument don&apos;t have sufficient storage to store all patients at the server. &apos;Fetch data&apos; and &apos;Upload data&apos; operations can not be performed as long this operation is erroneous. Please contact Support to fix this problem..
        /// </summary>
        public static string Type1077Manager_InstrumentHasntEnoughFreeSpace {
            get {
                return ResourceManager.GetString("Type1077Manager_InstrumentHasntEnoughFreeSpace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mapping file not found..
        /// </summary>
        public static string Type1077Manager_LoadDataExchangeDescriptions_MappingFileNotFound {
            get {
                return ResourceManager.GetString("Type1077Manager_LoadDataExchangeDescriptions_MappingFileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Structure file &apos;{0}&apos; not found..
        /// </summary>
        public static string Type1077Manager_LoadDataExchangeDescriptions_StructureFileNotFound {
            get {
                return ResourceManager.GetString("Type1077Manager_LoadDataExchangeDescriptions_StructureFileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning. The instrument has more than {0} patients. The software at server is limited to store {0} patients per instrument.
        ///
        ///System will now start transfering {0} patients from instrument to server, and may take some time..
        /// </summary>
        public static string Type1077Manager_MaximumNumberOfPatientsOnInstrument {
            get {
                return ResourceManager.GetString("Type1077Manager_MaximumNumberOfPatientsOnInstrument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no communication channel for the selected instrument..
        /// </summary>
        public static string Type1077Manager_NoCommunicationChannelDefined {
            get {
                return ResourceManager.GetString("Type1077Manager_NoCommunicationChannelDefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File directory read failure..
        /// </summary>
        public static string Type1077Manager_OnDirectoryFileNamesAvailable_StorageContentReadFailure {
            get {
                return ResourceManager.GetString("Type1077Manager_OnDirectoryFileNamesAvailable_StorageContentReadFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Licence data read failure..
        /// </summary>
        public static string Type1077Manager_OnLicenseDataAvailable_LicenceReadFailure {
            get {
                return ResourceManager.GetString("Type1077Manager_OnLicenseDataAvailable_LicenceReadFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error while uploading the last patients to the computer..
        /// </summary>
        public static string Type1077Manager_ProbeDataDownloadFailure {
            get {
                return ResourceManager.GetString("Type1077Manager_ProbeDataDownloadFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Processing completed..
        /// </summary>
        public static string Type1077Manager_ProcessInstrumentFlashData_Failure {
            get {
                return ResourceManager.GetString("Type1077Manager_ProcessInstrumentFlashData_Failure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failure while parsing license data..
        /// </summary>
        public static string Type1077Manager_RefreshModuleLicense_DefectStorage {
            get {
                return ResourceManager.GetString("Type1077Manager_RefreshModuleLicense_DefectStorage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License on instrument was updated..
        /// </summary>
        public static string Type1077Manager_RefreshModuleLicense_InstrumentLicenseUpdated {
            get {
                return ResourceManager.GetString("Type1077Manager_RefreshModuleLicense_InstrumentLicenseUpdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Instrument needs to be reconnected. Retry the operation..
        /// </summary>
        public static string Type1077Manager_RepeatUpdateAfterFirmwareUpdate {
            get {
                return ResourceManager.GetString("Type1077Manager_RepeatUpdateAfterFirmwareUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The instrument contains test data annotated with a patient identifier. To support such PRO test data transmissions the instruments need to transmit patient related information. Please execute a &apos;Data -&gt; Fetch Data&apos; operation..
        /// </summary>
        public static string Type1077Manager_RequestToTransferPatients {
            get {
                return ResourceManager.GetString("Type1077Manager_RequestToTransferPatients", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware update queud..
        /// </summary>
        public static string Type1077Manager_UpdateFirmwareInstrumentMessage {
            get {
                return ResourceManager.GetString("Type1077Manager_UpdateFirmwareInstrumentMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The EC-8 device is connected to the PC. EC-8 is not supported for the patient management feature..
        /// </summary>
        public static string Type1077Manager_UploadInstrumentData_EcoInstruments_NoPatientManagement {
            get {
                return ResourceManager.GetString("Type1077Manager_UploadInstrumentData_EcoInstruments_NoPatientManagement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Missing record identifier description in class &apos;{0}&apos;.
        /// </summary>
        public static string Type1077RawDataReader_FetchAll_Missing_record_identifier_in_class__0_ {
            get {
                return ResourceManager.GetString("Type1077RawDataReader_FetchAll_Missing_record_identifier_in_class__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Missing record description in class &apos;{0}&apos;..
        /// </summary>
        public static string Type1077RawDataReader_FetchAll_No_fields_defined_in_class__0_ {
            get {
                return ResourceManager.GetString("Type1077RawDataReader_FetchAll_No_fields_defined_in_class__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Available space on instrument is not enough to copy data. Please create space by cleaning up storage..
        /// </summary>
        public static string Type1077StreamWriter_WriteProtectedDestination {
            get {
                return ResourceManager.GetString("Type1077StreamWriter_WriteProtectedDestination", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred while reading the instrument response..
        /// </summary>
        public static string UniversalSerialBusChannel_ChannelReadingError {
            get {
                return ResourceManager.GetString("UniversalSerialBusChannel_ChannelReadingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred while closing the communication channel.
        ///Communication error..
        /// </summary>
        public static string UniversalSerialBusChannel_ClosingCommunicationChannel {
            get {
                return ResourceManager.GetString("UniversalSerialBusChannel_ClosingCommunicationChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unexpected failure occurred while opening the USB port.
        ///Check drivers and connections..
        /// </summary>
        public static string UniversalSerialBusChannel_DriverOpenPortFailure {
            get {
                return ResourceManager.GetString("UniversalSerialBusChannel_DriverOpenPortFailure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred while opening the USB port. Check drivers and connections..
        /// </summary>
        public static string UniversalSerialBusChannel_FailureOpenUSB {
            get {
                return ResourceManager.GetString("UniversalSerialBusChannel_FailureOpenUSB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failure Opening the COM port. Check driver and connections..
        /// </summary>
        public static string UniversalSerialBusChannel_OpenPortFailed {
            get {
                return ResourceManager.GetString("UniversalSerialBusChannel_OpenPortFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        public static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap vero128 {
            get {
                object obj = ResourceManager.GetObject("vero128", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap vero32 {
            get {
                object obj = ResourceManager.GetObject("vero32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap vero64 {
            get {
                object obj = ResourceManager.GetObject("vero64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancelling configuration....
        /// </summary>
        public static string Wizard_CancellingConfiguration {
            get {
                return ResourceManager.GetString("Wizard_CancellingConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancelling data download....
        /// </summary>
        public static string Wizard_CancellingDataDownload {
            get {
                return ResourceManager.GetString("Wizard_CancellingDataDownload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuration.
        /// </summary>
        public static string Wizard_Configuration {
            get {
                return ResourceManager.GetString("Wizard_Configuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data Download.
        /// </summary>
        public static string Wizard_DataDownload {
            get {
                return ResourceManager.GetString("Wizard_DataDownload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download cancelled!  and start a next search cycle..
        /// </summary>
        public static string Wizard_DataDownloadCancelled {
            get {
                return ResourceManager.GetString("Wizard_DataDownloadCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data upload.
        /// </summary>
        public static string Wizard_DataUpload {
            get {
                return ResourceManager.GetString("Wizard_DataUpload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Details.
        /// </summary>
        public static string Wizard_DetailsButton {
            get {
                return ResourceManager.GetString("Wizard_DetailsButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Instrument Search.
        /// </summary>
        public static string Wizard_DeviceSelectionWizard {
            get {
                return ResourceManager.GetString("Wizard_DeviceSelectionWizard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Instrument search has been canceled..
        /// </summary>
        public static string Wizard_InstrumentSearchCancelled {
            get {
                return ResourceManager.GetString("Wizard_InstrumentSearchCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Starting cancellation....
        /// </summary>
        public static string Wizard_StartingCancellation {
            get {
                return ResourceManager.GetString("Wizard_StartingCancellation", resourceCulture);
            }
        }
    }
}
