using System;
using System.Collections.Generic;
using QuareVel.Type1077.Properties;

namespace QuareVel.Type1077.InstrumentCommand
{
    /// <summary>
    /// The commands of the Type1077 instruments. Every property returns a new command, so its
    /// payload, timeouts and received data belong to one execution.
    /// </summary>
    [CLSCompliant(false)]
    public static class InstrumentCommands
    {
        #region Fields

        /// <summary>
        /// The commands by their name on the wire.
        /// </summary>
        private static readonly Dictionary<string, Func<BinaryInstrumentCommand>> Commands = new Dictionary<string, Func<BinaryInstrumentCommand>>(StringComparer.Ordinal)
        {
            { "GETINFO", () => Sending("GETINFO", Resources.InstrumentCommands_GetInstrumentInformation_Get_Device_Information, Resources.InstrumentCommands_GetInstrumentInformation_Getting_device_information) },
            { "DEVREADY", () => Sending("DEVREADY", Resources.InstrumentCommands_Device_Idle, Resources.InstrumentCommands_Device_Idle) },
            { "SETBAUD", () => Sending("SETBAUD", Resources.InstrumentCommands_SetBaudRate_Set_communication_speed, Resources.InstrumentCommands_SetBaudRate_Changing_communication_speed) },
            { "SETTIME", () => Sending("SETTIME", Resources.InstrumentCommands_SetDateTime_Set_Date_and_Time, Resources.InstrumentCommands_SetDateTime_Setting_date_and_time) },
            { "GETTIME", () => Receiving("GETTIME", Resources.InstrumentCommands_GetDateTime_Get_Date_and_Time, Resources.InstrumentCommands_GetDateTime_Getting_date_and_time) },
            { "OPENMSG", () => Sending("OPENMSG", Resources.InstrumentCommands_OpenMessagePanel_Open_Message_Panel, Resources.InstrumentCommands_OpenMessagePanel_Sending_user_information) },
            { "CLOSEMSG", () => Sending("CLOSEMSG", Resources.InstrumentCommands_CloseMessagePanel_Close_Message_Panel, Resources.InstrumentCommands_CloseMessagePanel_Closing_user_information_panel) },
            { "BEGINCFG", () => Sending("BEGINCFG", Resources.InstrumentCommands_BeginConfiguration_Begin_Configuration, Resources.InstrumentCommands_BeginConfiguartion_Starting_configuration) },
            { "COMMITCF", () => Sending("COMMITCF", Resources.InstrumentCommands_CommitConfiguration_Commit_Configuration, Resources.InstrumentCommands_CommitConfiguration_Finalizing_configuration) },
            { "RSTLOCKS", () => Sending("RSTLOCKS", Resources.InstrumentCommands_ResetAllUserLocks_Reseting_all_user_locks, Resources.InstrumentCommands_ResetAllUserLocks_Reseting_all_user_locks) },
            { "GETFLASH", () => WithTimeouts(Receiving("GETFLASH", Resources.InstrumentCommands_GetInstrumentFlash_Get_Flash_Data, Resources.InstrumentCommands_GetInstrumentFlash_Getting_data), 10000, 10000) },
            { "APPFLASH", () => Sending("APPFLASH", Resources.InstrumentCommands_AppendToInstrumentFlash_Append_data_to_flash, Resources.InstrumentCommands_AppendToInstrumentFlash_Sending_data) },
            { "ERAFLASH", () => WithTimeouts(Sending("ERAFLASH", Resources.InstrumentCommands_EraseInstrumentFlash_Erase_instrument_flash, Resources.InstrumentCommands_EraseInstrumentFlash_Removing_data), 30000, 30000) },
            { "DELBLOCK", () => Sending("DELBLOCK", Resources.InstrumentCommands_RemoveBlockTypesFromInstrumentFlash_Remove_blocks_from_instrument_flash, Resources.InstrumentCommands_RemoveBlockTypesFromInstrumentFlash_Removing_obsolete_data) },
            { "DELDUPL", () => WithTimeouts(Sending("DELDUPL", Resources.InstrumentCommands_DeleteDuplicates_Delete_Duplicates, Resources.InstrumentCommands_DeleteDuplicates_Deleting_obsolete_data), 10000, 10000) },
            { "LASTPAT", () => Sending("LASTPAT", Resources.InstrumentCommands_Last_Patient, Resources.InstrumentCommands_Last_Patient) },
            { "APPSET", () => Sending("APPSET", Resources.InstrumentCommands_App_Set, Resources.InstrumentCommands_App_Set) },
            { "UPDFW", () => Sending("UPDFW", Resources.InstrumentCommands_UpdateInstrumentFirmware_Update_Firmware, Resources.InstrumentCommands_UpdateInstrumentFirmware_Updating_firmware) },
            { "REBOOT", () => Sending("REBOOT", Resources.InstrumentCommands_RebootInstrument_Reboot_Device, Resources.InstrumentCommands_RebootInstrument_Rebooting___) },
            { "GETDIR", () => Receiving("GETDIR", Resources.InstrumentCommands_GetDirectoryFileNames_Get_Directory, Resources.InstrumentCommands_GetDirectoryFileNames_Reading_storage_content) },
            { "QFORMAT", () => WithTimeouts(Sending("QFORMAT", Resources.InstrumentCommands_QuickFormat_Quick_format_storage, Resources.InstrumentCommands_QuickFormat_Initializing_storage), 30000, 30000) },
            { "GETLIC", () => Receiving("GETLIC", Resources.InstrumentCommands_GetLicense_Get_License, Resources.InstrumentCommands_GetLicense_Getting_license_information) },
            { "SETLIC", () => Sending("SETLIC", Resources.InstrumentCommands_SetLicense_Set_License, Resources.InstrumentCommands_SetLicense_Set_License) },
            { "DELFILE", () => Sending("DELFILE", Resources.InstrumentCommands_DeleteFile_Remove_Data, Resources.InstrumentCommands_DeleteFile_Remove_Data) },
            { "COPYFILE", () => WithTimeouts(Sending("COPYFILE", Resources.InstrumentCommands_CopyToFile_Copy_Data, Resources.InstrumentCommands_CopyToFile_Copy_Data), 10000, 10000) },
            { "PRINTREQ", () => Receiving("PRINTREQ", Resources.InstrumentCommands_GetInstrumentFlash_Get_Flash_Data, Resources.InstrumentCommands_GetInstrumentFlash_Getting_data) },
        };

