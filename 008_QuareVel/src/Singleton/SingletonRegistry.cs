using QuareVel.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuareVel.Singleton
{
    /// <summary>
    /// Provides a static helper class that handles the registration of
    /// created threaded and unthreaded singletons that implement the
    /// <see cref="ISingleton"/> interface. The singletons are automatically
    /// cleaned up upon application termination via the destroyer method.
    /// </summary>
    public static class SingletonRegistry 
    {
        /// <summary>
        /// Defines the logger instance.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create("SingletonRegistry");

        /// <summary>
        /// Backing field for singleton list.
        /// </summary>
        private static readonly List<SingletonRegistryEntry> SingletonList = new List<SingletonRegistryEntry>();

        /// <summary>
        /// Adds a singleton with its destroyer to the list of singleton
        /// objects, which will be cleaned-up at application termination.
        /// </summary>
        /// <param name="singletonInstance">The singleton instance.</param>
        /// <param name="destroyer">The destroyer method.</param>
        public static void Add(object singletonInstance, Action destroyer)
        {
            // Sanity check.
            if (singletonInstance == null || destroyer == null)
            {
                // A null instance or destroyer is dropped without error, and nothing is
                // registered.
                return;
            }

            lock (SingletonList)
            {
                // Is the singleton already registered? Then skip registration.
                if (SingletonList.Any((SingletonRegistryEntry se) => se.Singleton == singletonInstance))
                {
                    // This is a reference comparison on object, so the first destroyer registered for
                    // an instance stays and later ones are discarded.
                    return;
                }

                // Register...
                SingletonList.Add(new SingletonRegistryEntry(singletonInstance, destroyer));
            }
            // List order is registration order, which is also the order Destroy runs the
            // destroyers in.
            return;
        }

        /// <summary>
        /// Marks a singleton as not destroyable, i.e., it will be
        /// skipped at application termination and lingering/non-cleaned-up
        /// resources may be left.
        /// </summary>
        /// <param name="singletonInstance">The singleton instance.</param>
        public static void MarkAsUndestroyable(object singletonInstance)
        {
            // Sanity check.
            if (singletonInstance == null)
            {
                return;
            }

            // Find entry and refine it.
            var singletonEntry = SingletonList.FirstOrDefault((SingletonRegistryEntry se) => se.Singleton == singletonInstance);
            // An instance that was never registered is ignored. Nothing here sets the flag back to
            // true.
            if (singletonEntry != null)
            {
                singletonEntry.IsDestroyable = false;
            }
        }

        /// <summary>
        /// Goes through the registered singleton list and calls each
        /// destroyer method to properly clean-up the resources.
        /// </summary>
        public static void Destroy()
        {
            // Sanity check.
            if (SingletonList == null)
            {
                return;
            }

            // Destroy all singletons that are destroyable.
            if (SingletonList.Any((SingletonRegistryEntry se) => se.IsDestroyable))
            {
                // Destroyers run in registration order. An exception from one propagates and skips
                // the rest. Entries are not removed, so a second call runs the destroyers again.
                foreach (var singletonEntry in SingletonList.Where((SingletonRegistryEntry se) => se.IsDestroyable))
                {
                    if (singletonEntry != null && singletonEntry.Destroyer != null)
                    {
                        singletonEntry.Destroyer();
                    }
                }
            }
        }
    }
}
