using System;
using System.Globalization;
using System.Reflection;
using QuareVel.Exception;
using QuareVel.Properties;

namespace QuareVel.ResourceManager
{
    /// <summary>
    /// Provides the resource manager of a strongly typed resource class (e.g. a part's
    /// Properties.Resources): the one its static ResourceManager property holds, or one built for
    /// the class's resources.
    /// </summary>
    public static class ResourceManagerProvider
    {
        /// <summary>
        /// Gets the resource manager of <paramref name="resourceType"/>.
        /// </summary>
        /// <param name="resourceType">The resource class.</param>
        /// <param name="resourceManager">The resource manager.</param>
        /// <exception cref="InvalidOperationException">No resource manager can be had for the class.</exception>
        public static void GetResourceManager(Type resourceType, out System.Resources.ResourceManager resourceManager)
        {
            try
            {
                var property = resourceType.GetProperty("ResourceManager", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                resourceManager = property?.GetValue(null, null) as System.Resources.ResourceManager ?? new System.Resources.ResourceManager(resourceType);
            }
            catch (TargetInvocationException ex)
            {
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(string.Format(CultureInfo.CurrentCulture, Resources.ResourceManagerProvider_ResourceManagerCreationFailure, resourceType), ex);
            }
        }
    }
}
