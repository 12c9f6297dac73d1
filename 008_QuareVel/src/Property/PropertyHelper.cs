using System.Globalization;
using System.Reflection;
using QuareVel.Exception;
using QuareVel.Properties;

namespace QuareVel.Property
{
    /// <summary>
    /// Reads the properties of an instance that are marked with the attribute <typeparamref name="TAttribute"/>.
    /// </summary>
    /// <typeparam name="TAttribute">The attribute that marks the accessible properties.</typeparam>
    public static class PropertyHelper<TAttribute> where TAttribute : System.Attribute
    {
        /// <summary>
        /// Gets the value of the property <paramref name="propertyName"/> of <paramref name="instance"/>.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <param name="instance">The instance to read from.</param>
        /// <returns>The property value.</returns>
        /// <exception cref="PropertyNotFoundException">The type has no such property marked with <typeparamref name="TAttribute"/>.</exception>
        public static object GetPropertyValue(string propertyName, object instance)
        {
            PropertyInfo propertyInfo = instance.GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public);
            if (propertyInfo == null || !propertyInfo.CanRead || !propertyInfo.IsDefined(typeof(TAttribute), true))
            {
                throw ExceptionFactory.Instance.CreateException<PropertyNotFoundException>(string.Format(CultureInfo.CurrentCulture, Resources.PropertyHelper_NoMemberPropertyFound, instance.GetType()));
            }

            return propertyInfo.GetValue(instance, null);
        }
    }
}
