using System;

namespace QuareVel.DataPersistence
{
    /// <summary>
    /// Creates the instances that have no factory registered, through their parameterless
    /// constructor; an interface (IApplicationModelContext) as the class of its name beside it
    /// (ApplicationModelContext).
    /// </summary>
    public static class InstanceFactory
    {
        /// <summary>
        /// Creates a new instance of <typeparamref name="T"/>.
        /// </summary>
        /// <typeparam name="T">The class or interface to create.</typeparam>
        /// <returns>The new instance.</returns>
        public static T GetInstance<T>() where T : class
        {
            Type type = typeof(T).IsInterface ? typeof(T).Assembly.GetType(typeof(T).Namespace + "." + typeof(T).Name.Substring(1), true) : typeof(T);
            return (T)Activator.CreateInstance(type, true);
        }
    }
}
