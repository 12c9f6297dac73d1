using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace QuareVel.Reflection
{
    /// <summary>
    /// Serializes an entity for ISerializable: the public properties that carry the attribute
    /// TAttribute are written under their names, and read back into the same properties.
    /// </summary>
    public static class SerializationHelper
    {
        /// <summary>
        /// Writes the values of the entity's properties marked with TAttribute into info.
        /// </summary>
        public static void Serialize<TAttribute>(this SerializationInfo info, StreamingContext context, object entity) where TAttribute : Attribute
        {
            foreach (PropertyInfo property in GetProperties<TAttribute>(entity))
            {
                info.AddValue(property.Name, property.GetValue(entity, null), property.PropertyType);
            }
        }

        /// <summary>
        /// Sets the entity's properties marked with TAttribute from the values in info.
        /// </summary>
        public static void Create<TAttribute>(this SerializationInfo info, StreamingContext context, object entity) where TAttribute : Attribute
        {
            foreach (PropertyInfo property in GetProperties<TAttribute>(entity).Where(p => p.CanWrite))
            {
                property.SetValue(entity, info.GetValue(property.Name, property.PropertyType), null);
            }
        }

        private static PropertyInfo[] GetProperties<TAttribute>(object entity) where TAttribute : Attribute
        {
            return entity.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                         .Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && p.IsDefined(typeof(TAttribute), true))
                         .ToArray();
        }
    }
}
