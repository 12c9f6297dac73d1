#region Using directives

using System.Globalization;
using System.Threading;
using QuareVel.Culture;

#endregion

namespace QuareVel.UserInterface.WindowsForms.Culture
{
    /// <summary>
    /// Sets the language of the user interface: the culture of the thread running the user
    /// interface, and that of the threads started later.
    /// </summary>
    public class CultureManager : ICultureManager
    {
        #region ICultureManager

        /// <summary>
        /// Sets the language and the formats of the user interface.
        /// </summary>
        /// <param name="cultureToSet">The culture.</param>
        public void SetCulture(CultureInfo cultureToSet)
        {
            if (cultureToSet == null)
            {
                return;
            }

            Thread.CurrentThread.CurrentUICulture = cultureToSet;
            CultureInfo.DefaultThreadCurrentUICulture = cultureToSet;
            if (!cultureToSet.IsNeutralCulture)
            {
                Thread.CurrentThread.CurrentCulture = cultureToSet;
                CultureInfo.DefaultThreadCurrentCulture = cultureToSet;
            }
        }

        /// <summary>
        /// Gets the language of the user interface.
        /// </summary>
        /// <returns>The culture.</returns>
        public CultureInfo GetCurrentUICulture()
        {
            return Thread.CurrentThread.CurrentUICulture;
        }

        #endregion
    }
}
