using System;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Resources;
using System.Text;
using QuareVel.SystemConfiguration;

namespace QuareVel.Extensions
{
    /// <summary>
    /// Resource manager extension methods.
    /// </summary>
    public static class ResourceManagerExtensions
    {
        #region Methods

        /// <summary>
        /// Get a resource string by resource name.
        /// </summary>
        /// <param name="resourceManager">Resource manager.</param>
        /// <param name="resourceName">Resource name.</param>
        /// <param name="cultureInfo">Culture info.</param>
        /// <returns>Resource string.</returns>
        public static object GetResourceByResourceName(this System.Resources.ResourceManager resourceManager, string resourceName,
            CultureInfo cultureInfo)
        {
            Contract.Requires<ArgumentNullException>(resourceManager != null);
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(resourceName));

            // A null culture falls back to the configured base language.
            cultureInfo = cultureInfo ?? SystemConfigurationManager.Instance.BaseLanguage;

            // Resource names are stored uppercase (!) to avoid conflicts
            var result = resourceManager.GetObject(resourceName, cultureInfo) ??
                         resourceManager.GetObject(resourceName.ToUpperInvariant(), cultureInfo);

            // Parent locale loop -
            // iterate on all levels until english culture respective locale version is reached
            if ((result == null) && (cultureInfo != CultureInfo.InvariantCulture))
            {
                // Recurses up the parent chain; because the invariant culture's Parent is itself,
                // the invariant-culture check ends the recursion. Null is returned when nothing is
                // found at any level.
                result = GetResourceByResourceName(resourceManager, resourceName, cultureInfo.Parent);
            }

            return result;
        }

        /// <summary>
        /// Get a resource string by resource enumeration.
        /// </summary>
        /// <param name="resourceManager">Resource manager.</param>
        /// <param name="resourceName">Resource name.</param>
        /// <param name="cultureInfo">Culture info.</param>
        /// <returns>Resource string.</returns>
        public static object GetResourceByResourceName(this System.Resources.ResourceManager resourceManager, Enum resourceName,
            CultureInfo cultureInfo)
        {
            // Unlike the string overload, all null inputs return null, so the base-language
            // fallback is not applied here.
            if ((resourceManager == null) || (resourceName == null) || (cultureInfo == null))
                return null;

            var resourceNameValue = new StringBuilder();
            // Example: enum value Red of type A.B.Color gives "A.B.Color.Red", and the replace
            // then turns this into "A__B__Color__Red".
            resourceNameValue.AppendFormat("{0}.{1}", resourceName.GetType(), resourceName);
            resourceNameValue.Replace(".", "__"); // Ersetzung der ., die sich gemischt mit Unterstrichen ergeben (da nicht qualifiziert)
            return GetResourceByResourceName(resourceManager, resourceNameValue.ToString(), cultureInfo);

        }

        #endregion
    }
}
