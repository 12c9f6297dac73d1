using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace QuareVel.SystemConfiguration
{
    /// <summary>
    /// The system-wide settings of the program as the system configuration edits them; report
    /// pictures are kept in the settings as Base64 text.
    /// </summary>
    public class GlobalSystemConfiguration
    {
        /// <summary>
        /// Gives the Base64 text of an image (PNG), as a report picture is stored in the settings.
        /// </summary>
        public static string ImageToBase64(Image image)
        {
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return Convert.ToBase64String(stream.ToArray());
            }
        }
    }
}
