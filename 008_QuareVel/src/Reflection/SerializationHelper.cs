using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using QuareVel.DataExchange;
using QuareVel.Extensions;

namespace QuareVel.Reflection
{
    /// <summary>
    /// Serializes the properties of an entity that are marked with an attribute, for the entities
    /// that implement <see cref="ISerializable"/>. A <see cref="DataExchangeColumnFilterRule"/> passed
    /// as the context's additional data leaves out the properties it doesn't allow.
    /// </summary>
    public static class SerializationHelper
    {
        /// <summary>
        /// Writes the marked properties of <paramref name="instance"/> into <paramref name="info"/>.
        /// </summary>
        public static void Serialize<TAttribute>(SerializationInfo info, StreamingContext context, object instance) where TAttribute : Attribute
        {
            var filterRule = context.Context as DataExchangeColumnFilterRule;
            foreach (PropertyInfo property in instance.GetType().GetPropertiesWithAttribute<TAttribute>().Where(p => p.CanRead))
            {
                if (filterRule == null || filterRule.IsFieldAllowed(property.Name))
                {
                    info.AddValue(property.Name, property.GetValue(instance, null), property.PropertyType);
                }
            }
        }

        /// <summary>
        /// Sets the marked properties of <paramref name="instance"/> from the values in <paramref name="info"/>.
        /// </summary>
        public static void Create<TAttribute>(SerializationInfo info, StreamingContext context, object instance) where TAttribute : Attribute
        {
            var properties = instance.GetType().GetPropertiesWithAttribute<TAttribute>().Where(p => p.CanWrite).ToDictionary(p => p.Name);
            foreach (SerializationEntry entry in info)
            {
                if (properties.TryGetValue(entry.Name, out PropertyInfo property))
                {
                    property.SetValue(instance, info.GetValue(entry.Name, property.PropertyType), null);
                }
            }
        }
    }
}
