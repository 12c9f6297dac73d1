#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTest;
using QuareVel.Logging;
using QuareVel.SystemConfiguration;
using QuareVel.UserInterface.Formatter;

#endregion

namespace QuareVel.UserInterface.WindowsForms.Reports
{
    /// <summary>
    /// Builds the reports of the program: puts subreports into bands, places and removes controls,
    /// and applies the settings of the system configuration (paper format, company logo, hospital
    /// address).
    /// </summary>
    public static class ReportHelper
    {
        #region Constants & Fields

        /// <summary>
        /// The width of a column of the side-by-side report (1/100 inch).
        /// </summary>
        public const float SideBySideReportWidth = 350F;

        /// <summary>
        /// The key of the paper format in the system configuration.
        /// </summary>
        private const string KeyPageFormat = "PageFormat";

        /// <summary>
        /// The key of the company logo (a base64 image) in the system configuration.
        /// </summary>
        private const string KeyReportPicture = "ReportPicture";

        /// <summary>
        /// The key of the logo delivered with the program.
        /// </summary>
        private const string KeyDefaultReportPicture = "DefaultReportPicture";

        /// <summary>
        /// The key of the hospital address in the system configuration.
        /// </summary>
        private const string KeyReportAddress = "ReportAddress";

        /// <summary>
        /// The logger.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create("Reporting");

        #endregion

        #region Bands

        /// <summary>
        /// Takes <paramref name="report"/> back to its designer's bands before a run adds its sub
        /// reports once more: the first run notes the designer's bands; a later run removes the bands
        /// added since, and empties the report header, page header and page footer that the designer
        /// leaves empty.
        /// </summary>
        /// <param name="report">The report.</param>
        /// <param name="designerBands">The designer's bands, null before the first run.</param>
        /// <returns>The designer's bands.</returns>
        public static List<Band> RemoveBandsOfEarlierRun(this XtraReport report, List<Band> designerBands)
        {
            if (designerBands == null)
            {
                return report.Bands.Cast<Band>().ToList();
            }
            foreach (var band in report.Bands.Cast<Band>().Except(designerBands).ToList())
            {
                report.Bands.Remove(band);
            }
            foreach (var band in designerBands.Where(b => b is ReportHeaderBand || b is PageHeaderBand || b is PageFooterBand))
            {
                band.Controls.Clear();
            }
            return designerBands;
        }

        /// <summary>
        /// Prints <paramref name="subReport"/> in the report header, below what it holds.
        /// </summary>
        /// <param name="report">The report.</param>
        /// <param name="subReport">The subreport.</param>
        public static void AddReportHeaderBand(this XtraReport report, XtraReport subReport)
        {
            AddSubReport<ReportHeaderBand>(report, subReport);
        }

        /// <summary>
        /// Prints <paramref name="subReport"/> in the page header, below what it holds.
        /// </summary>
        /// <param name="report">The report.</param>
        /// <param name="subReport">The subreport.</param>
        public static void AddPageHeaderBand(this XtraReport report, XtraReport subReport)
        {
            AddSubReport<PageHeaderBand>(report, subReport);
        }

        /// <summary>
        /// Prints <paramref name="subReport"/> in the page footer, below what it holds.
        /// </summary>
        /// <param name="report">The report.</param>
        /// <param name="subReport">The subreport.</param>
        public static void AddPageFooterBand(this XtraReport report, XtraReport subReport)
        {
            AddSubReport<PageFooterBand>(report, subReport);
        }

        /// <summary>
        /// Prints <paramref name="subReport"/> in the group header, below what it holds.
        /// </summary>
        /// <param name="report">The report.</param>
        /// <param name="subReport">The subreport.</param>
        public static void AddGroupHeaderBand(this XtraReport report, XtraReport subReport)
        {
            AddSubReport<GroupHeaderBand>(report, subReport);
        }

        /// <summary>
        /// Prints <paramref name="subReport"/> in the group footer, below what it holds.
        /// </summary>
        /// <param name="report">The report.</param>
        /// <param name="subReport">The subreport.</param>
        public static void AddGroupFooterBand(this XtraReport report, XtraReport subReport)
        {
            AddSubReport<GroupFooterBand>(report, subReport);
        }

