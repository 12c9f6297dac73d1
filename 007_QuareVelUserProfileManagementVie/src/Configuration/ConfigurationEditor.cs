/*
 * Edits two user account settings of the ConfigurationManager. One is the password rule, picked
 * from all PasswordRuleType values; the other is the count of failed logins before an account
 * locks, typed and validated as a whole number. A binding helper ties each control to its model
 * property and reapplies the model on every Changed event. The ribbon's Save and Revert buttons
 * only send triggers to the controller.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using QuareVel.Automaton;
using QuareVel.UserInterface.Fields;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.UserInterface.WindowsForms.ModelViewController;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;
using QuareVel.UserProfileManagement.Viewer.WindowsForms.Properties;

namespace QuareVel.UserProfileManagement.Viewer.WindowsForms.Configuration
{
  /// <summary>
  /// The view of the user profile management configuration: the password rule and the wrong
  /// passwords that lock an account, bound to the <see cref="ConfigurationManager"/>.
  /// </summary>
  [ToolboxItem(false)]
  public class ConfigurationEditor : MvcView
  {
    #region Fields

    private readonly ConfigurationManager _model;
    private readonly DataBindingHelper<ConfigurationManager> _bindingHelper = new DataBindingHelper<ConfigurationManager>();
    private DevExpressComboBoxEdit _passwordRule;
    private DevExpressTextEdit _failedLoginsUntilLock;

    #endregion

    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigurationEditor"/> class.
    /// </summary>
    /// <param name="model">The configuration.</param>
    public ConfigurationEditor(ConfigurationManager model)
    {
      _model = model;
      InitializeComponent();
      CreateToolbarElements();
      AddEditableControl(_passwordRule);
      AddEditableControl(_failedLoginsUntilLock);
      _bindingHelper.AddValue(_passwordRule, c => c.PasswordRule);
      _bindingHelper.AddValue(_failedLoginsUntilLock, c => c.FailedLoginsUntilLock);
      // Discarding reloads the model; the controls follow when the model raises Changed.
      DiscardChanges = () => _model.Refresh();
      // Each Changed event reapplies every bound value, whatever changed.
      _model.Changed += (s, e) => _bindingHelper.ApplyDataSource(_model);
    }

    #endregion

    #region Private Methods

    private void CreateToolbarElements()
    {
      var ribbonHelper = new RibbonHelper(this);
      ToolbarElements.Add(ribbonHelper.CreateNavigationGroup(Resources.ConfigurationEditor_RibbonNavigationGroup));

      var modificationGroup = ToolbarHelper.CreateGroup(Resources.ConfigurationEditor_RibbonModificationGroup);
      AddButton(modificationGroup, UserInterface.WindowsForms.Properties.Resources.RibbonHelper_SaveButtonName, UserInterface.WindowsForms.Properties.Resources.Save, Triggers.Save);
      AddButton(modificationGroup, UserInterface.WindowsForms.Properties.Resources.RibbonHelper_RevertAllButtonName, UserInterface.WindowsForms.Properties.Resources.Undo, Triggers.RevertModifications);
      ToolbarElements.Add(modificationGroup);

      ToolbarElements.Add(ribbonHelper.CreateHelpGroup("user-account-settings.html", this));
    }

    private void AddButton(DevExpress.XtraBars.Ribbon.RibbonPageGroup group, string caption, System.Drawing.Image image, Trigger trigger)
    {
      var button = ToolbarHelper.CreateButton(caption, string.Empty, string.Empty, image);
      // The button sends its trigger on every click; nothing here enables or disables it.
      button.ItemClick += (s, e) => RequestControllerAction(this, new TriggerEventArgs(trigger));
      group.ItemLinks.Add(button);
    }

    private void InitializeComponent()
    {
      _passwordRule = new DevExpressComboBoxEdit
      {
        Dock = DockStyle.Fill,
        DataSource = Enum.GetValues(typeof(PasswordRuleType)).Cast<Enum>().Select(v => new ComboBoxEditItemWrapper(v)).ToList()
      };
      _failedLoginsUntilLock = new DevExpressTextEdit
      {
        Dock = DockStyle.Fill,
        IsMandatory = true,
        Validator = new FailedLoginsValidator { ErrorText = Resources.ConfigurationEditor_EspUserLockingError }
      };

      var layout = new TableLayoutPanel { Dock = DockStyle.Top, Height = 72, ColumnCount = 2, RowCount = 2, Padding = new Padding(6) };
      layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 260));
      layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200));
      layout.Controls.Add(new Label { Text = Resources.ConfigurationEditor_PasswordRule, Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft }, 0, 0);
      layout.Controls.Add(_passwordRule, 1, 0);
      layout.Controls.Add(new Label { Text = Resources.ConfigurationEditor_FailedLoginsUntilLock, Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft }, 0, 1);
      layout.Controls.Add(_failedLoginsUntilLock, 1, 1);
      Controls.Add(layout);
      Dock = DockStyle.Fill;
    }

    #endregion

    /// <summary>
    /// Accepts a whole number that is not negative.
    /// </summary>
    private sealed class FailedLoginsValidator : ICustomValidator
    {
      public string ErrorText { get; set; }

      public bool Validate(object value)
      {
        int number;
        // Parsed in the current culture with an optional sign and surrounding spaces: "3" and "0"
        // pass, while "-1", "2.5", empty text (also what a null value becomes) and numbers beyond
        // int range fail.
        return int.TryParse(Convert.ToString(value, CultureInfo.CurrentCulture), NumberStyles.Integer, CultureInfo.CurrentCulture, out number) && number >= 0;
      }
    }
  }
}
