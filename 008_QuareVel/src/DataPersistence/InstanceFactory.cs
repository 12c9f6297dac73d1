using System;

namespace QuareVel.DataPersistence
{
    /// <summary>
    /// Creates the instances that have no factory registered, through their parameterless
    /// constructor.
    /// </summary>
    public static class InstanceFactory
    {
        /// <summary>
        /// Creates a new instance of <typeparamref name="T"/>.
        /// </summary>
        /// <typeparam name="T">The class to create.</typeparam>
        /// <returns>The new instance.</returns>
        public static T GetInstance<T>() where T : class
        {
            return (T)Activator.CreateInstance(typeof(T), true);
        }
    }
}
