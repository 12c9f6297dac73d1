/*
 * Runs as a triggered command: it takes the instrument from the trigger's selection context and
 * asks the Type1077Manager to configure it, waiting for completion only when asked to. While the
 * configuration runs, the optional progress consumer is subscribed to the manager, and it is
 * unsubscribed afterwards on every path. Communication failures are logged and turned into a
 * ModelException for the caller.
 */
using System;
using System.Diagnostics.Contracts;
using QuareVel.Automaton.Command;
using QuareVel.Exception;
using QuareVel.InstrumentManagement;
using QuareVel.Logging;
using QuareVel.UserInterface;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.Type1077.Automaton
{
    /// <summary>
    /// Synchronizes the configuration of the instrument selected by the trigger.
    /// </summary>
    [CLSCompliant(false)]
    public class ConfigureInstrumentCommand : CommandBase
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create("ControllerFlow");

        private readonly Type1077Manager instrumentDataManager;
        private readonly bool waitForCompletion;
        private readonly IConsumeProgressInformation progressInformationConsumer;

        /// <param name="instrumentDataManager">The model.</param>
        /// <param name="waitForCompletion">When false the command returns once the configuration has started.</param>
        /// <param name="consumer">Shows the progress; may be null.</param>
        public ConfigureInstrumentCommand(Type1077Manager instrumentDataManager, bool waitForCompletion, IConsumeProgressInformation consumer)
        {
            Contract.Requires<ArgumentNullException>(instrumentDataManager != null);

            Name = "ConfigureInstrumentCommand";
            this.instrumentDataManager = instrumentDataManager;
            this.waitForCompletion = waitForCompletion;
            progressInformationConsumer = consumer;
        }

        public override void Execute()
        {
            // TriggerEventArgs may be missing or may carry a different context type; both cases
            // leave the variable null, and the command then does nothing.
            var intrumentTriggerContext = TriggerEventArgs == null ? null : TriggerEventArgs.TriggerContext as IntrumentSelectionTriggerContext;
            if (intrumentTriggerContext == null)
            {
                return;
            }

            try
            {
                // Subscribing before ConfigureInstrument lets the consumer see progress from the
                // start; the finally block below undoes it.
                if (progressInformationConsumer != null)
                {
                    progressInformationConsumer.SubscribeProgressInformation(instrumentDataManager);
                }

                instrumentDataManager.ConfigureInstrument(intrumentTriggerContext.Instrument, waitForCompletion);
            }
            catch (InstrumentCommunicationException ex)
            {
                Logger.Error(ex, "Failure while configuring the instrument.");
                // The caught exception is kept as the inner exception so its details stay
                // available; other exception types pass through unchanged.
                throw ExceptionFactory.Instance.CreateException<ModelException>(ex.Message, ex);
            }
            finally
            {
                // Runs after success, after the rethrow above and after any other exception, so
                // the consumer never stays subscribed to the manager.
                if (progressInformationConsumer != null)
                {
                    progressInformationConsumer.UnsubscribeProgressInformation(instrumentDataManager);
                }
            }
        }
    }
}
