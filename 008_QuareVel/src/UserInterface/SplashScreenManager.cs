#region Using directives

using System.Diagnostics.Contracts;
using System.Drawing;
using System.Threading;

using QuareVel.Singleton;

#endregion

namespace QuareVel.UserInterface
{
    /// <summary>
    /// The Singleton class for accessing the current spash screen
    /// </summary>
    public class SplashScreenManager
    {
        /// <summary>
        /// The current spalsh screen
        /// </summary>
        public ISupportSplashScreen SplashScreen { get; set; }

        /// <summary>
        /// The description input property
        /// </summary>
        public string StatusMessage
        {
            set
            {
                // The setter is write-only, and without a splash screen the value is dropped, not
                // kept for later.
                if (SplashScreen != null)
                {
                    SplashScreen.StatusMessage = value;
                }
            }
        }

        /// <summary>
        /// The background image input property
        /// </summary>
        public Image BackgroundImage
        {
            set
            {
                if (SplashScreen != null)
                {
                    SplashScreen.BackgroundImage = value;
                }
            }
        }

        /// <summary>
        /// The first ProgressBar color property
        /// </summary>
        public Color ProgressBarColor1
        {
            set
            {
                if (SplashScreen != null)
                {
                    SplashScreen.ProgressBarColor1 = value;
                }
            }
        }

        /// <summary>
        /// The second ProgressBar color property
        /// </summary>
        public Color ProgressBarColor2
        {
            set
            {
                if (SplashScreen != null)
                {
                    SplashScreen.ProgressBarColor2 = value;
                }
            }
        }

        #region Constructor

        /// <summary>
        /// Constructor of the SplashScreenManager class
        /// This constructor is a singleton instance of the SplashScreenManager class
        /// </summary>
        [ContractVerification(false)]
        private SplashScreenManager()
        {
        }

        #endregion

        #region Singleton Instance Accessor

        /// <summary>
        /// The singleton instance accessor
        /// </summary>
        public static SplashScreenManager Instance => Singleton<SplashScreenManager>.Instance;

        #endregion

        #region Show & Close SplashScreen

        /// <summary>
        /// Shows the current splash screen
        /// </summary>
        public void Show()
        {
            // Show does nothing until SplashScreen has been assigned.
            if (SplashScreen != null)
            {
                //create a thread for showing the splash screen
                splashScreenThread = new Thread(SplashScreen.ShowSplash)
                {
                    IsBackground = true
                };
                // This is a background thread, so it does not keep the process alive once the
                // foreground threads end. ShowSplash runs here, while Close and the setters run on
                // the caller's thread. Calling Show again starts a second thread and overwrites
                // this reference.
                splashScreenThread.Start();
            }
        }

        /// <summary>
        /// Closes the current splash sceren
        /// </summary>
        public void Close()
        {
            if (SplashScreen != null)
            {
                // CloseSplash is called on the caller's thread, and the thread started by Show is
                // not joined.
                SplashScreen.CloseSplash();
            }
        }

        #endregion

        /// <summary>
        /// Sets the reference point of the current splash screen.
        /// </summary>
        public void SetReferencePoint()
        {
            if (SplashScreen != null)
            {
                SplashScreen.SetReferencePoint();
            }
        }

        #region Singleton

        /// <summary>
        /// The reference to the splash screen thread
        /// </summary>
        private Thread splashScreenThread;

        #endregion
    }
}
