using System.Drawing;

namespace QuareVel.UserInterface
{
    /// <summary>
    /// Supports showing a splash screen typically, when the application is starting.
    /// </summary>
    public interface ISupportSplashScreen
    {
        string StatusMessage { get; set; }
        Image BackgroundImage { get; set; }
        Color ProgressBarColor1 { get; set; }
        Color ProgressBarColor2 { get; set; }

        /// <summary>
        /// ShowSplash and CloseSplash are separate calls, so every show needs a matching close.
        /// </summary>
        void ShowSplash();
        void CloseSplash();
        void SetReferencePoint();
    }
}
