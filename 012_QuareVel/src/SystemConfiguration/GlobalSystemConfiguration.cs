using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace QuareVel.SystemConfiguration
{
    /// <summary>
    /// The system-wide configuration, as it is stored in the SystemConfiguration table.
    /// </summary>
    public class GlobalSystemConfiguration
    {
        #region Methods

        /// <summary>
        /// Gets the text under which a picture is stored in the system configuration: the picture as
        /// PNG, Base64 encoded.
        /// </summary>
        /// <param name="image">The picture.</param>
        /// <returns>The Base64 text; empty for no picture.</returns>
        public static string ImageToBase64(Image image)
        {
            if (image == null)
            {
                return string.Empty;
            }

            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        #endregion
    }
}
