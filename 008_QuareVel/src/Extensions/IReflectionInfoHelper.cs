/*
 * Reflection helper that finds properties carrying a given attribute type and lists the attributes
 * on one property.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace QuareVel.Extensions
{
    public interface IReflectionInfoHelper
    {
        IEnumerable<PropertyInfo> GetPropertiesWithAttribute(Type attribute);

        IEnumerable<Object> GetAttributesForProperty(PropertyInfo propertyInfo);
    }
}
