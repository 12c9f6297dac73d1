namespace QuareVel.UserProfileManagement.PrivateUserSettings.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("QuareVel.UserProfileManagement.PrivateUserSettings.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to My Settings.
        /// </summary>
        internal static string PrivateUserSettingsComponentModule_ModuleName {
            get {
                return ResourceManager.GetString("PrivateUserSettingsComponentModule_ModuleName", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to The settings of the user logged in: names, language and password.
        /// </summary>
        internal static string PrivateUserSettingsComponentModule_ModuleDescription {
            get {
                return ResourceManager.GetString("PrivateUserSettingsComponentModule_ModuleDescription", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Login name.
        /// </summary>
        internal static string PrivateUserSettings_LoginName {
            get {
                return ResourceManager.GetString("PrivateUserSettings_LoginName", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to First name.
        /// </summary>
        internal static string PrivateUserSettings_Forename {
            get {
                return ResourceManager.GetString("PrivateUserSettings_Forename", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Last name.
        /// </summary>
        internal static string PrivateUserSettings_Surname {
            get {
                return ResourceManager.GetString("PrivateUserSettings_Surname", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Language.
        /// </summary>
        internal static string PrivateUserSettings_Language {
            get {
                return ResourceManager.GetString("PrivateUserSettings_Language", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to New password.
        /// </summary>
        internal static string PrivateUserSettings_Password {
            get {
                return ResourceManager.GetString("PrivateUserSettings_Password", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to New password again.
        /// </summary>
        internal static string PrivateUserSettings_PasswordVerification {
            get {
                return ResourceManager.GetString("PrivateUserSettings_PasswordVerification", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to E-mail.
        /// </summary>
        internal static string PrivateUserSettings_Email {
            get {
                return ResourceManager.GetString("PrivateUserSettings_Email", resourceCulture);
            }
        }
    }
}
