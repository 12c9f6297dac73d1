/*
 * Compares each candidate licence's timestamp with the one installed on the instrument and sends
 * only the newer ones, one SetLicense command per licence, on a thread-pool task. A refused
 * licence is logged as a warning and the rest are still sent. Cancellation stops before the next
 * licence without throwing. The result tells whether at least one licence was accepted, and a
 * summary with the count goes to the event log.
 */
namespace QuareVel.Type1077.Service
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using DataExchange;
    using QuareVel.DataExchange;
    using DataExchange.Column;
    using Events;
    using InstrumentCommand;
    using InstrumentManagement.LicenseManagement;
    using Logging;
    using UserInterface;

    /// <summary>
    /// Sends module licences to an instrument; the instrument checks each licence code itself.
    /// </summary>
    internal class SpeechLicenseUploadService : IProvideProgressInformation
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        public event EventHandler<ProgressingEventArgs> Progressing;

        /// <summary>
        /// Sends the licences that are newer than the ones installed on the instrument.
        /// </summary>
        /// <returns>true when the instrument took at least one licence.</returns>
        public async Task<bool> UploadSpeechLicenseAsync(Type1077Instrument instrument, InstrumentLicenseInformation instrumentLicense, IEnumerable<InstrumentLicense> licenses, CancellationToken cancellationToken, EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(instrument != null, "instrument != null");
            Contract.Requires<ArgumentNullException>(licenses != null, "licenses != null");
            Contract.Requires<ArgumentNullException>(eventLog != null, "eventLog != null");

            // Without licence information the installed timestamp counts as 0, so every licence
            // with a positive timestamp is sent.
            var installedTimestamp = instrumentLicense == null ? 0 : instrumentLicense.InstalledLicenseTimestamp;
            // Strictly newer only: with 1000 installed, licences stamped 900, 1000 and 1200 leave
            // just the 1200 one.
            var newLicenses = licenses.Where(l => l.LicenseTimeStamp > installedTimestamp).ToList();
            if (!newLicenses.Any())
            {
                EventLogHelper.Add(eventLog, EventSeverity.Information, Properties.Resources.InstrumentConfiguration_AllLicensesUpToDate);
                return false;
            }

            var uploaded = 0;
            await Task.Factory.StartNew(
                () =>
                {
                    foreach (var license in newLicenses)
                    {
                        // Checked before each licence; returning ends the task normally, so the
                        // method still reports the licences sent so far.
                        if (cancellationToken.IsCancellationRequested)
                        {
                            return;
                        }

                        var licenseData = new List<byte>();
                        // The payload is three columns in this order: the timestamp cast to uint,
                        // the module name with null sent as empty, and the licence code.
                        licenseData.AddRange(new InstrumentColumn(UniqueFieldNumbers.LicenseInstallationTimeStamp, QuareVel.DataExchange.DataTypes.UInt32, (uint)license.LicenseTimeStamp).ToByteArray());
                        licenseData.AddRange(new InstrumentColumn(UniqueFieldNumbers.LicensedModules, QuareVel.DataExchange.DataTypes.StringAscii, license.ModuleName ?? string.Empty).ToByteArray());
                        licenseData.AddRange(new InstrumentColumn(UniqueFieldNumbers.SoftwareLicense, QuareVel.DataExchange.DataTypes.StringAscii, license.LicenseCode).ToByteArray());
                        try
                        {
                            Type1077CommandExecutionHelper.ExecuteCommand(instrument, InstrumentCommands.SetLicense, cancellationToken, eventLog, licenseData.ToArray(), null, Progressing);
                            // Counted only after ExecuteCommand returns without an exception.
                            uploaded++;
                            EventLogHelper.Add(eventLog, EventSeverity.Information, Properties.Resources.InstrumentConfigurationViewModel_LicenseAdded);
                        }
                        catch (System.Exception ex)
                        {
                            // The instrument refuses a licence code it doesn't accept; the other
                            // licences are still sent.
                            Logger.Error(ex, "The instrument refused the licence of module {0}.", license.ModuleName);
                            EventLogHelper.Add(eventLog, EventSeverity.Warning, Properties.Resources.InstrumentConfiguration_LicenseUpdateFailure, ex);
                        }
                    }
                },
                cancellationToken);

            // The uploaded count is read after the await, when the task has finished writing it;
            // e.g. two accepted licences log "2 " followed by the resource text.
            if (uploaded > 0)
            {
                EventLogHelper.Add(eventLog, EventSeverity.Information, string.Format("{0} {1}", uploaded, Properties.Resources.InstrumentConfiguration_LicensesUpdated));
            }

            return uploaded > 0;
        }
    }
}
