using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

namespace QuareVel.Extensions
{
    /// <summary>
    /// Collection extension methods.
    /// </summary>
    public static class CollectionExtensions
    {
        #region Methods

        /// <summary>
        /// Determines wether two generic collections of the same type have equal content.
        /// </summary>
        /// <typeparam name="T">Generic type.</typeparam>
        /// <param name="collection1">Collection 1 to compare.</param>
        /// <param name="collection2">Collection 2 to compare.</param>
        /// <returns>True for equal content, false otherwise.</returns>
        public static bool IsContentEqual<T>(this ICollection<T> collection1, ICollection<T> collection2)
        {
            if (collection1 == null)
            {
                throw new ArgumentNullException("collection1");
            }

            if (collection2 == null)
            {
                throw new ArgumentNullException("collection2");
            }

            // Copied into lists so the non-generic overload can be used; items are compared with
            // object.Equals, not EqualityComparer<T>.
            return IsContentEqual((ICollection)collection1.ToList(), (ICollection)collection2.ToList());
        }

        /// <summary>
        /// Determines wether two collections of the same type have equal content.
        /// </summary>
        /// <param name="collection1">Collection 1 to compare.</param>
        /// <param name="collection2">Collection 2 to compare.</param>
        /// <returns>True for equal content, false otherwise.</returns>
        public static bool IsContentEqual(this ICollection collection1, ICollection collection2)
        {
            if (collection1 == null)
            {
                throw new ArgumentNullException("collection1");
            }

            if (collection2 == null)
            {
                throw new ArgumentNullException("collection2");
            }

            // First check the count which is the most primitive check.
            if (collection1.Count != collection2.Count)
            {
                return false;
            }

            // Sorting by hash code aligns equal items only when no unequal items share a hash; on
            // collisions the relative order can differ, and equal content may then be reported as
            // unequal.
            var array1 = collection1.Cast<Object>().OrderBy(i => i == null ? 0 : i.GetHashCode()).ToArray();
            var array2 = collection2.Cast<Object>().OrderBy(i => i == null ? 0 : i.GetHashCode()).ToArray();

            // Loop over each item in each collection and compare them using the Equals method.
            // Only compare items that were at the same index in the colections because
            // the order of the collection is not important.
            for (var i = 0; i < array1.Length; ++i)
            {
                // Static object.Equals treats two nulls as equal and does not throw on a null
                // item.
                if (!Object.Equals(array1[i], array2[i]))
                {
                    return false;
                }
            }

            return true;
        }

        #endregion
    }
}
