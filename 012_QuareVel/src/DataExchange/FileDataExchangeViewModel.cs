/*
 * Drives a file export from a command: ExportDataCommand receives a CommandParameterSet,
 * ExportDataAsync reads the source provider, selector and file name from it,
 * GetSelectedEntitiesAsync fills ExportParameterSet, and the derived class's
 * ExportSelectedEntities writes the file on a worker task. A failure at either stage is written to
 * a fresh EventLog and cancels the shared CancellationTokenSource, which stops the later stage.
 * Derived classes call SetupDataExchangeSourceSelectors to fill the selector list. They also use
 * OnExporterRequestedDataExchange, bracketed by the AdaptExporter hook, to run the patient export
 * with the gathered parameters. ExportCompleted is raised at the end of every run that got all its
 * command parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using System.Windows.Input;

using QuareVel.Tap;
using QuareVel.Events;
using QuareVel.Plugin;
using QuareVel.Exception;
using QuareVel.DataPersistence;
using QuareVel.ViewModel;
using QuareVel.Reporting;
using QuareVel.PatientManagement;
using QuareVel.SystemConfiguration.Component;
using QuareVel.PatientManagement.DataExchange;
using QuareVel.UserInterface;
using QuareVel.DataExchange.Map;
using QuareVel.Properties;

namespace QuareVel.DataExchange
{
	//********************************************************************************
	//********************************************************************************
	public abstract class FileDataExchangeViewModel : ViewModelBase, IProvideProgressInformation
	{
		#region Fields
			private ICommand _exportDataCommand;
			/// <summary>
			/// Null until SetupDataExchangeSourceSelectors runs; that method replaces it with a new
			/// list each time it is called.
			/// </summary>
			private List<DataExchangeSourceSelector> _dataExchangeSourceSelectors;
			private CancellationTokenSource _cancellationTokenSource;
			private CancellationToken _cancellationToken;
			/// <summary>
			/// Holds the entity IDs returned by the source provider for the current run;
			/// OnExporterRequestedDataExchange hands it to the exchange manager, so
			/// GetSelectedEntitiesAsync must have filled it first.
			/// </summary>
			protected Dictionary<string, List<Guid>> ExportParameterSet;
		#endregion

		#region Events
			public event EventHandler<ProgressingEventArgs> Progressing;
			public event EventHandler<EventArgs> ExportCompleted = null;
		#endregion

		#region Properties
			public List<DataExchangeSourceSelector> DataExchangeSourceSelectors
			{
				// Returns a copy so callers cannot change the internal list;
				// SetupDataExchangeSourceSelectors must have run first, because the List
				// constructor throws ArgumentNullException when given null.
				get { return new List<DataExchangeSourceSelector>(_dataExchangeSourceSelectors); }
			}

			public virtual string DefaultPath
			{
				get { return Environment.GetFolderPath(Environment.SpecialFolder.Desktop); }
			}

			public virtual string DefaultFilename
			{
				get { return string.Empty; }
			}

			public virtual string DefaultExtension
			{
				get { return string.Empty; }
			}

			//********************************************************************************
			public ICommand ExportDataCommand
			{
				// Created on first read and reused afterwards, so every binding gets the same
				// command instance.
				get { return _exportDataCommand ?? (_exportDataCommand = new RelayCommand(ExportDataAsync, IsExportDataAvailable)); }
			}
		#endregion
		
		#region Methods
			protected abstract void ExportSelectedEntities(string filename, DataExchangeSourceSelector dataExchangeSourceSelector, CancellationTokenSource cancellationTokenSource);

			//********************************************************************************
			private bool IsExportDataAvailable(object obj)
			{
				// Only the parameter's type is checked here; its contents are validated later in
				// ExportDataAsync.
				var commandParameter = obj as CommandParameterSet;
				if (commandParameter == null)
					return false;

				return true;
			}
			
			//********************************************************************************
			private async void ExportDataAsync(
				object obj)
			{
				if (!IsExportDataAvailable(obj))
					return;

				var commandParameter = obj as CommandParameterSet;
				DataExchangeSourceSelector dataExchangeSourceSelector = null;
				IProvideDataExchangeSource dataExchangeSourceProvider = null;
				string filename = null;
				if (commandParameter != null)
				{
					commandParameter.Get<IProvideDataExchangeSource>("DataExchangeSource", out dataExchangeSourceProvider);
					commandParameter.Get<DataExchangeSourceSelector>("SourceSelector", out dataExchangeSourceSelector);
					commandParameter.Get<string>("FileName", out filename);
				}

				// If any of the three values is missing, the export ends quietly: no event log is
				// created and ExportCompleted is not raised.
				if (dataExchangeSourceProvider == null || dataExchangeSourceSelector == null || filename == null)
					return;

				// Each run gets a new log and token source, so messages and cancellation from an
				// earlier export don't carry over.
				EventLog = EventLogHelper.Create();
				_cancellationTokenSource = new CancellationTokenSource();
				_cancellationToken = _cancellationTokenSource.Token;
				await GetSelectedEntitiesAsync(dataExchangeSourceProvider, dataExchangeSourceSelector, _cancellationTokenSource);
				// A cancel at this point means GetSelectedEntitiesAsync failed or found nothing
				// usable, so the file is not written.
				if (!_cancellationTokenSource.IsCancellationRequested)
					await Task.Factory.StartNew(() =>
					{
						try
						{
							ExportSelectedEntities(filename, dataExchangeSourceSelector, _cancellationTokenSource);
						}
						catch (System.Exception ex)
						{
							EventLogHelper.Add(EventLog, EventSeverity.Error, string.Format(AppResources.Export_FailureWhileExportingData, ex.Message), ex);
							// The exception is logged and swallowed, so the task itself completes
							// normally; cancelling the source is what marks the run as failed.
							_cancellationTokenSource.Cancel();
						}
					}, _cancellationToken);

				// Raised after a successful write and after a cancelled run alike.
				RaiseExportedCompletedEvent(_cancellationToken);
			}

			//********************************************************************************
			protected void OnExporterRequestedDataExchange(
				IExportDataExchangeEntities dataExchangeSupporter,
				DataExchangeSourceSelector dataExchangeSourceSelector,
				ReportSelector reportSelector,
				RecordMap recordMap)
			{
				// Each export gets its own UnitOfWork context.
				var exchangeManager = new PatientDataExchangeManager { Context = new UnitOfWork() };
				// AdaptExporter(true) is called outside the try, so if it throws, neither Export
				// nor the closing AdaptExporter(false) runs.
				AdaptExporter(exchangeManager, true);
				try
				{
					exchangeManager.Export(dataExchangeSupporter, dataExchangeSourceSelector, recordMap, reportSelector, ExportParameterSet);
				}
				finally
				{
					// The finally block makes the closing hook run even when Export throws.
					AdaptExporter(exchangeManager, false);
				}
			}
			
			//********************************************************************************
			protected virtual void AdaptExporter(
				PatientDataExchangeManager exchangeManager,
				bool beforeExport)
			{ }

			//********************************************************************************
			private async Task GetSelectedEntitiesAsync(IProvideDataExchangeSource dataExchangeSourceProvider,
				DataExchangeSourceSelector dataExchangeSourceSelector, CancellationTokenSource cancellationTokenSource)
			{
				try
				{
					// GetDataExchangeSource is called synchronously here, so ExportParameterSet is
					// already set when the awaiting caller continues.
					ExportParameterSet = dataExchangeSourceProvider.GetDataExchangeSource(dataExchangeSourceSelector);
				}
				catch (System.Exception ex)
				{
					EventLogHelper.Add(EventLog, EventSeverity.Error, string.Format(AppResources.Export_FailureWhileExportingData, ex.Message), ex);
					cancellationTokenSource.Cancel();
					return;
				}

				// A non-empty set means there is something to export; a null or empty set falls
				// through to decide whether that counts as an error.
				if (ExportParameterSet != null && ExportParameterSet.Any()) return;

				var info = string.Empty;
				// Only these five selectors turn an empty result into a logged error and a cancel;
				// for any other selector the method returns with the empty or null set, and the
				// export still runs.
				if (Equals(dataExchangeSourceSelector, PatientDataExchangeSourceSelectors.SelectedAudiologyTestInformationCurrentPatient)
				    || Equals(dataExchangeSourceSelector, PatientDataExchangeSourceSelectors.SelectedTestDetailsCurrentPatient))
					info = AppResources.Export_SelectedPatientWithoutTests;
				else if (Equals(dataExchangeSourceSelector, PatientDataExchangeSourceSelectors.AllAudiologyTestInformationSelectedPatient)
				         || Equals(dataExchangeSourceSelector, PatientDataExchangeSourceSelectors.AllTestDetailsSelectedPatient)
				         || Equals(dataExchangeSourceSelector, PatientDataExchangeSourceSelectors.NewAudiologyTestInformationSelectedPatient))
					info = AppResources.Export_NoPatientsSelected;
				else
					return;

				EventLogHelper.Add(EventLog, EventSeverity.Error, info);
				cancellationTokenSource.Cancel();
			}

			//********************************************************************************
			protected void SetupDataExchangeSourceSelectors(bool processOnDetails)
			{
				_dataExchangeSourceSelectors = new List<DataExchangeSourceSelector>();
				// The patient management plugin is found by its fingerprint; if it is absent, the
				// list stays empty rather than null.
				var patientManagementComponent = ComponentManager.Instance.Plugins.FirstOrDefault(p => p.Fingerprint == Signatures.ComponentMiraPatientManagement) as PatientManagementComponent;
				if (patientManagementComponent == null || patientManagementComponent.DataExchangeSourceSelectors == null) return;

				// Keeps only export selectors whose ProcessOnDetails equals the argument; for
				// example, passing true keeps only the selectors marked to process on details.
				var result = patientManagementComponent.DataExchangeSourceSelectors.Where(
					sl => sl.DataExchangeType == DataExchangeType.Export && sl.ProcessOnDetails == processOnDetails);
				_dataExchangeSourceSelectors.AddRange(result);
			}

			//********************************************************************************
			protected void RaiseProgressingEvent(
				object sender,
				ProgressingEventArgs e)
			{
				// With no subscriber this throws instead of dropping the progress report, so
				// Progressing must be subscribed before any work that reports through it starts.
				if (Progressing == null)
					throw ExceptionFactory.Instance.CreateException<NullReferenceException>("Could not route progressing events because the event handler vanished.");
 
				Progressing(sender, e);
			}

			//********************************************************************************
			private void RaiseExportedCompletedEvent(
				CancellationToken cancellationToken)
			{
				// Copying to a local means a handler removed on another thread between the check
				// and the call cannot cause a null invoke.
				var tmpEvent = ExportCompleted;
				if (tmpEvent == null) return;
				// BeginInvoke queues the handlers to run asynchronously, so the export method
				// returns without waiting for them.
				tmpEvent.BeginInvoke(this, EventArgs.Empty, null, null);
			}
		#endregion
	}
}
