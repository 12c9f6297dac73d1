using System;
using System.Linq;
using System.Text;

namespace QuareVel.Extensions
{
    /// <summary>
    /// String builder extensions.
    /// </summary>
    public static class StringBuilderExtensions
    {
        #region Methods        

        /// <summary>
        /// Adds a separator between two string.
        /// </summary>
        /// <param name="source">Source string.</param>
        /// <param name="separator">Separator.</param>
        /// <returns><code>StringBuilder</code> with appended <code>Separator</code>.</returns>
        public static StringBuilder AppendSeparator(this StringBuilder source, string separator)
        {
            // The separator goes only between items and never before the first one, but any
            // existing text counts, including text added by other calls.
            if (source.Length > 0)
                source.Append(separator);

            return source;
        }

        /// <summary>
        /// Appends a string with a separator and a prefix to existing string if string is not empty.
        /// </summary>
        /// <param name="source">Source string.</param>
        /// <param name="separator">Separator.</param>
        /// <param name="prefix">Prefix.</param>
        /// <param name="value">Value which should be appended.</param>
        /// <returns><code>StringBuilder</code> with appended <code>Separator</code> and value when the value is not
        /// empty or <code>null</code>.</returns>
        public static StringBuilder AppendWithSeparatorAndPrefix(this StringBuilder source, string separator,
            string prefix, string value)
        {
            // A null or empty value adds nothing at all, neither the separator nor the prefix.
            return string.IsNullOrEmpty(value)
                ? source
                : source.AppendSeparator(separator).Append(prefix).Append(value);
        }

        /// <summary>
        /// Extension method to append a formated value to the string builder if the value is not null or empty.
        /// </summary>
        /// <param name="source">Source to which the value should be appended.</param>
        /// <param name="format">Format string used when appending the value.</param>
        /// <param name="value">Value to append to the source string.</param>
        /// <returns><code>StringBuilder</code> with appended <code>value</code> assuming the value is not <code>null</code> or empty.</returns>
        public static StringBuilder AppendFormatIfNonEmpty(this StringBuilder source, string format, string value)
        {
            // Skips formatting entirely for null or empty, so the format's literal text does not
            // appear either.
            return string.IsNullOrEmpty(value)
                ? source
                : source.AppendFormat(format, value);
        }

        /// <summary>
        /// Extension method to append a formated value to the string builder if the value is not null or empty.
        /// </summary>
        /// <param name="source">Source to which the value should be appended.</param>
        /// <param name="format">Format string used when appending the value.</param>
        /// <param name="separator">Separator to use between values.</param>
        /// <param name="value">Value to append to the source string</param>
        /// <returns><code>StringBuilder</code> with appended <code>value</code> assuming the value is not <code>null</code> or empty.</returns>
        public static StringBuilder AppendFormatIfNonEmpty(this StringBuilder source, string format, string separator,
            string value)
        {
            // The separator is added only when a value is appended, so empty values never produce
            // doubled separators.
            return string.IsNullOrEmpty(value)
                ? source
                : source.AppendSeparator(separator).AppendFormat(format, value);
        }

        /// <summary>
        /// Extension method to append a formated value to the string builder if the value is not null.
        /// </summary>
        /// <param name="source">Source to which the value should be appended.</param>
        /// <param name="format">Format string used when appending the value.</param>
        /// <param name="value">Value to append to the source string.</param>
        /// <returns><code>StringBuilder</code> with appended <code>value</code> assuming the value is not <code>null</code>.</returns>
        public static StringBuilder AppendFormatIfNotNull(this StringBuilder source, string format, object value)
        {
            // Unlike the string overloads, an empty string is not null and is still formatted.
            return value == null
                ? source
                : source.AppendFormat(format, value);
        }

        /// <summary>
        /// Appends a number of strings with a separator between these strings. String must not be <code>null</code>.
        /// NULL values are silently discarded.
        /// </summary>
        /// <param name="source">Source string.</param>
        /// <param name="separator">Separator.</param>
        /// <param name="values">All values which should be appended.</param>
        /// <returns><code>StringBuilder</code> with appended <code>Separator</code> and values which are not <code>null</code></returns>
        public static StringBuilder AppendWithSeparator(this StringBuilder source, string separator,
            params string[] values)
        {
            // Empty strings are skipped as well as null. Example: separator ", " with "a", null,
            // "", "b" on an empty builder gives "a, b".
            foreach (var value in values.Where(value => !string.IsNullOrEmpty(value)))
                source.AppendSeparator(separator).Append(value);

            return source;
        }

        /// <summary>
        /// Appends a formated string with a separator to existing string.
        /// </summary>
        /// <param name="source">Source string.</param>
        /// <param name="separator">Separator.</param>
        /// <param name="format">Format string.</param>
        /// <param name="args">Arguments.</param>
        /// <returns><code>StringBuilder</code> with appended <code>Separator</code> and formatted <code>args</code>.</returns>
        public static StringBuilder AppendFormatWithSeparator(this StringBuilder source, string separator, string format,
            params object[] args)
        {
            // The separator is added even if the formatted result is empty.
            return source.AppendSeparator(separator).AppendFormat(format, args);
        }

        /// <summary>
        /// Appends a formated string with a prefix to existing string.
        /// </summary>
        /// <param name="source">Source string.</param>
        /// <param name="prefix">Prefix.</param>
        /// <param name="format">Format string.</param>
        /// <param name="args">Arguments.</param>
        /// <returns><code>StringBuilder</code> with appended <code>prefix</code> and formatted <code>args</code>.</returns>
        public static StringBuilder AppendFormatWithPrefix(this StringBuilder source, string prefix, string format,
            params object[] args)
        {
            // The prefix is always written, with no check on args or on the builder being empty.
            return source.Append(prefix).AppendFormat(format, args);
        }
        
        /// <summary>
        /// Appends a string with a prefix to existing string.
        /// </summary>
        /// <param name="source">Source string.</param>
        /// <param name="prefix">Prefix.</param>
        /// <param name="text">Text.</param>
        /// <returns><code>StringBuilder</code> with appended <code>Prefix</code> and <code>text</code>.</returns>
        public static StringBuilder AppendWithPrefix(this StringBuilder source, string prefix, string text)
        {
            // Null prefix or text appends nothing for that part, as StringBuilder.Append does with
            // null strings.
            return source.Append(prefix).Append(text);
        }

        #endregion
    }
}
