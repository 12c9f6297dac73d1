using System.Resources;
using QuareVel.ResourceManager;
using QuareVel.Singleton;

namespace QuareVel
{
    /// <summary>
    ///     Class for managing the resource files of a component
    /// </summary>
    public class ComponentResourceManagement
    {
        /// <summary>
        /// Set once by the private constructor and returned as is; a caller can replace it through
        /// the setter, and every later reader then gets the replacement.
        /// </summary>
        private System.Resources.ResourceManager resourceManager;

        /// <summary>
        ///     Provides the singleton instance of the component resource management
        /// </summary>
        public static ComponentResourceManagement Instance
        {
            get { return Singleton<ComponentResourceManagement>.Instance; }
        }

        /// <summary>
        ///     Prevent outside instantiation of ComponentResourceManagement
        /// </summary>
        private ComponentResourceManagement()
        {
            // The resource manager is fetched when the single instance is built, so all callers
            // share the one manager for this component's resources.
            ResourceManagerProvider.GetResourceManager(typeof(Properties.Resources), out resourceManager);
        }

        /// <summary>
        ///     Resource manager instance.
        /// </summary>
        public System.Resources.ResourceManager ResourceManager
        {
            get { return resourceManager; }
            set { resourceManager = value; }
        }
    }
}
