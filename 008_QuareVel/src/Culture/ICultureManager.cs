using System.Globalization;

namespace QuareVel.Culture
{
    /// <summary>
    /// Interfaces provides culture management in BRANODEX
    /// </summary>
    public interface ICultureManager
    {
        #region Interfaces

        /// <summary>
        /// Set the actual culture
        /// </summary>
        /// <param name="cultureToSet"></param>
        void SetCulture(CultureInfo cultureToSet);

        /// <summary>
        /// Return actual culture
        /// </summary>
        /// <returns></returns>
        CultureInfo GetCurrentUICulture();

        #endregion
    }
}
