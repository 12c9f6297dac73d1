using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using QuareVel.Automaton;
using QuareVel.Contracts.Command;
using QuareVel.Events;
using QuareVel.InstrumentManagement.Automaton;
using QuareVel.Type1077.Automaton;
using QuareVel.Type1077.Communicator.WindowsForms.Properties;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.UserInterface.WindowsForms.ModelViewController;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;

namespace QuareVel.Type1077.Communicator.WindowsForms.DataUpload
{
    /// <summary>
    /// The view of the patient upload: it asks its controller to search the connected instruments,
    /// lists those the <see cref="Type1077Manager"/> found, and asks to upload the patients to, or
    /// synchronize the configuration of, the instrument selected; the result and event log of the
    /// last job are shown below. Its ribbon goes back to the screen before.
    /// </summary>
    [ToolboxItem(false)]
    public class UploadAssistant : MvcView
    {
        private readonly Type1077Manager _model;
        private readonly ListBox _instrumentList = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly ListBox _eventList = new ListBox { Dock = DockStyle.Bottom, Height = 120, IntegralHeight = false };
        private bool _searching;

        /// <summary>
        /// Initializes a new instance of the <see cref="UploadAssistant"/> class.
        /// </summary>
        /// <param name="model">The instrument manager.</param>
        public UploadAssistant(Type1077Manager model)
        {
            _model = model;
            Dock = DockStyle.Fill;

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            buttons.Controls.Add(CreateButton(Resources.UploadAssistant_Search, InstrumentManagementTriggers.StartInstrumentSearch, false));
            buttons.Controls.Add(CreateButton(Resources.UploadAssistant_Upload, InstrumentManagementTriggers.StartDataUpload, true));
            buttons.Controls.Add(CreateButton(Resources.UploadAssistant_Synchronize, InstrumentManagementTriggers.StartConfigurationSynchronization, true));
            Controls.Add(_instrumentList);
            Controls.Add(_eventList);
            Controls.Add(buttons);

            _instrumentList.DisplayMember = "Name";
            _model.Changed += OnModelChanged;
            ToolbarElements.Add(new RibbonHelper(this).CreateNavigationGroup(UserInterface.WindowsForms.Properties.Resources.RibbonHelper_NavigationGroupName));
        }

        private Button CreateButton(string text, Trigger trigger, bool forSelectedInstrument)
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += (s, e) =>
            {
                var instrument = _instrumentList.SelectedItem as Type1077Instrument;
                _eventList.Items.Clear();
                if (forSelectedInstrument && instrument == null)
                {
                    _eventList.Items.Add(Resources.InstrumentDataExchangeWizard_NoInstrumentFound);
                    return;
                }

                _searching = !forSelectedInstrument;
                if (_searching)
                {
                    _eventList.Items.Add(Resources.InstrumentDataExchangeWizard_SearchingText);
                }

                RequestControllerAction(this, new TriggerEventArgs(trigger, forSelectedInstrument ? new IntrumentSelectionTriggerContext(instrument) : null));
            };
            return button;
        }

        private void OnModelChanged(object sender, ModelChangedEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => OnModelChanged(sender, e)));
                return;
            }

            _instrumentList.DataSource = _model.FoundInstruments == null ? null : _model.FoundInstruments.OfType<Type1077Instrument>().ToList();
            ShowEventLog();
        }

        /// <summary>
        /// Shows the result of the job ended: none found after a search, else whether the job
        /// completed, failed or was canceled (e.g. by a busy instrument), with its event log.
        /// </summary>
        private void ShowEventLog()
        {
            _eventList.Items.Clear();
            if (_searching && _instrumentList.Items.Count == 0)
            {
                _eventList.Items.Add(Resources.InstrumentDataExchangeWizard_NoInstrumentFound);
            }

            _searching = false;
            if (_model.EventLog != null && _model.EventLog.EventInformations != null && _model.EventLog.EventInformations.Any())
            {
                _eventList.Items.Add(_model.UploadStatus == CommandCompletionStatus.Cancelled ? Resources.InstrumentDataExchangeWizard_CanceledTitle
                    : EventLogHelper.NumberOf(_model.EventLog, EventSeverity.Error) == 0 ? Resources.InstrumentDataExchangeWizard_CompletedTitle : Resources.InstrumentDataExchangeWizard_FailedTitle);
                foreach (var information in _model.EventLog.EventInformations)
                {
                    _eventList.Items.Add(string.Format("{0}: {1}", information.ESeverity, information.Text));
                }
            }
        }
    }
}
