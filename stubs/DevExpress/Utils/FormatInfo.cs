// Stand-in for DevExpress.Utils.FormatInfo (DevExpress 13.2, not served): how a value is turned into display text.
using System;

namespace DevExpress.Utils
{
    /// <summary>A format type and format string for display text.</summary>
    public class FormatInfo
    {
        /// <summary>Gets or sets the kind of format.</summary>
        public FormatType FormatType { get; set; }

        /// <summary>Gets or sets the format string: a composite format ("{0:0.0} s") or an item format ("n2").</summary>
        public string FormatString { get; set; } = string.Empty;

        /// <summary>Gets or sets the format provider (a custom formatter) used for the text.</summary>
        public IFormatProvider Format { get; set; }

        /// <summary>The display text of <paramref name="value"/>.</summary>
        /// <param name="value">The value.</param>
        /// <returns>The text.</returns>
        public string GetDisplayText(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return string.Empty;
            }

            var format = this.FormatString ?? string.Empty;
            if (format.Length == 0 && this.FormatType == FormatType.DateTime)
            {
                format = "d";
            }

            if (this.Format == null && (this.FormatType == FormatType.None || format.Length == 0))
            {
                return Convert.ToString(value);
            }

            return string.Format(this.Format, format.Contains("{") ? format : format.Length == 0 ? "{0}" : "{0:" + format + "}", value);
        }
    }
}
