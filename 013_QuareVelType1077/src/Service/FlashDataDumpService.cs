/*
 * Adds diagnostic content to a support file and returns the same support file instance so calls
 * can be chained. One overload attaches the downloaded flash bytes as a blob named "FlashData" and
 * rethrows any failure after logging it. The other builds a text block describing the instrument
 * and attaches it as text. Any failure in that overload is logged and swallowed, so it returns the
 * support file whether or not the text was attached.
 */
namespace QuareVel.Type1077.Service
{
    using System;
    using System.Diagnostics.Contracts;
    using System.Text;
    using System.Threading;
    using QuareVel.Logging;
    using QuareVel.CustomerSupport;
    using QuareVel.InstrumentManagement;

    /// <summary>
    /// Service class to dump instrument flash data to a support file.
    /// </summary>
    internal static class FlashDataDumpService
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        /// <summary>
        /// Appends the raw data from the instrument to the support file.
        /// </summary>
        /// <param name="supportFile">The support file to dump the information into.</param>
        /// <param name="flashData">The raw flash data of the instrument.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Support file with added information.</returns>
        public static SupportFile Append(SupportFile supportFile, byte[] flashData, CancellationToken cancellationToken)
        {
            try
            {
                // The blob name "FlashData" is how this attachment is identified inside the
                // support file.
                SupportFileHelper.AttachBlob(supportFile, "FlashData", flashData);
            }
            catch (Exception inner)
            {
                Logger.Error(inner, "The support file can't be created.");
                // Rethrown after logging, so the caller decides whether a support file without
                // flash data is acceptable.
                throw;
            }

            return supportFile;
        }

        /// <summary>
        /// Appends information of an instrument to a support file.
        /// </summary>
        /// <param name="supportFile">The support file.</param>
        /// <param name="instrument">The instrument.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>
        /// Support file with added information.
        /// </returns>
        public static SupportFile Append(SupportFile supportFile, Instrument instrument, CancellationToken cancellationToken)
        {
            Contract.Requires<ArgumentNullException>(supportFile != null, "supportFile != null");

            // With no instrument or an already cancelled token, the support file is handed back
            // unchanged and nothing is attached.
            if (instrument == null || cancellationToken.IsCancellationRequested)
            {
                return supportFile;
            }

            try
            {
                // The whole block is built in memory first, so either all of it is attached or
                // none of it.
                var info = new StringBuilder();
                info.AppendLine("*****");
                // The "r" format writes the time in the RFC1123 pattern.
                info.AppendFormat("*** Instrument Information - {0:r}", DateTime.Now);
                info.AppendLine();
                info.AppendLine("*****");

                info.AppendFormat("Name: {0}", instrument.Name);
                info.AppendLine();
                info.AppendFormat("Detail Name: {0}", instrument.DetailDescription);
                info.AppendLine();

                info.AppendFormat("Serial / Hardware: {0} / {1}", instrument.SerialNumber, instrument.HardwareVersion);
                info.AppendLine();
                // "X" prints the value as uppercase hexadecimal digits behind the literal 0x
                // prefix.
                info.AppendFormat("Type Code: 0x{0:X}", instrument.InstrumentType);
                info.AppendLine();
                info.AppendFormat("Firmware / Build: {0} / {1}", instrument.SoftwareVersion, instrument.FirmwareBuildNumber);
                info.AppendLine();
                info.AppendFormat("Battery State: {0}", instrument.BatteryState);
                info.AppendLine();
                // The licence line is written only when a licence value is present, so the number
                // of lines varies between instruments.
                if (instrument.SoftwareLicense.HasValue)
                {
                    info.AppendFormat("Licencse: 0x{0:X}", instrument.SoftwareLicense);
                    info.AppendLine();
                }

                info.AppendFormat("Language Pack / UI Language: {0} / {1}", instrument.LanguagePackName, instrument.Language);
                info.AppendLine();
                info.AppendFormat("Last Service Date: {0:r}", instrument.LastServiceDate);
                info.AppendLine();
                info.AppendFormat("Next Service Date: {0:r}", instrument.NextServiceDate);
                info.AppendLine();

                // "N1" gives one decimal place with group separators, so 1234.5 prints as 1,234.5
                // in an English culture.
                info.AppendFormat("Storage Total / Used / Free: {0:N1} / {1:N1} / {2:N1}", instrument.TotalStorage, instrument.UsedStorage, instrument.FreeStorage);
                info.AppendLine();

                // Cancellation is checked again because building the text may take time; a cancel
                // here drops the finished text.
                if (!cancellationToken.IsCancellationRequested)
                {
                    SupportFileHelper.AttachTextData(supportFile, info.ToString());
                }
            }
            catch (Exception inner)
            {
                // Not rethrown, unlike the flash data overload, so missing instrument details
                // never stop the support file from being produced.
                Logger.Error(inner, "Failure while saving instrument data information");
            }

            return supportFile;
        }
    }
}
