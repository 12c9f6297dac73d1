/*
 * Downloads recorded data from a Type1077 instrument and stores it in the local database, driven
 * by two UI commands. The download command runs a pipeline in order: an optional device-ready
 * query, the raw byte download, the transform into a result set, and integration into the
 * database. Each stage is skipped once cancellation is requested or when the stage before it
 * produced nothing. The cancel command signals the token source made for the current run. Progress
 * events from each service go to this view model's Progressing handlers, and the outcome is
 * reported through DataExchangeCommandCompletionChanged.
 */
#region Using Directives

using System;
using System.Diagnostics.Contracts;
using System.Threading;
using System.Windows.Input;
using QuareVel.Contracts.Command;
using QuareVel.DataExchange;
using QuareVel.DataExchange.ResultSet;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.Logging;
using QuareVel.Tap;
using QuareVel.Type1077.InstrumentCommand;
using QuareVel.Type1077.Properties;
using QuareVel.Type1077.Service;
using QuareVel.UserInterface;
using QuareVel.UserProfileManagement;
using QuareVel.ViewModel;
using Resources = QuareVel.Type1077.Properties.Resources;

#endregion

namespace QuareVel.Type1077.ViewModel
{
  /// <summary>
  /// Holds the state of a single download run in fields that both commands read, so a second
  /// download is refused while _isDownloadingData is set.
  /// </summary>
  public class InstrumentDataDownloadViewModel : ViewModelBase, IProvideProgressInformation
  {
    #region Class Members

    private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

    #endregion // Class Members

    // ********************************

    #region Fields

    private UnitOfWork _context;

    private ICommand _downloadInstrumentDataCommand;
    private ICommand _cancelDownloadInstrumentDataCommand;

    /// <summary>
    /// Replaced at the start of every run, so the cancel command always targets the most recent
    /// download.
    /// </summary>
    private CancellationTokenSource _cancellationTokenSource;
    private System.Threading.CancellationToken _cancellationToken;

    /// <summary>
    /// Set when a run starts and used to compute the total duration written to the event log when
    /// the run completes.
    /// </summary>
    private DateTime _overallDataDownloadStartTimeStamp;
    private bool _isDownloadingData;

    /// <summary>
    /// Exposed through DownloadedInstrumentData and kept after the run, including the partial bytes
    /// the download service holds when the download throws.
    /// </summary>
    private byte[] _downloadedRawData;
    private DataExchangeResultSet _downloadedDataResultSet;

    private Type1077Instrument _instrument;

    #endregion // Fields

    // ********************************

    #region Properties

    public DataExchangeResultSet RecentDataExchangeResultSet { get; set; }

    /// <summary>
    /// Get or set context.
    /// </summary>
    public UnitOfWork Context
    {
      get { return _context; }
      set
      {
        try
        {
          _context = value;
        }
        catch (System.Exception exception)
        {
          Logger.Error(exception, "Failure while setting context for {0}.", this.GetType().FullName);
          throw;
        }
      }
    }

    public byte[] DownloadedInstrumentData
    {
      get { return _downloadedRawData; }
    }

    public Type1077Instrument Instrument { get { return _instrument; } }

    #region DownloadInstrumentDataCommand

    public ICommand DownloadInstrumentDataCommand
    {
      get
      {
        // Created on first access and reused afterwards, so RaiseDataDownloadStatusChanged reports
        // this same instance as the command.
        return _downloadInstrumentDataCommand ?? (_downloadInstrumentDataCommand = new RelayCommand(DownloadAndIntegrateInstrumentDataAsync, IsDownloadInstrumentDataAvailable));
      }
    }

    /// <summary>
    /// A null or non-instrument parameter returns false, which disables the command as well as
    /// stopping a direct call.
    /// </summary>
    private bool IsDownloadInstrumentDataAvailable(object obj)
    {
      if (!(obj is Type1077Instrument))
        return false;

      if (_isDownloadingData)
        return false;

      return true;
    }

