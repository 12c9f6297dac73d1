using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using QuareVel.Extensions;
using QuareVel.Singleton;

namespace QuareVel.ResourceManager
{
    /// <summary>
    /// Looks up a resource in all resource managers that the components registered, e.g. the
    /// display text of an enum member, whose resource is named after it
    /// ("QuareVel__Reporting__ReportCategory__Immittance").
    /// </summary>
    public class GlobalResourceEnquirer
    {
        private readonly List<System.Resources.ResourceManager> _resourceManagers;

        private GlobalResourceEnquirer()
        {
            _resourceManagers = new List<System.Resources.ResourceManager>();
        }

        public static GlobalResourceEnquirer Instance { get { return Singleton<GlobalResourceEnquirer>.Instance; } }

        /// <summary>
        /// Registers a resource manager; the one registered last is asked first.
        /// </summary>
        public void RegisterResourceManager(System.Resources.ResourceManager resourceManager)
        {
            if (resourceManager != null && !_resourceManagers.Contains(resourceManager))
            {
                _resourceManagers.Insert(0, resourceManager);
            }
        }

        /// <summary>
        /// Gets the resource of the enum member in the current UI culture; <c>null</c> if no
        /// registered resource manager has it.
        /// </summary>
        public object GetResourceByName(Enum resourceName)
        {
            return _resourceManagers.ToList()
                .Select(rm => rm.GetResourceByResourceName(resourceName, CultureInfo.CurrentUICulture))
                .FirstOrDefault(r => r != null);
        }

        /// <summary>
        /// Gets the resource of the name in the current UI culture; <c>null</c> if no registered
        /// resource manager has it.
        /// </summary>
        public object GetResourceByName(string resourceName)
        {
            return _resourceManagers.ToList()
                .Select(rm => rm.GetResourceByResourceName(resourceName, CultureInfo.CurrentUICulture))
                .FirstOrDefault(r => r != null);
        }
    }
}
