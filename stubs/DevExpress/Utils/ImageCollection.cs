// Stand-in for DevExpress.Utils.ImageCollection (DevExpress 13.2, not served): a list of images that image combo
// boxes and their grid cells pick by index.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
    /// <summary>A list of images, picked by index.</summary>
    public class ImageCollection : Component
    {
        /// <summary>Gets the images in the order they were added.</summary>
        public List<Image> Images { get; } = new List<Image>();

        /// <summary>Gets or sets the size that the images are drawn at (empty: their own size).</summary>
        public Size ImageSize { get; set; }

        /// <summary>Adds an image.</summary>
        /// <param name="image">The image.</param>
        public void AddImage(Image image) => this.Images.Add(image);

        /// <summary>The image at <paramref name="index"/>, or null when there is none.</summary>
        internal Image GetImage(int index) => index >= 0 && index < this.Images.Count ? this.Images[index] : null;
    }
}
