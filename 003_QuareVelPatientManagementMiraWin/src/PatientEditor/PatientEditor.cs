namespace QuareVel.PatientManagement.Mira.WindowsForms.PatientEditor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraLayout;
    using QuareVel.Automaton;
    using QuareVel.Automaton.Command;
    using QuareVel.DataPersistence;
    using QuareVel.Exception;
    using QuareVel.PatientManagement.Mira.WindowsForms.Properties;
    using QuareVel.ResourceManager;
    using QuareVel.SystemConfiguration.FieldConfiguration;
    using QuareVel.SystemConfiguration.PersistenceLayer;
    using QuareVel.Tap;
    using QuareVel.UserInterface;
    using QuareVel.UserInterface.Controls;
    using QuareVel.UserInterface.Fields;
    using QuareVel.UserInterface.Formatter;
    using QuareVel.UserInterface.WindowsForms.UserInterfaceControls;
    using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;
    using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
    using AppResources = QuareVel.Properties.AppResources;
    using ICommand = System.Windows.Input.ICommand;
    using UiResources = QuareVel.UserInterface.WindowsForms.Properties.Resources;

    /// <summary>
    /// The editor of a patient (<see cref="PatientViewModel.PatientToAddOrEdit"/>): the patient's own
    /// data, those of the birth mother and of the legal guardian, and the patient's comments. The
    /// fields are shown, hidden and made mandatory as the patient field configuration of the
    /// patient management component says. Each change is recorded as an undoable command in the
    /// view model's command manager, so the view model saves and reverts it; a save is refused while
    /// a mandatory field is empty, a date can't be read or the record number is another patient's.
    /// </summary>
    [ToolboxItem(false)]
    public sealed class PatientEditor : UserInterfaceModule
    {
        #region Fields

        private const int RowHeight = 26;

        private const int GroupWidth = 440;

        private readonly PatientViewModel _viewModel;

        private readonly ICommandManager _commandManager;

        private readonly List<Field> _fields = new List<Field>();

        private readonly Dictionary<Guid, string> _predefinedComments = new Dictionary<Guid, string>();

        private LayoutControl _layoutControl;

        private ListBox _comments;

        private DevExpressMemoEdit _commentText;

        private DevExpressComboBoxEdit _predefinedComment;

        private ICommand _saveCommand;

        private ICommand _revertAllCommand;

        private bool _recordingChange;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PatientEditor"/> class on the patient that
        /// <paramref name="viewModel"/> adds or edits.
        /// </summary>
        /// <param name="viewModel">The view model of the patient browser.</param>
        public PatientEditor(PatientViewModel viewModel)
            : this(viewModel, CommandManager.Instance)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PatientEditor"/> class.
        /// </summary>
        /// <param name="viewModel">The view model of the patient browser.</param>
        /// <param name="commandManager">The command manager that the view model saves and reverts with.</param>
        public PatientEditor(PatientViewModel viewModel, ICommandManager commandManager)
        {
            this._viewModel = viewModel;
            this._commandManager = commandManager;
            this.Fingerprint = Signatures.ModuleMiraPatientEditor;
            this.Text = Resources.PatientDetails;

            // The field captions and enum names of this component are looked up by name.
            GlobalResourceEnquirer.Instance.RegisterResourceManager(Resources.ResourceManager);

            this.InitializeComponent();
            this.InitializeToolbar();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the editors of the fields, by the name of their field configuration.
        /// </summary>
        public IDictionary<string, ISupportEditingValidation> Editors
        {
            get { return this._fields.ToDictionary(f => f.ConfigurationName, f => f.Editor); }
        }

        /// <summary>
        /// Gets the command that saves the patient once the fields are valid.
        /// </summary>
        public ICommand SaveCommand
        {
            get { return this._saveCommand; }
        }

        /// <summary>
        /// Gets the command that reverts all changes and goes back to the patient browser.
        /// </summary>
        public ICommand RevertAllCommand
        {
            get { return this._revertAllCommand; }
        }

        #endregion

        #region UserInterfaceModule

        /// <summary>
        /// Shows the patient to add or edit, with the field configuration of the patient management.
        /// </summary>
        /// <param name="obj">The trigger (add or edit).</param>
        /// <returns><c>true</c>.</returns>
        public override bool Start(object obj = null)
        {
            if (this._viewModel == null || this._viewModel.PatientToAddOrEdit == null)
            {
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>("No patient to add or edit has been set up.");
            }

            this.ApplyFieldConfiguration();
            this.ReadFields();

            this._predefinedComments.Clear();
            this._viewModel.FillPredefinedCommentsTextsCommand.Execute(this._predefinedComments);
            this._predefinedComment.DataSource = this._predefinedComments.Select(c => new ComboBoxEditItemWrapper(c.Value, c.Key)).ToList();
            this.ReadComments();

            this._commandManager.OperationPerformed += this.OnOperationPerformed;
            return true;
        }

        /// <summary>
        /// Leaves the editor. Unsaved changes are kept only when the user wants to go on editing them.
        /// </summary>
        /// <param name="force">Leave without asking.</param>
        /// <returns>Whether the editor may be left.</returns>
        public override bool Suspend(bool force = false)
        {
            var discard = !force && this._commandManager.IsUnsaved && this._commandManager.CanUndo;
            if (discard
                && new DialogService().ShowMessage(string.Format(AppResources.DataNotCompleteKeepOrDiscard, string.Empty), AppResources.Common_WindowTitle_Attention, DialogButton.YesNo, DialogImage.Question) == DialogResponse.Yes)
            {
                return false;
            }

            this._commandManager.OperationPerformed -= this.OnOperationPerformed;
            if (discard)
            {
                // No discards the changes: the patients are read again as stored and no step is left to undo.
                this._viewModel.RevertAllChangesCommand.Execute(null);
            }

            return true;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Checks the fields: the mandatory ones filled, the dates readable, the record number not
        /// another patient's. The first failure is shown to the user.
        /// </summary>
        /// <returns>Whether the patient may be saved.</returns>
        public bool ValidateFields()
        {
            var valid = true;
            foreach (var field in this._fields.Where(f => f.Editor.IsActive))
            {
                valid &= field.Editor.Validate();
            }

            string message = null;
            if (!valid)
            {
                message = Resources.FillInMandatoryFields;
            }
            else if (this._fields.Any(f => f.IsDate && !string.IsNullOrWhiteSpace(f.Control.Text) && ParseDate(f.Control.Text) == null))
            {
                message = Resources.PatientDataEditor_FillFields_Date_is_invalid_;
            }
            else
            {
                var patient = this._viewModel.PatientToAddOrEdit;
                if (!string.IsNullOrEmpty(patient.PatientRecordNumber) && this._viewModel.Patients != null
                    && this._viewModel.Patients.Any(p => p != patient && string.Equals(p.PatientRecordNumber, patient.PatientRecordNumber, StringComparison.OrdinalIgnoreCase)))
                {
                    message = Resources.PatientDataEditor_MRNInvalid_Message;
                }
            }

            if (message != null)
            {
                new DialogService().ShowMessage(message, AppResources.Common_WindowTitle_Attention, DialogButton.Ok, DialogImage.Warning);
                return false;
            }

            return true;
        }

        private static DateTime? ParseDate(string text)
        {
            DateTime date;
            return DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date) ? date.Date : (DateTime?)null;
        }

        private void InitializeToolbar()
        {
            this._saveCommand = new RelayCommand(o => { if (this.ValidateFields()) { this._viewModel.SaveCommand.Execute(o); } }, o => this._viewModel.SaveCommand.CanExecute(o));
            this._revertAllCommand = new RelayCommand(
                o =>
                {
                    // The view model reloads the patients into a new context: the patient shown
                    // here is no longer the stored one, so the editor is left.
                    this._viewModel.RevertAllChangesCommand.Execute(o);
                    this._viewModel.GoBackCommand.Execute(o);
                },
                o => this._viewModel.RevertAllChangesCommand.CanExecute(o));

            this.ToolbarElements.Add(ToolbarHelper.CreateNavigationGroup(Resources.PatientEditor_InitializeToolbar_RibbonNavigationGroup, UiCommand.Create(this._viewModel.GoBackCommand)));
            this.ToolbarElements.Add(ToolbarHelper.CreateModificationGroup(
                Resources.PatientEditor_InitializeToolbar_RibbonModificationGroup,
                UiCommand.Create(this._saveCommand),
                UiCommand.Create(this._revertAllCommand),
                UiCommand.Create(this._viewModel.RevertLastChangeCommand)));

            var helpGroup = ToolbarHelper.CreateGroup(Resources.PatientEditor_InitializeToolbar_RibbonHelpGroup);
            helpGroup.ItemLinks.Add(ToolbarHelper.CreateButton(UiResources.RibbonHelper_HelpButtonName, string.Empty, string.Empty, UiResources.Help, UiCommand.Create(this._viewModel.CallHelpCommand, () => "patient-editor.html")));
            this.ToolbarElements.Add(helpGroup);
        }

        /// <summary>
        /// Hides the inactive fields and marks the mandatory ones (*), as the patient field
        /// configuration stored for the patient management component says.
        /// </summary>
        private void ApplyFieldConfiguration()
        {
            PatientConfiguration configuration;
            using (var context = new UnitOfWork())
            {
                var loader = new FieldConfigurationLoader(new UnitOfWorkFactory<ISystemConfigurationContext>(SystemConfigurationContext.Create)) { Context = context };
                configuration = loader.Load<PatientConfiguration>(Signatures.ComponentPatientTestManagement);
            }

            foreach (var field in this._fields)
            {
                var entity = typeof(PatientConfiguration).GetProperty(field.ConfigurationName).GetValue(configuration, null) as FieldConfigurationEntity;
                if (entity == null)
                {
                    continue;
                }

                field.Editor.IsActive = entity.IsActive;
                field.Editor.IsMandatory = (entity.Value & (FieldConfigurationType.MandatoryGroup1 | FieldConfigurationType.MandatoryGroup2 | FieldConfigurationType.MandatoryGroup3)) != 0;
                field.Item.Text = entity.DisplayName + (field.Editor.IsMandatory ? " *" : string.Empty);
                DevExpressLayoutHelper.Instance.SetVisible(field.Control, entity.IsActive);
            }
        }

        /// <summary>
        /// Shows the values of the patient, the mother and the guardian.
        /// </summary>
        private void ReadFields()
        {
            foreach (var field in this._fields)
            {
                field.Show();
            }
        }

        private void ReadComments()
        {
            this._comments.DataSource = null;
            this._comments.DisplayMember = "Text";
            this._comments.DataSource = this._viewModel.PatientToAddOrEdit.Comments;
        }

        /// <summary>
        /// Shows the model again after an undo; a change typed into a field leaves the fields as they are.
        /// </summary>
        private void OnOperationPerformed(object sender, EventArgs e)
        {
            if (this._viewModel.PatientToAddOrEdit == null || this._recordingChange)
            {
                return;
            }

            this.ReadFields();
            this.ReadComments();
        }

        /// <summary>
        /// Records the change of a field as an undoable command, which writes the value to the model;
        /// the commands with a predicate (save, revert) check again whether they can run.
        /// </summary>
        private void OnFieldChanged(Field field)
        {
            if (field.IsShowing || this._viewModel.PatientToAddOrEdit == null)
            {
                return;
            }

            var text = field.Value;
            var newValue = field.IsDate ? (object)ParseDate(text as string) : (text is string && string.IsNullOrEmpty((string)text) ? null : text);
            if (field.IsDate && newValue == null && !string.IsNullOrWhiteSpace(text as string))
            {
                // An unreadable date reaches the model only once it can be read.
                return;
            }

            var oldValue = field.Read();
            if (Equals(oldValue, newValue))
            {
                return;
            }

            var command = new ActionCommand(o => field.Write(newValue), o => field.Write(oldValue));
            command.Execute(newValue);
            this._recordingChange = true;
            try
            {
                this._commandManager.Add(command);
            }
            finally
            {
                this._recordingChange = false;
            }

            System.Windows.Input.CommandManager.InvalidateRequerySuggested();
        }

        private void OnAddComment(object sender, EventArgs e)
        {
            var text = this._commentText.Text;
            if (!string.IsNullOrWhiteSpace(text))
            {
                this._viewModel.AddCommentToPatientCommand.Execute(text);
                this._commentText.Text = string.Empty;
            }
        }

        private void OnAddPredefinedComment(object sender, EventArgs e)
        {
            var id = this._predefinedComment.Value as Guid?;
            if (id.HasValue)
            {
                this._viewModel.AddCommentToPatientCommand.Execute(id);
            }
        }

        private void OnDeleteComment(object sender, EventArgs e)
        {
            var comment = this._comments.SelectedItem as Comment;
            if (comment != null)
            {
                this._viewModel.DeleteCommentFromPatientCommand.Execute(comment);
            }
        }

        #endregion

        #region Component

        private void InitializeComponent()
        {
            this._layoutControl = new LayoutControl { Dock = DockStyle.Fill };
            this._layoutControl.BeginInit();
            this.SuspendLayout();

            Func<Patient> patient = () => this._viewModel.PatientToAddOrEdit;
            Func<Contact> contact = () => patient().ContactOfPatient;
            Func<Contact> mother = () => patient().ContactOfMother;
            Func<Contact> caregiver = () => patient().ContactOfCaregiver;
            Func<ContactAddress> motherAddress = () => mother().PrimaryContactAddress;

            var patientGroup = this.CreateGroup(Resources.PatientDetails, 0, 0);
            this.AddTextField(patientGroup, nameof(PatientConfiguration.PatientRecordNumberFieldConfiguration), () => patient().PatientRecordNumber, v => patient().PatientRecordNumber = (string)v);
            this.AddTextField(patientGroup, nameof(PatientConfiguration.HospitalIdFieldConfiguration), () => patient().HospitalId, v => patient().HospitalId = (string)v);
            this.AddTextField(patientGroup, nameof(PatientConfiguration.PatientForenameFieldConfiguration), () => contact().Forename1, v => contact().Forename1 = (string)v);
            this.AddTextField(patientGroup, nameof(PatientConfiguration.PatientSurnameFieldConfiguration), () => contact().Surname, v => contact().Surname = (string)v);
            var gender = new DevExpressComboBoxEdit { ShowEmptyElement = true, DataSource = new[] { Gender.Male, Gender.Female, Gender.Indeterminate }.Select(g => new ComboBoxEditItemWrapper(g)).ToList() };
            this.AddField(patientGroup, nameof(PatientConfiguration.PatientGenderFieldConfiguration), gender, () => contact().EGender, v => contact().EGender = (Gender?)v, false);
            this.AddDateField(patientGroup, nameof(PatientConfiguration.PatientDateOfBirthFieldConfiguration), () => contact().DateOfBirth, v => contact().DateOfBirth = (DateTime?)v);
            this.AddTextField(patientGroup, nameof(PatientConfiguration.PatientBirthLocationFieldConfiguration), () => contact().BirthLocation, v => contact().BirthLocation = (string)v);
            this.AddTextField(patientGroup, nameof(PatientConfiguration.PatientWeightFieldConfiguration), () => contact().Weight, v => contact().Weight = (string)v);

            var motherGroup = this.CreateGroup(EnumFormatter.Format(ContactRelationType.BirthMother), GroupWidth, 0);
            this.AddTextField(motherGroup, nameof(PatientConfiguration.MotherForenameFieldConfiguration), () => mother().Forename1, v => mother().Forename1 = (string)v);
            this.AddTextField(motherGroup, nameof(PatientConfiguration.MotherSurnameFieldConfiguration), () => mother().Surname, v => mother().Surname = (string)v);
            this.AddTextField(motherGroup, nameof(PatientConfiguration.MotherStreetFieldConfiguration), () => motherAddress().Address1, v => motherAddress().Address1 = (string)v);
            this.AddTextField(motherGroup, nameof(PatientConfiguration.MotherZipFieldConfiguration), () => motherAddress().Zip, v => motherAddress().Zip = (string)v);
            this.AddTextField(motherGroup, nameof(PatientConfiguration.MotherCityFieldConfiguration), () => motherAddress().City, v => motherAddress().City = (string)v);
            this.AddTextField(motherGroup, nameof(PatientConfiguration.MotherPhoneFieldConfiguration), () => motherAddress().Phone, v => motherAddress().Phone = (string)v);
            this.AddDateField(motherGroup, nameof(PatientConfiguration.MotherDobFieldConfiguration), () => mother().DateOfBirth, v => mother().DateOfBirth = (DateTime?)v);

            var caregiverGroup = this.CreateGroup(EnumFormatter.Format(ContactRelationType.LegalGuardian), 0, patientGroup.Size.Height);
            this.AddTextField(caregiverGroup, nameof(PatientConfiguration.CaregiverForenameFieldConfiguration), () => caregiver().Forename1, v => caregiver().Forename1 = (string)v);
            this.AddTextField(caregiverGroup, nameof(PatientConfiguration.CaregiverSurnameFieldConfiguration), () => caregiver().Surname, v => caregiver().Surname = (string)v);

            var commentGroup = this.CreateGroup(AppResources.Common_CommentText, GroupWidth, motherGroup.Size.Height);
            this._comments = new ListBox { IntegralHeight = false };
            this._commentText = new DevExpressMemoEdit();
            this._predefinedComment = new DevExpressComboBoxEdit();
            this.AddItem(commentGroup, null, this._comments, 4);
            this.AddItem(commentGroup, null, this._commentText, 2);
            this.AddButtons(commentGroup, Tuple.Create(Resources.PatientEditor_AddComment, (EventHandler)this.OnAddComment), Tuple.Create(Resources.PatientEditor_DeleteComment, (EventHandler)this.OnDeleteComment));
            this.AddItem(commentGroup, null, this._predefinedComment, 1);
            this.AddButtons(commentGroup, Tuple.Create(Resources.PatientEditor_AddPredefinedComment, (EventHandler)this.OnAddPredefinedComment));

            var root = this._layoutControl.Root;
            root.GroupBordersVisible = false;
            root.Items.AddRange(new BaseLayoutItem[] { patientGroup, motherGroup, caregiverGroup, commentGroup });
            root.Size = new Size(2 * GroupWidth, Math.Max(caregiverGroup.Location.Y + caregiverGroup.Size.Height, commentGroup.Location.Y + commentGroup.Size.Height));

            this.Controls.Add(this._layoutControl);
            this.Name = "PatientEditor";
            this.Size = root.Size;
            this._layoutControl.EndInit();
            this.ResumeLayout(false);
        }

        private LayoutControlGroup CreateGroup(string caption, int x, int y)
        {
            return new LayoutControlGroup { Text = caption, Location = new Point(x, y), Size = new Size(GroupWidth, 2 * RowHeight) };
        }

        private LayoutControlItem AddItem(LayoutControlGroup group, string caption, Control control, int rows)
        {
            var top = group.Items.Count == 0 ? 0 : group.Items.Max(i => i.Location.Y + i.Size.Height);
            var item = new LayoutControlItem
            {
                Control = control,
                Text = caption ?? string.Empty,
                TextVisible = caption != null,
                TextSize = new Size(150, 13),
                Location = new Point(0, top),
                Size = new Size(GroupWidth - 20, rows * RowHeight)
            };
            this._layoutControl.Controls.Add(control);
            group.Items.Add(item);
            group.Size = new Size(GroupWidth, top + item.Size.Height + RowHeight + RowHeight / 2);
            return item;
        }

        private void AddButtons(LayoutControlGroup group, params Tuple<string, EventHandler>[] buttons)
        {
            var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.LeftToRight };
            foreach (var button in buttons)
            {
                var simpleButton = new DevExpressButton { Text = button.Item1, AutoSize = true };
                simpleButton.Click += button.Item2;
                panel.Controls.Add(simpleButton);
            }

            this.AddItem(group, null, panel, 1);
        }

        private void AddTextField(LayoutControlGroup group, string configurationName, Func<object> read, Action<object> write)
        {
            this.AddField(group, configurationName, new DevExpressTextEdit(), read, write, false);
        }

        private void AddDateField(LayoutControlGroup group, string configurationName, Func<object> read, Action<object> write)
        {
            this.AddField(group, configurationName, new DevExpressTextEdit { FormatString = "d" }, read, write, true);
        }

        private void AddField(LayoutControlGroup group, string configurationName, Control editor, Func<object> read, Action<object> write, bool isDate)
        {
            var field = new Field
            {
                ConfigurationName = configurationName,
                Editor = (ISupportEditingValidation)editor,
                Control = editor,
                Read = read,
                Write = write,
                IsDate = isDate
            };
            field.Item = this.AddItem(group, configurationName, editor, 1);
            var comboBox = editor as DevExpressComboBoxEdit;
            if (comboBox != null)
            {
                comboBox.ValueChanged += (s, e) => this.OnFieldChanged(field);
            }
            else
            {
                ((DevExpressTextEdit)editor).ValueChanged += (s, e) => this.OnFieldChanged(field);
            }

            this._fields.Add(field);
        }

        #endregion

        #region Field

        /// <summary>
        /// A field of the editor: its editor, the name of its field configuration and how it reads
        /// and writes the model.
        /// </summary>
        private sealed class Field
        {
            public string ConfigurationName { get; set; }

            public ISupportEditingValidation Editor { get; set; }

            public Control Control { get; set; }

            public LayoutControlItem Item { get; set; }

            public Func<object> Read { get; set; }

            public Action<object> Write { get; set; }

            public bool IsDate { get; set; }

            public bool IsShowing { get; private set; }

            /// <summary>
            /// Gets or sets the value of the editor.
            /// </summary>
            public object Value
            {
                get
                {
                    var comboBox = this.Control as DevExpressComboBoxEdit;
                    return comboBox != null ? comboBox.Value : ((DevExpressTextEdit)this.Control).Value;
                }

                set
                {
                    var comboBox = this.Control as DevExpressComboBoxEdit;
                    if (comboBox != null)
                    {
                        comboBox.Value = value;
                    }
                    else
                    {
                        ((DevExpressTextEdit)this.Control).Value = value;
                    }
                }
            }

            /// <summary>
            /// Shows the model's value in the editor, without recording it as a change.
            /// </summary>
            public void Show()
            {
                this.IsShowing = true;
                try
                {
                    this.Value = this.Read();
                }
                finally
                {
                    this.IsShowing = false;
                }
            }
        }

        #endregion
    }
}
