using System;
using System.ComponentModel;
using System.Windows.Forms;

using QuareVel.Automaton;
using QuareVel.Type1077.Communicator.WindowsForms.Properties;
using QuareVel.Type1077.Firmware;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.UserInterface.WindowsForms.ModelViewController;

namespace QuareVel.Type1077.Communicator.WindowsForms.FirmwareImageImport
{
    /// <summary>
    /// The view of the firmware import: the folder of the firmware archives and whether its
    /// subfolders are searched, handed to the controller's import trigger; the state and event log
    /// of the <see cref="FirmwareManager"/>'s last import are shown below.
    /// </summary>
    [ToolboxItem(false)]
    public class FirmwareImportAssistant : MvcView
    {
        private readonly FirmwareManager _model;
        private readonly TextBox _folder = new TextBox { Dock = DockStyle.Top };
        private readonly CheckBox _recursive = new CheckBox { Dock = DockStyle.Top, Text = Resources.FirmwareImportAssistant_Recursive };
        private readonly ListBox _eventList = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

        /// <summary>
        /// Initializes a new instance of the <see cref="FirmwareImportAssistant"/> class.
        /// </summary>
        /// <param name="model">The firmware manager.</param>
        public FirmwareImportAssistant(FirmwareManager model)
        {
            _model = model;
            Dock = DockStyle.Fill;

            var import = new Button { Text = Resources.FirmwareImportAssistant_Import, Dock = DockStyle.Top };
            import.Click += (s, e) => RequestControllerAction(this, new TriggerEventArgs(Triggers.Import, new FirmwareImportTriggerContext(_folder.Text, _recursive.Checked)));
            Controls.Add(_eventList);
            Controls.Add(import);
            Controls.Add(_recursive);
            Controls.Add(_folder);
            Controls.Add(new Label { Dock = DockStyle.Top, Text = Resources.FirmwareImportAssistant_Folder });

            _folder.Text = model.ImportFromFolder;
            _model.Changed += OnModelChanged;
        }

        private void OnModelChanged(object sender, ModelChangedEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => OnModelChanged(sender, e)));
                return;
            }

            _eventList.Items.Clear();
            _eventList.Items.Add(_model.State);
            if (_model.EventLog != null && _model.EventLog.EventInformations != null)
            {
                foreach (var information in _model.EventLog.EventInformations)
                {
                    _eventList.Items.Add(string.Format("{0}: {1}", information.ESeverity, information.Text));
                }
            }
        }
    }
}
