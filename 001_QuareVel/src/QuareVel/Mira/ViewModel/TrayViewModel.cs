/*
 * Runs a tray-side print and export service that listens for devices and turns their print
 * requests into reports or export files. StartDaemons creates a job queue daemon, a client command
 * broker and a port discoverer. Ports the discoverer reports are added to or removed from the
 * broker. The broker raises job events, and print-patient-report jobs are queued to the daemon
 * with the direct print command. That command reads the configuration and exports an AudBase or
 * OHCscan file, or builds one print job per patient. A mutex spy suspends discovery while a
 * watched application's mutex exists and resumes it once the mutex is gone, and every state change
 * updates the bound image and status text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Input;

using QuareVel.Abr.Model.NormArea;
using QuareVel.Abr.Service;
using QuareVel.AbrQuick;
using QuareVel.Annotations;
using QuareVel.AudiologyTest;
using QuareVel.Communication;
using QuareVel.DataExchange;
using QuareVel.DataExchange.AudBase;
using QuareVel.DataExchange.HearingCoach;
using QuareVel.DataExchange.Factories;
using QuareVel.DataExchange.ResultSet;
using QuareVel.DeviceCommunication;
using QuareVel.Events;
using QuareVel.Extensions;
using QuareVel.Infrastructure;
using QuareVel.JobQueue;
using QuareVel.Logging;
using QuareVel.Mira.Properties;
using QuareVel.PatientManagement;
using QuareVel.Reporting;
using QuareVel.SystemConfiguration;
using QuareVel.SystemConfiguration.Component;
using QuareVel.SystemConfiguration.DirectPrint;
using QuareVel.Tap;
using QuareVel.Type1077.Channel;
using QuareVel.Type1077.Model;
using QuareVel.UserInterface;
using QuareVel.Vemp;

using Application = System.Windows.Forms.Application;

namespace QuareVel.Mira.ViewModel
{
    /// <summary>
    /// View model for the tray. It implements INotifyPropertyChanged, and the public properties a
    /// view binds to raise PropertyChanged when set; DaemonState itself is private and raises no
    /// event of its own.
    /// </summary>
    internal class TrayViewModel : ITrayViewModel, INotifyPropertyChanged, IDisposable
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.Application);
        /// <summary>
        /// Job daemon that receives queued print commands. It is created by StartDaemons and set
        /// back to null by StopDaemons, and OnJobQueueEntityAvailable ignores events while it is
        /// null.
        /// </summary>
        private JobQueueDaemon _clientJobDaemon;
        private CommunicationPortDiscoverer _communicationPortDiscoverer;
        /// <summary>
        /// Broker that receives discovered ports and raises job events. StopDiscovery keeps it
        /// alive and only shuts down its low-level brokers, so ResumeDiscovery can hand a new
        /// discoverer's ports to the same instance.
        /// </summary>
        private ClientCommandBrokerService _clientCommandBrokerService;
        private DaemonStateType _daemonState;
        private object _daemonStateImage;
        /// <summary>
        /// Guards the creation and teardown of the daemon, broker and discoverer in the four start
        /// and stop methods. Each method checks the state before taking the lock.
        /// </summary>
        private readonly object _daemonStateLocker;
        /// <summary>
        /// Watches the mutexes named in the constructor. Its Changed event drives suspend and
        /// resume of discovery, and DoesMutexExist decides whether a new discoverer is started at
        /// all.
        /// </summary>
        private readonly MutexSpy _pathApplicationMutexSpy;
        private string _reportInformation;
        private string _daemonStateInformation;
        /// <summary>
        /// Last print job built by PrintPatientReport. It is replaced once per printed patient and
        /// raises PropertyChanged each time.
        /// </summary>
        private PrintJob _printJob;
        private ICommand _startDaemonCommand;
        private ICommand _stopDaemonCommand;
        private ICommand _createDirectPrintOutputCommand;

        /// <summary>
        /// The printService argument is only checked for null and is not stored in any field.
        /// </summary>
        public TrayViewModel(IPrintService printService)
        {
            Contract.Requires<ArgumentNullException>(printService != null, "printService != null");

            // Sets a static flag on the USB channel type, so it affects the whole process and not
            // only this instance.
            UniversalSerialBusChannel.DiscoverOpenPorts = true;

            // Setting the state here also computes the first tray image through the DaemonState
            // setter. This assignment runs before the lock object exists, which is harmless
            // because the setter does not use the lock.
            DaemonState = DaemonStateType.None;
            _daemonStateLocker = new object();

            // Mutex names of the applications whose presence suspends discovery. The fifth name
            // depends on the configured application system, so exactly one print tray name is
            // watched.
            var systemMutexList = new List<string>
                {
                    Signatures.MiraApplicationName,
                    Signatures.BioLinkApplicationName,
                    Signatures.PathServiceToolApplicationName,
                    Signatures.PathAudioTransducerCalibrationToolApplicationName
                };

            if (SystemConfigurationManager.Instance.ApplicationSystem == ApplicationSystem.Mira)
            {
                systemMutexList.Add(Signatures.MiraPrintTrayApplicationName);
            }
            else
            {
                systemMutexList.Add(Signatures.BioLinkPrintTrayApplicationName);
            }

            // The spy is subscribed before Start, so no change that Start may report is lost.
            _pathApplicationMutexSpy = new MutexSpy(systemMutexList.ToArray());
            _pathApplicationMutexSpy.Changed += OnObservePathApplicationStatusChanged;
            _pathApplicationMutexSpy.Start();
        }

        /// <summary>
        /// Gets or sets the daemon state.
        /// </summary>
        /// <value>The daemon state.</value>
        private DaemonStateType DaemonState
        {
            get { return _daemonState; }
            // DaemonState raises no PropertyChanged itself. Each assignment instead recomputes
            // DaemonStateImage, whose setter notifies the view, so the tray icon follows every
            // state change.
            set
            {
                _daemonState = value;
                DaemonStateImage = GetDaemonStateImage(_daemonState);
            }
        }

        /// <summary>
        /// Gets the report information.
        /// </summary>
        /// <value>The report information.</value>
        public string ReportInformation
        {
            get { return _reportInformation; }
            // The private setter means only this class posts status text. Callers see the text
            // through PropertyChanged.
            private set
            {
                _reportInformation = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets the type of the daemon state.
        /// </summary>
        /// <value>Teh daemon state type.</value>
        public string DaemonStateInformation
        {
            get { return _daemonStateInformation; }
            set
            {
                _daemonStateInformation = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the daemon state image.
        /// </summary>
        /// <value>The daemon state image.</value>
        public object DaemonStateImage
        {
            get { return _daemonStateImage; }
            set
            {
                _daemonStateImage = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the print job.
        /// </summary>
        /// <value>The print job.</value>
        public PrintJob PrintJob
        {
            get { return _printJob; }
            set
            {
                _printJob = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets the start daemons command.
        /// </summary>
        /// <value>
        /// The start daemons command.
        /// </value>
        public ICommand StartDaemonsCommand
        {
            // Created lazily on first access and then cached, so every caller gets the same
            // command instance. IsStartDaemonsAvailable is passed as its availability check.
            get { return _startDaemonCommand ?? (_startDaemonCommand = new RelayCommand(StartDaemons, IsStartDaemonsAvailable)); }
        }

        /// <summary>
        /// Gets the stop daemons command.
        /// </summary>
        /// <value>
        /// The stop daemons command.
        /// </value>
        public ICommand StopDaemonsCommand
        {
            get { return _stopDaemonCommand ?? (_stopDaemonCommand = new RelayCommand(StopDaemons, IsStopDaemonsAvailable)); }
        }

        /// <summary>
        /// Gets the create direct print output command.
        /// </summary>
        /// <value>
        /// The create direct print output command.
        /// </value>
        public ICommand CreateDirectPrintOutputCommand
        {
            // Has no availability check. It is also the command that OnJobQueueEntityAvailable
            // queues on the job daemon.
            get { return _createDirectPrintOutputCommand ?? (_createDirectPrintOutputCommand = new RelayCommand(CreateDirectPrintOutput)); }
        }

        /// <summary>
        /// Determines whether start deamons is  availbale.
        /// </summary>
        /// <returns></returns>
        private bool IsStartDaemonsAvailable(object obj)
        {
            // Only None and Stopped allow a start. Failed must first go through StopDaemons, which
            // cleans up any partly created objects, and Suspended is left to the mutex spy to
            // resume.
            return DaemonState == DaemonStateType.None || DaemonState == DaemonStateType.Stopped;
        }

        /// <summary>
        /// Starts the daemons.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void StartDaemons(object parameter)
        {
            // Guards against a second start when the command is executed directly. A Suspended
            // state passes this check.
            if (DaemonState == DaemonStateType.Started || DaemonState == DaemonStateType.Failed)
            {
                return;
            }

            Logger.Info("Starting Tray daemons...");

            lock (_daemonStateLocker)
            {
                try
                {
                    // The job daemon is started first, so it is running before the broker can
                    // raise any job event.
                    _clientJobDaemon = new JobQueueDaemon();
                    _clientJobDaemon.Start();

                    // The broker must exist before the discoverer starts, as the ports it reports
                    // are handed to the broker. Its jobs are then routed to the job daemon.
                    _clientCommandBrokerService = new ClientCommandBrokerService();
                    // Subscribing here routes the broker's jobs into OnJobQueueEntityAvailable,
                    // which forwards print commands to the daemon created above.
                    _clientCommandBrokerService.JobQueueEntityAvailable += OnJobQueueEntityAvailable;

                    //  sniffer for detecting Hardware devices...
                    _communicationPortDiscoverer = new CommunicationPortDiscoverer();
                    _communicationPortDiscoverer.PropertyChanged += OnCommunicationPortDiscovererPropertyChanged;
                    // The collection handler calls the broker without a null check. It relies on
                    // the broker having been created a few lines above.
                    _communicationPortDiscoverer.CommunicationPorts.CollectionChanged += OnCommunicationPortListChanged;

                    // When a watched application is already running, the discoverer is created but
                    // not started, yet the state still becomes Started. The spy's handler only
                    // resumes discovery from a Suspended state.
                    if (_pathApplicationMutexSpy != null && !_pathApplicationMutexSpy.DoesMutexExist)
                    {
                        _communicationPortDiscoverer.Start();
                    }

                    DaemonState = DaemonStateType.Started;
                    DaemonStateInformation = string.Format(Resources.DirectPrint_StartedListening, Application.ProductName);

                    Logger.Info("Started Tray daemons.");
                }
                catch (System.Exception ex)
                {
                    // Objects created before the exception stay in their fields.
                    // IsStopDaemonsAvailable accepts Failed, so StopDaemons can release them.
                    DaemonState = DaemonStateType.Failed;
                    Logger.Error(ex, "Failed to start Tray daemons...");
                }
            }
        }

        /// <summary>
        /// Determines whether stop deamons is  availbale.
        /// </summary>
        /// <returns></returns>
        private bool IsStopDaemonsAvailable(object obj)
        {
            // Failed counts as stoppable, so a failed start or stop can be retried through a full
            // teardown.
            return DaemonState == DaemonStateType.Started || DaemonState == DaemonStateType.Failed;
        }

        /// <summary>
        /// Stops the daemons.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void StopDaemons(object parameter)
        {
            // Only an already Stopped state is skipped. None, Started, Suspended and Failed all
            // run the teardown, and every step checks its own field for null.
            if (DaemonState == DaemonStateType.Stopped)
            {
                return;
            }

            Logger.Info("Stopping Tray daemons...");

            lock (_daemonStateLocker)
            {
                try
                {
                    // Teardown order: the job daemon is stopped first, then the discoverer, then
                    // the broker. Each object is nulled after it is released, so later events see
                    // the missing objects and return early.
                    if (_clientJobDaemon != null)
                    {
                        _clientJobDaemon.Stop();
                        _clientJobDaemon = null;
                    }

                    if (_communicationPortDiscoverer != null)
                    {
                        _communicationPortDiscoverer.Stop();
                        // Both handlers are detached before the field is cleared, so the discarded
                        // discoverer can no longer call into the broker.
                        _communicationPortDiscoverer.PropertyChanged -= OnCommunicationPortDiscovererPropertyChanged;
                        _communicationPortDiscoverer.CommunicationPorts.CollectionChanged -= OnCommunicationPortListChanged;
                        _communicationPortDiscoverer = null;
                    }

                    if(_clientCommandBrokerService != null)
                    { 
                         // A full Shutdown is used here, unlike the ShutdownLowLevelBrokers call
                         // in StopDiscovery, because the broker is released and not reused.
                         _clientCommandBrokerService.Shutdown();
                         _clientCommandBrokerService.JobQueueEntityAvailable -= OnJobQueueEntityAvailable;
                         _clientCommandBrokerService = null;
                    }

                    DaemonState = DaemonStateType.Stopped;
                    DaemonStateInformation = string.Format(Resources.DirectPrint_StoppedListening, Application.ProductName);

                    Logger.Info("Stopped Tray daemons.");
                }
                catch (System.Exception ex)
                {
                    // Any exception leaves the state at Failed. The fields already nulled before
                    // the failure stay null.
                    DaemonState = DaemonStateType.Failed;
                    Logger.Error(ex, "Failure while stopping Tray daemons.");
                }
            }
        }

        /// <summary>
        /// Resumes the discovery.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ResumeDiscovery(object parameter)
        {
            // Called from the mutex handler only when the state is Suspended. This guard also
            // skips a call made while Started or Failed.
            if (DaemonState == DaemonStateType.Started || DaemonState == DaemonStateType.Failed)
            {
                return;
            }

            Logger.Info("Resuming Tray discovery...");

            lock (_daemonStateLocker)
            {
                try
                {
                    // sniffer for detecting Hardware devices...
                    _communicationPortDiscoverer = new CommunicationPortDiscoverer();
                    _communicationPortDiscoverer.PropertyChanged += OnCommunicationPortDiscovererPropertyChanged;
                    _communicationPortDiscoverer.CommunicationPorts.CollectionChanged += OnCommunicationPortListChanged;

                    // The mutex is checked again, so a watched application that reappeared before
                    // this point keeps discovery idle.
                    if (_pathApplicationMutexSpy != null && !_pathApplicationMutexSpy.DoesMutexExist)
                    {
                        _communicationPortDiscoverer.Start();
                    }

                    DaemonState = DaemonStateType.Started;
                    DaemonStateInformation = string.Format(Resources.DirectPrint_StartedListening, Application.ProductName);

                    Logger.Info("Resumed Tray discovery...");
                }
                catch (System.Exception ex)
                {
                    DaemonState = DaemonStateType.Failed;
                    Logger.Error(ex, "Failed resuming Tray discovery......");
                }
            }
        }

        /// <summary>
        /// Stops the discovery.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void StopDiscovery(object parameter)
        {
            // Suspended is the only state skipped. In Suspended, neither IsStartDaemonsAvailable
            // nor IsStopDaemonsAvailable lets the commands run, and only the mutex spy leads back
            // out.
            if (DaemonState == DaemonStateType.Suspened)
            {
                return;
            }

            Logger.Info("Stopping Tray discovery...");

            lock (_daemonStateLocker)
            {
                try
                {
                    if (_communicationPortDiscoverer != null)
                    {
                        _communicationPortDiscoverer.Stop();
                        _communicationPortDiscoverer.PropertyChanged -= OnCommunicationPortDiscovererPropertyChanged;
                        _communicationPortDiscoverer.CommunicationPorts.CollectionChanged -= OnCommunicationPortListChanged;
                        _communicationPortDiscoverer = null;
                    }

                    if (_clientCommandBrokerService != null)
                    {
                        // Only the low-level brokers are shut down. The broker object and its job
                        // subscription remain, so ResumeDiscovery can reuse them.
                        _clientCommandBrokerService.ShutdownLowLevelBrokers();
                    }

                    // The status text is the same as for a full stop. Only the internal state
                    // tells Suspended apart from Stopped.
                    DaemonState = DaemonStateType.Suspened;
                    DaemonStateInformation = string.Format(Resources.DirectPrint_StoppedListening, Application.ProductName);

                    Logger.Info("Stopped Tray discovery.");
                }
                catch (System.Exception ex)
                {
                    DaemonState = DaemonStateType.Failed;
                    Logger.Error(ex, "Failure while stopping Tray discovery.");
                }
            }
        }

        /// <summary>
        /// Called when the path application status changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="QuareVel.Infrastructure.MutexChangedEventArgs"/> instance containing the event data.</param>
        private void OnObservePathApplicationStatusChanged(object sender, MutexChangedEventArgs e)
        {
            // Transition table: if a mutex appears while Started, discovery is suspended; if it
            // disappears while Suspended, discovery resumes. Every other combination is ignored.
            if (e == null)
            {
                return;
            }

            if (e.IsExistent && DaemonState == DaemonStateType.Started)
            {
                StopDiscovery(null);
            }
            else if (!e.IsExistent && DaemonState == DaemonStateType.Suspened)
            {
                ResumeDiscovery(null);
            }
        }

        /// <summary>
        /// Creates the direct print output.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void CreateDirectPrintOutput(object obj)
        {
            try
            {
                // Configuration entries are reloaded on every request, so a change to the output
                // system or report category applies to the next print without a restart.
                SystemConfigurationManager.Instance.LoadSystemConfigurationEntries();

                DirectPrintOutputSystemType directPrintOutputSystemType;
                var directPrintOutputSystem = SystemConfigurationManager.Instance.GetSystemConfigurationValue(Signatures.ComponentPathSystemConfiguration, "DirectPrintOutputSystem");

                if (!string.IsNullOrEmpty(directPrintOutputSystem))
                {
                    // Parsing ignores case, so "audbase" or "AUDBASE" both select Audbase. An
                    // empty or unparseable value falls back to PrintPreview.
                    if (!Enum.TryParse(directPrintOutputSystem, true, out directPrintOutputSystemType))
                    {
                        directPrintOutputSystemType = DirectPrintOutputSystemType.PrintPreview;
                    }
                }
                else
                {
                    directPrintOutputSystemType = DirectPrintOutputSystemType.PrintPreview;
                }

                switch (directPrintOutputSystemType)
                {
                    case DirectPrintOutputSystemType.Audbase:
                        CreateAudbaseOutput(obj);
                        break;
                    case DirectPrintOutputSystemType.OhcScan:
                        CreateOhcScanOutput(obj);
                        break;
                    case DirectPrintOutputSystemType.DefaultPrinter:
                        PrintPatientReport(obj, PrintTarget.DefaultPrinter);
                        break;
                    // PrintPreview, and any value without its own case, produces a print preview.
                    default:
                        PrintPatientReport(obj, PrintTarget.PrintPreview);
                        break;
                }
            }
            catch (System.Exception ex)
            {
                // The output methods catch their own exceptions, so this handler mostly sees
                // failures from reading the configuration.
                Logger.Error(ex, "Failure while creating Direct Print output object");
                ReportInformation = string.Format("Failure while creating Direct Print output object. {0}", ex.Message);
            }
        }

        /// <summary>
        /// Prints the patient report.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="printTarget">The print target.</param>
        private void PrintPatientReport(object obj, PrintTarget printTarget)
        {
            // Anything that is not a result set is ignored silently, with no status text.
            var resultSet = obj as DataExchangeResultSet;

            if (resultSet == null)
            {
                return;
            }

            try
            {
                // Only the first registered report provider is used, even when several are
                // registered.
                IEnumerable<IProvideReports> reportProviderList = ComponentManager.Instance.Get<IProvideReports>();

                if (reportProviderList == null || !reportProviderList.Any())
                {
                    ReportInformation = string.Format(Resources.DirectPrint_NoReportProvidersAvailable, SystemConfigurationManager.Instance.ProductName);
                    return;
                }

                IProvideReports reportProvider = reportProviderList.FirstOrDefault();

                // Covers a list whose first entry is null, which the Any check above lets through.
                if (reportProvider == null)
                {
                    ReportInformation = string.Format(Resources.DirectPrint_ReportProviderWithNoReports, Application.ProductName);
                    return;
                }

                ReportCategory reportCategory = ReportCategory.MasterOneDetail;
                var reportCategoryValue = SystemConfigurationManager.Instance.GetSystemConfigurationValue(Signatures.ComponentPathSystemConfiguration, "DirectPrintReportCategory");

                if (!string.IsNullOrEmpty(reportCategoryValue))
                {
                    // If Enum.TryParse fails, it sets reportCategory to default(ReportCategory)
                    // and not to the MasterOneDetail value assigned above. A value that is present but cannot
                    // be parsed therefore selects the enum's zero member.
                    Enum.TryParse(reportCategoryValue, true, out reportCategory);
                }

                // The selector must match the parsed category exactly. For example, a configured
                // category that the provider has no selector for ends here with a missing-report
                // message.
                var reportSelector = reportProvider.ReportSelectors.FirstOrDefault(rs => rs.ReportCategory == reportCategory);

                if (reportSelector == null)
                {
                    ReportInformation = string.Format(Resources.DirectPrint_ReportProviderMissingReportType, Application.ProductName);
                    return;
                }

                // Every patient in the result set gets its own report with the same selector and
                // target.
                IEnumerable<Patient> patientList = resultSet.Get<Patient>();

                if (patientList == null || !patientList.Any())
                {
                    ReportInformation = Resources.DirectPrint_NoPatientToPrint;
                    return;
                }

                // With several patients, PrintJob is replaced once per patient and raises
                // PropertyChanged each time. A listener therefore sees every job, and the property
                // is left holding the last one.
                foreach (Patient patient in patientList)
                {
                    if (patient == null)
                    {
                        continue;
                    }

                    // The status text reads the patient's contact directly. A patient with no
                    // contact throws here and ends the loop through the catch below.
                    ReportInformation = string.Format(Resources.DirectPrint_PreparingPatientReport, patient.PatientContact.Forename1, patient.PatientContact.Surname, patient.PatientRecordNumber);

                    // Any failure while gathering parameters is rethrown by
                    // GetPatientPrintParameter, stops the remaining patients and is reported
                    // through the catch below.
                    PrintParameterDictionary printParameter = GetPatientPrintParameter(patient, reportCategory, resultSet);

                    PrintJob = new PrintJob(reportSelector.ReportType, printParameter, printTarget);
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while creating patient report.");
                ReportInformation = string.Format(Resources.DirectPrint_ReportCreationFailure, ex.Message);
            }
        }

        /// <summary>
        /// Gets the patient print parameter.
        /// </summary>
        /// <param name="patient">The patient.</param>
        /// <param name="reportCategory">The report category.</param>
        /// <param name="dataExchangeResultSet">The data exchange result set.</param>
        /// <returns></returns>
        private PrintParameterDictionary GetPatientPrintParameter(Patient patient,ReportCategory reportCategory, DataExchangeResultSet dataExchangeResultSet)
        {
            // Both arguments are required. PrintPatientReport skips null patients and only calls
            // this method with a non-null result set.
            Contract.Requires<ArgumentNullException>(patient != null, "patient != null");
            Contract.Requires<ArgumentNullException>(dataExchangeResultSet != null, "dataExchangeResultSet != null");

            // Filled only at the end of the try block. The early returns below therefore give back
            // an empty dictionary, and PrintPatientReport still builds a job from it.
            var printParameters = new PrintParameterDictionary();

            try
            {
                // freetext comment for patient...
                var freeTextComments = dataExchangeResultSet.Get<FreeTextComment>().Where(comment => comment.ReferenceId == patient.Id).ToObservableCollection();
                // Comments are assigned only when some match the patient's Id, so an existing
                // collection is never replaced by an empty one.
                if (freeTextComments != null && freeTextComments.Any())
                {
                    patient.FreeTextComments = freeTextComments;
                }

                // test informations...
                IEnumerable<ITestInformation> testDetails = dataExchangeResultSet.OfInterface<ITestInformation>();

                // A result set without test information yields no parameters at all, not even the
                // patient.
                if (testDetails == null || !testDetails.Any())
                {
                    return printParameters;
                }

                var testDetailList = testDetails.Where(t => t.PatientId == patient.Id).ToList();

                if (testDetailList == null || !testDetailList.Any())
                {
                    return printParameters; // no tests for patient found
                }

                // Each test type signature is passed only once after Distinct. For example, three
                // audiograms and one ABR test give two signatures, and the sub-report types are
                // resolved for those signatures and the chosen category.
                List<IProvideTestPlugin> testReportPlugins;
                // get the report plugins...
                TestPluginHelper.GetTestReportPlugins(
                    testDetailList.Select(t => (Guid?) t.DetailTestTypeSignature).Distinct().ToList(),
                    reportCategory, 
                    out testReportPlugins, out var subReportTypes);

                var audiologyTests = new Dictionary<AudiologyTestInformation, ITestInformation>();

                // Each test is converted, enriched with the markers and comments that reference
                // its Id, and added to the dictionary that maps each converted test to its source
                // object.
                foreach (ITestInformation testDetail in testDetailList)
                {
                    if (testDetail == null)
                    {
                        continue;
                    }

                    AudiologyTestInformation convertedTestDetail = AudiologyTestManager.CreateAudiologyTestInformation(testDetail);

                    // Tests the audiology manager cannot convert are left out of the report.
                    if (convertedTestDetail == null)
                    {
                        continue;
                    }

                    if (testDetail is QuareVel.AbrQuick.AbrQuickTestInformation abrQuickTestInformation) 
                    {
                        // AgeGroup is compared as a nullable value, so a null age group fails the
                        // range check and skips the norm area lookup. Only age groups 0 through 5
                        // with a transducer list get a norm area.
                        if (abrQuickTestInformation.AgeGroup >= 0 && abrQuickTestInformation.AgeGroup <= 5 && abrQuickTestInformation.TransducerTypeList != null)
                        {
                            // The projection to probe types does not change the count, so this
                            // only checks that the transducer list is non-empty.
                            if (abrQuickTestInformation.TransducerTypeList
                                .Select(transducerTypeNumber => (ProbeTypes) transducerTypeNumber)
                                .ToList().Any())
                            {
                                // StimulusType is read through .Value. A null stimulus type throws
                                // here, and the catch below logs and rethrows.
                                ObservableCollection<NormAreaSet> normAreas = StandardNormAreasProviderService.Instance
                                    .GetNormAreas(abrQuickTestInformation.TransducerTypeList,
                                        (AbrStimulusType) abrQuickTestInformation.StimulusType.Value);
                                // The norm area id is chosen from the sets just loaded, using the
                                // test's age group, transducers and stimulus type.
                                abrQuickTestInformation.NormAreaId = StandardNormAreasProviderService.Instance
                                    .GetNormAreaId(normAreas, abrQuickTestInformation.AgeGroup.Value,
                                        abrQuickTestInformation.TransducerTypeList,
                                        (AbrStimulusType) abrQuickTestInformation.StimulusType.Value);
                            }
                        }

                        // Set for every ABR quick test, whether or not a norm area was looked up
                        // above.
                        abrQuickTestInformation.NormAreasToShow = 7;

                        // Jewett markers belong to a test when their ReferenceId equals the test's
                        // Id. They are assigned only when at least one matches.
                        var abrQuickJewettMarkers = dataExchangeResultSet.Get<AbrQuickJewettMarker>()
                            .Where(ajm => ajm.ReferenceId == testDetail.Id).ToObservableCollection(); 
                        
                        if (abrQuickJewettMarkers != null && abrQuickJewettMarkers.Any())
                        {
                            abrQuickTestInformation.AbrQuickJewettMarkers = abrQuickJewettMarkers;
                        }
                    }

                    // Checked independently of the ABR quick branch, so a test type is enriched
                    // only by the branch whose type it matches.
                    if (testDetail is QuareVel.Vemp.VempTestInformation vempTestInformation)
                    {
                        // Peak markers are matched to the test through ReferenceId, like the
                        // Jewett markers above.
                        var vempPeakMarkers = dataExchangeResultSet.Get<VempPeakMarker>()
                            .Where(vpm => vpm.ReferenceId == testDetail.Id).ToObservableCollection();

                        if (vempPeakMarkers != null && vempPeakMarkers.Any())
                        {
                            vempTestInformation.VempPeakMarkers = vempPeakMarkers;
                        }
                    }

                    // Test-level comments are matched to the test's Id, whereas the patient-level
                    // comments above are matched to the patient's Id.
                    var testFreeTextComments = dataExchangeResultSet.Get<FreeTextComment>().Where(comment => comment.ReferenceId == testDetail.Id).ToObservableCollection();
                    if (testFreeTextComments != null && testFreeTextComments.Any())
                    {
                        testDetail.FreeTextComments = testFreeTextComments;
                    }

                    // Dictionary.Add throws on a key equal to one already added. That exception is
                    // logged and rethrown below.
                    audiologyTests.Add(convertedTestDetail, testDetail);
                }

                // These four named parameters are what the report receives. They are added only
                // after every test has been processed.
                printParameters.Add(PrintParameter.Create(Signatures.PrintParameterPatient, patient));
                printParameters.Add(PrintParameter.Create(Signatures.PrintParameterSelectedAudiologyTestDictionary, audiologyTests));
                printParameters.Add(PrintParameter.Create(Signatures.PrintParameterSubReportTypes, subReportTypes));
                printParameters.Add(PrintParameter.Create(Signatures.PrintParameterReportCategory, reportCategory));
            }
            catch (System.Exception ex)
            {
                // Logs here and then rethrows, so the caller also reports the failure.
                Logger.Error(ex, "Failure while gathering print parameters.");
                throw;
            }

            return printParameters;
        }

        /// <summary>
        /// Creates the AudBase output.
        /// </summary>
        /// <param name="obj">The object.</param>
        public void CreateAudbaseOutput(object obj)
        {
            // Called through the direct print command when the configured output system is
            // Audbase. Input that is not a result set is ignored silently.
            var resultSet = obj as DataExchangeResultSet;

            if (resultSet == null)
            {
                return;
            }

            try
            {
                // The event log collects the exporter's messages. They become the status text when
                // the export does not succeed.
                var eventLog = EventLogHelper.Create();

                var audBaseExporter = new AudBaseExporter();

                var directPrintDataFolder = SystemConfigurationManager.Instance.GetSystemConfigurationValue(Signatures.ComponentPathSystemConfiguration, "DirectPrintDataFolder");

                // When no data folder is configured, the exporter keeps whatever file name it sets
                // itself.
                if (!string.IsNullOrEmpty(directPrintDataFolder))
                {
                    audBaseExporter.FileName = Path.Combine(directPrintDataFolder, "QuareVelExport.xml");
                }

                // The transmission records an AudBase export under the currently logged-in user.
                var transmission = DataExchangeTransmissionFactory.Create(Signatures.DataExchangeAudBase, DataExchangeType.Export,
                    SystemConfigurationManager.Instance.GetLoggedInUserId());

                var communicationInformation = new DataExchangeSessionConfiguration();
                var exchangeRestult = audBaseExporter.ExchangeResultSet(resultSet, communicationInformation, transmission, eventLog);

                // Any result other than Successfully shows every logged event text, one per line.
                if (exchangeRestult != ExchangeResult.Successfully)
                {
                    var sb = new StringBuilder();

                    foreach (EventInformation eventInfo in eventLog.EventInformations)
                    {
                        sb.AppendLine(eventInfo.Text);
                    }

                    ReportInformation = sb.ToString();
                }
                else
                {
                    ReportInformation = string.Format("AudBase export successful: {0}", audBaseExporter.FileName);
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while creating Audbase file.");
                ReportInformation = string.Format("Failure while creating AudBase file. {0}", ex.Message);
            }
        }

        /// <summary>
        /// Creates the ohc scan output.
        /// </summary>
        /// <param name="obj">The object.</param>
        public void CreateOhcScanOutput(object obj)
        {
            // Mirrors CreateAudbaseOutput, but exports with the HearingCoach exporter to its own
            // file name in the same data folder.
            var resultSet = obj as DataExchangeResultSet;

            if (resultSet == null)
            {
                return;
            }

            try
            {
                var eventLog = EventLogHelper.Create();

                var hearingCoachExporter = new HearingCoachExporter();

                var directPrintDataFolder = SystemConfigurationManager.Instance.GetSystemConfigurationValue(Signatures.ComponentPathSystemConfiguration, "DirectPrintDataFolder");

                if (!string.IsNullOrEmpty(directPrintDataFolder))
                {
                    hearingCoachExporter.FileName = Path.Combine(directPrintDataFolder, "ILOAsciiExport.Txt");
                }

                // The transmission is created for the HearingCoach exchange, so this export is
                // recorded under that exchange type.
                var transmission = DataExchangeTransmissionFactory.Create(Signatures.DataExchangeHearingCoach, DataExchangeType.Export,
                    SystemConfigurationManager.Instance.GetLoggedInUserId());

                var communicationInformation = new DataExchangeSessionConfiguration();
                var exchangeRestult = hearingCoachExporter.ExchangeResultSet(resultSet, communicationInformation, transmission, eventLog);

                // A failed export shows the collected event texts, one per line, in place of the
                // success message.
                if (exchangeRestult != ExchangeResult.Successfully)
                {
                    var sb = new StringBuilder();

                    foreach (EventInformation eventInfo in eventLog.EventInformations)
                    {
                        sb.AppendLine(eventInfo.Text);
                    }

                    ReportInformation = sb.ToString();
                }
                else
                {
                    ReportInformation = string.Format("OHCscan export successful: {0}", hearingCoachExporter.FileName);
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while creating OHCscan file.");
                ReportInformation = string.Format("Failure while creating OHCscan file. {0}", ex.Message);
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot make the call fail on null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region CommunicationPortDiscover

        /// <summary>
        /// Called when the communication port discoverer property changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnCommunicationPortDiscovererPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // When the discoverer announces a change to its CommunicationPorts property, the
            // handler is attached to the collection it now holds, so ports added to that
            // collection still reach the broker.
            if (string.CompareOrdinal(e.PropertyName, "CommunicationPorts") == 0 && _communicationPortDiscoverer != null && _communicationPortDiscoverer.CommunicationPorts != null)
            {
                _communicationPortDiscoverer.CommunicationPorts.CollectionChanged += OnCommunicationPortListChanged;
            }
        }

        /// <summary>
        /// Called when the communication port list has changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void OnCommunicationPortListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Adds newly detected ports to the broker and removes lost ones. Items that are not
            // CommunicationPort objects are ignored.
            if (e == null)
            {
                return;
            }

            // add new hardware devices detected
            if (e.NewItems != null && e.NewItems.Count > 0)
            {
                foreach (object item in e.NewItems)
                {
                    var port = item as CommunicationPort;
                    if (port != null)
                    {
                        Logger.Info("Added data listener for {0}", port.PortDescription);
                        // The broker field is not null-checked. It depends on StartDaemons
                        // creating the broker before any discoverer is subscribed.
                        _clientCommandBrokerService.Add(port);
                    }
                }
            }

            // remove lost hardware devices
            if (e.OldItems != null && e.OldItems.Count > 0)
            {
                foreach (object item in e.OldItems)
                {
                    var port = item as CommunicationPort;
                    if (port != null)
                    {
                        // unsubscribe to commands...
                        Logger.Info("Removed data listener {0}", port.PortDescription);
                        _clientCommandBrokerService.Remove(port);
                    }
                }
            }
        }

        #endregion
        #region JobQueue

        /// <summary>
        /// Called when a jobs queue entity is available.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="QuareVel.JobQueue.JobQueueEntityEventArgs"/> instance containing the event data.</param>
        private void OnJobQueueEntityAvailable(object sender, JobQueueEntityEventArgs e)
        {
            // Events arriving after StopDaemons cleared the job daemon are dropped.
            if (e == null || _clientJobDaemon == null)
            {
                return;
            }

            // Only print-patient-report commands are handled; any other signature is ignored. The
            // daemon receives the sender, the direct print command and the command's parameter.
            if (e.CommandSignature == Signatures.PrintPatientReportCommandSignature)
            {
                _clientJobDaemon.Queue(sender, CreateDirectPrintOutputCommand, e.CommandParameter, null);
            }
        }

        #endregion

        #region Dispose

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the mutex spy is stopped here. The job daemon, broker and discoverer are
            // released only by StopDaemons.
            if (_pathApplicationMutexSpy != null)
                _pathApplicationMutexSpy.Stop();
        }
        #endregion

        #region Private API

        /// <summary>
        /// Gets the state of the daemon.
        /// </summary>
        /// <param name="daemonState">State of the daemon.</param>
        /// <returns></returns>
        private static object GetDaemonStateImage(DaemonStateType daemonState)
        {
            // Systems other than Mira use the tray play and stop images, and Mira uses the active
            // and inactive images.
            if (SystemConfigurationManager.Instance.ApplicationSystem != ApplicationSystem.Mira)
            {
                object daemonStateImage = Resources.Tray;

                // The initial image is always overwritten. Started shows the play image, and every
                // other state, including None, Suspended and Failed, shows the stop image.
                switch (daemonState)
                {
                    case DaemonStateType.Started:
                        daemonStateImage = Resources.TrayPlay;
                        break;

                    case DaemonStateType.Stopped:
                    default:
                        daemonStateImage = Resources.TrayStop;
                        break;
                }

                return daemonStateImage;
            }
            else
            {
                var daemonStateImage = Resources.BioLinkInactive;

                // Only Started shows the active image. Every other state keeps the inactive image
                // set above.
                switch (daemonState)
                {
                    case DaemonStateType.Started:
                        daemonStateImage = Resources.BioLinkActive;
                        break;

                    case DaemonStateType.Stopped:
                        daemonStateImage = Resources.BioLinkInactive;
                        break;
                }

                return daemonStateImage;
            }
        }
        #endregion

        /// <summary>
        /// Lifecycle of the tray daemons. None is the initial state, Suspended is entered only
        /// through StopDiscovery, and Failed is entered whenever a start, stop, resume or suspend
        /// throws.
        /// </summary>
        private enum DaemonStateType
        {
            None,
            Started,
            Stopped,
            Suspened,
            Failed
        }
    }
}
