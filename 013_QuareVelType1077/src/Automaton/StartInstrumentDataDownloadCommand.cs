/*
 * Command that pulls data from the instrument named in the trigger context through the
 * Type1077Manager. It runs only when the manager, the trigger arguments and an
 * IntrumentSelectionTriggerContext are all present, and otherwise does nothing. Communication
 * failures are rewrapped as ModelException with the same message, while other exceptions pass
 * through unchanged.
 */
using System;
using QuareVel.Automaton.Command;
using QuareVel.Exception;
using QuareVel.InstrumentManagement;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.Type1077.Automaton
{
    [CLSCompliant(false)]
    public class StartInstrumentDataDownloadCommand : CommandBase
    {
        private readonly Type1077Manager instrumentDataManager;

        public bool EraseFlash { get; protected set; }

        public StartInstrumentDataDownloadCommand(Type1077Manager instrumentDataManager, bool eraseFlash)
        {
            this.instrumentDataManager = instrumentDataManager;
            EraseFlash = eraseFlash;
        }

        public override void Execute()
        {
            if (instrumentDataManager != null && TriggerEventArgs != null)
            {
                var intrumentTriggerContext = TriggerEventArgs.TriggerContext as IntrumentSelectionTriggerContext;

                if (intrumentTriggerContext != null)
                {
                    try
                    {
                        // The erase flag given at construction is set on the manager before the
                        // download, so that call sees it.
                        instrumentDataManager.EraseFlashDataOnInstrument = EraseFlash;
                        instrumentDataManager.DownloadInstrumentData(intrumentTriggerContext.Instrument);
                        // Runs only if the download returned without throwing.
                        instrumentDataManager.EraseInstrumentFlash(intrumentTriggerContext.Instrument, true);
                    }
                    catch (InstrumentCommunicationException ex)
                    {
                        throw ExceptionFactory.Instance.CreateException<ModelException>(ex.Message, ex);
                    }
                }
            }
        }
    }
}
