using System.Globalization;

namespace QuareVel.ResourceManager
{
    /// <summary>
    /// Defines that an object supports internationalization.
    /// </summary>
    public interface ISupportInternationalization
    {
        /// <summary>
        /// Handles language changes. 
        /// </summary>
        /// <param name="cultureInfo">The culture information.</param>
        void ChangeLanguage(CultureInfo cultureInfo);
    }
}
