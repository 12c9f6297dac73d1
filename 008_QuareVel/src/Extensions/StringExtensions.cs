using System;
using System.Linq;

namespace QuareVel.Extensions
{
    /// <summary>
    /// String extension methods.
    /// </summary>
    public static class StringExtensions
    {
        #region Methods

        /// <summary>
        /// Check if <paramref name="source" /> contains <paramref name="value" />.
        /// </summary>
        /// <param name="source">Source string.</param>
        /// <param name="value">Value string.</param>
        /// <param name="caseSensitive">Case sensitivity of the search.</param>
        /// <returns></returns>
        public static bool Contains(this string source, string value, bool caseSensitive)
        {
            // A culture-aware comparison; an empty value matches any source because IndexOf
            // returns 0.
            return source.IndexOf(value, caseSensitive ? 
                StringComparison.CurrentCulture : 
                StringComparison.CurrentCultureIgnoreCase) != -1;
        }

        /// <summary>
        /// Check if <param name="source" /> contains one of the <param name="value" />.
        /// </summary>
        /// <param name="source">Source string.</param>
        /// <param name="values">String array containing values.</param>
        /// <param name="caseSensitive">Case sensitivity of the search.</param>
        /// <returns></returns>
        public static bool Contains(this string source, string[] values, bool caseSensitive = false)
        {
            // Not short-circuited, so every value is checked even after a match; an empty array
            // gives false.
            return values.Aggregate(false, (current, value) => current | source.Contains(value, caseSensitive));
        }

        /// <summary>
        /// Check if <paramref name="searchFor" /> matches <paramref name="searchIn" />.
        /// </summary>
        /// <param name="searchFor">Source string.</param>
        /// <param name="searchIn">Value string.</param>
        /// <returns><code>True</code> if pattern always matches, <code>false</code> otherwise.</returns>
        public static bool Match(this string[] searchFor, params string[] searchIn)
        {
            // Every pattern must occur, case-insensitively, in at least one input. An empty
            // searchFor gives true.
            foreach (var pattern in searchFor)
            {
                var isMatching = false;

                foreach (var currentAttribute in searchIn)
                {
                    // Null inputs are skipped rather than throwing.
                    if ((currentAttribute != null) && (currentAttribute.Contains(pattern,false)))
                    {
                        isMatching = true;
                        break;
                    }
                }

                if (!isMatching)
                    return false;
            }

            return true;
        }

        #endregion
    }
}
