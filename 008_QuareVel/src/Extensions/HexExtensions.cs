using System.Globalization;
using System.Linq;

namespace QuareVel.Extensions
{
    /// <summary>
    /// Hexadecimal representations of data, for logging.
    /// </summary>
    public static class HexExtensions
    {
        #region Methods

        /// <summary>
        /// Gets the bytes as hexadecimal pairs separated by blanks, e.g. "02 1F FF".
        /// </summary>
        /// <param name="data">The bytes.</param>
        /// <returns>The hexadecimal dump; empty for no bytes.</returns>
        public static string ToHex(this byte[] data)
        {
            return data == null ? string.Empty : string.Join(" ", data.Select(b => b.ToString("X2", CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Gets the bytes as a list of hexadecimal numbers, e.g. "[0x02, 0x1F, 0xFF]".
        /// </summary>
        /// <param name="data">The bytes.</param>
        /// <returns>The list; "[]" for no bytes.</returns>
        public static string ToHexArray(this byte[] data)
        {
            return "[" + (data == null ? string.Empty : string.Join(", ", data.Select(b => "0x" + b.ToString("X2", CultureInfo.InvariantCulture)))) + "]";
        }

        /// <summary>
        /// Gets the value as hexadecimal number with prefix, e.g. "0x1F40".
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The hexadecimal number.</returns>
        public static string ToHex(this ushort value)
        {
            return "0x" + value.ToString("X4", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gets the character codes of the text as hexadecimal numbers, e.g. "38 30" for "80".
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="separate">if set to <c>true</c> the numbers are separated by blanks.</param>
        /// <returns>The hexadecimal codes; empty for no text.</returns>
        public static string ToHex(this string text, bool separate)
        {
            return text == null ? string.Empty : string.Join(separate ? " " : string.Empty, text.Select(c => ((int)c).ToString(c > 0xFF ? "X4" : "X2", CultureInfo.InvariantCulture)));
        }

        #endregion
    }
}
