/*
 * Works through the storage's two queues in a fixed order on a thread-pool task. First every file
 * queued for removal is deleted with DeleteFile; then every speech image queued for addition is
 * sent with CopyToFile, as its first block followed by the image bytes. Cancellation throws
 * OperationCanceledException between files, and a communication failure is logged and rethrown,
 * which stops all remaining files. Empty speech images are skipped with a warning instead of
 * failing.
 */
namespace QuareVel.Type1077.Service
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using DataExchange;
    using QuareVel.DataExchange;
    using Events;
    using InstrumentCommand;
    using Logging;
    using UserInterface;

    /// <summary>
    /// Carries out the changes queued on an instrument's external storage: removes the files
    /// queued for removal, then copies the speech files queued for addition.
    /// </summary>
    internal class StorageSynchronizationService : IProvideProgressInformation
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        public event EventHandler<ProgressingEventArgs> Progressing;

        /// <summary>
        /// Removes and copies the queued files.
        /// </summary>
        /// <exception cref="InvalidOperationException">A file couldn't be removed or copied.</exception>
        public async Task SyncFilesAsync(Type1077Instrument instrument, InstrumentStorage instrumentStorage, CancellationToken cancellationToken, EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(instrument != null, "instrument != null");
            Contract.Requires<ArgumentNullException>(instrumentStorage != null, "instrumentStorage != null");
            Contract.Requires<ArgumentNullException>(eventLog != null, "eventLog != null");

            // The await passes any exception thrown inside the task on to the caller.
            await Task.Factory.StartNew(
                () =>
                {
                    foreach (var file in instrumentStorage.GetFilesQueuedForRemoval())
                    {
                        // Checked before each file, so a file already being sent isn't interrupted
                        // here.
                        cancellationToken.ThrowIfCancellationRequested();
                        try
                        {
                            // The command payload is the instrument-side name from
                            // InstrumentStorage.GetInstrumentFileName, not the stored file name
                            // itself.
                            Type1077CommandExecutionHelper.ExecuteCommand(instrument, InstrumentCommands.DeleteFile, cancellationToken, eventLog, InstrumentStorage.GetInstrumentFileName(file.FileName), null, Progressing);
                            EventLogHelper.Add(eventLog, EventSeverity.Information, string.Format(Properties.Resources.InstrumentConfigurationViewModel_RemovedFile, file.FileName));
                        }
                        catch (InstrumentCommunicationException ex)
                        {
                            Logger.Error(ex, "Failure while removing file {0} from the instrument.", file.FileName);
                            EventLogHelper.Add(eventLog, EventSeverity.Error, string.Format(Properties.Resources.InstrumentConfigurationViewModel_FileDeletionFailure, file.FileName), ex);
                            // Rethrowing ends both loops, so no speech file is copied after a
                            // failed removal.
                            throw;
                        }
                    }

                    foreach (var speechImage in instrumentStorage.GetSpeechImageFilesForAddition())
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                        // The name built from module, language and version is used only in the log
                        // entries.
                        var fileName = InstrumentStorage.GetSpeechFileName(speechImage.ModuleName, speechImage.Language, speechImage.Version);
                        // A missing blob, a missing image or a zero-length image is skipped, so
                        // the remaining files are still processed.
                        if (speechImage.SpeechImageBlob == null || speechImage.SpeechImageBlob.Image == null || speechImage.SpeechImageBlob.Image.Length == 0)
                        {
                            EventLogHelper.Add(eventLog, EventSeverity.Warning, string.Format(Properties.Resources.InstrumentConfigurationViewModel_SkippingEmptySpeechFile, fileName));
                            continue;
                        }

                        EventLogHelper.Add(eventLog, EventSeverity.Information, string.Format(Properties.Resources.Type1077Manager_CopyMissingSpeechImages_SendingSpeechFile, fileName));
                        // The payload starts with the block from GetFirstSpeechImageBlock and
                        // continues with the whole image, e.g. a 1,000-byte image adds 1,000 bytes
                        // after that block.
                        var fileData = new List<byte>(InstrumentStorage.GetFirstSpeechImageBlock(speechImage));
                        fileData.AddRange(speechImage.SpeechImageBlob.Image);
                        try
                        {
                            Type1077CommandExecutionHelper.ExecuteCommand(instrument, InstrumentCommands.CopyToFile, cancellationToken, eventLog, fileData.ToArray(), null, Progressing);
                            EventLogHelper.Add(eventLog, EventSeverity.Information, string.Format(Properties.Resources.InstrumentConfigurationViewModel_CopiedSpeechFile, fileName));
                        }
                        catch (InstrumentCommunicationException ex)
                        {
                            Logger.Error(ex, "Failure while copying file {0} to the instrument.", fileName);
                            EventLogHelper.Add(eventLog, EventSeverity.Error, string.Format(Properties.Resources.InstrumentConfigurationViewModel_SpeechFileCopyFailed, fileName), ex);
                            // Only InstrumentCommunicationException is logged here; other
                            // exceptions from the command pass through without an entry.
                            throw;
                        }
                    }
                },
                cancellationToken);
        }
    }
}