        #endregion

        #region Commands

        /// <summary>
        /// Asks the instrument for its information record; the payload is the software information of the computer.
        /// </summary>
        public static BinaryInstrumentCommand GetInstrumentInformation { get { return Commands["GETINFO"](); } }

        /// <summary>
        /// Asks whether the instrument can be accessed; the last two bytes of the answer are a <see cref="DataPackage.CommandResultStatus"/>.
        /// </summary>
        public static BinaryInstrumentCommand DeviceReady { get { return Commands["DEVREADY"](); } }

        /// <summary>
        /// Switches the instrument's serial speed; the payload is the baud rate (4 bytes).
        /// </summary>
        public static BinaryInstrumentCommand SetBaudRate { get { return Commands["SETBAUD"](); } }

        /// <summary>
        /// Sets the clock of the instrument; the payload is the instrument time token.
        /// </summary>
        public static BinaryInstrumentCommand SetDateTime { get { return Commands["SETTIME"](); } }

        /// <summary>
        /// Reads the clock of the instrument.
        /// </summary>
        public static BinaryInstrumentCommand GetDateTime { get { return Commands["GETTIME"](); } }

        /// <summary>
        /// Shows a message on the instrument and locks its work panel; the payload is the text.
        /// </summary>
        public static BinaryInstrumentCommand OpenMessagePanel { get { return Commands["OPENMSG"](); } }

        /// <summary>
        /// Closes the message panel of the instrument.
        /// </summary>
        public static BinaryInstrumentCommand CloseMessagePanel { get { return Commands["CLOSEMSG"](); } }

        /// <summary>
        /// Starts a configuration: changes of the flash take effect with <see cref="CommitConfiguration"/>.
        /// </summary>
        public static BinaryInstrumentCommand BeginConfiguration { get { return Commands["BEGINCFG"](); } }

        /// <summary>
        /// Ends a configuration and keeps its changes.
        /// </summary>
        public static BinaryInstrumentCommand CommitConfiguration { get { return Commands["COMMITCF"](); } }

        /// <summary>
        /// Unlocks the users that the instrument has locked.
        /// </summary>
        public static BinaryInstrumentCommand ResetAllUserLocks { get { return Commands["RSTLOCKS"](); } }

        /// <summary>
        /// Reads the records stored in the flash of the instrument.
        /// </summary>
        public static BinaryInstrumentCommand GetInstrumentFlash { get { return Commands["GETFLASH"](); } }