    /// <summary>
    /// Being async void, it must not let exceptions escape, so every failure is turned into a
    /// Failed or Cancelled completion event inside the method.
    /// </summary>
    private async void DownloadAndIntegrateInstrumentDataAsync(object obj)
    {
      Contract.Requires<ArgumentNullException>(obj != null);

      // The instrument is stored after the availability check, so a rejected call leaves the
      // device of a running download in place.
      if (!this.IsDownloadInstrumentDataAvailable(obj))
        return;
      this._instrument = obj as Type1077Instrument;

      this._cancellationTokenSource = new CancellationTokenSource();
      this._cancellationToken = this._cancellationTokenSource.Token;

      try
      {
        this._isDownloadingData = true;

        // Each run gets a new UnitOfWork and event log, so entries from an earlier run are not
        // mixed into this one.
        this.Context = new UnitOfWork();

        this.EventLog = EventLogHelper.Create();

        this._overallDataDownloadStartTimeStamp = DateTime.Now;

        // Cleared so that a failed or cancelled run does not leave the previous run's result set
        // visible.
        this.RecentDataExchangeResultSet = null;

        BinaryInstrumentCommand cmdDeviceReady = null;
        // Ask if the device can be accessed
        //
        if ((this._instrument.FirmwareBuildNumber ?? 0) > 7470)
        {
          cmdDeviceReady = InstrumentCommands.DeviceReady;
          Type1077CommandExecutionHelper.ExecuteCommand(this._instrument, cmdDeviceReady, this._cancellationToken, this.EventLog);
          if (cmdDeviceReady.ReceivedPayloadData.Count > 5)
          {
            // Reads the last two payload bytes as the status, so with an 8-byte payload it takes
            // bytes 6 and 7. The Count > 5 check requires at least 6 bytes.
            var deviceReadyStatus = BitConverter.ToUInt16(cmdDeviceReady.ReceivedPayloadData.ToArray(), cmdDeviceReady.ReceivedPayloadData.Count - sizeof(UInt16));
            cmdDeviceReady.ReceivedPayloadData.Clear();
            // A zero status, or any nonzero status the switch does not list, lets the download go
            // ahead.
            if (deviceReadyStatus != 0)
            {
              switch ((QuareVel.Type1077.DataPackage.CommandResultStatus)deviceReadyStatus)
              {
                case QuareVel.Type1077.DataPackage.CommandResultStatus.DEVICE_BUSY:
                  {
                    EventLogHelper.Add(this.EventLog, EventSeverity.Information, Resources.InstrumentPatientDataUpload_Device_Busy, null);
                    this.RaiseDataDownloadStatusChanged(this._downloadInstrumentDataCommand, CommandCompletionStatus.Cancelled);
                    // Returning here still runs the finally block, so _isDownloadingData is reset
                    // even though no download happened.
                    return;
                  }
                case QuareVel.Type1077.DataPackage.CommandResultStatus.NOT_LOGGED_IN:
                  {
                    EventLogHelper.Add(this.EventLog, EventSeverity.Information, Resources.InstrumentPatientDataUpload_Not_Logged_In, null);
                    this.RaiseDataDownloadStatusChanged(this._downloadInstrumentDataCommand, CommandCompletionStatus.Cancelled);
                    return;
                  }
              } // switch((QuareVel.Type1077.DataPackage.CommandResultStatus)deviceReadyStatus)
            } // if (deviceReadyStatus != 0)
          } // if (cmdDeviceReady.ReceivedPayloadData.Count > 5)
        }

        this._downloadedRawData = null;

        if (!this._cancellationToken.IsCancellationRequested)
        {
          var dataDownloadService = new DataDownloadService();
          try
          {
            // Adds the view model's current Progressing delegate to the service's event, so only
            // handlers registered at this moment get the service's progress.
            dataDownloadService.Progressing += this.Progressing;

            this._downloadedRawData = await dataDownloadService.DownloadDataAsync(this._instrument, this.EventLog, this._cancellationToken);
          }
          catch
          {
            // Keeps whatever the service had received before the failure, then rethrows so the
            // outer catch reports the run.
            this._downloadedRawData = dataDownloadService.InstrumentRawData;
            throw;
          }
          finally
          {
            dataDownloadService.Progressing -= this.Progressing;
          }
        }

        // Transform raw downloaded binary data into data sets
        this._downloadedDataResultSet = null;
        // A null download result, for example after cancellation before the download, skips the
        // transform and, through the null result set, the integration too.
        if (this._downloadedRawData != null
          && !this._cancellationToken.IsCancellationRequested)
        {
          var dataTransformationService = new DataTransformationService();
          try
          {
            dataTransformationService.Progressing += this.Progressing;

            this._downloadedDataResultSet = await dataTransformationService.TransformAsync(this._downloadedRawData, this.EventLog, this._cancellationToken, this._instrument);
            // Since foreign users are transient items they don't need to be saved
            if (this._downloadedDataResultSet != null)
              this._downloadedDataResultSet.UnregisterEntityType<User>();
          }
          finally
          {
            dataTransformationService.Progressing -= this.Progressing;
          }
        }

        // Import data sets into local database
        if (this._downloadedDataResultSet != null
            && !this._cancellationToken.IsCancellationRequested)
        {
          var instrumentDataIntegrationService = new InstrumentDataIntegrationService();
          try
          {
            instrumentDataIntegrationService.Progressing += this.Progressing;

            // Assigned before integration starts, so the result set stays available even if the
            // integration throws.
            this.RecentDataExchangeResultSet = this._downloadedDataResultSet;
            await instrumentDataIntegrationService.IntegrateDataExchangeResultSet(this._downloadedDataResultSet, this.EventLog, this._cancellationToken);
          }
          finally
          {
            instrumentDataIntegrationService.Progressing -= this.Progressing;
          }
        }

        var dataDownloadDuration = DateTime.Now.Subtract(this._overallDataDownloadStartTimeStamp);
        EventLogHelper.Add(this.EventLog,
                           EventSeverity.Information,
                           string.Format(Resources.InstrumentDataDownload_ReceivedAndProcessedData, dataDownloadDuration.TotalSeconds),
                           null);

        // Reached without an exception even when cancellation stopped later stages between steps,
        // in which case the run is still reported as Completed.
        this.RaiseDataDownloadStatusChanged(this._downloadInstrumentDataCommand, CommandCompletionStatus.Completed);
      }
      catch (System.Exception)
      {
        // The outcome depends on the token state, not on the exception type, so any exception
        // raised after a cancel request is reported as Cancelled.
        if (this._cancellationToken.IsCancellationRequested)
        {
          EventLogHelper.Add(this.EventLog,
                             EventSeverity.Error,
                             Resources.InstrumentDataDownload_Cancelled,
                             null);

          this.RaiseDataDownloadStatusChanged(this._downloadInstrumentDataCommand, CommandCompletionStatus.Cancelled);
        }
        else
        {
          EventLogHelper.Add(this.EventLog,
                             EventSeverity.Error,
                             Resources.InstrumentDataDownload_Failed,
                             null);

          this.RaiseDataDownloadStatusChanged(this._downloadInstrumentDataCommand, CommandCompletionStatus.Failed);
        }
      }
      finally
      {
        this._isDownloadingData = false;
      }
    }