        /// <summary>
        /// Prints <paramref name="subReport"/> in the report footer, below what it holds.
        /// </summary>
        /// <param name="report">The report.</param>
        /// <param name="subReport">The subreport.</param>
        public static void AddReportFooterBand(this XtraReport report, XtraReport subReport)
        {
            AddSubReport<ReportFooterBand>(report, subReport);
        }

        /// <summary>
        /// Prints <paramref name="subReport"/> in a detail report band of its own, after the bands the report has.
        /// </summary>
        /// <param name="report">The report.</param>
        /// <param name="subReport">The subreport.</param>
        public static void AddReportDetailBand(this XtraReport report, XtraReport subReport)
        {
            if (report == null || subReport == null)
            {
                return;
            }

            var detailBand = new DetailBand { HeightF = 10F };
            detailBand.Controls.Add(new XRSubreport { ReportSource = subReport, WidthF = GetBodyWidth(report) });
            var detailReportBand = new DetailReportBand { Level = report.Bands.OfType<DetailReportBand>().Count() };
            detailReportBand.Bands.Add(detailBand);
            report.Bands.Add(detailReportBand);
        }

        #endregion

        #region Controls

        /// <summary>
        /// Adds <paramref name="control"/> to <paramref name="band"/>, <paramref name="distance"/>
        /// below <paramref name="predecessor"/>, or below all the band holds when there is none.
        /// </summary>
        /// <param name="band">The band.</param>
        /// <param name="control">The control.</param>
        /// <param name="predecessor">The control placed above it, or <c>null</c>.</param>
        /// <param name="distance">The room left above it.</param>
        public static void AddControlToBand(Band band, XRControl control, XRControl predecessor = null, float distance = 0F)
        {
            if (band == null || control == null)
            {
                return;
            }

            var top = predecessor != null ? predecessor.TopF + predecessor.HeightF : GetBottom(band.Controls.Cast<XRControl>().Where(c => c != control));
            control.TopF = top + distance;
            if (control.Parent != band)
            {
                band.Controls.Add(control);
            }
        }

        /// <summary>
        /// Takes <paramref name="control"/> out of <paramref name="band"/>; the controls below it
        /// move up by its height, so it leaves no gap.
        /// </summary>
        /// <param name="band">The band.</param>
        /// <param name="control">The control.</param>
        public static void RemoveControlFromBand(Band band, XRControl control)
        {
            if (band == null || control == null || !band.Controls.Contains(control))
            {
                return;
            }

            band.Controls.Remove(control);
            var bottom = control.TopF + control.HeightF;
            foreach (XRControl below in band.Controls)
            {
                bool overlaps = below.LeftF < control.LeftF + control.WidthF && control.LeftF < below.LeftF + below.WidthF;
                if (overlaps && below.TopF >= bottom)
                {
                    below.TopF -= control.HeightF;
                }
            }
        }

        /// <summary>
        /// Adds <paramref name="control"/> below the content of the report, into the detail band
        /// that is printed last.
        /// </summary>
        /// <param name="report">The report.</param>
        /// <param name="control">The control.</param>
        public static void AddControlToDetailBand(XtraReport report, XRControl control)
        {
            if (report == null || control == null)
            {
                return;
            }

            float x, y, width;
            GetLastLocationWithFullWidth(report, out y, out x, out width);
            control.LocationF = new PointF(x, y + 10F);
            var detailBand = GetLastDetailBand(report);
            if (detailBand != null)
            {
                detailBand.Controls.Add(control);
            }
        }

        /// <summary>
        /// Where the content of the report ends: below the controls of the detail band printed
        /// last, at the left edge, as wide as the page's printable width.
        /// </summary>
        /// <param name="report">The report.</param>
        /// <param name="y">The bottom of the content.</param>
        /// <param name="x">The left edge.</param>
        /// <param name="width">The printable width.</param>
        public static void GetLastLocationWithFullWidth(XtraReport report, out float y, out float x, out float width)
        {
            x = 0F;
            width = report == null ? 0F : GetBodyWidth(report);
            var detailBand = report == null ? null : GetLastDetailBand(report);
            y = detailBand == null ? 0F : GetBottom(detailBand.Controls.Cast<XRControl>());
        }

