/*
 * Coordinates instrument search, reconnection, configuration upload, data download and data upload
 * by handing each one to a child view model and wrapping that child's commands. One OperationMode
 * field gates the work: the start checks for search, reconnect, configuration, download and upload
 * require Empty, each cancel check requires its matching mode, and the children's completion or
 * cancel events set it back to Empty. Each started operation replaces the base EventLog, and
 * completion handlers merge the child's event entries into it before raising this class's own
 * Completed or Canceled delegates asynchronously. That event log and the download child's data
 * feed the support file, and a separate command launches an external remote control program for an
 * instrument's port.
 */
namespace QuareVel.Type1077.ViewModel
{
  using System;
  using System.Linq;
  using System.Windows.Input;
  using System.Diagnostics.Contracts;
  using System.Threading;
  using System.Collections.ObjectModel;
  using System.ComponentModel;

  using QuareVel.UserInterface;
  using QuareVel.DataPersistence;
  using QuareVel.ViewModel;
  using QuareVel.DataExchange;
  using QuareVel.Contracts.Command;
  using QuareVel.Events;
  using QuareVel.PersistenceLayer;
  using QuareVel.InstrumentManagement;
  using QuareVel.Communication;
  using QuareVel.DeviceCommunication.Channel;
  using QuareVel.DataExchange.ResultSet;
  using QuareVel.Type1077.PersistenceLayer;
  using QuareVel.Type1077.Service;
  using QuareVel.Type1077.Channel;
  using QuareVel.SystemConfiguration;
  using QuareVel.Logging;
  using QuareVel.CustomerSupport;
  using QuareVel.Tap;

  public class InstrumentDataExchangeViewModel : ViewModelBase, IProvideProgressInformation
  {
    private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

    /// <summary>
    /// A new value is pushed to all five child view models so they run in the same mode; assigning
    /// the current value again returns early and leaves the children untouched.
    /// </summary>
    public override bool? IsAsync
    {
      get
      {
        return base.IsAsync;
      }
      set
      {
        if (base.IsAsync == value)
        {
          return;
        }

        base.IsAsync = value;
        this._instrumentDataDownloadViewModel.IsAsync = base.IsAsync;
        this._instrumentConfigurationViewModel.IsAsync = base.IsAsync;
        this._instrumentDataUploadViewModel.IsAsync = base.IsAsync;
        this._instrumentSearchViewModel.IsAsync = base.IsAsync;
        this._instrumentReconnectionViewModel.IsAsync = base.IsAsync;
      }
    }

    public string SupportFileName
    {
      get;
      private set;
    }

    /// <summary>
    /// Replaced by a new SupportFile on each ProvideSupportFile call that gets past its parameter
    /// checks, and kept even when packing throws, so it can hold a partly built file.
    /// </summary>
    public SupportFile SupportFile
    {
      get;
      private set;
    }

    #region IProvideProgressInformation (Implementation)

    /// <summary>
    /// Raised through OnProgressing for progress that the configuration, download and upload
    /// children report, with the reporting child as sender.
    /// </summary>
    public event EventHandler<ProgressingEventArgs> Progressing;

    #endregion

    private UnitOfWork _context;

    public UnitOfWork Context
    {
      get
      {
        return this._context;
      }

      // The field is assigned before both factories are registered, so if registration throws, the
      // exception is logged with this type's full name and rethrown while Context already returns
      // the new value.
      set
      {
        try
        {
          this._context = value;

          this._context.Register<IApplicationModelContext>(this._applicationContextFactory);
          this._context.Register<IType1077Context>(_type1077ContextFactory);
        }
        catch (Exception exception)
        {
          Logger.Error(exception, "Failure while setting context for plugin {0}.", this.GetType().FullName);

          throw;
        }
      }
    }

    private ObservableCollection<IClient> _connectedInstruments;

    public ObservableCollection<IClient> ConnectedInstruments
    {
      get
      {
        return this._connectedInstruments;
      }

      // Changing and changed notifications surround the swap, so bindings follow a replaced
      // collection instance and not only changes to its items.
      private set
      {
        this.NotifyPropertyChanging(() => this.ConnectedInstruments);

        this._connectedInstruments = value;

        this.NotifyPropertyChanged(() => this.ConnectedInstruments);
      }
    }

