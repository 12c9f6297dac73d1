/*
 * Ties the shared component resource-management base to this assembly's Properties.Resources type;
 * it has no behaviour of its own.
 */
using System;

namespace QuareVel.UserProfileManagement.Viewer.WindowsForms
{
    [Obsolete]
    internal class ComponentResourceManagement : ResourceManager.ComponentResourceManagementBase<Properties.Resources>
    {
        #region construction

        public ComponentResourceManagement()
        { }

        #endregion
    }
}
