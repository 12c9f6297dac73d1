using System;
using System.Collections;

namespace QuareVel.Extensions
{
    /// <summary>
    /// Extensions for structural objects.
    /// </summary>
    public static class StructuralExtensions
    {
        #region Methods

        /// <summary>
        /// Checks for structural equalities.
        /// </summary>
        /// <typeparam name="T">Structural equatable type.</typeparam>
        /// <param name="a">Structural equatable object.</param>
        /// <param name="b">Structural equatable object.</param>
        /// <returns><code>True</code> when structurally equal, <code>false</code> otherwise.</returns>
        [CLSCompliant(false)]
        public static bool StructuralEquals<T>(this T a, T b) where T : IStructuralEquatable
        {
            // Compares element by element, so two distinct arrays with equal contents are equal,
            // unlike reference Equals.
            return a.Equals(b, StructuralComparisons.StructuralEqualityComparer);
        }

        /// <summary>
        /// Structural compare.
        /// </summary>
        /// <typeparam name="T">Structural comparable type.</typeparam>
        /// <param name="a">Structural comparable object.</param>
        /// <param name="b">Structural comparable object.</param>
        /// <returns>Structural compare result.</returns>
        [CLSCompliant(false)]
        public static int StructuralCompare<T>(this T a, T b) where T : IStructuralComparable
        {
            // Negative, zero or positive by the first differing element under the structural
            // comparer, not by reference.
            return a.CompareTo(b, StructuralComparisons.StructuralComparer);
        }

        #endregion
    }
}
