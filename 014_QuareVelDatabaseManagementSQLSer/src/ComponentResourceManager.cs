#region Using Statements

using System.Resources;

using QuareVel.Singleton;

#endregion

namespace QuareVel.DatabaseManagement.SQLServer
{
    /// <summary>
    /// Singleton wrapper around the resource manager for this assembly's Properties.Resources; only
    /// one instance exists, created through Singleton&lt;T&gt;.
    /// </summary>
    public class ComponentResourceManager
    {
        private System.Resources.ResourceManager resourceManager;

        /// <summary>
        /// Gets the instance of the ResourceManagementService.
        /// </summary>
        public static ComponentResourceManager Instance
        {
            get
            {
                return Singleton<ComponentResourceManager>.Instance;
            }
        }

        public System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The constructor fills the field through an out call, which the contract checker
                // cannot see, so non-null is assumed rather than proven.
                System.Diagnostics.Contracts.Contract.Assume(this.resourceManager != null);
                return this.resourceManager;
            }

            set { this.resourceManager = value; }
        }

        private ComponentResourceManager()
        {
            // Passed as out so the provider can assign the field directly.
            QuareVel.ResourceManager.ResourceManagerProvider.GetResourceManager(
                typeof(QuareVel.DatabaseManagement.SQLServer.Properties.Resources),
                out resourceManager);
        }
    }
}
