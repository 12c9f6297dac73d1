/*
 * Builds a shared list of named marker images from the PriroVel resources once, then copies it
 * into a chart's Images collection so chart elements can refer to the images by name. The names
 * are a fixed set of icons plus the Jewett marker texts from AbrChartDataProviderService. A name
 * with no bitmap of its own gets a copy of the "marker_empty" bitmap, tinted green or gray when
 * the name contains those words. ECG-prefixed names and names ending in "sn10" also get text drawn
 * on them. AddResourceImages clones every cached image, so each chart works on its own bitmaps
 * while the cache stays shared.
 */
namespace QuareVel.Abr.Viewer.WindowsForms.Services
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Resources;
    using System.Windows.Forms.DataVisualization.Charting;

    using QuareVel.ResourceManager;

    /// <summary>
    /// The Abr chart image provider service.
    /// </summary>
    public class AbrChartImageProviderService
    {
        /// <summary>
        /// The list is built on the first AddResourceImages call; Lazy&lt;T&gt;'s default
        /// thread-safe mode runs PopulateNamedImages only once.
        /// </summary>
        private static readonly Lazy<List<NamedImage>> NamedImages = new Lazy<List<NamedImage>>(PopulateNamedImages);

        private static List<NamedImage> PopulateNamedImages()
        {
            var allMarkers = new List<string>
            {
                "gender_neutral_user_filled_22",
                "sort_by_intensity_icon_alpha_transparanet_20px_",
                            "sort_merge_icon_alpha_22px",
                            "sort_average_icon_alpha_22px",
                            "sort_by_time_icon_alpha_22px"
            };

            // The Jewett marker names are appended after the fixed icons, so they are looked up in
            // the same resource set and can fall back to generated markers.
            allMarkers.AddRange(AbrChartDataProviderService.GetJewettMarkerTexts());

            return GetResourceImagesFromPriroVel(allMarkers);
        }

        /// <summary>
        /// Adds the matching resource images to the <paramref name="chart"/>.
        /// </summary>
        /// <param name="chart">
        /// The chart object.
        /// </param>
        public void AddResourceImages(Chart chart)
        {
            // A null chart or a chart without an Images collection is left as it is.
            var imagesCollection = chart?.Images;
            if (imagesCollection == null)
            {
                return;
            }

            foreach (var value in NamedImages.Value)
            {
                // Each chart gets a clone, so anything the chart does to its image does not reach
                // the cached list that later charts copy from.
                var namedImage = new NamedImage()
                {
                    Name = value.Name,
                    Image = (value.Image.Clone() as Image)
                };

                imagesCollection.Add(namedImage);
            }
        }

        #region Helpers

        /// <summary>
        /// The only caller leaves rotate at false, so no rotation happens on that path.
        /// </summary>
        private static List<NamedImage> GetResourceImagesFromPriroVel(List<string> names, bool rotate = false)
        {
            List<NamedImage> namedImages = new List<NamedImage>();

            ResourceManager manager = ComponentResourceManagementBase<Properties.PriroVel>.Instance.ResourceManager;
            // When "marker_empty" is missing, all three fallback markers are null and any name
            // without its own resource is skipped.
            Bitmap emptyMarkerBlack = manager.GetObject("marker_empty") as Bitmap;
            Bitmap emptyMarkerGreen, emptyMarkerGray;
            CreateEmptyMarkers(emptyMarkerBlack, out emptyMarkerGreen, out emptyMarkerGray);

            Font ecgFont = null;
            foreach (string name in names)
            {
                Bitmap image = manager.GetObject(name) as Bitmap;

                if (image == null)
                {
                    // "green" is checked before "gray", so a name containing both gets the green
                    // marker; the clone keeps the fallback markers themselves unchanged.
                    image = (name.Contains("green") ? emptyMarkerGreen : name.Contains("gray") ? emptyMarkerGray : emptyMarkerBlack)?.Clone() as Bitmap;

                    if (image == null)
                    {
                        continue;
                    }

                    // One font is created on first need and reused for the text on every generated
                    // marker.
                    if (ecgFont == null)
                    {
                        ecgFont = new Font("Arial", 8);
                    }
                    if (name.StartsWith(AbrChartDataProviderService.EcgMarkerPrefix))
                    {
                        // The text after the last underscore is drawn, so a name ending in "_V"
                        // shows "V"; a name with no underscore shows "??".
                        var idx = name.LastIndexOf('_');
                        var text = idx >= 0 ? name.Substring(idx + 1) : "??";

                        using (Graphics g = Graphics.FromImage(image))
                        {
                            g.DrawString(text, ecgFont, Brushes.Black, new PointF(0, 0));
                        }
                    }
                    else if (name.EndsWith("sn10"))
                    {
                        using (Graphics g = Graphics.FromImage(image))
                        {
                            // "SN" is drawn at the top left and "10" lower down at (15, 60).
                            g.DrawString("SN", ecgFont, Brushes.Black, new PointF(0, 0));
                            g.DrawString("10", ecgFont, Brushes.Black, new PointF(15, 60));
                        }
                    }
                }

                if (rotate)
                {
                    image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                }
                namedImages.Add(new NamedImage() { Image = image, Name = name });
            }

            return namedImages;
        }

        /// <summary>
        /// Makes green and gray copies of the black marker. Every pixel that is exactly opaque
        /// black becomes pure green or translucent black, and all other pixels are left as they
        /// are. A null source gives two null outputs.
        /// </summary>
        private static void CreateEmptyMarkers(Bitmap emptyMarkerBlack, out Bitmap emptyMarkerGreen, out Bitmap emptyMarkerGray)
        {
            emptyMarkerGray = null;
            emptyMarkerGreen = null;
            if (emptyMarkerBlack == null)
            {
                return;
            }

            emptyMarkerGreen = emptyMarkerBlack.Clone() as Bitmap;
            emptyMarkerGray = emptyMarkerBlack.Clone() as Bitmap;

            if (emptyMarkerGreen == null || emptyMarkerGray == null)
            {
                return;
            }

            Color greenColor = Color.FromArgb(0, 255, 0);
            // Alpha 102 out of 255 is 40 percent, so the gray copy's marker pixels are 40 percent
            // opaque black.
            Color grayColor = Color.FromArgb(102, 0, 0, 0);
            int blackArgb = Color.Black.ToArgb();
            for (int i = 0; i < emptyMarkerBlack.Height; i++)
            {
                for (int j = 0; j < emptyMarkerBlack.Width; j++)
                {
                    if (emptyMarkerBlack.GetPixel(j, i).ToArgb() == blackArgb)
                    {
                        emptyMarkerGreen.SetPixel(j, i, greenColor);
                        emptyMarkerGray.SetPixel(j, i, grayColor);
                    }
                }
            }
        }

        #endregion
    }
}
