using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using QuareVel.Communication;
using QuareVel.DeviceCommunication.Channel;
using QuareVel.Login;
using QuareVel.ResourceManager.Database;
using QuareVel.SystemConfiguration;
using QuareVel.SystemConfiguration.Maintenance;
using QuareVel.Type1077.Channel;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms;
using QuareVel.UserInterface.WindowsForms.Culture;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
using QuareVel.Mira.Properties;
using QuareVel.Mira.View;

namespace QuareVel.Mira
{
    /// <summary>
    /// Describes the application starter of the BioLink PC Client.
    /// </summary>
    public class MiraApplicationStarter
    {
        #region Static Methods

        /// <summary>
        /// Starts Mira: one instance at a time, not once expired; configures it from its app.config
        /// and its installation's registry values, updates its database, keeps its command line
        /// for the plug-ins, logs the user in and shows the main window with the main modules of
        /// the plug-ins.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            Application.ThreadException += OnHandleException;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var appStarter = WinAppStarter.Create();
            SystemStartUpHelper systemStartUpHelper = null;
            try
            {
                // "-directprint" starts the direct-print tray instead of the main window, as an
                // application of its own: one tray at a time (named after the program's assembly),
                // beside the main program. The tray pauses while the main program or another
                // print tray (MiraPrintTrayApplicationName) holds its name.
                var commandLineParameters = appStarter.ParseCommandLineParameters(args);
                bool isDirectPrint = commandLineParameters.ContainsKey("directprint");
                if (ApplicationHelper.Instance.IsApplicationAlreadyActive(isDirectPrint ? null : Signatures.MiraApplicationName))
                {
                    SplashScreenManager.Instance.Close();
                    MessageBox.Show(Resources.ApplicationStarter_Main_Application_already_active_, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return 1;
                }

                systemStartUpHelper = SystemStartUpHelper.CreateNew(ApplicationSystem.Mira, Assembly.GetExecutingAssembly(), Application.StartupPath);

                string expirationMessage;
                bool isExpired = systemStartUpHelper.IsApplicationExpired(out expirationMessage);
                if (!string.IsNullOrEmpty(expirationMessage))
                {
                    MessageBox.Show(expirationMessage, Resources.Common_ApplicationExpirationDialogTitle, MessageBoxButtons.OK, isExpired ? MessageBoxIcon.Error : MessageBoxIcon.Warning);
                }
                if (isExpired)
                {
                    return 1;
                }

                Configure(systemStartUpHelper.SubscribeProgressInformation(appStarter.ShowProgressInformation))
                    .UnsubscribeProgressInformation(appStarter.ShowProgressInformation);
                SystemConfigurationManager.Instance.CommandLineArguments = commandLineParameters;

                if (isDirectPrint)
                {
                    // The tray listens to the instruments on USB (TrayViewModel discovers their
                    // open ports too).
                    CommunicationChannelProvider.Instance.Register<UniversalSerialBusChannel>(UniversalSerialBusChannel.GetAvailableCommunicationPorts);
                    SplashScreenManager.Instance.Close();
                    Application.Run(new MiraPrintTray());
                    return 0;
                }

                if (!LogIn())
                {
                    return 0;
                }

                // Only one channel type is registered, as the GDT assistant does: serial ports when
                // low speed support is Cdc, the USB channel in every other case.
                if (SystemConfigurationManager.Instance.SupportUsbOnly == SupportUsb.No)
                {
                    CommunicationChannelProvider.Instance.Register<SerialCommunicationChannel>(SerialCommunicationChannel.GetAvailableCommunicationPorts);
                }
                else
                {
                    CommunicationChannelProvider.Instance.Register<UniversalSerialBusChannel>(UniversalSerialBusChannel.GetAvailableCommunicationPorts);
                }

                UserInterfaceManager.Instance.ShowMainWindow();
                Application.Run(UserInterfaceManager.Instance.MainWindow);
            }
            catch (System.Exception ex)
            {
                if (systemStartUpHelper != null)
                {
                    systemStartUpHelper.UnsubscribeProgressInformation(appStarter.ShowProgressInformation);
                }

                appStarter.HandleException(ex);
                return 1;
            }
            finally
            {
                ApplicationHelper.Instance.DeactivateApplication();
            }

            return 0;
        }

