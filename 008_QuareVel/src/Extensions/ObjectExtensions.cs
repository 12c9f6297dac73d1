/*
 * Builds a shallow copy of an object by reading each public property that has both a getter and a
 * setter and writing it onto a new instance; referenced objects end up shared between original and
 * copy.
 */
using System;
using System.Diagnostics.Contracts;

using QuareVel.Exception;

namespace QuareVel.Extensions
{
    public static class ObjectExtensions
    {
        public static T CreateShallowPropertyCopy<T>(this T original) where T : class, new()
        {
            // returns a copy of the original model. This is a shallow copy operation
            if (original == null)
            {
                throw ExceptionFactory.Instance.CreateException<ArgumentNullException>("original");
            }

            var copy = new T();
            // typeof(T) is the static type, so properties declared only on a derived runtime type
            // are not copied.
            foreach (var property in typeof(T).GetProperties())
            {
                // Read-only or write-only properties are skipped and keep whatever new T() gave
                // them.
                if (property.CanRead && property.CanWrite)
                {
                    var value = property.GetValue(original, null);
                    property.SetValue(copy, value, null);
                }
            }

            return copy;
        }
    }
}
