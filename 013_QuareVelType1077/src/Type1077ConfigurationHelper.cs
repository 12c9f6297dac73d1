#region Usings

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Text;
using QuareVel.DataExchange;
using QuareVel.DataPersistence;
using QuareVel.InstrumentManagement;
using QuareVel.InstrumentManagement.FirmwareManagement;
using QuareVel.InstrumentManagement.LicenseManagement;
using QuareVel.InstrumentManagement.SpeechFileManagement;
using QuareVel.Logging;
using QuareVel.Type1077.DataExchange;
using QuareVel.Type1077.DataExchange.Column;
using QuareVel.SystemConfiguration;

#endregion

namespace QuareVel.Type1077
{
    /// <summary>
    /// Contains helper routines for Type1077.
    /// </summary>
    public static class Type1077ConfigurationHelper
    {
        internal static IEnumerable<InstrumentLicense> GetModuleLicenses(Repository<QuareVel.PersistenceLayer.IApplicationModelContext, InstrumentLicense> licenseRepository, Instrument instrument)
        {
            Contract.Requires<ArgumentNullException>(licenseRepository != null);
            Contract.Requires<ArgumentNullException>(instrument != null);

            uint instrumentSerialNumber;
            IEnumerable<InstrumentLicense> instrumentLicenses = null;
            // A serial number that is not a plain unsigned integer yields null, not an empty
            // sequence, so callers must check for null.
            if (uint.TryParse(instrument.SerialNumber, out instrumentSerialNumber))
            {
                instrumentLicenses = licenseRepository.Query(l => l.InstrumentSerial == instrumentSerialNumber);
            }
            return instrumentLicenses;
        }

        /// <summary>
        /// Gets the instrument file name.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>File name converted in a way the instrument accepts it as file identifier.</returns>
        internal static byte[] GetInstrumentFileName(string fileName)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(fileName));

            // Names shorter than 14 bytes are padded with zero bytes up to 14. Longer names are
            // passed through unchanged, not truncated.
            const int MaximumFileNameLength = 14;

            var fileNameBytes = new List<byte>(System.Text.Encoding.ASCII.GetBytes(fileName));
            int index = fileNameBytes.Count;
            for (; index < MaximumFileNameLength; index++)
            {
                fileNameBytes.Add(0);
            }

