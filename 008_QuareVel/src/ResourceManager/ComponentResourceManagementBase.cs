using System.Resources;

namespace QuareVel.ResourceManager
{
    /// <summary>
    /// Class for providing access to the resources of a component.
    /// </summary>
    /// <typeparam name="T">The type for which this instance of the resource management will be created.</typeparam>
    public class ComponentResourceManagementBase<T> where T : class
    {
        /// <summary>
        /// Defines the resource manager.
        /// </summary>
        private System.Resources.ResourceManager resourceManager;

        /// <summary>
        /// Gets the resource management for <typeparamref name="T"/>.
        /// </summary>
        /// <value>The resource management for <typeparamref name="T"/>.</value>
        public static ComponentResourceManagementBase<T> Instance
        {
            get
            {
                // The generic argument is closed over T, so each component type requests a
                // distinct instance.
                return Singleton.Singleton<ComponentResourceManagementBase<T>>.Instance;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentResourceManagementBase{T}"/> class.
        /// </summary>
        protected ComponentResourceManagementBase()
        {
            // The manager is resolved from typeof(T) once, when the instance is constructed.
            ResourceManagerProvider.GetResourceManager(typeof(T), out resourceManager);
        }

        /// <summary>
        /// Gets or sets the resource manager which can be used to access certain resources.
        /// </summary>
        /// <value>The resource manager.</value>
        public System.Resources.ResourceManager ResourceManager
        {
            get
            {
                return resourceManager;
            }
            set
            {
                // Any value is accepted, including null. Because the instance is shared, a
                // replacement is seen by every caller of Instance.
                resourceManager = value;
            }
        }
    }
}