    /// <summary>
    /// Set to null when a reconnect starts and filled only when the reconnection search finds an
    /// instrument with the requested serial number; otherwise it stays null.
    /// </summary>
    public IClient ReconnectedInstrument
    {
      get;
      private set;
    }

    /// <summary>
    /// Read from the download child on each access, so it follows the child's latest result set.
    /// </summary>
    public DataExchangeResultSet RecentDataExchangeResultSet
    {
      get
      {
        var downloadViewModel = this._instrumentDataDownloadViewModel;
        if (downloadViewModel == null)
        {
          return(null);
        }

        return(downloadViewModel.RecentDataExchangeResultSet);
      }
    }

    private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
    private readonly UnitOfWorkFactory<IType1077Context> _type1077ContextFactory;
    /// <summary>
    /// Serial number passed to ReconnectInstrument, used once the reconnection search completes to
    /// pick the matching instrument.
    /// </summary>
    private string _reconnectInstrumentSerial;
    private readonly InstrumentSearchViewModel _instrumentSearchViewModel;
    /// <summary>
    /// A second search view model used only for reconnection; its PropertyChanged is not
    /// subscribed, so its results never replace ConnectedInstruments.
    /// </summary>
    private readonly InstrumentSearchViewModel _instrumentReconnectionViewModel;
    private readonly InstrumentConfigurationViewModel _instrumentConfigurationViewModel;
    private readonly InstrumentDataDownloadViewModel _instrumentDataDownloadViewModel;
    private readonly InstrumentDataUploadViewModel _instrumentDataUploadViewModel;
    /// <summary>
    /// Created anew on each ProvideSupportFile call that gets past its parameter checks, and its
    /// token is passed to the dump and pack steps.
    /// </summary>
    private CancellationTokenSource _cancellationTokenSource;
    /// <summary>
    /// Starts as Empty, the first enum member and so the field's default value.
    /// </summary>
    private OperationMode _currentOperationMode;

    public InstrumentDataExchangeViewModel(IDialogService dialogService, UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory, UnitOfWorkFactory<IType1077Context> type1077ContextFactory)
    {
      Contract.Requires<ArgumentNullException>(applicationContextFactory != null);
      Contract.Requires<ArgumentNullException>(type1077ContextFactory != null);

      this._applicationContextFactory = applicationContextFactory;
      this._type1077ContextFactory = type1077ContextFactory;

      // The general search child drives ConnectedInstruments: its completion and cancel events
      // reset the mode, and its PropertyChanged keeps the mirrored collection current.
      this._instrumentSearchViewModel = new InstrumentSearchViewModel(dialogService, applicationContextFactory);
      this._instrumentSearchViewModel.InstrumentSearchCompleted += this.OnInstrumentSearchCompleted;
      this._instrumentSearchViewModel.InstrumentSearchCanceled += this.OnInstrumentSearchCanceled;
      this._instrumentSearchViewModel.PropertyChanged += this.OnInstrumentSearchViewModelPropertyChanged;
      // Read once here; later replacements arrive through
      // OnInstrumentSearchViewModelPropertyChanged.
      this.ConnectedInstruments = this._instrumentSearchViewModel.ConnectedInstruments;

      this._instrumentReconnectionViewModel = new InstrumentSearchViewModel(dialogService, applicationContextFactory);
      this._instrumentReconnectionViewModel.InstrumentSearchCompleted += this.OnInstrumentReconnectionCompleted;
      this._instrumentReconnectionViewModel.InstrumentSearchCanceled += this.OnInstrumentReconnectionCanceled;

      this._instrumentConfigurationViewModel = new InstrumentConfigurationViewModel(applicationContextFactory, type1077ContextFactory);
      // The three data-exchange children share OnProgressing, but each has its own completion
      // handler, which maps its status to its own pair of delegates.
      this._instrumentConfigurationViewModel.Progressing += this.OnProgressing;
      this._instrumentConfigurationViewModel.DataExchangeCommandCompletionChanged += this.OnConfigurationUploadStatusChanged;

      this._instrumentDataDownloadViewModel = new InstrumentDataDownloadViewModel();
      this._instrumentDataDownloadViewModel.Progressing += this.OnProgressing;
      this._instrumentDataDownloadViewModel.DataExchangeCommandCompletionChanged += this.OnDataDownloadCompletionStatusChanged;

      this._instrumentDataUploadViewModel = new InstrumentDataUploadViewModel();
      this._instrumentDataUploadViewModel.Progressing += this.OnProgressing;
      this._instrumentDataUploadViewModel.DataExchangeCommandCompletionChanged += this.OnDataUploadCompletionStatusChanged;

      // The SupportUsbOnly setting decides which channel is active. No enables only the serial
      // channel and Yes enables only the USB channel. Any other value leaves both inactive.
      CommunicationChannelProvider.Instance.Activate<SerialCommunicationChannel>(SystemConfigurationManager.Instance.SupportUsbOnly == SupportUsb.No);
      CommunicationChannelProvider.Instance.Activate<UniversalSerialBusChannel>(SystemConfigurationManager.Instance.SupportUsbOnly == SupportUsb.Yes);
    }

