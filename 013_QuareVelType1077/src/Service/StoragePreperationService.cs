/*
 * Works out which speech files on an instrument's external storage must be removed or added so
 * that it holds the required speech images, and records each decision through QueueForRemove and
 * QueueForAdd on the InstrumentStorage. The one public method checks its arguments, stores them in
 * fields, and then does the work on a background task. That task first scans the existing
 * directory entries for outdated speech files, then checks each required image by building its
 * file name and comparing file sizes, writing outcomes to the event log. It ends by failing the
 * task when the projected free space is not positive.
 */
using QuareVel.InstrumentManagement;
using QuareVel.Logging;
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Events;
using QuareVel.InstrumentManagement.SpeechFileManagement;
using QuareVel.UserInterface;
using QuareVel.Exception;
using QuareVel.DataExchange;
using QuareVel.Type1077.Properties;

namespace QuareVel.Type1077.Service
{
    /// <summary>
    /// Holds per-call state in fields, so each call to PrepareTransferSpeechFilesAsync overwrites
    /// what the previous call stored.
    /// </summary>
    internal class StoragePreperationService : IProvideProgressInformation
    {
        #region Constants and Fields

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        /// <summary>
        /// This token is only handed to StartNew and is never checked inside the task body.
        /// </summary>
        private CancellationToken _cancellationToken;
        private EventLog _eventLog;
        private InstrumentStorage _instrumentStorage;
        private IEnumerable<SpeechImage> _speechImages;

        #endregion

        #region Constructors and Destructors

        public StoragePreperationService()
        {
    
		}

        #endregion

        #region Events

