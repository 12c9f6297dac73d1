using System;
using System.Drawing;

namespace QuareVel.Extensions
{
    /// <summary>
    /// Color extension methods.
    /// </summary>
    public static class ColorExtensions
    {
        #region Methods

        /// <summary>
        /// Linear interpolates between two colours by amount.
        /// </summary>
        /// <param name="colour">The source colour.</param>
        /// <param name="to">The to colour.</param>
        /// <param name="amount">The amount to lerp between the colours.</param>
        /// <returns>
        /// The lerped value.
        /// </returns>
        [CLSCompliant(false)]
        public static Color Lerp(this Color colour, Color to, float amount)
        {
            // start colours as lerp-able floats
            float sr = colour.R, sg = colour.G, sb = colour.B;

            // end colours as lerp-able floats
            float er = to.R, eg = to.G, eb = to.B;

            // lerp the colours to get the difference
            var r = (byte)sr.Lerp(er, amount);
            // The cast truncates rather than rounds: lerping 0 to 255 at 0.5 gives 127.5, which
            // becomes 127.
            var g = (byte)sg.Lerp(eg, amount);
            // An amount outside 0..1 extrapolates and can leave 0..255, and the byte cast does not
            // clamp that value.
            var b = (byte)sb.Lerp(eb, amount);

            // return the new colour
            return Color.FromArgb(r, g, b);
        }

        /// <summary>
        /// Linear interpolates between two values.
        /// </summary>
        /// <param name="start">The source value</param>
        /// <param name="end">The value to lerp to</param>
        /// <param name="amount">The amount to lerp by.</param>
        /// <returns></returns>
        [CLSCompliant(false)]
        internal static float Lerp(this float start, float end, float amount)
        {
            // Example: start 10, end 30, amount 0.25 gives 10 + 20 * 0.25 = 15.
            var difference = end - start;
            var adjusted = difference * amount;
            return start + adjusted;
        }

        #endregion
    }
}
