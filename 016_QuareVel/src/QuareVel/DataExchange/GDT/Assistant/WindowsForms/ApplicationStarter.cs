/*
 * Starts the GDT assistant desktop process. It installs a UI-thread exception handler, refuses to
 * start when the application is already active, and runs a chained system start-up covering
 * logging, assembly search paths, configuration, user authorization, the database revision check,
 * language and UI services. It then registers one communication channel type, parses the command
 * line, and runs either a windowless silent assistant or an assistant form on the message loop.
 * Exceptions during this sequence go to the WinAppStarter handler and give exit code 1, and the
 * finally block runs on every exit from the try, including early returns.
 */
namespace QuareVel.DataExchange.GDT.Assistant.WindowsForms
{
    #region Using directives

    using System;
    using System.Windows.Forms;
    using System.Threading;
    using System.Reflection;
    using System.IO;
    using System.Linq;
    using QuareVel.Logging;
    using QuareVel.SystemConfiguration;
    using QuareVel.SystemConfiguration.Maintenance;
    using QuareVel.Communication;
    using QuareVel.DeviceCommunication.Channel;
    using QuareVel.Type1077.Channel;
    using QuareVel.UserInterface;
    using QuareVel.UserInterface.WindowsForms;
    using QuareVel.UserInterface.WindowsForms.Culture;
    using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
    using QuareVel.Culture;
    using QuareVel.DataExchange.GDT.Assistant.WindowsForms.Properties;

    #endregion Using directives

    public static class ApplicationStarter
    {
        #region Private fields

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.GdtAssistant);

        #endregion Private fields

        #region Private methods

        /// <summary>
        /// Shows the UI-thread exception message in an error box titled with the product name, then
        /// ends the message loop. A null event argument is ignored, and a null exception gives an
        /// empty message.
        /// </summary>
        private static void OnHandleException(object sender, ThreadExceptionEventArgs e)
        {
            if (e != null)
            {
                var message = (e.Exception != null) ? e.Exception.Message : string.Empty;

                MessageBox.Show(string.Format(Resources.ApplicationStarter_ErrorMessage_Text, Application.ProductName, Environment.NewLine, message), string.Format(Resources.ApplicationStarter_ErrorMessage_Title, Application.ProductName), MessageBoxButtons.OK, MessageBoxIcon.Error);

                Application.Exit();
            }
        }

        #endregion Private methods

