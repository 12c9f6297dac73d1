using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace QuareVel.Extensions
{
    /// <summary>
    /// Reflection extension methods of <see cref="Type"/>.
    /// </summary>
    public static class TypeExtensions
    {
        /// <summary>
        /// Gets the public instance properties of the type that are marked with <typeparamref name="TAttribute"/>,
        /// in the order of their declaration.
        /// </summary>
        /// <typeparam name="TAttribute">The attribute type.</typeparam>
        /// <param name="type">The type.</param>
        /// <returns>The marked properties.</returns>
        public static IEnumerable<PropertyInfo> GetPropertiesWithAttribute<TAttribute>(this Type type) where TAttribute : Attribute
        {
            return type.GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.IsDefined(typeof(TAttribute), true));
        }
    }
}
