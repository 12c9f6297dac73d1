using System;
using System.Reflection;

namespace QuareVel.Singleton
{
    /// <summary>
    /// Provides the one instance of a class that hides its constructor. The instance is created
    /// on first use through the private parameterless constructor and registered with the
    /// <see cref="SingletonRegistry"/>, whose destroyer disposes it (where it is disposable) and
    /// lets the next use create a new one.
    /// </summary>
    /// <typeparam name="T">The class of the singleton.</typeparam>
    public static class Singleton<T> where T : class
    {
        #region Fields

        /// <summary>
        /// Guards the creation of the instance.
        /// </summary>
        private static readonly object SyncRoot = new object();

        /// <summary>
        /// Backing field of <see cref="Instance"/>.
        /// </summary>
        private static T instance;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the one instance of <typeparamref name="T"/>, creating it on first use.
        /// </summary>
        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (SyncRoot)
                    {
                        if (instance == null)
                        {
                            T created = (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new object[0], null);
                            SingletonRegistry.Add(created, () => Destroy(created));
                            instance = created;
                        }
                    }
                }

                return instance;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Destroys the given instance: disposes it where it is disposable and forgets it.
        /// </summary>
        /// <param name="created">The instance created by <see cref="Instance"/>.</param>
        private static void Destroy(T created)
        {
            lock (SyncRoot)
            {
                (created as IDisposable)?.Dispose();
                if (ReferenceEquals(instance, created))
                {
                    instance = null;
                }
            }
        }

        #endregion
    }
}