        /// <summary>
        /// Places <paramref name="label"/> right below <paramref name="control"/>, its right edge
        /// on that of the control, the text aligned to the right.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="control">The control.</param>
        public static void AlignRightBelowControl(this XRLabel label, XRControl control)
        {
            if (label == null || control == null)
            {
                return;
            }

            label.LocationF = new PointF(Math.Max(0F, control.LeftF + control.WidthF - label.WidthF), control.TopF + control.HeightF);
            label.TextAlignment = TextAlignment.TopRight;
        }

        #endregion

        #region Headers

        /// <summary>
        /// Writes the header of a test in the side-by-side report into <paramref name="label"/>:
        /// the test, the ear and the time, the result, and the transducers used.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="testName">The name of the test.</param>
        /// <param name="testTimeStamp">When the test was made.</param>
        /// <param name="ear">The ear (a <see cref="DeviceEarCode"/>).</param>
        /// <param name="testResult">The result (an <see cref="AudiologyTestResult"/>).</param>
        /// <param name="transducerTypes">The types of the transducers (<see cref="ProbeTypes"/>).</param>
        /// <param name="transducerSerialNumbers">The serial numbers of the transducers.</param>
        public static void ApplySideBySideHeader(this XRLabel label, string testName, DateTime? testTimeStamp, int? ear, int? testResult, int[] transducerTypes, long[] transducerSerialNumbers)
        {
            if (label == null)
            {
                return;
            }

            var lines = new List<string> { testName ?? string.Empty };
            var earAndTime = new List<string>();
            if (ear.HasValue && Enum.IsDefined(typeof(DeviceEarCode), ear.Value))
            {
                earAndTime.Add(EnumFormatter.Format((DeviceEarCode)ear.Value));
            }

            if (testTimeStamp.HasValue)
            {
                earAndTime.Add(testTimeStamp.Value.ToString("g", CultureInfo.CurrentCulture));
            }

            lines.Add(string.Join(" | ", earAndTime));
            if (testResult.HasValue && Enum.IsDefined(typeof(AudiologyTestResult), (short)testResult.Value))
            {
                lines.Add(EnumFormatter.Format((AudiologyTestResult)testResult.Value));
            }

            if (transducerSerialNumbers != null && transducerSerialNumbers.Length > 0)
            {
                lines.Add(string.Join(", ", transducerSerialNumbers.Select((serial, i) =>
                {
                    var type = transducerTypes != null && i < transducerTypes.Length && Enum.IsDefined(typeof(ProbeTypes), transducerTypes[i]) ? EnumFormatter.Format((ProbeTypes)transducerTypes[i]) + " " : string.Empty;
                    return type + serial.ToString(CultureInfo.CurrentCulture);
                })));
            }

            label.Multiline = true;
            label.Text = string.Join(Environment.NewLine, lines.Where(line => line.Length > 0));
        }

        #endregion

        #region System Configuration

        /// <summary>
        /// Sets the paper of <paramref name="report"/> to the format of the system configuration
        /// (A4 when none is set).
        /// </summary>
        /// <param name="report">The report.</param>
        public static void ApplyPreConfiguredPaperFormat(this XtraReport report)
        {
            if (report == null)
            {
                return;
            }

            PageFormat pageFormat;
            report.PaperKind = Enum.TryParse(GetConfigurationValue(KeyPageFormat), true, out pageFormat) && pageFormat == PageFormat.Letter ? PaperKind.Letter : PaperKind.A4;
        }

        /// <summary>
        /// Shows the company logo of the system configuration (the logo delivered with the program
        /// when none is set) in <paramref name="pictureBox"/>.
        /// </summary>
        /// <param name="pictureBox">The picture box.</param>
        public static void ApplyPreConfiguredCompanyLogo(XRPictureBox pictureBox)
        {
            if (pictureBox == null)
            {
                return;
            }

            var base64 = GetConfigurationValue(KeyReportPicture);
            if (string.IsNullOrEmpty(base64))
            {
                base64 = GetConfigurationValue(KeyDefaultReportPicture);
            }

            if (string.IsNullOrEmpty(base64))
            {
                return;
            }

            try
            {
                pictureBox.Image = Image.FromStream(new MemoryStream(Convert.FromBase64String(base64)));
            }
            catch (FormatException ex)
            {
                Logger.Error(ex, "The company logo of the system configuration is no image.");
            }
            catch (ArgumentException ex)
            {
                Logger.Error(ex, "The company logo of the system configuration is no image.");
            }
        }

