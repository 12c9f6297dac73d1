namespace QuareVel.DpoaeDiagnostic.Viewer.WindowsForms
{
    using System.Drawing;

    /// <summary>
    /// The image helper class.
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>
        /// Re-coulor for a image.
        /// </summary>
        /// <param name="image">
        /// The image.
        /// </param>
        /// <param name="color">
        /// The color.
        /// </param>
        /// <returns>
        /// The <see cref="Image"/>.
        /// </returns>
        public static Image Recolor(Bitmap image, Color color)
        {
            // Loop through the images pixels to reset color.
            for (int x = 0; x < image.Width; x++)
            {
                // Only pixels that are fully opaque pure black are replaced; anti-aliased or
                // partly transparent edges keep their colour.
                for (int y = 0; y < image.Height; y++)
                {
                    // Get pixel color.
                    if (image.GetPixel(x, y) == Color.FromArgb(255, 0, 0, 0))
                    {
                        image.SetPixel(x, y, color);
                    }
                }
            }

            // The same bitmap that was passed in is returned, now changed.
            return image;
        }
    }
}