        public event EventHandler<ProgressingEventArgs> Progressing;

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns without starting a task when speechImages is empty. Otherwise the returned task
        /// completes after all queueing is done, or faults with the logged exception.
        /// </summary>
        public async Task PrepareTransferSpeechFilesAsync
            (Instrument instrument, InstrumentStorage instrumentStorage,
              IEnumerable<SpeechImage> speechImages, CancellationToken cancellationToken, 
              EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(instrument != null, "instrument != null");
            Contract.Requires<ArgumentNullException>(instrumentStorage != null, "instrumentStorage != null");
			Contract.Requires<ArgumentNullException>(speechImages != null, "speechImages != null");
            Contract.Requires<ArgumentNullException>(eventLog != null, "eventLog != null");



            // The early return happens before any field is assigned, so an empty request leaves
            // the storage queues untouched.
            if (!speechImages.Any())
                return;

            _instrumentStorage = instrumentStorage;
            _speechImages = speechImages;
            _cancellationToken = cancellationToken;
            _eventLog = eventLog;

            // If the token is already cancelled before the task starts, the body never runs and
            // awaiting it throws a cancellation exception.
            await Task.Factory.StartNew((() =>
            {
                try
                {                  
                  // A missing, empty or unparsable setting leaves this false, because TryParse
                  // writes false when it fails.
                  bool forceUpdate = false;
                  try
                  {
                    var value = ConfigurationManager.AppSettings[ "ForceInstrumentSpeechUpdate" ];
                    if ( !string.IsNullOrEmpty( value ) )
                    {
                      // do not care about the result
                      bool.TryParse( value, out forceUpdate );
                    }
                  } // try
                  catch ( ConfigurationErrorsException )
                  {
                    // Do _not_ care
                  } // catch

                    // Fist of all check existing files on storage:
                    // Queue all existing speech files for removal for which a newer version of the same
                    // module and language is required.
                    foreach (var entry in _instrumentStorage.ExternalDirectoryEntries)
                    {
                        // Null entries and blank names are skipped, as is any name whose length is
                        // not exactly 12 characters.
                        if (entry == null)
                          continue;

                        if (string.IsNullOrWhiteSpace( entry.FileName ))
                          continue;

                        // Check for valid length of speech file names - 2 (FontModule name) + 2 (Language) + 4 (Version) + 4 (.DAT) = 12
                        if (entry.FileName.Length != 12)
                          continue;

                      // When forced, every 12-character entry is queued for removal, whatever its
                      // module, language or version.
                      if ( forceUpdate )
                      {
                        _instrumentStorage.QueueForRemove( entry );
                      } // if
                      else
                      {
                        // Reads the name as two characters of module, two of language and four
                        // digits of version. For example, "ABCD0003.DAT" with a required image
                        // AB/CD at version 5 is queued for removal because 5 > 3. Entries with no
                        // matching module and language, or with a non-numeric version field, are
                        // kept.
                        var speechFileModuleName = entry.FileName.Substring (0, 2);
                        var speechFileModuleLanguage = entry.FileName.Substring (2, 2);
                        uint speechFileModuleVersion;

                        // Returns True if vers string converts to an Unsigned Integer and conversion succeeded; otherwise, False. 
                        if (UInt32.TryParse (entry.FileName.Substring (4, 4), out speechFileModuleVersion) &&
                            speechImages.Any (si => string.CompareOrdinal (si.ModuleName, speechFileModuleName) == 0 &&
                                string.CompareOrdinal (si.Language, speechFileModuleLanguage) == 0 &&
                                si.Version > speechFileModuleVersion))
                        {
                            Logger.Debug ("Speech file {0} is not in the list of required speech files is queued for removal.",
                                entry.FileName);

                            _instrumentStorage.QueueForRemove (entry);
                        }
                      } // else
                    }

                    // Now check all speech file modules that do not exist on internal storage and if there are not they have to be added to a queue. 
                    foreach (var si in _speechImages)
                    {
                        // The name is built to the same layout the removal scan reads. Module
                        // "AB", language "CD" and version 7 give "ABCD0007.DAT", while a version
                        // above 9999 gives a 13-character name.
                        if (si == null)
                       		continue;

                        var speechFileName = new StringBuilder();
                        speechFileName.AppendFormat("{0}", si.ModuleName);
                        speechFileName.AppendFormat("{0}", si.Language);
                        speechFileName.AppendFormat("{0:0000}", si.Version);
                        speechFileName.Append(".DAT");

                        var speechFileNameWithImage = speechFileName.ToString();

                      if ( forceUpdate )
                      {
                        // Forced mode queues every image for adding without looking up the
                        // storage, so together with the forced removals all speech files are
                        // rewritten.
                        _instrumentStorage.QueueForAdd( si );
                        EventLogHelper.Add( _eventLog, QuareVel.Events.EventSeverity.Information,
                                            string.Format( Resources.SpeechFileSync_ForceUpdateSpeechFile,
                                                           speechFileNameWithImage, instrument.SerialNumber ) );
                        Logger.Debug( "Putting speech file {0} into queue for updates of instrument with serial {1} "
                                      + "since forcing speech file updates has been requested.",
                                      speechFileNameWithImage, instrument.SerialNumber );
                      } // if
                      else
                      {
                        // Determine the directory entry of the speech module
                        var dirEntry = _instrumentStorage.GetFile( speechFileNameWithImage );

                        // If speech file module is not on the instrument, it has to be copied to instrument.
                        if (dirEntry == null)
                        {
                            // A lookup that returns null means no entry has exactly this name,
                            // which also covers an older version being on storage under a
                            // different name.
                            Logger.Debug("Speech file {0} is not on the instrument storage and has been "
                                         + "queued for adding.",
                                         speechFileNameWithImage);
                            _instrumentStorage.QueueForAdd(si);
                            continue;
                        }

                        // If speech file module is on the instrument but has a different file size, we have to add it
                        // again to instrument.
                        if (si.SpeechImageBlob != null)
                        {
                          // The size comparison only happens when a blob is present. With no blob,
                          // an existing entry is reported as up to date.
                          var speechImageLength = si.SpeechImageBlob.ImageLength;
                          if ( dirEntry.FileSize != speechImageLength )
                          {
                            Logger.Debug( "Speech file {0} exist on the instrument but has a different file size "
                                          + "({1} bytes required / {2} bytes on storage).",
                                          speechFileNameWithImage, speechImageLength, dirEntry.FileSize );

                            Logger.Debug("Speech file {0} is not on the instrument storage and has been "
                                    + "queued for adding.",
                                    speechFileNameWithImage);

                            // A size mismatch both adds the required image and removes the
                            // existing entry. The continue then skips the up-to-date report
                            // further down.
                            _instrumentStorage.QueueForAdd(si);

                            Logger.Debug( "File size of speech file {0} doesn match with the required file size and has been queued for removal.",
                                          dirEntry.FileName );

                            _instrumentStorage.QueueForRemove( dirEntry );

                            EventLogHelper.Add( eventLog, QuareVel.Events.EventSeverity.Information,
                                                string.Format( Resources
                                                               .InstrumentConfigurationViewModel_InvalidSpeechFileSizeOnInstrument,
                                                               instrument.SerialNumber, dirEntry.FileName,
                                                               si.ModuleName, dirEntry.FileSize, speechImageLength ) );
                            continue;
                          } // if
                        } // if

                        // This is reached only when the file exists and either has no blob to
                        // compare or has the expected size.
                        EventLogHelper.Add(eventLog, 
                                           QuareVel.Events.EventSeverity.Information,
                                           string.Format(Resources.InstrumentConfigurationViewModel_SpeechFileUpToDate,
                                           instrument.SerialNumber,
                                           dirEntry.FileName,
                                           si.ModuleName));

                        Logger.Debug("Instrument with serial {0} contains latest speech file \"{1}\" for speech module {2} "
                                     + "and doesn't need to be synchronized.",
                                     instrument.SerialNumber,
                                     dirEntry.FileName,
                                     si.ModuleName);
                    } // else
                  } // foreach

                    // Check if the remaining space is enough after synchronization of speech files is done
                    var remainingFreeSpace = _instrumentStorage.CalculateFreeDiscSpaceAfterCommit();
                    // Zero remaining space counts as insufficient. requiredSpace adds the
                    // shortfall to the current free space. For example, 1000 bytes free and a
                    // remaining value of -200 give 1200 required.
                    if (remainingFreeSpace <= 0)
                    {
                        var freeSpaceOnStorage = _instrumentStorage.FreeStorageSpace;
                        var requiredSpace = _instrumentStorage.FreeStorageSpace + (remainingFreeSpace*-1);

                        var message = string.Format(Resources.InstrumentConfigurationViewModel_NotEnoughStorageForSpeechFiles, requiredSpace, freeSpaceOnStorage);
                        
                        EventLogHelper.Add(_eventLog, QuareVel.Events.EventSeverity.Information, message);
                        
                        // The event log entry is written before throwing, so it is kept even
                        // though the task faults.
                        throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(message);
                    }
                }
                catch (System.Exception ex)
                {
                    // Everything thrown in the body, including the storage-space exception, is
                    // logged here. throw then rethrows it with its original stack, so the await in
                    // the caller sees the same exception.
                    Logger.Error(ex, "An error occurred while preparing synchronization of speech files.");
                    throw;
                }
            }), _cancellationToken);
        }

        #endregion
    }
}
