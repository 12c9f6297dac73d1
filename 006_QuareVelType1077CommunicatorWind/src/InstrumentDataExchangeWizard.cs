/*
 * Runs one instrument job as a four-page wizard: search, selection, progress and completion. Start
 * hooks the progress bar to the view model and runs its search command. The search-completed event
 * fills the list with the Type1077 instruments found and moves to selection, or straight to
 * completion when there are none. Moving from selection to progress runs the command that
 * OperationMode names on the chosen instrument. Every end or cancel event shows the completion
 * page with the entries of the view model's event log, and view model events reach the controls
 * only through BeginInvoke.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraWizard;

using QuareVel.Contracts.Command;
using QuareVel.Events;
using QuareVel.Type1077.Communicator.WindowsForms.Properties;
using QuareVel.Type1077.ViewModel;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement.Presentation.DevExpress;

namespace QuareVel.Type1077.Communicator.WindowsForms
{
	/// <summary>
	/// The wizard of the instrument jobs: it searches the connected instruments, lets the user pick
	/// one and runs the job of its <see cref="OperationMode"/> on it through the data exchange view
	/// model (download the measurements, synchronize the configuration or start the remote control),
	/// then shows the event log of the job.
	/// </summary>
	[ToolboxItem(false)]
	public class InstrumentDataExchangeWizard : UserInterfaceModule
	{
		private readonly InstrumentDataExchangeViewModel _communicationViewModel;
		private readonly WizardControl _wizardControl = new WizardControl();
		private readonly WizardPage _searchPage = new WizardPage();
		private readonly WizardPage _selectionPage = new WizardPage();
		private readonly WizardPage _progressPage = new WizardPage();
		private readonly CompletionWizardPage _completionPage = new CompletionWizardPage();
		private readonly ListBox _instrumentList = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
		private readonly ListBox _eventList = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
		private readonly ProgressBarControl _progressBar = new ProgressBarControl { Dock = DockStyle.Top };
		private readonly LabelControl _progressLabel = new LabelControl { Dock = DockStyle.Top };
		private DevExpressProgressHelper _progressHelper;

		public InstrumentDataExchangeWizard(InstrumentDataExchangeViewModel communicationViewModel, IDialogService dialogService)
		{
			// A null view model fails here with ArgumentNullException before any handler is
			// attached.
			Contract.Requires<ArgumentNullException>(communicationViewModel != null, "communicationViewModel != null");

			_communicationViewModel = communicationViewModel;
			InitializeComponent();

			_communicationViewModel.InstrumentSearchCompleted += OnInstrumentSearchCompleted;
			// A canceled search goes to the same handler as a finished or canceled job, so it too
			// ends on the completion page.
			_communicationViewModel.InstrumentSearchCanceled += OnJobEnded;
			_communicationViewModel.DataDownloadCompleted += OnJobEnded;
			_communicationViewModel.DataDownloadCanceled += OnJobEnded;
			_communicationViewModel.ConfigurationDataUploadCompleted += OnJobEnded;
			_communicationViewModel.ConfigurationDataUploadCanceled += OnJobEnded;
		}

		/// <summary>
		/// Gets or sets the job the wizard runs on the instrument selected.
		/// </summary>
		internal OperationMode OperationMode { get; set; }

		/// <summary>
		/// Starts the search for connected instruments.
		/// </summary>
		public override bool Start(object obj = null)
		{
			// A new helper is made on each Start; Suspend stops it listening.
			_progressHelper = new DevExpressProgressHelper(_communicationViewModel, this, _progressBar, null, _progressLabel);
			_progressHelper.Listen();

			_wizardControl.SelectedPage = _searchPage;
			_communicationViewModel.SearchConnectedInstrumentsCommand.Execute(null);
			return true;
		}

		public override bool Suspend(bool force = false)
		{
			if (_progressHelper != null)
			{
				_progressHelper.StopListen();
			}

			return base.Suspend(force);
		}

		private void OnInstrumentSearchCompleted(object sender, EventArgs e)
		{
			// BeginInvoke queues the list and page changes onto the thread that owns the control.
			BeginInvoke((MethodInvoker)delegate
			{
				_instrumentList.Items.Clear();
				// Only Type1077Instrument entries are listed; other connected devices are skipped.
				foreach (var instrument in _communicationViewModel.ConnectedInstruments.OfType<Type1077Instrument>())
				{
					_instrumentList.Items.Add(new InstrumentItem(instrument));
				}

				if (_instrumentList.Items.Count == 0)
				{
					ShowCompletion(Resources.InstrumentDataExchangeWizard_FailedTitle, Resources.InstrumentDataExchangeWizard_NoInstrumentFound);
					return;
				}

				// The first instrument is preselected, so Next works at once.
				_instrumentList.SelectedIndex = 0;
				_wizardControl.SelectedPage = _selectionPage;
			});
		}

		private void OnSelectedPageChanging(object sender, WizardPageChangingEventArgs e)
		{
			// Only the step from selection to progress starts a job; every other page change
			// passes untouched.
			if (e.PrevPage != _selectionPage || e.Page != _progressPage)
			{
				return;
			}

			var item = _instrumentList.SelectedItem as InstrumentItem;
			if (item == null)
			{
				// With nothing selected, the page change is canceled and the wizard stays on
				// selection.
				e.Cancel = true;
				return;
			}

			switch (OperationMode)
			{
				case OperationMode.DataDownload:
					_communicationViewModel.DownloadInstrumentDataCommand.Execute(item.Instrument);
					break;
				case OperationMode.Configuration:
					_communicationViewModel.UploadInstrumentConfigurationCommand.Execute(item.Instrument);
					break;
				case OperationMode.RemoteControl:
					_communicationViewModel.StartRemoteControlCommand.Execute(item.Instrument);
					// No completion event of the remote control is handled here, so the wizard
					// moves to the completion page right after starting it.
					OnJobEnded(this, EventArgs.Empty);
					break;
			}
		}

		private void OnJobEnded(object sender, EventArgs e)
		{
			// The log is read when the event arrives, before the queued delegate runs.
			var eventLog = _communicationViewModel.EventLog;
			BeginInvoke((MethodInvoker)delegate
			{
				var errors = EventLogHelper.NumberOf(eventLog, EventSeverity.Error);
				var completion = e as NotifyCommandCompletionEventArgs;
				// Zero errors give the completed title and any error gives the failed title; a
				// Cancelled status replaces either with the canceled title.
				var title = errors == 0 ? Resources.InstrumentDataExchangeWizard_CompletedTitle : Resources.InstrumentDataExchangeWizard_FailedTitle;
				if (completion != null && completion.Status == CommandCompletionStatus.Cancelled)
				{
					title = Resources.InstrumentDataExchangeWizard_CanceledTitle;
				}

				// ShowCompletion empties the list first, so only this job's entries follow, each
				// as "severity: text".
				ShowCompletion(title, null);
				if (eventLog != null && eventLog.EventInformations != null)
				{
					foreach (var information in eventLog.EventInformations)
					{
						_eventList.Items.Add(string.Format("{0}: {1}", information.ESeverity, information.Text));
					}
				}
			});
		}

		private void ShowCompletion(string title, string text)
		{
			_completionPage.Text = title;
			_eventList.Items.Clear();
			if (text != null)
			{
				_eventList.Items.Add(text);
			}

			_wizardControl.SelectedPage = _completionPage;
		}

		/// <summary>
		/// Finish and Cancel both send all three cancel commands, whichever job is running, then
		/// close the hosting form.
		/// </summary>
		private void OnWizardCloseClick(object sender, CancelEventArgs e)
		{
			_communicationViewModel.CancelSearchConnectedInstrumentsCommand.Execute(null);
			_communicationViewModel.CancelDataDownloadCommand.Execute(null);
			_communicationViewModel.CancelUploadInstrumentConfigurationCommand.Execute(null);
			var form = FindForm();
			if (form != null)
			{
				form.Close();
			}
		}

		/// <summary>
		/// Search has no Next because the search moves on by itself. Progress allows neither Back
		/// nor Next, so only job events leave it, and completion allows neither Back nor Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			_searchPage.Text = Resources.InstrumentDataExchangeWizard_SearchingTitle;
			_searchPage.AllowNext = false;
			_searchPage.Controls.Add(new LabelControl { Dock = DockStyle.Top, Text = Resources.InstrumentDataExchangeWizard_SearchingText });
			_selectionPage.Text = Resources.InstrumentDataExchangeWizard_SelectionTitle;
			_selectionPage.AllowBack = false;
			_selectionPage.Controls.Add(_instrumentList);
			_progressPage.Text = Resources.InstrumentDataExchangeWizard_ProgressTitle;
			_progressPage.AllowBack = false;
			_progressPage.AllowNext = false;
			_progressPage.Controls.Add(_progressLabel);
			_progressPage.Controls.Add(_progressBar);
			_completionPage.AllowBack = false;
			_completionPage.AllowCancel = false;
			_completionPage.Controls.Add(_eventList);

			_wizardControl.BeginInit();
			_wizardControl.Dock = DockStyle.Fill;
			_wizardControl.Pages.AddRange(new BaseWizardPage[] { _searchPage, _selectionPage, _progressPage, _completionPage });
			_wizardControl.SelectedPageChanging += OnSelectedPageChanging;
			_wizardControl.FinishClick += OnWizardCloseClick;
			_wizardControl.CancelClick += OnWizardCloseClick;
			_wizardControl.EndInit();
			Controls.Add(_wizardControl);
			Size = new System.Drawing.Size(560, 420);
		}

		/// <summary>
		/// An instrument found, as the selection list shows it.
		/// </summary>
		private class InstrumentItem
		{
			public InstrumentItem(Type1077Instrument instrument)
			{
				Instrument = instrument;
			}

			public Type1077Instrument Instrument { get; private set; }

			/// <summary>
			/// The list box shows this text for each instrument: its name and serial number through
			/// the format resource.
			/// </summary>
			public override string ToString()
			{
				return string.Format(Resources.InstrumentDataExchangeWizard_InstrumentFormat, Instrument.Name, Instrument.SerialNumber);
			}
		}
	}
}