        /// <summary>
        /// The start-up chain of Mira: logging into its data folder, the assemblies, database
        /// connector, components and maintenance components of its app.config, user authorization,
        /// the database updates with Mira's parameters, the revision check, the language, and the
        /// user interface, printing and culture services.
        /// </summary>
        /// <param name="systemStartUpHelper">The start-up helper created for Mira.</param>
        /// <returns>The start-up helper.</returns>
        public static SystemStartUpHelper Configure(SystemStartUpHelper systemStartUpHelper)
        {
            return systemStartUpHelper
                .StartLogging()
                .AddAssemblySearchPath(systemStartUpHelper.ApplicationRootDirectory)
                .AddAssemblySearchPath(Path.Combine(systemStartUpHelper.ApplicationRootDirectory, "Base"))
                .AddAssemblySearchPath(Path.Combine(systemStartUpHelper.ApplicationRootDirectory, "Plugin"))
                .Configure()
                .ConfigureUserAuthorization()
                .ApplyDatabaseUpdates(new DatabaseResourceTransformer(), RegisterDatabaseUpdateParameter)
                .VerifyRequiredDatabaseRevision()
                .SetSystemLanguage()
                .PrepareStartup(UserInterfaceManager.Instance, PrintService.Instance, new CultureManager(), "Help\\Mira_{0}.pdf");
        }

        /// <summary>
        /// Logs the user in where the authorization configuration attaches a login verifier: the
        /// user of the auto login setting, else the one whose account the login view is given.
        /// </summary>
        /// <returns>False when the user gave up.</returns>
        private static bool LogIn()
        {
            if (LoginManager.Instance.LoginVerifier == null)
            {
                return true;
            }

            var autoLoginUserId = SystemConfigurationManager.Instance.AutoLoginUserId;
            if (autoLoginUserId.HasValue && LoginManager.Instance.AutoLogin(autoLoginUserId.Value).Kind == LoginResultKind.Successful)
            {
                return true;
            }

            // The start waits for the user: the splash screen closes first (under Mono a window
            // can't be closed while a dialog is shown).
            SplashScreenManager.Instance.Close();
            using (var loginView = new LoginView())
            {
                return loginView.ShowDialog() == DialogResult.OK;
            }
        }

        /// <summary>
        /// Shows an exception raised on the user interface thread and ends the program.
        /// </summary>
        private static void OnHandleException(object sender, ThreadExceptionEventArgs e)
        {
            MessageBox.Show(string.Format(Resources.ApplicationStarter_Dialog_Exception, e.Exception.Message), Resources.ApplicationStarter_Dialog_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            Application.Exit();
        }

        private static void RegisterDatabaseUpdateParameter()
        {
            // setup base developer revision
            ConfigurationMaintenanceManager.Instance.DeveloperDatabaseRevision = DatabaseRevision.MiraDeveloperDatabaseRevision;

            // resource update
            var assembly = Assembly.GetExecutingAssembly();

            // English comes from the main assembly, so it stays out of the culture loop, which
            // must not repeat "en".
            var resourceUpdates = new Dictionary<string, Stream>
            {
                { "en", assembly.GetManifestResourceStream(@"QuareVel.Mira.Update.DatabaseResources.resources") },
            };

            foreach (var target in new[] {"de", "es", "tr", "fr", "ru", "cs", "hu", "pt-BR", "ja", "kk", "uk" })
            {
                // For "pt-BR" this gives "QuareVel.Mira.Update.DatabaseResources.pt-BR.resources".
                var resourceName = string.Format(@"QuareVel.Mira.Update.DatabaseResources.{0}.resources", target);

                // GetSatelliteAssembly throws if a listed culture ships no satellite assembly, so
                // no maintenance parameters get registered; a wrong resource name gives a null
                // stream instead.
                resourceUpdates.Add(target, assembly.GetSatelliteAssembly(new System.Globalization.CultureInfo(target)).GetManifestResourceStream(resourceName));
            }

            // Every call returns these same streams, opened once here.
            ConfigurationMaintenanceManager.Instance.RegisterMaintenanceParameter("ResourcesUpdates", () => resourceUpdates);

            ConfigurationMaintenanceManager.Instance.RegisterMaintenanceParameter("FirmwareImageFolder", () => string.Format(@"{0}\{1}", Application.StartupPath, @"Firmware"));
            ConfigurationMaintenanceManager.Instance.RegisterMaintenanceParameter("SpeechFilesFolder", () => string.Format(@"{0}\{1}", Application.StartupPath, @"Firmware"));
        }

        #endregion
    }
}
