/*
 * Starts the service file integrator as a Windows Forms application. It parses the command-line
 * arguments, runs a chained startup sequence (logging, assembly search paths, configuration,
 * database revision check, language, UI services), then gives the arguments to a view model as
 * files to import. If no files result, it shows an error and returns 2. Otherwise it runs the main
 * window until it closes and returns 0. Any exception goes to the starter's handler and yields 1,
 * and the application is deactivated on every exit path.
 */
using QuareVel.DataPersistence;
using QuareVel.Logging;
using QuareVel.PersistenceLayer;
using QuareVel.SystemConfiguration;
using QuareVel.SystemConfiguration.Maintenance;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace QuareVel.ServiceFileIntegrator
{
    internal static class ServiceFileIntegrationStarter
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        [STAThread]
        private static int Main(string[] serviceFiles)
        {
            // Both calls come before any window is created, because Windows Forms throws if
            // compatible text rendering is set after a window exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var viewModelStarter = WinAppStarter.Create();
            // Starts as null so the catch block can tell whether the startup chain completed its
            // assignment.
            SystemStartUpHelper systemStartupHelper = null;
            try
            {
                viewModelStarter.ParseCommandLineParameters(serviceFiles);

                // Set database revisions
                ConfigurationMaintenanceManager.Instance.DeveloperDatabaseRevision = DatabaseRevision.MiraDeveloperDatabaseRevision;

                // Progress updates reach the starter's display only while the chain runs, and the
                // search paths are added before Configure is called.
                systemStartupHelper = SystemStartUpHelper.CreateNew(ApplicationSystem.PathServiceTool, Assembly.GetExecutingAssembly(), Application.StartupPath)
                    .StartLogging(null, false)
                        .SubscribeProgressInformation(viewModelStarter.ShowProgressInformation)
                    .AddAssemblySearchPath(Application.StartupPath)
                    .AddAssemblySearchPath(Path.Combine(Application.StartupPath, "Base"))
                    .AddAssemblySearchPath(Path.Combine(Application.StartupPath, "Plugin"))
                    .Configure()
                    .VerifyRequiredDatabaseRevision()
                    .SetSystemLanguage(null)
                    .PrepareStartup(UserInterfaceManager.Instance, PrintService.Instance, new QuareVel.UserInterface.WindowsForms.Culture.CultureManager(), "Help\\Mira_{0}.pdf")
                        .UnsubscribeProgressInformation(viewModelStarter.ShowProgressInformation);

                Logger.Info("Configuring Contoso Service File Integrator {0} {2} [{1}]", Application.ProductVersion, SystemConfigurationManager.Instance.ApplicationRevisionNumber, Convert.ToString(SystemConfigurationManager.Instance.ReleaseType));

                // Stays false if the command refuses the arguments or runs without yielding any
                // files.
                bool serviceFilesSpecified = false;

                IDialogService dialogService = new StandaloneDialogService();
                Func<IApplicationModelContext> applicationModelUnitOfWorkCreator = ApplicationModelContext.Create;
                var unitOfWorkFactory = new UnitOfWorkFactory<IApplicationModelContext>(applicationModelUnitOfWorkCreator);

                var viewModel = new ServiceFileIntegrationViewModel(dialogService, unitOfWorkFactory);

                if (viewModel.SetImportFilesCommand.CanExecute(serviceFiles))
                {
                    viewModel.SetImportFilesCommand.Execute(serviceFiles);
                    // A null or empty file list counts as nothing to import.
                    if (viewModel.ServiceFiles != null && viewModel.ServiceFiles.Any())
                    {
                        serviceFilesSpecified = true;
                    }
                }

                if (!serviceFilesSpecified)
                {
                    MessageBox.Show("We can't import the service files you specified.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                    // Exit code 2 separates rejected input from a failure (1) and a normal close
                    // (0).
                    return 2;
                }

                var mainView = new ServiceFileIntegrationView(viewModel);
                mainView.Show();
                mainView.Activate();

                // Blocks until the main view closes; control then passes through the finally block
                // to return 0.
                Application.Run(mainView);
            }
            catch (System.Exception ex)
            {
                if (systemStartupHelper != null)
                {
                    // Reached only when the chain finished and assigned the helper; a failure
                    // earlier in startup leaves it null.
                    systemStartupHelper.UnsubscribeProgressInformation(viewModelStarter.ShowProgressInformation);
                }
                viewModelStarter.HandleException(ex);
                return 1;
            }
            finally
            {
                ApplicationHelper.Instance.DeactivateApplication();
            }
            return 0;
        }
    }
}
