/*
 * Command that imports speech files through a SpeechFileDataImporter and shows the import's
 * progress on the given consumer meanwhile. Execute attaches the consumer, runs the import, logs
 * and rethrows any failure, and detaches the consumer in a finally block. The consumer is
 * therefore detached whether Execute returns or throws.
 */
using System;
using System.Diagnostics.Contracts;
using QuareVel.Automaton.Command;
using QuareVel.DeviceCommunication;
using QuareVel.Logging;
using QuareVel.Type1077.SpeechFiles;
using QuareVel.UserInterface;

namespace QuareVel.Type1077.Automaton
{
    public class ImportSpeechFileCommand : CommandBase
    {
        #region Fields
        private readonly SpeechFileDataImporter speechFileDataImporter;
        private readonly IConsumeProgressInformation progressInformationConsumer;

        #endregion

        #region Consts
        private static readonly ILogger Logger = LogFactory.Instance.Create("ControllerFlow");
        #endregion 

        #region Constructors

        /// <summary>
        /// Both arguments must be non-null per the contract; the same importer and consumer serve
        /// every later Execute call.
        /// </summary>
        public ImportSpeechFileCommand(SpeechFileDataImporter model, IConsumeProgressInformation consumer)
        {
            Contract.Requires<ArgumentNullException>(model != null);
            Contract.Requires<ArgumentNullException>(consumer != null);

            speechFileDataImporter = model;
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
                progressInformationConsumer.SubscribeProgressInformation(speechFileDataImporter);
                // The import starts only after the subscription, so progress reported early in the
                // import still reaches the consumer.
                speechFileDataImporter.ImportSpeechFiles();                
            }
            catch (System.Exception e)
            {
                Logger.Error(e, "Failure while importing data.");
                // Plain throw keeps the original stack trace after logging.
                throw;
            }
            finally
            {
                // Unsubscribe progress bar component
                if (speechFileDataImporter != null)
                {
                    progressInformationConsumer.UnsubscribeProgressInformation(speechFileDataImporter);
                }
            }
        }

        #endregion


        #endregion
    }
}
