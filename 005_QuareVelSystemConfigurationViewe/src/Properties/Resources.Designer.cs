namespace QuareVel.SystemConfiguration.Viewer.WindowsForms.Properties {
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
                    resourceMan = new global::System.Resources.ResourceManager("QuareVel.SystemConfiguration.Viewer.WindowsForms.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to Image files (*.bmp, *.gif, *.jpg, *.png)|*.bmp;*.gif;*.jpg;*.jpeg;*.png.
        /// </summary>
        internal static string ComponentBrowser_FileFilter {
            get {
                return ResourceManager.GetString("ComponentBrowser_FileFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data Exchange.
        /// </summary>
        internal static string ComponentBrowser_RibbonPageGroup {
            get {
                return ResourceManager.GetString("ComponentBrowser_RibbonPageGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings of the whole system: language, messages, reports, direct print, login.
        /// </summary>
        internal static string SystemConfigurationComponent_ComponentDescription {
            get {
                return ResourceManager.GetString("SystemConfigurationComponent_ComponentDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System Configuration.
        /// </summary>
        internal static string SystemConfigurationComponent_ComponentName {
            get {
                return ResourceManager.GetString("SystemConfigurationComponent_ComponentName", resourceCulture);
            }
        }
    }
}
