using System;
using System.Diagnostics.Contracts;

namespace QuareVel.Singleton
{
    /// <summary>
    /// Represents the data structure of singleton registry.
    /// </summary>
    internal class SingletonRegistryEntry
    {
        /// <summary>
        /// Gets the singleton instance.
        /// </summary>
        /// <value>The singleton instance.</value>
        public object Singleton { get; private set; }

        /// <summary>
        /// Gets the destroyer method.
        /// </summary>
        /// <value>The destroyer method.</value>
        public Action Destroyer { get; private set; }

        /// <summary>
        /// Gets or sets the destroy flag.
        /// </summary>
        /// <value>The destroy flag.</value>
        public bool IsDestroyable { get; set; }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="SingletonRegistryEntry"/> class.
        /// </summary>
        /// <param name="singletonInstance">The singleton instance.</param>
        /// <param name="destroyer">The destroyer method.</param>
        public SingletonRegistryEntry(object singletonInstance, Action destroyer)
        {
            // SingletonRegistry.Add filters out nulls before it constructs an entry, so on that
            // path these checks never fire.
            Contract.Requires<ArgumentNullException>(singletonInstance != null, "singletonInstance != null");
            Contract.Requires<ArgumentException>(destroyer != null, "destroyer != null");

            Singleton = singletonInstance;
            Destroyer = destroyer;
            // Entries start destroyable. SingletonRegistry.MarkAsUndestroyable clears the flag,
            // which makes Destroy skip the entry.
            IsDestroyable = true;
        }
    }
}
