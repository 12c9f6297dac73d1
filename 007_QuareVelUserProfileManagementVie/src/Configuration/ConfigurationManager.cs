using System;
using QuareVel.SystemConfiguration;
using QuareVel.UserInterface.ModelViewController;
using QuareVel.Singleton;

namespace QuareVel.UserProfileManagement.Viewer.WindowsForms.Configuration
{
  /// <summary>
  /// The model of the user profile management configuration: the settings of the component kept
  /// in the system configuration, the password rule that new passwords must follow and the wrong
  /// passwords in a row that lock an account (read by <see cref="UserLoginVerifier"/>).
  /// </summary>
  public class ConfigurationManager : ISingleEditingModel
  {
    #region Constants

    /// <summary>
    /// Key of the setting of the password rule (<see cref="PasswordRuleType"/>).
    /// </summary>
    public const string KeyPasswordRule = "PasswordRule";

    #endregion

    #region Construction

    /// <summary>
    /// Private so instances come only through Instance.
    /// </summary>
    private ConfigurationManager()
    {
    }

    /// <summary>
    /// Gets the one instance.
    /// </summary>
    public static ConfigurationManager Instance
    {
      get { return Singleton<ConfigurationManager>.Instance; }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the rule new passwords must follow.
    /// </summary>
    public PasswordRuleType PasswordRule { get; set; }

    /// <summary>
    /// Gets or sets the wrong passwords in a row that lock an account; 0 locks none.
    /// </summary>
    public int FailedLoginsUntilLock { get; set; }

    /// <summary>
    /// The password rule set, read from the system configuration.
    /// </summary>
    public static PasswordRuleType ConfiguredPasswordRule
    {
      get
      {
        PasswordRuleType passwordRule;
        return Enum.TryParse(SystemConfigurationManager.Instance.GetSystemConfigurationValue(Signatures.ComponentUserProfileManagement, KeyPasswordRule), true, out passwordRule)
          ? passwordRule
          : PasswordRuleType.None;
      }
    }

    #endregion

    #region IModel

    /// <summary>
    /// Occurs when the settings were loaded or stored.
    /// </summary>
    public event EventHandler<ModelChangedEventArgs> Changed;

    /// <summary>
    /// Reads the settings from the system configuration; changes not stored are dropped.
    /// </summary>
    public void Refresh()
    {
      SystemConfigurationManager.Instance.ResetConfigurationChanges();
      PasswordRule = ConfiguredPasswordRule;
      FailedLoginsUntilLock = SystemConfigurationManager.Instance.GetSystemConfigurationValueAsInt(Signatures.ComponentUserProfileManagement, UserLoginVerifier.KeyFailedLoginsUntilLock)
                              ?? UserLoginVerifier.DefaultFailedLoginsUntilLock;
      OnChanged(ChangeType.Refresh);
    }

    #endregion

    #region ISingleEditingModel

    /// <summary>
    /// Writes the settings to the system configuration.
    /// </summary>
    public void Store()
    {
      SystemConfigurationManager.Instance.SetSystemConfigurationValue(Signatures.ComponentUserProfileManagement, KeyPasswordRule, PasswordRule);
      SystemConfigurationManager.Instance.SetSystemConfigurationValue(Signatures.ComponentUserProfileManagement, UserLoginVerifier.KeyFailedLoginsUntilLock, FailedLoginsUntilLock);
      SystemConfigurationManager.Instance.StoreConfigurationChanges();
      OnChanged(ChangeType.ItemEdited);
    }

    /// <summary>
    /// The settings can't be deleted.
    /// </summary>
    public void Delete()
    {
    }

    /// <summary>
    /// No settings are added.
    /// </summary>
    public void CancelNewItem()
    {
    }

    /// <summary>
    /// No settings are added.
    /// </summary>
    public void PrepareAddItem()
    {
    }

    /// <summary>
    /// Reads the settings stored again.
    /// </summary>
    public void RevertModifications()
    {
      Refresh();
    }

    #endregion

    private void OnChanged(ChangeType changeType)
    {
      if (Changed != null)
      {
        Changed(this, ModelChangedEventArgs.Create(this, changeType));
      }
    }
  }
}
