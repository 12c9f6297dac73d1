/*
 * Imports firmware archives from a chosen folder, and optionally from all its subfolders, into the
 * database through one FirmwareImageImporter. The importer shares a single UnitOfWork, which is
 * saved once after every folder has been processed. Each StartImport resets the event log and
 * moves State from Processing to Completed, Failed or Cancelled; every state change raises
 * Changed, and the importer's progress events are forwarded as this object's Progressing events.
 * CancelImport only sets a flag that the import loop checks before each folder, so it can be
 * called from another thread while StartImport runs.
 */
using System;
using System.IO;
using System.Linq;
using QuareVel.DataExchange;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.InstrumentManagement.FirmwareManagement;
using QuareVel.Logging;
using QuareVel.Singleton;
using QuareVel.Type1077.Properties;
using QuareVel.UserInterface;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.Type1077.Firmware
{
    /// <summary>
    /// Imports the firmware images of a folder (*.firmware.ZIP archives, and those of its
    /// subfolders when asked) into the database, from where the configuration sends them to the
    /// instruments. One instance serves the whole program.
    /// </summary>
    [CLSCompliant(false)]
    public class FirmwareManager : IModel, IProvideProgressInformation
    {
        #region Fields

        private static readonly ILogger Logger = LogFactory.Instance.Create("FirmwareImport");

        /// <summary>
        /// Volatile because CancelImport may write it on another thread while the loop in
        /// StartImport reads it; the flag is reset at the start of each import.
        /// </summary>
        private volatile bool _cancelImport;

        #endregion

        #region Construction

        /// <summary>
        /// Private, so the instance is only reached through Instance; it starts Idle with an empty
        /// event log.
        /// </summary>
        private FirmwareManager()
        {
            State = ProcessState.Idle;
            EventLog = EventLogHelper.Create();
        }

        /// <summary>
        /// Gets the instance of the program.
        /// </summary>
        public static FirmwareManager Instance
        {
            get { return Singleton<FirmwareManager>.Instance; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the folder to import from.
        /// </summary>
        public string ImportFromFolder { get; set; }

        /// <summary>
        /// Gets or sets whether the subfolders are searched too.
        /// </summary>
        public bool SearchImportFolderRecursive { get; set; }

        /// <summary>
        /// Gets the state of the last import.
        /// </summary>
        public ProcessState State { get; private set; }

        /// <summary>
        /// Gets the event log of the last import.
        /// </summary>
        public EventLog EventLog { get; private set; }

        #endregion

        #region Events

        public event EventHandler<ModelChangedEventArgs> Changed;

        public event EventHandler<ProgressingEventArgs> Progressing;

        #endregion

        #region Methods

        /// <summary>
        /// Imports the firmware archives of <see cref="ImportFromFolder"/>.
        /// </summary>
        public void StartImport()
        {
            _cancelImport = false;
            EventLog = EventLogHelper.Create();
            SetState(ProcessState.Processing);
            EventLogHelper.Add(EventLog, EventSeverity.Information, Resources.FirmwareManager_Import_Searching);

            // A missing or empty folder ends the import as Failed without throwing and without
            // opening the database.
            if (string.IsNullOrEmpty(ImportFromFolder) || !Directory.Exists(ImportFromFolder))
            {
                EventLogHelper.Add(EventLog, EventSeverity.Error, Resources.FirmwareManager_FolderNotFound);
                SetState(ProcessState.Failed);
                return;
            }

            try
            {
                // The root folder always comes first; with recursion on, every subfolder at any
                // depth follows, e.g. a root holding A and A\B yields three folders.
                var folders = new[] { ImportFromFolder }.Concat(SearchImportFolderRecursive
                    ? Directory.GetDirectories(ImportFromFolder, "*", SearchOption.AllDirectories)
                    : new string[0]).ToList();
                EventLogHelper.Add(EventLog, EventSeverity.Detail, Resources.FirmwareManager_InspectingFiles);

                using (var context = new UnitOfWork())
                {
                    var importer = new FirmwareImageImporter { Context = context };
                    importer.Progressing += OnProgressing;
                    try
                    {
                        foreach (var folder in folders)
                        {
                            // Checked only between folders, so a folder already being imported
                            // finishes; returning here also skips context.Save below, while the
                            // using block still disposes the context.
                            if (_cancelImport)
                            {
                                EventLogHelper.Add(EventLog, EventSeverity.Warning, Resources.FirmwareManager_Import_canceled);
                                SetState(ProcessState.Cancelled);
                                return;
                            }

                            importer.ImportAllZippedFirmwareArchives(folder, EventLog);
                        }
                    }
                    finally
                    {
                        // Unhooked in finally so the handler is removed on success, cancellation
                        // and failure alike.
                        importer.Progressing -= OnProgressing;
                    }

                    // Saved once for all folders; an exception in any folder skips the save.
                    context.Save();
                }

                EventLogHelper.Add(EventLog, EventSeverity.Information, Resources.FirmwareManager_Import_completed);
                SetState(ProcessState.Completed);
            }
            catch (UnauthorizedAccessException ex)
            {
                // Access errors are logged and end as Failed without rethrowing, unlike the
                // catch-all below, which records the failure and then rethrows.
                Logger.Error(ex, "Failure while reading the firmware folder {0}.", ImportFromFolder);
                EventLogHelper.Add(EventLog, EventSeverity.Error, string.Format(Resources.FirmwareManager_FileAccessError, ex.Message), ex);
                SetState(ProcessState.Failed);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while importing firmware from {0}.", ImportFromFolder);
                EventLogHelper.Add(EventLog, EventSeverity.Error, Resources.FirmwareManager_FirmwareImageImportFailed, ex);
                SetState(ProcessState.Failed);
                throw;
            }
        }

        /// <summary>
        /// Stops a running import before its next folder.
        /// </summary>
        public void CancelImport()
        {
            _cancelImport = true;
        }

        /// <summary>
        /// Raises Changed with the current State; SetState calls it after every state change.
        /// </summary>
        public void Refresh()
        {
            if (Changed != null)
            {
                Changed(this, ModelChangedEventArgs.Create(State, ChangeType.ItemEdited));
            }
        }

        private void SetState(ProcessState state)
        {
            State = state;
            Refresh();
        }

        /// <summary>
        /// Forwards the importer's progress with this manager as sender, so subscribers never see
        /// the importer itself.
        /// </summary>
        private void OnProgressing(object sender, ProgressingEventArgs e)
        {
            if (Progressing != null)
            {
                Progressing(this, e);
            }
        }

        #endregion
    }
}
