/*
 * Command that runs the license file import of a LicenseDataImporter while a progress consumer is
 * attached to it. Execute subscribes the consumer to the importer, starts the import, and
 * unsubscribes again in a finally block whatever the outcome. A failing import is logged and
 * rethrown to the caller.
 */
using System;
using System.Diagnostics.Contracts;
using QuareVel.Automaton.Command;
using QuareVel.DeviceCommunication;
using QuareVel.Logging;
using QuareVel.Type1077.ModuleLicense;
using QuareVel.UserInterface;

namespace QuareVel.Type1077.Automaton
{
    public class ImportLicenseFileCommand : CommandBase
    {
        #region Fields
        private readonly LicenseDataImporter licenseDataImporter;
        private readonly IConsumeProgressInformation progressInformationConsumer;

        #endregion

        #region Consts

        private static readonly ILogger Logger = LogFactory.Instance.Create("ControllerFlow");
        #endregion 

        #region Constructors

        /// <summary>
        /// Both arguments are required by contract; the same pair is kept for the command's
        /// lifetime and reused by each Execute call.
        /// </summary>
        public ImportLicenseFileCommand(LicenseDataImporter model, IConsumeProgressInformation consumer)
        {
            Contract.Requires<ArgumentNullException>(consumer != null);
            Contract.Requires<ArgumentNullException>(model != null);

            licenseDataImporter = model;
            progressInformationConsumer = consumer;
        }
        #endregion

        #region Methods

        #region CommandBase Members

        public override void Execute()
        {
            try
            {
                // Subscribe progress bar component
                progressInformationConsumer.SubscribeProgressInformation(licenseDataImporter);
                // Runs after subscribing, so progress reported during the import reaches the
                // consumer.
                licenseDataImporter.ImportLicenseFiles();
            }
            catch (System.Exception e)
            {
                Logger.Error(e, "Failure while importing data.");
                // Plain throw keeps the original exception and its stack trace, so the caller
                // still sees the real failure.
                throw;
            }
            finally
            {
                // Unsubscribe progress bar component
                if (licenseDataImporter != null)
                {
                    progressInformationConsumer.UnsubscribeProgressInformation(licenseDataImporter);
                }
            }
        }

        #endregion


        #endregion
    }
}
