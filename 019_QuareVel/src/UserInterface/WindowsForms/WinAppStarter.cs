#region Using directives

using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using QuareVel.DataExchange;
using QuareVel.FileSystem;
using QuareVel.Logging;
using QuareVel.UserInterface.WindowsForms.Properties;

#endregion

namespace QuareVel.UserInterface.WindowsForms
{
    /// <summary>
    /// Accompanies the start of a Windows Forms program: shows the splash screen with the steps of
    /// the start until the program waits for the user, reads the command line, and reports an
    /// error that ends the start.
    /// </summary>
    public class WinAppStarter
    {
        #region Fields

        /// <summary>
        /// The logger.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create("Startup");

        /// <summary>
        /// The thread that starts the program.
        /// </summary>
        private readonly Thread startThread;

        /// <summary>
        /// The splash screen.
        /// </summary>
        private readonly SplashScreen splashScreen;

        /// <summary>
        /// Whether the starter is drawing the splash screen (the idle of that is no end of the start).
        /// </summary>
        private bool drawing;

        #endregion

        #region Constructor

        /// <summary>
        /// Only <see cref="Create"/> creates a starter.
        /// </summary>
        private WinAppStarter()
        {
            this.startThread = Thread.CurrentThread;
            this.splashScreen = new SplashScreen(Application.ProductName);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a starter and shows the splash screen on the thread that starts the program
        /// (the window system of Mono takes one thread for all windows); it closes when the program
        /// first waits for the user (its message loop runs idle) or the start fails.
        /// </summary>
        /// <returns>The starter.</returns>
        public static WinAppStarter Create()
        {
            var starter = new WinAppStarter();
            SplashScreenManager.Instance.SplashScreen = starter.splashScreen;
            SplashScreenManager.Instance.StatusMessage = string.Format(Resources.WinAppStarter_Starting, Application.ProductName);
            starter.splashScreen.Show();
            starter.DrawSplashScreen();
            Application.Idle += starter.OnApplicationIdle;
            return starter;
        }

        /// <summary>
        /// Shows a step of the start on the splash screen.
        /// </summary>
        /// <param name="sender">The start-up helper.</param>
        /// <param name="e">The step.</param>
        public void ShowProgressInformation(object sender, ProgressingEventArgs e)
        {
            if (e != null)
            {
                SplashScreenManager.Instance.StatusMessage = e.OverallStepDescription ?? e.CurrentStepDescription;
                this.DrawSplashScreen();
            }
        }

        /// <summary>
        /// Reads the command line: "-name", "--name" or "/name", with a value after "=" or ":".
        /// </summary>
        /// <param name="arguments">The arguments.</param>
        /// <returns>The names (in lower case) and values; a name without a value has "true".</returns>
        public Dictionary<string, string> ParseCommandLineParameters(string[] arguments)
        {
            bool parametersAreValid;
            return this.ParseCommandLineParameters(arguments, out parametersAreValid);
        }

        /// <summary>
        /// Reads the command line: "-name", "--name" or "/name", with a value after "=" or ":".
        /// </summary>
        /// <param name="arguments">The arguments.</param>
        /// <param name="parametersAreValid">Whether every argument had one of these forms.</param>
        /// <returns>The names (in lower case) and values read; a name without a value has "true".</returns>
        public Dictionary<string, string> ParseCommandLineParameters(string[] arguments, out bool parametersAreValid)
        {
            var parser = new CommandLineParser();
            parametersAreValid = parser.TryParse(arguments);
            if (!parametersAreValid)
            {
                Logger.Warning("Invalid command line: {0}", string.Join(" ", arguments ?? new string[0]));
            }

            return parser.Arguments;
        }

        /// <summary>
        /// Reports an error that ends the start: closes the splash screen, logs the error and shows it.
        /// </summary>
        /// <param name="exception">The error.</param>
        public void HandleException(System.Exception exception)
        {
            this.CloseSplashScreen();
            Logger.Error(exception, "The start of {0} failed.", Application.ProductName);
            var message = exception == null ? string.Empty : exception.Message;
            MessageBox.Show(
                string.Format(Resources.WinAppStarter_ErrorMessage, Application.ProductName, Environment.NewLine, message),
                string.Format(Resources.WinAppStarter_ErrorTitle, Application.ProductName),
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }

        /// <summary>
        /// The program waits for the user: the start is over.
        /// </summary>
        private void OnApplicationIdle(object sender, EventArgs e)
        {
            // Only the loop of the thread that starts the program counts, and not while it draws the splash screen.
            if (Thread.CurrentThread == this.startThread && !this.drawing)
            {
                this.CloseSplashScreen();
            }
        }

        /// <summary>
        /// Lets the window system draw the splash screen, as the start keeps the thread busy.
        /// </summary>
        private void DrawSplashScreen()
        {
            if (Thread.CurrentThread != this.startThread || this.splashScreen.IsDisposed)
            {
                return;
            }

            this.drawing = true;
            try
            {
                Application.DoEvents();
            }
            finally
            {
                this.drawing = false;
            }
        }

        /// <summary>
        /// Closes the splash screen once.
        /// </summary>
        private void CloseSplashScreen()
        {
            Application.Idle -= this.OnApplicationIdle;
            SplashScreenManager.Instance.Close();
            SplashScreenManager.Instance.SplashScreen = null;
        }

        #endregion
    }
}
