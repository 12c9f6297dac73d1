/*
 * Tracks the application's UI culture, switches the current thread between that culture and the
 * configured base language, and builds display labels for cultures. UiCulture starts null, so
 * ApplyDefaultCulture has no effect until SetDefaultCulture has run. SetDefaultCulture also tries
 * to write the culture into a non-public static field of CultureInfo through reflection.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows;
using QuareVel.Logging;
using QuareVel.Properties;
using QuareVel.SystemConfiguration;
using QuareVel.Exception;

namespace QuareVel.Culture
{
    public static class CultureHelper
    {
        public static CultureInfo UiCulture { get; private set; }

        /// <summary>
        /// Starts with DisplayName and appends EnglishName, then NativeName, in brackets, each only
        /// when the text built so far does not already contain it. For example, de-DE under an
        /// English UI gives "German (Germany) [Deutsch (Deutschland)]".
        /// </summary>
        public static string GetCultureName(CultureInfo cultureInfo)
        {
            StringBuilder charBuilder = new StringBuilder(cultureInfo.DisplayName);
            bool didAppendName = false;
            string seperator = " [";

            if (!charBuilder.ToString().Contains(cultureInfo.EnglishName))
            {
                charBuilder.AppendFormat("{0}{1}", seperator, cultureInfo.EnglishName);
                seperator = " / ";
                didAppendName = true;
            }

            if (!charBuilder.ToString().Contains(cultureInfo.NativeName))
            {
                charBuilder.AppendFormat("{0}{1}", seperator, cultureInfo.NativeName);
                didAppendName = true;
            }

            if (didAppendName)
            {
                charBuilder.Append("]");
            }

            return charBuilder.ToString();
        }

        public static void ApplyDefaultCulture()
        {
            if (UiCulture != null)
            {
                Thread.CurrentThread.CurrentUICulture = UiCulture;
            }
        }

        public static void ApplyBaseCulture()
        {
            CultureInfo baseCulture = SystemConfigurationManager.Instance.BaseLanguage;
            if (baseCulture != null)
            {
                Thread.CurrentThread.CurrentUICulture = baseCulture;
            }
        }

        public static void SetDefaultCulture(CultureInfo culture)
        {
            UiCulture = culture;
            Type type = typeof(CultureInfo);
            try
            {
                // Any failure here is swallowed, such as the field not existing in the running
                // framework, and UiCulture has already been set by then.
                type.InvokeMember("s_userDefaultUICulture",
                    BindingFlags.SetField | BindingFlags.NonPublic | BindingFlags.Static,
                    null, culture, new object[] { culture });
            }
            catch
            {
            }
        }
    }
}