            return fileNameBytes.ToArray();
        }

        /// <summary>
        /// Gets the first speech image block.
        /// </summary>
        /// <param name="missingSpeechImage">The missing speech image.</param>
        /// <returns></returns>
        internal static byte[] GetFirstSpeechImageBlock(SpeechImage missingSpeechImage)
        {
            // A missing image or blob gives an empty block rather than an exception.
            if (missingSpeechImage == null || missingSpeechImage.SpeechImageBlob == null || missingSpeechImage.SpeechImageBlob.Image == null)
            {
                return new byte[0];
            }

            try
            {
                string fileName = string.Format("{0}", GetSpeechFileName(missingSpeechImage.ModuleName, missingSpeechImage.Language, missingSpeechImage.Version));
                // Zero-padded to 14 characters to match the file name field the instrument
                // expects. Longer names are not cut.
                fileName = fileName.PadRight(14, (char)0);

                var commandData = new List<byte>();
                commandData.AddRange(System.Text.Encoding.ASCII.GetBytes(fileName));

                if (missingSpeechImage.SpeechImageBlob != null && missingSpeechImage.SpeechImageBlob.Image !=null)
                {
                    // The 4-byte image length follows the name. Example: a 14-byte name plus 4
                    // bytes of length gives 18 bytes, then 494 fill bytes.
                    uint length = Convert.ToUInt32(missingSpeechImage.SpeechImageBlob.Image.Length);
                    commandData.AddRange(DataConverter.GetByteArray(length));
                }

                // The block is always filled with 0xFF up to 512 bytes. If the header were ever
                // longer, fillBytes would be negative and nothing would be added.
                var fillBytes = 512 - commandData.Count;
                // fill bytes up to 512
                for (int i = 0; i < fillBytes; i++)
                {
                    commandData.Add(0xFF);
                }

                return commandData.ToArray();
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        internal static string GetSpeechFileName(string module, string language, long version)
        {
            // The version is written with at least four digits. Example: module "AB", language
            // "EN", version 12 gives "ABEN0012.DAT".
            return string.Format("{0}{1}{2:0000}.DAT", module, language, version);
        }

        /// <summary>
        /// Gets the new firmware image.
        /// </summary>
        /// <param name="firmwareRepository">The firmware repository.</param>
        /// <param name="instrument">The instrument.</param>
        /// <returns>
        /// The new firmware image if update is needed 
        /// else null.
        /// </returns>
        public static FirmwareImage GetNewFirmwareImage(Repository<QuareVel.PersistenceLayer.IApplicationModelContext, FirmwareImage> firmwareRepository, Instrument instrument)
        {
            Contract.Requires<ArgumentNullException>(firmwareRepository != null);
            Contract.Requires<ArgumentNullException>(instrument != null);

            bool forceFirmwareUpdate = false;
            try
            {
                string setting = ConfigurationManager.AppSettings["ForceFirmwareUpdate"];
                if (!string.IsNullOrEmpty(setting))
                {
                    // A value that cannot be parsed leaves forceFirmwareUpdate at false.
                    bool.TryParse(setting, out forceFirmwareUpdate);
                }
            }
            catch (ConfigurationErrorsException)
            {
                // NOTE: nothing to do
            }

            var type1077Instrument = instrument as Type1077Instrument;

            // Only images for the same type signature, with a build not older than the installed
            // one, and with the same language pack (case ignored) are eligible. FirstOrDefault
            // takes the matching row with the highest build number.
            FirmwareImage topAvailableFirmwareImage = type1077Instrument == null ? null :
                firmwareRepository.Query(fw => fw.BuildNumber >= type1077Instrument.FirmwareBuildNumber
                        && fw.InstrumentTypeSignature == type1077Instrument.InstrumentTypeSignature)
                .OrderByDescending(fw => fw.BuildNumber)
                .FirstOrDefault(fw => String.Compare(fw.LanguagePack, type1077Instrument.LanguagePackName, StringComparison.OrdinalIgnoreCase) == 0);

            // compare if there is a newer applicable firmware image
            if (topAvailableFirmwareImage != null && topAvailableFirmwareImage.BuildNumber == type1077Instrument.FirmwareBuildNumber && !forceFirmwareUpdate)
            {
                topAvailableFirmwareImage = null;
            }
            return topAvailableFirmwareImage;
        }

        /// <summary>
        /// Gets the software information.
        /// </summary>
        /// <returns>Software version and software type as instrument columns.</returns>
        public static byte[] GetLocalSoftwareInformation()
        {
            int softwareType = 0; // default value
            int softwareVersion = 0; // default value
            switch (SystemConfigurationManager.Instance.ApplicationSystem)
            {
                case ApplicationSystem.PathTrack:
                    softwareType = 1;
                    softwareVersion = 7957;
                    break;

                case ApplicationSystem.Mira:
                    softwareType = 3;
                    softwareVersion = 4623;
                    break;
                case ApplicationSystem.BioLink:
                    softwareType = 6;
                    break;

                case ApplicationSystem.None:
                case ApplicationSystem.PathServiceTool:
                    break;

                default:
                    // Any new ApplicationSystem value must be added here, or this throws.
                    throw new ArgumentOutOfRangeException();
            }

            var currentSoftwareVersion = SystemConfigurationManager.Instance.ApplicationRevisionNumber; 
            // A configured revision number above zero overrides the built-in default version.
            // BioLink and the fallthrough systems otherwise send version 0.
            return GetSoftwareInformation(softwareType, currentSoftwareVersion > 0 ? currentSoftwareVersion : softwareVersion);
        }

        public static byte[] GetSoftwareInformation(int softwareType, int softwareVersion)
        {
            var commandData = new List<byte>();

            // Firmware version
            var firmwareVersion = new InstrumentColumn(UniqueFieldNumbers.InstrumentKindIdentifier, DataTypes.Int32, softwareVersion);
            commandData.AddRange(firmwareVersion.ToByteArray());

            var fwType = new InstrumentColumn(UniqueFieldNumbers.SoftwareType, DataTypes.Int32, softwareType);
            commandData.AddRange(fwType.ToByteArray());

            return commandData.ToArray();
        }
    }
}
