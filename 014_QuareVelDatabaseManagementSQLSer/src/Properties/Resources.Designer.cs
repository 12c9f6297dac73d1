namespace QuareVel.DatabaseManagement.SQLServer.Properties {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("QuareVel.DatabaseManagement.SQLServer.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can&apos;t connect to the database with the connection string &apos;{0}&apos; (application folder &apos;{1}&apos;)..
        /// </summary>
        public static string CantConnectToDatabase {
            get {
                return ResourceManager.GetString("CantConnectToDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connects to a SQL Server Compact 3.5 database file..
        /// </summary>
        public static string DatabaseProvider_SqlCompactPluginDescription {
            get {
                return ResourceManager.GetString("DatabaseProvider_SqlCompactPluginDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SQL Server Compact.
        /// </summary>
        public static string DatabaseProvider_SqlCompactPluginName {
            get {
                return ResourceManager.GetString("DatabaseProvider_SqlCompactPluginName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connects to a SQL Server database..
        /// </summary>
        public static string DatabaseProvider_SqlServerPluginDescription {
            get {
                return ResourceManager.GetString("DatabaseProvider_SqlServerPluginDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SQL Server.
        /// </summary>
        public static string DatabaseProvider_SqlServerPluginName {
            get {
                return ResourceManager.GetString("DatabaseProvider_SqlServerPluginName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to close the database connection..
        /// </summary>
        public static string UnableToCloseConnection {
            get {
                return ResourceManager.GetString("UnableToCloseConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to commit the database transaction..
        /// </summary>
        public static string UnableToCommitTransaction {
            get {
                return ResourceManager.GetString("UnableToCommitTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to roll the database transaction back..
        /// </summary>
        public static string UnableToRollTransactionBack {
            get {
                return ResourceManager.GetString("UnableToRollTransactionBack", resourceCulture);
            }
        }
    }
}