        [STAThread]
        public static int Main(string[] args)
        {
            // Subscribed before any form exists, so exceptions on the UI thread during
            // Application.Run reach OnHandleException.
            Application.ThreadException += OnHandleException;
            Application.EnableVisualStyles();
            // Must run before the first window is created, otherwise Windows Forms throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);

            var appStarter = WinAppStarter.Create();
            SystemStartUpHelper systemStartUpHelper = null;

            // do it first
            UniversalSerialBusChannel.RestrictSupport(0x04036001);
            // This and the USB restriction above are static channel settings applied before either
            // channel type is registered below.
            SerialCommunicationChannel.IgnoreBluetoothPort = true;

            try
            {
                // The early return still passes through the finally block, so
                // DeactivateApplication is called here too.
                if (ApplicationHelper.Instance.IsApplicationAlreadyActive(null))
                {
                    MessageBox.Show(Resources.ApplicationStarter_Main_Application_already_active_);
                    return 1;
                }
                ConfigurationMaintenanceManager.Instance.DeveloperDatabaseRevision = DatabaseRevision.MiraDeveloperDatabaseRevision;
                // Each step returns the helper, so the steps run in the written order. Progress
                // information reaches appStarter only between the subscribe and unsubscribe calls.
                // Assemblies are searched in the startup folder and its Base and Plugin
                // subfolders, and the help file name is a template with a {0} placeholder.
                systemStartUpHelper = SystemStartUpHelper.CreateNew(ApplicationSystem.Mira, Assembly.GetExecutingAssembly(), System.Windows.Forms.Application.StartupPath)
                    .StartLogging()
                    .SubscribeProgressInformation(appStarter.ShowProgressInformation)
                    .AddAssemblySearchPath(Application.StartupPath)
                    .AddAssemblySearchPath(Path.Combine(Application.StartupPath, "Base"))
                    .AddAssemblySearchPath(Path.Combine(Application.StartupPath, "Plugin"))
                    .Configure()
                    .ConfigureUserAuthorization()
                    .VerifyRequiredDatabaseRevision()
                    .SetSystemLanguage()
                    .PrepareStartup(
                        UserInterfaceManager.Instance,
                        PrintService.Instance,
                        new CultureManager(),
                        "Help\\Mira_{0}.pdf")
                    .UnsubscribeProgressInformation(appStarter.ShowProgressInformation);

                // Only one channel type is registered: serial ports when low speed support is No,
                // the USB channel in every other case.
                if (SystemConfigurationManager.Instance.SupportUsbOnly == SupportUsb.No)
                {
                    CommunicationChannelProvider.Instance.Register<SerialCommunicationChannel>(SerialCommunicationChannel.GetAvailableCommunicationPorts);
                }
                else
                {
                    CommunicationChannelProvider.Instance.Register<UniversalSerialBusChannel>(UniversalSerialBusChannel.GetAvailableCommunicationPorts);
                }

                // Placeholder {2} receives the release type and {1} the revision number, so the
                // release type is printed before the bracketed revision.
                Logger.Info("Configuring GDT Assistant {0} {2} [{1}]", Application.ProductVersion, SystemConfigurationManager.Instance.ApplicationRevisionNumber, Convert.ToString(SystemConfigurationManager.Instance.ReleaseType));

                bool parametersAreValid;
                // If the parser reports invalid arguments, the user is told and the process exits
                // with 1 before any UI is shown.
                var commandLineParameters = appStarter.ParseCommandLineParameters(args, out parametersAreValid);

                if (!parametersAreValid)
                {
                    MessageBox.Show(Resources.ApplicationStarter_Main_Invalid_parameters);
                    return 1;
                }

                // Stored centrally. The checks below test only for the presence of a key, never
                // its value.
                SystemConfigurationManager.Instance.CommandLineArguments = commandLineParameters;

                if (SystemConfigurationManager.Instance.CommandLineArguments.Keys.Contains("nobranding"))
                {
                    SystemConfigurationManager.Instance.AllowAllInstruments = true;
                }

                // Silent mode needs "silent" plus "upload" or "fetch". For example, keys {silent,
                // fetch} take this branch, while {silent} alone opens the assistant form.
                if (SystemConfigurationManager.Instance.CommandLineArguments.Keys.Contains("silent") && (
                    SystemConfigurationManager.Instance.CommandLineArguments.Keys.Contains("upload") ||
                    SystemConfigurationManager.Instance.CommandLineArguments.Keys.Contains("fetch")))
                {
                    new SilentModeAssistant();
                    // Without a form, Run keeps the message loop alive until Application.Exit or
                    // ExitThread is called.
                    Application.Run();
                }
                else
                {
                    System.Windows.Forms.Form form = null;

                    // The "noah" key selects the Noah variant of the assistant form, and any other
                    // argument set gets the GDT data exchange form.
                    if (SystemConfigurationManager.Instance.CommandLineArguments.Keys.Contains("noah"))
                    {
                        form = AssistantForm.CreateNoahAssistantForm();
                    }
                    else
                    {
                        form = AssistantForm.CreateGdtDataExchangeAssistantForm();
                    }

                    form.Show();
                    form.Activate();

                    // The message loop ends when this form is closed.
                    Application.Run(form);
                }
            }
            catch (Exception ex)
            {
                // The helper is assigned only after the whole start-up chain returns, so
                // unsubscribing happens only for failures after start-up completed.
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

            // Reached only after the message loop has ended without an exception escaping Main.
            return 0;
        }
    }
}