    /// <summary>
    /// Declared as public delegate fields; each handler copies the field into a local before the
    /// null check and BeginInvoke, so an unsubscribe between the two cannot lead to a call on null.
    /// </summary>
    public EventHandler InstrumentSearchCompleted;

    public EventHandler InstrumentSearchCanceled;

    public EventHandler ReconnectInstrumentRequestCompleted;

    public EventHandler ReconnectInstrumentRequestCanceled;

    public EventHandler ConfigurationDataUploadCompleted;

    public EventHandler ConfigurationDataUploadCanceled;

    public EventHandler DataDownloadCompleted;

    public EventHandler DataDownloadCanceled;

    public EventHandler DataUploadCompleted;

    public EventHandler DataUploadCanceled;

    /// <summary>
    /// Each member other than Empty marks one running operation; start checks require Empty and
    /// cancel checks require the matching member.
    /// </summary>
    internal enum OperationMode
    {
      Empty,
      SearchingInstruments,
      ReconnectingInstrument,
      SynchronizingConfiguration,
      DownloadingData,
      UploadingData,
    }

    private bool IsInstrumentSearchAvailable(object obj)
    {
      // Available only while idle and while the search child's own command can execute; the child
      // is asked with a null parameter whatever obj holds.
      return ((this._currentOperationMode == OperationMode.Empty) &&
              (this._instrumentSearchViewModel != null) &&
              (this._instrumentSearchViewModel.SearchConnectedInstrumentsCommand != null) &&
              (this._instrumentSearchViewModel.SearchConnectedInstrumentsCommand.CanExecute(null)));
    }

    private void SearchInstruments(object obj)
    {
      // Execute can be called without a prior CanExecute, so availability is checked again here
      // before any state changes.
      if (IsInstrumentSearchAvailable(null) == false)
      {
        return;
      }

      // A fresh event log for this operation; the completion handlers later append the child's
      // entries to it, and ProvideSupportFile attaches it.
      this.EventLog = EventLogHelper.Create();

      this._currentOperationMode = OperationMode.SearchingInstruments;
      // Only an exact string equal to Remote, compared case-sensitively, switches to serial-only;
      // for example, remote in lower case or a non-string parameter keeps the current channel
      // activation. Neither search handler restores the channels afterwards, so serial-only stays
      // active after a Remote search.
      if ((obj != null) && (obj.GetType() == typeof(string)) && ((string)obj == "Remote"))
      {
        CommunicationChannelProvider.Instance.Activate<UniversalSerialBusChannel>(false);
        CommunicationChannelProvider.Instance.Activate<SerialCommunicationChannel>(true);
      }

      // obj is forwarded unchanged, so the child also receives the Remote marker.
      this._instrumentSearchViewModel.SearchConnectedInstrumentsCommand.Execute(obj);
    }

    private bool IsCancelInstrumentSearchAvailable(object obj)
    {
      // Cancel is offered only while this class's own mode says a search is running and the
      // child's cancel command also accepts the parameter.
      return ((this._currentOperationMode == OperationMode.SearchingInstruments) &&
              (this._instrumentSearchViewModel != null) &&
              (this._instrumentSearchViewModel.CancelSearchConnectedInstrumentsCommand != null) &&
              (this._instrumentSearchViewModel.CancelSearchConnectedInstrumentsCommand.CanExecute(obj)));
    }

