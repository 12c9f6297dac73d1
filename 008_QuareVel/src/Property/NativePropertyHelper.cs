using System;
using System.Globalization;
using System.Reflection;
using QuareVel.Exception;
using QuareVel.Properties;

namespace QuareVel.Property
{
    /// <summary>
    /// Reads and writes the public properties of an instance by their names.
    /// </summary>
    public static class NativePropertyHelper
    {
        #region Methods

        /// <summary>
        /// Gets the value of the property <paramref name="propertyName"/> of <paramref name="instance"/>.
        /// </summary>
        /// <param name="propertyName">The name of the property; a path such as "ContactOfPatient.Surname" reads through the properties named (null on the way gives null).</param>
        /// <param name="instance">The instance to read from.</param>
        /// <returns>The property value.</returns>
        /// <exception cref="PropertyNotFoundException">The type of the instance has no such readable property.</exception>
        public static object GetPropertyValue(string propertyName, object instance)
        {
            int separator = propertyName == null ? -1 : propertyName.IndexOf('.');
            if (separator > 0)
            {
                object owner = GetPropertyValue(propertyName.Substring(0, separator), instance);
                return owner == null ? null : GetPropertyValue(propertyName.Substring(separator + 1), owner);
            }

            PropertyInfo propertyInfo = GetProperty(propertyName, instance);
            if (!propertyInfo.CanRead)
            {
                throw ExceptionFactory.Instance.CreateException<PropertyNotFoundException>(string.Format(CultureInfo.CurrentCulture, Resources.PropertyHelper_NoMemberPropertyFound, instance.GetType()));
            }

            return propertyInfo.GetValue(instance, null);
        }

        /// <summary>
        /// Sets the property <paramref name="propertyName"/> of <paramref name="instance"/> to
        /// <paramref name="value"/>, converted to the type of the property where it differs.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <param name="value">The value to assign.</param>
        /// <param name="instance">The instance to write to.</param>
        /// <exception cref="PropertyNotFoundException">The type of the instance has no such writable property.</exception>
        /// <exception cref="InvalidOperationException">The value can't be assigned to the property.</exception>
        public static void SetValue(string propertyName, object value, ref object instance)
        {
            PropertyInfo propertyInfo = GetProperty(propertyName, instance);
            if (!propertyInfo.CanWrite)
            {
                throw ExceptionFactory.Instance.CreateException<PropertyNotFoundException>(string.Format(CultureInfo.CurrentCulture, Resources.PropertyHelper_NoMemberPropertyFound, instance.GetType()));
            }

            try
            {
                propertyInfo.SetValue(instance, ConvertValue(value, propertyInfo.PropertyType), null);
            }
            catch (System.Exception ex) when (ex is ArgumentException || ex is InvalidCastException || ex is FormatException || ex is OverflowException || ex is TargetInvocationException)
            {
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(string.Format(CultureInfo.CurrentCulture, Resources.PropertyHelper_ValueAssignmentException, propertyName, instance.GetType()), ex);
            }
        }

        /// <summary>
        /// Converts <paramref name="value"/> to <paramref name="targetType"/> where it isn't of that type yet.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">The type of the property.</param>
        /// <returns>The converted value.</returns>
        internal static object ConvertValue(object value, Type targetType)
        {
            if (value == null || targetType.IsInstanceOfType(value))
            {
                return value;
            }

            Type type = Nullable.GetUnderlyingType(targetType) ?? targetType;
            if (type.IsEnum)
            {
                return value is string text ? Enum.Parse(type, text, true) : Enum.ToObject(type, value);
            }
            if (type == typeof(Guid))
            {
                return new Guid(Convert.ToString(value, CultureInfo.InvariantCulture));
            }

            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gets the public property <paramref name="propertyName"/> of the type of <paramref name="instance"/>.
        /// </summary>
        private static PropertyInfo GetProperty(string propertyName, object instance)
        {
            if (instance == null)
            {
                throw ExceptionFactory.Instance.CreateException<ArgumentNullException>(nameof(instance));
            }

            PropertyInfo propertyInfo = string.IsNullOrEmpty(propertyName) ? null : instance.GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public);
            if (propertyInfo == null)
            {
                throw ExceptionFactory.Instance.CreateException<PropertyNotFoundException>(string.Format(CultureInfo.CurrentCulture, Resources.PropertyHelper_NoMemberPropertyFound, instance.GetType()));
            }

            return propertyInfo;
        }

        #endregion
    }
}