        /// <summary>
        /// Appends records to the flash; the payload is the records.
        /// </summary>
        public static BinaryInstrumentCommand AppendToInstrumentFlash { get { return Commands["APPFLASH"](); } }

        /// <summary>
        /// Erases the measurements in the flash.
        /// </summary>
        public static BinaryInstrumentCommand EraseInstrumentFlash { get { return Commands["ERAFLASH"](); } }

        /// <summary>
        /// Removes the records of the record types in the payload (4 bytes each) from the flash.
        /// </summary>
        public static BinaryInstrumentCommand RemoveBlockTypesFromInstrumentFlash { get { return Commands["DELBLOCK"](); } }

        /// <summary>
        /// Removes records that a later record with the same primary id replaces.
        /// </summary>
        public static BinaryInstrumentCommand DeleteDuplicates { get { return Commands["DELDUPL"](); } }

        /// <summary>
        /// Tells the instrument that the last patient of an upload has been sent.
        /// </summary>
        public static BinaryInstrumentCommand LastPatient { get { return Commands["LASTPAT"](); } }

        /// <summary>
        /// Sets the application the instrument returns to; the payload is its number (2 bytes).
        /// </summary>
        public static BinaryInstrumentCommand AppSet { get { return Commands["APPSET"](); } }

        /// <summary>
        /// Sends a firmware image; the instrument restarts with it.
        /// </summary>
        public static BinaryInstrumentCommand UpdateInstrumentFirmware { get { return Commands["UPDFW"](); } }

        /// <summary>
        /// Restarts the instrument.
        /// </summary>
        public static BinaryInstrumentCommand RebootInstrument { get { return Commands["REBOOT"](); } }

        /// <summary>
        /// Reads the file names and sizes of the external storage.
        /// </summary>
        public static BinaryInstrumentCommand GetDirectoryFileNames { get { return Commands["GETDIR"](); } }

        /// <summary>
        /// Formats the external storage.
        /// </summary>
        public static BinaryInstrumentCommand QuickFormat { get { return Commands["QFORMAT"](); } }

        /// <summary>
        /// Reads the licence record of the instrument.
        /// </summary>
        public static BinaryInstrumentCommand GetLicense { get { return Commands["GETLIC"](); } }

        /// <summary>
        /// Installs a module licence; the payload is its installation time, module name and licence code.
        /// </summary>
        public static BinaryInstrumentCommand SetLicense { get { return Commands["SETLIC"](); } }

        /// <summary>
        /// Removes a file from the external storage; the payload is its name (14 bytes).
        /// </summary>
        public static BinaryInstrumentCommand DeleteFile { get { return Commands["DELFILE"](); } }

        /// <summary>
        /// Writes a file to the external storage; the payload is a 512 byte block of name (14 bytes)
        /// and size (4 bytes), then the content.
        /// </summary>
        public static BinaryInstrumentCommand CopyToFile { get { return Commands["COPYFILE"](); } }

        /// <summary>
        /// The print request the instrument sends on its own; the payload is the records to print.
        /// </summary>
        public static BinaryInstrumentCommand HandlePrintRequest { get { return Commands["PRINTREQ"](); } }

        #endregion

        #region Methods

        /// <summary>
        /// Gets a new command by its name on the wire.
        /// </summary>
        /// <param name="executionCommand">The name on the wire.</param>
        /// <returns>The command, or null for an unknown name.</returns>
        public static BinaryInstrumentCommand GetCommandByName(string executionCommand)
        {
            Func<BinaryInstrumentCommand> create;
            return executionCommand != null && Commands.TryGetValue(executionCommand, out create) ? create() : null;
        }

        private static BinaryInstrumentCommand Sending(string executionCommand, string name, string actionDescription)
        {
            return new BinaryInstrumentCommand(name, executionCommand, BinaryInstrumentCommandType.SendingDataCommand, actionDescription);
        }

        private static BinaryInstrumentCommand Receiving(string executionCommand, string name, string actionDescription)
        {
            return new BinaryInstrumentCommand(name, executionCommand, BinaryInstrumentCommandType.ReceivingDataCommand, actionDescription);
        }

        private static BinaryInstrumentCommand WithTimeouts(BinaryInstrumentCommand command, uint firstAcknowledgeTimeout, uint executionTimeout)
        {
            command.FirstAcknowledgeTimeout = firstAcknowledgeTimeout;
            command.ExecutionTimeout = executionTimeout;
            return command;
        }

        #endregion
    }
}