    private void CancelInstrumentSearch(object obj)
    {
      if (IsCancelInstrumentSearchAvailable(obj))
      {
        this._instrumentSearchViewModel.CancelSearchConnectedInstrumentsCommand.Execute(obj);
      }
    }

    private void OnInstrumentSearchViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e == null)
      {
        return;
      }

      // Matching by name works because this class and the search child name their collection
      // property the same; any other property change is ignored.
      if (e.PropertyName == ViewModelPropertyUtility.GetName(() => this.ConnectedInstruments))
      {
        this.ConnectedInstruments = this._instrumentSearchViewModel.ConnectedInstruments;
      }
    }

    private void OnInstrumentSearchCompleted(object sender, EventArgs e)
    {
      // The mode returns to Empty before subscribers are queued, so a subscriber can start the
      // next operation at once.
      this._currentOperationMode = OperationMode.Empty;

      var handler = this.InstrumentSearchCompleted;
      if (handler != null)
      {
        // BeginInvoke queues the subscribers to run asynchronously, so this handler returns
        // without waiting for them; the sender they see is this class, not the child.
        handler.BeginInvoke(this, e, null, null);
      }
    }

    private void OnInstrumentSearchCanceled(object sender, EventArgs e)
    {
      this._currentOperationMode = OperationMode.Empty;

      var handler = this.InstrumentSearchCanceled;
      if (handler != null)
      {
        // Unlike the completion path, the child's sender is passed on unchanged here.
        handler.BeginInvoke(sender, e, null, null);
      }
    }

    private bool IsReConnectInstrumentAvailable(object obj)
    {
      // Requires a non-empty string serial number; a non-string parameter becomes null through the
      // as cast and fails the check.
      return ((this._currentOperationMode == OperationMode.Empty) &&
              (this._instrumentReconnectionViewModel != null) &&
              (this._instrumentReconnectionViewModel.SearchConnectedInstrumentsCommand != null) &&
              (!string.IsNullOrEmpty(obj as string)) &&
              (this._instrumentReconnectionViewModel.SearchConnectedInstrumentsCommand.CanExecute(null)));
    }

    private void ReconnectInstrument(object obj)
    {
      if (IsReConnectInstrumentAvailable(obj) == false)
      {
        return;
      }

      // Cleared first, so a match from an earlier reconnect cannot be mistaken for the result of
      // this one.
      this.ReconnectedInstrument = null;

      this._reconnectInstrumentSerial = obj as string;

      this.EventLog = EventLogHelper.Create();

      this._currentOperationMode = OperationMode.ReconnectingInstrument;
      // The search runs without a parameter; the serial filter is applied only afterwards, in
      // OnInstrumentReconnectionCompleted.
      this._instrumentReconnectionViewModel.SearchConnectedInstrumentsCommand.Execute(null);
    }

    private void OnInstrumentReconnectionCompleted(object sender, EventArgs e)
    {
      this._currentOperationMode = OperationMode.Empty;

      // Worked example: after ReconnectInstrument with ABC123, a search that returns serials ABC12
      // and ABC123 yields the second one. CompareOrdinal is case-sensitive, so abc123 would not
      // match and ReconnectedInstrument would stay null; if several instruments share the serial,
      // the first one wins.
      var instrument = this._instrumentReconnectionViewModel
                           .ConnectedInstruments
                           .FirstOrDefault(i =>
                                           String.CompareOrdinal(i.SerialNumber, this._reconnectInstrumentSerial) == 0);

      if (instrument != null)
      {
        this.ReconnectedInstrument = instrument;
      }

      // Completed is raised even when no instrument matched, so subscribers must check
      // ReconnectedInstrument for null.
      var handler = this.ReconnectInstrumentRequestCompleted;
      if (handler != null)
      {
        handler.BeginInvoke(this, e, null, null);
      }
    }

    private void OnInstrumentReconnectionCanceled(object sender, EventArgs e)
    {
      this._currentOperationMode = OperationMode.Empty;

      var handler = this.ReconnectInstrumentRequestCanceled;
      if (handler != null)
      {
        handler.BeginInvoke(this, e, null, null);
      }
    }

    private bool IsUploadInstrumentConfigurationAvailable(object obj)
    {
      // Configuration upload needs a non-null parameter, idle mode, and a child command that
      // accepts that same parameter.
      return ((this._currentOperationMode == OperationMode.Empty) &&
              (obj != null) &&
              (this._instrumentConfigurationViewModel != null) &&
              (this._instrumentConfigurationViewModel.UploadInstrumentConfigurationCommand != null) &&
              (this._instrumentConfigurationViewModel.UploadInstrumentConfigurationCommand.CanExecute(obj)));
    }

    private void UploadInstrumentConfiguration(object obj)
    {
      if (IsUploadInstrumentConfigurationAvailable(obj) == false)
      {
        return;
      }

      this.EventLog = EventLogHelper.Create();

      // The mode is set before the child runs, so the other start commands report unavailable
      // until the child's completion event resets it.
      this._currentOperationMode = OperationMode.SynchronizingConfiguration;
      this._instrumentConfigurationViewModel.UploadInstrumentConfigurationCommand.Execute(obj);
    }

    private bool IsCancelInstrumentConfigurationAvailable(object obj)
    {
      return ((this._currentOperationMode == OperationMode.SynchronizingConfiguration) &&
              (this._instrumentConfigurationViewModel != null) &&
              (this._instrumentConfigurationViewModel.CancelUploadInstrumentConfigurationCommand != null) &&
              (this._instrumentConfigurationViewModel.CancelUploadInstrumentConfigurationCommand.CanExecute(obj)));
    }

    private void CancelInstrumentConfiguration(object obj)
    {
      if (IsCancelInstrumentConfigurationAvailable(obj) == false)
      {
        return;
      }

      // The mode is reset here before the child cancels; the child's completion event, if raised,
      // resets it again.
      this._currentOperationMode = OperationMode.Empty;
      this._instrumentConfigurationViewModel.CancelUploadInstrumentConfigurationCommand.Execute(obj);
    }

    private void OnProgressing(object sender, ProgressingEventArgs e)
    {
      if (this.Progressing == null)
      {
        return;
      }

      // Progress reaches subscribers asynchronously, with the original child as sender instead of
      // this class.
      this.Progressing.BeginInvoke(sender, e, null, null);
    }

    private void OnConfigurationUploadStatusChanged(object sender, NotifyCommandCompletionEventArgs e)
    {
      // The mode is reset and the child's event entries are merged before e is checked, so even a
      // null argument leaves this class idle with the log updated.
      this._currentOperationMode = OperationMode.Empty;
      if ((this._instrumentConfigurationViewModel != null) && (this._instrumentConfigurationViewModel.EventLog != null))
      {
        var eventInformations = this._instrumentConfigurationViewModel.EventLog.EventInformations;
        if (eventInformations != null)
        {
          this.EventLog.AddRange(eventInformations);
        }
      }

      if (e == null)
      {
        return;
      }

      // Only Completed and Cancelled raise delegates; any other status ends the operation without
      // notifying subscribers.
      switch (e.Status)
      {
      case CommandCompletionStatus.Completed:
        {
          var handler = this.ConfigurationDataUploadCompleted;
          if (handler != null)
          {
            handler.BeginInvoke(this, e, null, null);
          }
        }
        break;

      case CommandCompletionStatus.Cancelled:
        {
          var handler = this.ConfigurationDataUploadCanceled;
          if (handler != null)
          {
            handler.BeginInvoke(this, e, null, null);
          }
        }
        break;
      }
    }

    private bool IsDownloadInstrumentDataAvailable(object obj)
    {
      return ((this._currentOperationMode == OperationMode.Empty) &&
              (obj != null) &&
              (this._instrumentDataDownloadViewModel != null) &&
              (this._instrumentDataDownloadViewModel.DownloadInstrumentDataCommand != null) &&
              (this._instrumentDataDownloadViewModel.DownloadInstrumentDataCommand.CanExecute(obj)));
    }

    private void DownloadInstrumentData(object obj)
    {
      if (IsDownloadInstrumentDataAvailable(obj) == false)
      {
        return;
      }

      this.EventLog = EventLogHelper.Create();

      this._currentOperationMode = OperationMode.DownloadingData;
      this._instrumentDataDownloadViewModel.DownloadInstrumentDataCommand.Execute(obj);
    }

    private void OnDataDownloadCompletionStatusChanged(object sender, NotifyCommandCompletionEventArgs e)
    {
      // Same sequence as the configuration handler: reset the mode, merge the download child's
      // entries, then map the status to DataDownloadCompleted or DataDownloadCanceled.
      this._currentOperationMode = OperationMode.Empty;
      if ((this._instrumentDataDownloadViewModel != null) && (this._instrumentDataDownloadViewModel.EventLog != null))
      {
        var eventInformations = this._instrumentDataDownloadViewModel.EventLog.EventInformations;
        if (eventInformations != null)
        {
          this.EventLog.AddRange(eventInformations);
        }
      }

      if (e == null)
      {
        return;
      }

      switch (e.Status)
      {
      case CommandCompletionStatus.Completed:
        {
          var handler = this.DataDownloadCompleted;
          if (handler != null)
          {
            handler.BeginInvoke(this, e, null, null);
          }
        }
        break;

      case CommandCompletionStatus.Cancelled:
        {
          var handler = this.DataDownloadCanceled;
          if (handler != null)
          {
            handler.BeginInvoke(this, e, null, null);
          }
        }
        break;
      }
    }

    private bool IsCancelDataDownloadAvailable(object obj)
    {
      // Cancel is offered only while a download is marked as running here and the child's cancel
      // command accepts the parameter.
      return ((this._currentOperationMode == OperationMode.DownloadingData) &&
              (this._instrumentDataDownloadViewModel != null) &&
              (this._instrumentDataDownloadViewModel.CancelDownloadInstrumentDataCommand != null) &&
              (this._instrumentDataDownloadViewModel.CancelDownloadInstrumentDataCommand.CanExecute(obj)));
    }

    private void CancelDataDownload(object obj)
    {
      if (IsCancelDataDownloadAvailable(obj) == false)
      {
        return;
      }

      // The mode is cleared before the child's cancel runs, so new operations become available at
      // once.
      this._currentOperationMode = OperationMode.Empty;
      this._instrumentDataDownloadViewModel.CancelDownloadInstrumentDataCommand.Execute(obj);
    }

    private bool IsUploadInstrumentDataAvailable(object obj)
    {
      return ((this._currentOperationMode == OperationMode.Empty) &&
              (obj != null) &&
              (this._instrumentDataUploadViewModel != null) &&
              (this._instrumentDataUploadViewModel.UploadInstrumentDataCommand != null) &&
              (this._instrumentDataUploadViewModel.UploadInstrumentDataCommand.CanExecute(obj)));
    }

    private void UploadInstrumentData(object obj)
    {
      // Replaces the event log and marks the upload as running before the child's upload command
      // runs with the same parameter.
      this.EventLog = EventLogHelper.Create();

      this._currentOperationMode = OperationMode.UploadingData;
      this._instrumentDataUploadViewModel.UploadInstrumentDataCommand.Execute(obj);
    }

    private void OnDataUploadCompletionStatusChanged(object sender, NotifyCommandCompletionEventArgs e)
    {
      // Same handling as for the download child, applied to the upload child's log and the
      // DataUpload delegates.
      this._currentOperationMode = OperationMode.Empty;
      if ((this._instrumentDataUploadViewModel != null) && (this._instrumentDataUploadViewModel.EventLog != null))
      {
        var eventInformations = this._instrumentDataUploadViewModel.EventLog.EventInformations;
        if (eventInformations != null)
        {
          this.EventLog.AddRange(eventInformations);
        }
      }

      if (e == null)
      {
        return;
      }

      switch (e.Status)
      {
      case CommandCompletionStatus.Completed:
        {
          var handler = this.DataUploadCompleted;
          if (handler != null)
          {
            handler.BeginInvoke(this, e, null, null);
          }
        }
        break;

      case CommandCompletionStatus.Cancelled:
        {
          var handler = this.DataUploadCanceled;
          if (handler != null)
          {
            handler.BeginInvoke(this, e, null, null);
          }
        }
        break;
      }
    }

    /// <summary>
    /// Each command below is created on first read and cached in its field, so every reader gets
    /// the same RelayCommand instance.
    /// </summary>
    private ICommand _searchConnectedInstrumentsCommand;

    public ICommand SearchConnectedInstrumentsCommand
    {
      get
      {
        return(this._searchConnectedInstrumentsCommand ?? (this._searchConnectedInstrumentsCommand = new RelayCommand(this.SearchInstruments,
                                                                                                                      this.IsInstrumentSearchAvailable)));
      }
    }

    private ICommand _reconnectInstrumentCommand;

    public ICommand ReconnectInstrumentCommand
    {
      get
      {
        return(this._reconnectInstrumentCommand ?? (this._reconnectInstrumentCommand = new RelayCommand(this.ReconnectInstrument,
                                                                                                        this.IsReConnectInstrumentAvailable)));
      }
    }

    private ICommand _cancelSearchConnectedInstrumentsCommand;

    public ICommand CancelSearchConnectedInstrumentsCommand
    {
      get
      {
        return(this._cancelSearchConnectedInstrumentsCommand ?? (this._cancelSearchConnectedInstrumentsCommand = new RelayCommand(this.CancelInstrumentSearch,
                                                                                                                                  this.IsCancelInstrumentSearchAvailable)));
      }
    }

    private ICommand _configureInstrumentCommand;

    public ICommand UploadInstrumentConfigurationCommand
    {
      get
      {
        return(this._configureInstrumentCommand ?? (this._configureInstrumentCommand = new RelayCommand(this.UploadInstrumentConfiguration,
                                                                                                        this.IsUploadInstrumentConfigurationAvailable)));
      }
    }

    private ICommand _cancelInstrumentConfigurationCommand;

    public ICommand CancelUploadInstrumentConfigurationCommand
    {
      get
      {
        return(this._cancelInstrumentConfigurationCommand ?? (this._cancelInstrumentConfigurationCommand = new RelayCommand(this.CancelInstrumentConfiguration,
                                                                                                                            this.IsCancelInstrumentConfigurationAvailable)));
      }
    }

    private ICommand _downloadInstrumentDataCommand;

    public ICommand DownloadInstrumentDataCommand
    {
      get
      {
        return(this._downloadInstrumentDataCommand ?? (this._downloadInstrumentDataCommand = new RelayCommand(this.DownloadInstrumentData,
                                                                                                              this.IsDownloadInstrumentDataAvailable)));
      }
    }

    private ICommand _cancelDownloadInstrumentDataCommand;

    public ICommand CancelDataDownloadCommand
    {
      get
      {
        return(this._cancelDownloadInstrumentDataCommand ?? (this._cancelDownloadInstrumentDataCommand = new RelayCommand(this.CancelDataDownload,
                                                                                                                          this.IsCancelDataDownloadAvailable)));
      }
    }

    private ICommand _uploadInstrumentDataCommand;

    public ICommand UploadInstrumentDataCommand
    {
      get
      {
        return(this._uploadInstrumentDataCommand ?? (this._uploadInstrumentDataCommand = new RelayCommand(this.UploadInstrumentData,
                                                                                                          this.IsUploadInstrumentDataAvailable)));
      }
    }

    private ICommand _cancelUploadInstrumentDataCommand;

    public ICommand CancelDataUploadCommand
    {
      get
      {
        // This command forwards straight to the upload child's cancel command without the mode
        // gate, so this class's mode changes only when the child raises its completion event.
        return(this._cancelUploadInstrumentDataCommand ?? (this._cancelUploadInstrumentDataCommand = new RelayCommand(o => this._instrumentDataUploadViewModel.CancelUploadInstrumentDataCommand.Execute(o),
                                                                                                                      o => this._instrumentDataUploadViewModel.CancelUploadInstrumentDataCommand.CanExecute(o))));
      }
    }

    private ICommand _provideSupportFileCommand;

    public ICommand ProvideSupportFileCommand
    {
      get
      {
        return(this._provideSupportFileCommand ?? (this._provideSupportFileCommand = new RelayCommand(this.ProvideSupportFile,
                                                                                                      this.IsProvideSupportFileAvailable)));
      }
    }

    private bool IsProvideSupportFileAvailable(object obj)
    {
      // No precondition here; ProvideSupportFile itself rejects parameters it cannot use.
      return(true);
    }

    private void ProvideSupportFile(object obj)
    {
      // Expects a pair of serial name and email address; any other parameter, or a blank address,
      // returns before any state changes.
      var tuple = obj as Tuple<string, string>;
      if (tuple == null)
      {
        return;
      }

      var serialName  = tuple.Item1;
      var emailAddress = tuple.Item2;
      if (String.IsNullOrWhiteSpace(emailAddress))
      {
        return;
      }

      this._cancellationTokenSource = new CancellationTokenSource();

      try
      {
        // Both properties are reset before the work starts, so a failed run cannot leave the
        // previous support file in place.
        this.SupportFileName = String.Empty;
        this.SupportFile = new SupportFile();

        var dataDownloadViewModel = this._instrumentDataDownloadViewModel;
        if (dataDownloadViewModel != null)
        {
          // Downloaded bytes are dumped only when the array is present and non-empty, so a
          // zero-length download adds nothing; the instrument is appended on its own, so either
          // part can be present without the other.
          if ((dataDownloadViewModel.DownloadedInstrumentData != null) &&
              (dataDownloadViewModel.DownloadedInstrumentData.Length > 0))
          {
            FlashDataDumpService.Append(this.SupportFile, dataDownloadViewModel.DownloadedInstrumentData, this._cancellationTokenSource.Token);
          }

          if (dataDownloadViewModel.Instrument != null)
          {
            FlashDataDumpService.Append(this.SupportFile, dataDownloadViewModel.Instrument, this._cancellationTokenSource.Token);
          }
        }

        // The event log from the last operation is attached whether or not any download data was
        // appended.
        SupportFileHelper.AttachEventLog(this.SupportFile, this.EventLog);

        // Packing is skipped if cancellation was requested on the token by this point.
        if (this._cancellationTokenSource.IsCancellationRequested == false)
        {
          SupportFileHelper.Pack(this.SupportFile, emailAddress, serialName, true, this._cancellationTokenSource.Token);
        }
      }
      catch (Exception exception)
      {
        // Failures are logged and not rethrown, so the command does not throw into the UI;
        // SupportFile keeps whatever was appended before the failure.
        Logger.Error(exception, "Failure while creating support file");
      }
    }

    private ICommand _startRemoteControlCommand;

    public ICommand StartRemoteControlCommand
    {
      get
      {
        return(this._startRemoteControlCommand ?? (this._startRemoteControlCommand = new RelayCommand(this.StartRemoteControl,
                                                                                                      this.IsStartRemoteControlAvailable)));
      }
    }

    private bool IsStartRemoteControlAvailable(object obj)
    {
      return(true);
    }

    private void StartRemoteControl(object obj)
    {
      // Only a Type1077Instrument launches the program; any other parameter returns without doing
      // anything.
      var instrument = obj as Type1077Instrument;
      if (instrument == null)
      {
        return;
      }

      try
      {
        string appDataDirPath = SystemConfigurationManager.Instance.ApplicationDataDirectory;
        string currentDirPath = Environment.CurrentDirectory;
        // Both directories must be non-empty; otherwise nothing is launched and nothing is logged.
        if (!String.IsNullOrEmpty(currentDirPath) && !String.IsNullOrEmpty(appDataDirPath))
        {
          // The executable is expected in the current directory, joined to its name with a
          // backslash.
          string remoteControlFile = String.Format("{0}\\{1}", currentDirPath, "RemoteControl.exe");

          // The port name is passed with a leading slash, so port COM3 gives the argument /COM3;
          // the program runs in the application data directory, not the directory it was started
          // from.
          System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo()
                                           {
                                             FileName = remoteControlFile,
                                             Arguments = string.Format("/{0}", instrument.CommunicationPort.PortName),
                                             WorkingDirectory = appDataDirPath,
                                           });
        }
      }
      catch (Exception exception)
      {
        // Launch failures, including a missing executable, are logged and not rethrown.
        Logger.Error(exception, "Failure while creating support file");
      }
    }
  }
}
