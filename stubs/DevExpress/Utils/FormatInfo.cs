// Stand-in for DevExpress.Utils.FormatInfo (DevExpress 13.2, not served): how a value is turned into display text.
using System;

namespace DevExpress.Utils
{
    /// <summary>A format type and format string for display text.</summary>
    public class FormatInfo
    {
        /// <summary>Gets or sets the kind of format.</summary>
        public FormatType FormatType { get; set; }

        /// <summary>Gets or sets the format string (as for <see cref="string.Format(string, object)"/>'s item format).</summary>
        public string FormatString { get; set; } = string.Empty;

        /// <summary>The display text of <paramref name="value"/>.</summary>
        /// <param name="value">The value.</param>
        /// <returns>The text.</returns>
        public string GetDisplayText(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return string.Empty;
            }

            if (this.FormatType == FormatType.None || string.IsNullOrEmpty(this.FormatString))
            {
                return Convert.ToString(value);
            }

            return this.FormatString.Contains("{") ? string.Format(this.FormatString, value) : value is IFormattable formattable ? formattable.ToString(this.FormatString, null) : Convert.ToString(value);
        }
    }
}