    #endregion DownloadInstrumentDataCommand

    #region CancelDownloadInstrumentDataCommand

    public ICommand CancelDownloadInstrumentDataCommand
    {
      get
      {
        // Created lazily like the download command and guarded by the same shared state.
        return this._cancelDownloadInstrumentDataCommand ?? (this._cancelDownloadInstrumentDataCommand = new RelayCommand(this.CancelDataDownload, IsCancelDataDownloadAvailable));
      }
    }

    private bool IsCancelDataDownloadAvailable(object obj)
    {
      // True only while a run is active and its token has not yet been cancelled, so a second
      // cancel request is refused.
      if (this._isDownloadingData
        && this._cancellationToken != null
        && !this._cancellationToken.IsCancellationRequested)
        return true;

      return false;
    }

    private void CancelDataDownload(object obj)
    {
      // Repeats the availability check so a direct call outside the command binding is ignored as
      // well.
      if (!this.IsCancelDataDownloadAvailable(obj))
        return;

      try
      {
        // Mark cancellation in event log
        EventLogHelper.Add(base.EventLog, EventSeverity.Information,
          Resources.InstrumentDataDownload_Cancelling, null);

        // Signal cancellation of running import process
        if (this._cancellationTokenSource != null
          && this._cancellationToken != null)
          this._cancellationTokenSource.Cancel();
      }
      catch (ObjectDisposedException exception)
      {
        // Raised if the token source was disposed before Cancel ran. The error is only logged, so
        // the run continues.
        Logger.Error(exception, "Operation can't be cancelled since the operation has already been disposed.");
      }
      catch (AggregateException exception)
      {
        // Cancel throws AggregateException when registered callbacks fail. It is logged here and
        // not rethrown to the UI.
        Logger.Error(exception, "Failure while canceling data download");
      }
    }

    #endregion CancelDownloadInstrumentDataCommand

    #endregion // Properties

    // ********************************

    #region Constructor

    public InstrumentDataDownloadViewModel() { }

    #endregion // Constructor

    #region IProvideProgressInformation locals

    /// <summary>
    /// Used as the shared sink for the progress events of all three services in turn.
    /// </summary>
    public event EventHandler<ProgressingEventArgs> Progressing;

    /// <summary>
    /// A public delegate field rather than an event, so outside code can assign or invoke it
    /// directly as well as subscribe.
    /// </summary>
    public EventHandler<NotifyCommandCompletionEventArgs> DataExchangeCommandCompletionChanged;

    /// <summary>
    /// Returns silently when nobody is subscribed, and gives each handler its own event-args
    /// instance with the command and the completion status.
    /// </summary>
    private void RaiseDataDownloadStatusChanged(ICommand command, CommandCompletionStatus commandCompletionStatus)
    {
      if (this.DataExchangeCommandCompletionChanged != null)
      {
        // BeginInvoke runs the handlers on a thread-pool thread, so subscribers must marshal to
        // the UI thread themselves.
        foreach (EventHandler<NotifyCommandCompletionEventArgs> handler in this.DataExchangeCommandCompletionChanged.GetInvocationList())
        {
          handler.BeginInvoke(this, new NotifyCommandCompletionEventArgs(command, commandCompletionStatus, null), null, null);
        }
      }

    }

    #endregion IProvideProgressInformation locals

  }
}