        /// <summary>
        /// Fits <paramref name="pictureBox"/> to its image: as high as it is, as wide as the
        /// image's proportions ask (no wider than it is), with its right edge kept.
        /// </summary>
        /// <param name="pictureBox">The picture box.</param>
        public static void AlignPictureBox(XRPictureBox pictureBox)
        {
            if (pictureBox == null || pictureBox.Image == null || pictureBox.Image.Height == 0)
            {
                return;
            }

            var right = pictureBox.LeftF + pictureBox.WidthF;
            var width = Math.Min(pictureBox.WidthF, pictureBox.HeightF * pictureBox.Image.Width / pictureBox.Image.Height);
            pictureBox.Sizing = ImageSizeMode.ZoomImage;
            pictureBox.LocationF = new PointF(right - width, pictureBox.TopF);
            pictureBox.WidthF = width;
        }

        /// <summary>
        /// Writes the hospital address of the system configuration into <paramref name="label"/>.
        /// </summary>
        /// <param name="label">The label.</param>
        public static void ApplyHospitalAddress(XRLabel label)
        {
            if (label != null)
            {
                label.Multiline = true;
                label.Text = GetConfigurationValue(KeyReportAddress) ?? string.Empty;
            }
        }

        /// <summary>
        /// Creates a watermark of <paramref name="text"/> written large across the page.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>The watermark.</returns>
        public static Watermark CreateTextWatermark(string text)
        {
            return new Watermark
            {
                Text = text,
                Font = new Font("Arial", 60F, FontStyle.Bold),
                ForeColor = Color.Gray,
                TextTransparency = 180
            };
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Adds <paramref name="subReport"/> below the content of the report's first band of
        /// <typeparamref name="TBand"/>, which is made when the report has none.
        /// </summary>
        private static void AddSubReport<TBand>(XtraReport report, XtraReport subReport) where TBand : Band, new()
        {
            if (report == null || subReport == null)
            {
                return;
            }

            var band = report.Bands.OfType<TBand>().FirstOrDefault();
            if (band == null)
            {
                band = new TBand();
                report.Bands.Add(band);
            }

            var top = GetBottom(band.Controls.Cast<XRControl>());
            band.Controls.Add(new XRSubreport { ReportSource = subReport, LocationF = new PointF(0F, top), WidthF = GetBodyWidth(report), HeightF = 10F });
        }

        /// <summary>
        /// The detail band printed last: that of the last detail report band, else the report's own.
        /// </summary>
        private static DetailBand GetLastDetailBand(XtraReport report)
        {
            var detailReportBand = report.Bands.OfType<DetailReportBand>().LastOrDefault();
            var detailBand = detailReportBand == null ? null : detailReportBand.Bands.OfType<DetailBand>().LastOrDefault();
            return detailBand ?? report.Bands.OfType<DetailBand>().LastOrDefault();
        }

        /// <summary>
        /// The lowest bottom edge of <paramref name="controls"/>, 0 when there are none.
        /// </summary>
        private static float GetBottom(IEnumerable<XRControl> controls)
        {
            return controls.Select(c => c.TopF + c.HeightF).DefaultIfEmpty(0F).Max();
        }

        /// <summary>
        /// The printable width of the report's page.
        /// </summary>
        private static float GetBodyWidth(XtraReport report)
        {
            return report.PageWidth - report.Margins.Left - report.Margins.Right;
        }

        /// <summary>
        /// The value of a setting of the system configuration; <c>null</c> when it is not set or
        /// the configuration can't be read.
        /// </summary>
        private static string GetConfigurationValue(string key)
        {
            try
            {
                return SystemConfigurationManager.Instance.GetSystemConfigurationValue(Signatures.ComponentPathSystemConfiguration, key);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "The setting {0} of the system configuration can't be read.", key);
                return null;
            }
        }

        #endregion
    }
}
