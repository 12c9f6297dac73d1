using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using QuareVel.Automaton;
using QuareVel.Singleton;

namespace QuareVel.UserInterface
{
    /// <summary>
    /// Defines a module manager that maintains the cached <see cref="IApplicationComponentModule"/> instances.
    /// </summary>
    public class ApplicationComponentModuleManager
    {
        /// <summary>
        /// This is the only instance, because the constructor is private and creation is left to
        /// Singleton&lt;T&gt;.
        /// </summary>
        public static ApplicationComponentModuleManager Instance
        {
            get
            {
                return Singleton<ApplicationComponentModuleManager>.Instance;
            }
        }

        /// <summary>
        /// Holds at most one cached module per type. Each entry lives until DestroyCache is called.
        /// </summary>
        private readonly Dictionary<Type, IApplicationComponentModule> loadedModules;

        private ApplicationComponentModuleManager()
        {
            this.loadedModules = new Dictionary<Type, IApplicationComponentModule>();
        }

        /// <summary>
        /// Gets the <see cref="IApplicationComponentModule"/> by the specified <see cref="Type"/> from cache.
        /// </summary>
        /// <param name="applicationComponentModuleType">The <see cref="Type"/> of the user module to look for.</param>
        /// <returns>The <see cref="IApplicationComponentModule"/> from cache.</returns>
        public IApplicationComponentModule Get(Type applicationComponentModuleType)
        {
            IApplicationComponentModule applicationComponentModule = null;
            // On a cache hit, the same module instance is returned each time.
            if (!this.loadedModules.TryGetValue(applicationComponentModuleType, out applicationComponentModule))
            {
                // The type needs a public parameterless constructor. A null type makes Activator
                // throw ArgumentNullException.
                object instance = Activator.CreateInstance(applicationComponentModuleType);
                // A type that does not implement IApplicationComponentModule is not cached and
                // gives null. A later call will create it again.
                if (instance is IApplicationComponentModule)
                {
                    applicationComponentModule = instance as IApplicationComponentModule;
                    this.loadedModules.Add(applicationComponentModuleType, applicationComponentModule);
                }
            }
            return applicationComponentModule;
        }


        /// <summary>
        /// Gets a new instance of a given module <see cref="Type"/>.
        /// </summary>
        /// <param name="applicationComponentModuleType">The <see cref="Type"/> of the user module to look for and create a new instance.</param>
        /// <returns>A newly created <see cref="IApplicationComponentModule"/> instance.</returns>
        public IApplicationComponentModule GetNewInstance(Type applicationComponentModuleType)
        {
            IApplicationComponentModule applicationComponentModule = null;
            // This always builds a new instance. It is not cached and leaves the cached module for
            // this type untouched.
            object instance = Activator.CreateInstance(applicationComponentModuleType);
            if (instance is IApplicationComponentModule)
            {
                applicationComponentModule = instance as IApplicationComponentModule;
            }
            return applicationComponentModule;
        }

        /// <summary>
        /// Clears the internal cache of <see cref="IApplicationComponentModule"/> instances.
        /// </summary>
        public void DestroyCache()
        {
            // Cached modules are only dropped from the cache. The next Get creates new ones, while
            // references held elsewhere stay valid.
            this.loadedModules.Clear();
        }
    }
}
