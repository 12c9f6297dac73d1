/*
 * Sends the GetLicense command to an instrument on a thread-pool task and parses the answer in the
 * OnLicenseDataAvailable callback. The callback stores the parsed record in _licenseInformation.
 * DownloadSpeechLicenseAsync clears that field first and, once the command has finished, copies it
 * to the instrument and returns it.
 */
namespace QuareVel.Type1077.Service
{
    using System;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using Communication;
    using DataExchange;
    using QuareVel.DataExchange;
    using Events;
    using InstrumentCommand;
    using Logging;
    using UserInterface;

    /// <summary>
    /// Reads the licence record of an instrument: when its licences were installed, its licensed
    /// modules (4 characters each) and the modules its firmware supports (12 characters each).
    /// </summary>
    internal class SpeechLicenseDownloadService : IProvideProgressInformation
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        /// <summary>
        /// Field numbers are cast to ushort constants so they can serve as case labels in the
        /// switch of OnLicenseDataAvailable.
        /// </summary>
        private const ushort LicenseInstallationTimeStamp = (ushort)DataExchange.Column.UniqueFieldNumbers.LicenseInstallationTimeStamp;
        private const ushort LicensedModules = (ushort)DataExchange.Column.UniqueFieldNumbers.LicensedModules;
        private const ushort SupportModules = (ushort)DataExchange.Column.UniqueFieldNumbers.SupportModules;

        private InstrumentLicenseInformation _licenseInformation;

        public event EventHandler<ProgressingEventArgs> Progressing;

        /// <summary>
        /// Reads the licence record of the instrument.
        /// </summary>
        /// <returns>The licence information, or null when the instrument sent none.</returns>
        /// <exception cref="InstrumentCommunicationException">The instrument didn't answer properly.</exception>
        public async Task<InstrumentLicenseInformation> DownloadSpeechLicenseAsync(Type1077Instrument instrument, CancellationToken cancellationToken, EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(instrument != null, "instrument != null");
            Contract.Requires<ArgumentNullException>(eventLog != null, "eventLog != null");

            // Cleared first, so an instrument that sends no data leaves null both in the result
            // and in instrument.LicenseInformation, replacing any earlier reading.
            _licenseInformation = null;
            // If the token is already cancelled when StartNew is called, the command never runs
            // and the await throws.
            await Task.Factory.StartNew(() => Type1077CommandExecutionHelper.ExecuteCommand(instrument, InstrumentCommands.GetLicense, cancellationToken, eventLog, null, OnLicenseDataAvailable, Progressing), cancellationToken);

            instrument.LicenseInformation = _licenseInformation;
            return _licenseInformation;
        }

        private void OnLicenseDataAvailable(object sender, ChannelDataReceivedEventArgs e)
        {
            // A missing or empty package leaves _licenseInformation untouched.
            if (e == null || e.DataPackage == null || !e.DataPackage.Any())
            {
                return;
            }

            try
            {
                var reader = new Type1077RawDataReader(e.DataPackage.Elements.ToArray());
                // The first record read becomes the base, or a new object when the package holds
                // none; the fields below then overwrite three of its properties.
                var licenseInformation = reader.FetchAll<InstrumentLicenseInformation>().FirstOrDefault() ?? new InstrumentLicenseInformation();
                foreach (var field in reader.GetAllFields().Where(f => f.FieldData != null))
                {
                    switch (field.UniqueFieldNumber)
                    {
                        case LicenseInstallationTimeStamp:
                            // Read as an unsigned 32-bit value from the first bytes of the field.
                            licenseInformation.InstalledLicenseTimestamp = DataConverter.ToUInt32(field.FieldData, 0);
                            break;
                        case LicensedModules:
                            // Both module lists are kept as one ASCII string each; going by the
                            // class summary, two licensed modules make an 8-character string.
                            licenseInformation.InstalledModules = DataConverter.ToString(field.FieldData, Encoding.ASCII);
                            break;
                        case SupportModules:
                            licenseInformation.SupportedModules = DataConverter.ToString(field.FieldData, Encoding.ASCII);
                            break;
                    }
                }

                // Assigned only after every field has been read, so a parsing failure leaves the
                // previous value in place.
                _licenseInformation = licenseInformation;
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while reading the licence data of the instrument.");
                // Any parsing failure is logged and rethrown as InvalidOperationException, with
                // the caught exception inside.
                throw QuareVel.Exception.ExceptionFactory.Instance.CreateException<InvalidOperationException>(Properties.Resources.Type1077Manager_OnLicenseDataAvailable_LicenceReadFailure, ex);
            }
        }
    }
}
