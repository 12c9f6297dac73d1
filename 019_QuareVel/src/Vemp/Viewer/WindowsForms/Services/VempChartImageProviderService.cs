/*
 * Supplies the chart with images loaded once from the PriroVel resource manager, copying them in
 * by name. The lazy list combines five fixed icon names with the peak marker texts from
 * VempChartDataProviderService. Any name without its own resource bitmap gets a marker made from
 * "marker_empty", recoloured by CreateEmptyMarkers and sometimes labelled. Each chart receives
 * clones, so the cached list is built one time and stays separate from every chart's copies.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms.DataVisualization.Charting;
using QuareVel.Properties;
using QuareVel.ResourceManager;

namespace QuareVel.Vemp.Viewer.WindowsForms.Services
{
    public class VempChartImageProviderService
    {
        /// <summary>
        /// PopulateNamedImages runs on the first access of Value; Lazy's default mode runs it once
        /// even under concurrent first calls, and the same list then serves every chart.
        /// </summary>
        private static readonly Lazy<List<NamedImage>> NamedImages = new Lazy<List<NamedImage>>(PopulateNamedImages);

        public void AddResourceImages(Chart chart)
        {
            var existing = chart?.Images;
            if (existing == null) return;

            foreach (var namedImage in NamedImages.Value)
            {
                // Names the chart already holds are left alone, so calling this again on the same
                // chart adds no duplicates.
                if (existing.FindByName(namedImage.Name) == null)
                {
                    // Each chart gets its own clone, so changing or disposing the chart's image
                    // does not touch the cached bitmap.
                    var newImage = new NamedImage
                    {
                        Name = namedImage.Name,
                        Image = (Image)namedImage.Image.Clone()
                    };
                    existing.Add(newImage);
                }
            }
        }


        private static List<NamedImage> PopulateNamedImages()
        {
            var names = new List<string>
            {
                "gender_neutral_user_filled_22",
                "sort_by_intensity_icon_alpha_transparanet_20px_",
                "sort_merge_icon_alpha_22px",
                "sort_average_icon_alpha_22px",
                "sort_by_time_icon_alpha_22px"
            };

            names.AddRange(VempChartDataProviderService.GetPeakMarkerTexts());
            return GetResourceImagesFromPriroVel(names);
        }

        private static List<NamedImage> GetResourceImagesFromPriroVel(List<string> names, bool rotate = false)
        {
            var result = new List<NamedImage>();

            var resourceManager = ComponentResourceManagementBase<PriroVel>.Instance.ResourceManager;
            // If "marker_empty" is missing, all three base markers stay null and every name
            // without its own bitmap is skipped instead of added.
            var emptyMarkerBlack = resourceManager.GetObject("marker_empty") as Bitmap;
            CreateEmptyMarkers(emptyMarkerBlack, out var emptyMarkerGreen, out var emptyMarkerGray);

            Font font = null;
            foreach (var name in names)
            {
                if (!(resourceManager.GetObject(name) is Bitmap bm))
                {
                    // The fallback colour comes from a case-sensitive check of the name in this
                    // order, so a name containing both "green" and "gray" gets the green marker.
                    if (name.Contains("green"))
                        bm = emptyMarkerGreen?.Clone() as Bitmap;
                    else if (name.Contains("gray"))
                        bm = emptyMarkerGray?.Clone() as Bitmap;
                    else
                        bm = emptyMarkerBlack?.Clone() as Bitmap;

                    if (bm == null) continue;

                    if (font == null)
                        font = new Font("Arial", 8);

                    // A "_P1" or "_N1" suffix draws that label in black at the top-left of the
                    // marker clone; other fallback markers stay unlabelled.
                    if (name.EndsWith("_P1"))
                    {
                        using (var g = Graphics.FromImage(bm))
                            g.DrawString("P1", font, Brushes.Black, new PointF(0, 0));
                    }
                    else if (name.EndsWith("_N1"))
                    {
                        using (var g = Graphics.FromImage(bm))
                            g.DrawString("N1", font, Brushes.Black, new PointF(0, 0));
                    }
                }

                if (rotate)
                    bm.RotateFlip(RotateFlipType.Rotate90FlipNone);

                result.Add(new NamedImage() { Image = bm, Name = name });
            }
            return result;
        }

        private static void CreateEmptyMarkers(Bitmap emptyMarkerBlack, out Bitmap emptyMarkerGreen, out Bitmap emptyMarkerGray)
        {
            emptyMarkerGray = null;
            emptyMarkerGreen = null;
            if (emptyMarkerBlack == null) return;

            emptyMarkerGreen = emptyMarkerBlack.Clone() as Bitmap;
            emptyMarkerGray = emptyMarkerBlack.Clone() as Bitmap;

            if (emptyMarkerGreen == null || emptyMarkerGray == null)
                return;

            var colorGreen = Color.FromArgb(0, 255, 0);
            var colorGray = Color.FromArgb(102, 0, 0, 0);
            var blackKey = Color.Black.ToArgb();

            for (var y = 0; y < emptyMarkerBlack.Height; y++)
            {
                for (var x = 0; x < emptyMarkerBlack.Width; x++)
                {
                    var col = emptyMarkerBlack.GetPixel(x, y);
                    // Only pixels exactly equal to opaque black (alpha 255) are recoloured;
                    // transparent or partly transparent pixels keep their value in both clones,
                    // and gray is black at alpha 102.
                    if (col.ToArgb() != blackKey) continue;

                    emptyMarkerGreen.SetPixel(x, y, colorGreen);
                    emptyMarkerGray.SetPixel(x, y, colorGray);
                }
            }
        }
    }
}
