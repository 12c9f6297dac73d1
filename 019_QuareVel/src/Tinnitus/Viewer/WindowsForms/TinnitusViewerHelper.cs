/*
 * Draws tinnitus test results onto a Windows Forms chart and fills a DevExpress banded grid with
 * the same marks, one row per mark. The chart path works in steps. AddTinnitusImagesToChart first
 * registers marker images under the ImageName keys. UpdateTinnitusChart then sets up a logarithmic
 * frequency axis and adds a curve whose points carry those keys through AddMarker.
 * UpdateAudioResultTable builds bands and columns for the ears present and binds a list of
 * TinnitusResultTableRow, while GetAudioResultTableData returns a flat row list for one test.
 * LightenColor, LightenImage and the nested LockBitmap produce the paler "Shaded" variants used
 * when a curve is drawn faded.
 */
namespace QuareVel.Tinnitus.Viewer.WindowsForms
{
    using System;
    using System.Diagnostics.Contracts;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms.DataVisualization.Charting;

    using DevExpress.Utils;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.BandedGrid;
    using DevExpress.XtraGrid.Views.Grid;

    using QuareVel.AudiologyTest;
    using QuareVel.PatientManagement;
    using QuareVel.Properties;
    using QuareVel;
    using UserInterface.WindowsForms.UserInterfaceManagement.Presentation.DevExpress;

    /// <summary>
    /// Helper for tinnitus viewer.
    /// </summary>
    public static class TinnitusViewerHelper
    {
        /// <summary>
        /// Each ImageName constant is the key under which AddTinnitusImagesToChart registers the
        /// resource image of the same name. Data points refer to images by setting MarkerImage to
        /// that key. Shaded copies are registered under the same key with "Shaded" appended.
        /// </summary>
        public const string ImageNameAudiogramLoudspeakerBoth = "AudiogramLoudspeakerBoth";

        public const string ImageNameAudiogramLoudspeakerLeft = "AudiogramLoudspeakerLeft";

        public const string ImageNameAudiogramLoudspeakerRight = "AudiogramLoudspeakerRight";

        public const string ImageNameBone_Forehead = "Bone_Forehead";

        public const string ImageNameBone_Forehead_Not_Heard = "Bone_Forehead_Not_Heard";

        public const string ImageNameLeft_Ear_Air_Mask = "Left_Ear_Air_Mask";

        public const string ImageNameLeft_Ear_Air_Mask_Not_Heard = "Left_Ear_Air_Mask_Not_Heard";

        public const string ImageNameLeft_Ear_Air_Not_Heared = "Left_Ear_Air_Not_Heared";

        public const string ImageNameLeft_Ear_Air_Threshold = "Left_Ear_Air_Threshold";

        public const string ImageNameLeft_Ear_Bone_Forehead_Mask = "Left_Ear_Bone_Forehead_Mask";

        public const string ImageNameLeft_Ear_Bone_Forehead_Mask_Not_Heard = "Left_Ear_Bone_Forehead_Mask_Not_Heard";

        public const string ImageNameLeft_Ear_Bone_Mastoid_Mask = "Left_Ear_Bone_Mastoid_Mask";

        public const string ImageNameLeft_Ear_Bone_Mastoid_Mask_Iso = "Left_Ear_Bone_Mastoid_Mask_Iso";

        public const string ImageNameLeft_Ear_Bone_Mastoid_Mask_Not_Heard = "Left_Ear_Bone_Mastoid_Mask_Not_Heard";

        public const string ImageNameLeft_Ear_Bone_Mastoid_Mask_Not_Heard_Iso = "Left_Ear_Bone_Mastoid_Mask_Not_Heard_Iso";

        public const string ImageNameLeft_Ear_Bone_Not_Heard = "Left_Ear_Bone_Not_Heard";

        public const string ImageNameLeft_Ear_Bone_Not_Heared_Iso = "Left_Ear_Bone_Not_Heared_Iso";

        public const string ImageNameLeft_Ear_Bone_Threshold = "Left_Ear_Bone_Threshold";

        public const string ImageNameLeft_Ear_Bone_Threshold_Iso = "Left_Ear_Bone_Threshold_Iso";

        public const string ImageNameLeft_Ear_Not_Heard = "Left_Ear_Not_Heard";

        public const string ImageNameNot_Heard = "Not_Heard";

        public const string ImageNamepfeil_hoch_blau = "pfeil_hoch_blau";

        public const string ImageNamepfeil_hoch_rot = "pfeil_hoch_rot";

        public const string ImageNamepfeil_hoch_sw = "pfeil_hoch_sw";

        public const string ImageNameRight_Ear_Air_Mask = "Right_Ear_Air_Mask";

        public const string ImageNameRight_Ear_Air_Mask_Not_Heard = "Right_Ear_Air_Mask_Not_Heard";

        public const string ImageNameRight_Ear_Air_Not_Heared = "Right_Ear_Air_Not_Heared";

        public const string ImageNameRight_Ear_Air_Threshold = "Right_Ear_Air_Threshold";

        public const string ImageNameRight_Ear_Bone_Forehead_Mask = "Right_Ear_Bone_Forehead_Mask";

        public const string ImageNameRight_Ear_Bone_Forehead_Mask_Not_Heard = "Right_Ear_Bone_Forehead_Mask_Not_Heard";

        public const string ImageNameRight_Ear_Bone_Mastoid_Mask = "Right_Ear_Bone_Mastoid_Mask";

        public const string ImageNameRight_Ear_Bone_Mastoid_Mask_Iso = "Right_Ear_Bone_Mastoid_Mask_Iso";

        public const string ImageNameRight_Ear_Bone_Mastoid_Mask_Not_Heard = "Right_Ear_Bone_Mastoid_Mask_Not_Heard";

        public const string ImageNameRight_Ear_Bone_Mastoid_Mask_Not_Heard_Iso = "Right_Ear_Bone_Mastoid_Mask_Not_Heard_Iso";

        public const string ImageNameRight_Ear_Bone_Not_Heard = "Right_Ear_Bone_Not_Heard";

        public const string ImageNameRight_Ear_Bone_Not_Heard_Iso = "Right_Ear_Bone_Not_Heard_Iso";

        public const string ImageNameRight_Ear_Bone_Threshold = "Right_Ear_Bone_Threshold";

        public const string ImageNameRight_Ear_Bone_Threshold_Iso = "Right_Ear_Bone_Threshold_Iso";

        public const string ImageNameRight_Ear_Not_Heard = "Right_Ear_Not_Heard";

        public const string ImageNameu_bl = "u_bl";

        public const string ImageNameu_rt = "u_rt";

        public const string ImageNameu_sw = "u_sw";

        /// <summary>
        /// Level that marks a frequency as not tested. The table shows "-" for it, and the chart
        /// skips it because it is below the -10 cut-off.
        /// </summary>
        private const int NotTestedValue = -99;

        /// <summary>
        /// Font shared by the table cells. It is created once for the class and is not disposed
        /// here.
        /// </summary>
        private static readonly Font TableFont = new Font("Arial", 12);

        /// <summary>
        /// Adds the images for tinnitus audiogram to the chart.
        /// </summary>
        /// <param name="chart">The chart to add the images to.</param>
        /// <param name="addShadedImages">if set to <c>true</c> also add shaded images.</param>
        public static void AddTinnitusImagesToChart(Chart chart, bool addShadedImages = false)
        {
            // Must run before UpdateTinnitusChart on the same chart, because marker images are
            // looked up by name in chart.Images. If addShadedImages is false, any point drawn with
            // shadedCurve true names an image that was never added.
            Contract.Requires<ArgumentNullException>(chart != null);

            // Pairs each key constant with its embedded resource image. Only the names listed here
            // can be used as markers.
            var imagesDictionary =
                new System.Collections.Generic.Dictionary<string, Image>
                    {
                        { ImageNameAudiogramLoudspeakerBoth, AppResources.AudiogramLoudspeakerBoth },
                        { ImageNameAudiogramLoudspeakerLeft, AppResources.AudiogramLoudspeakerLeft },
                        { ImageNameAudiogramLoudspeakerRight, AppResources.AudiogramLoudspeakerRight },
                        { ImageNameBone_Forehead, AppResources.Bone_Forehead },
                        { ImageNameBone_Forehead_Not_Heard, AppResources.Bone_Forehead_Not_Heard },
                        { ImageNameLeft_Ear_Air_Mask, AppResources.Left_Ear_Air_Mask },
                        { ImageNameLeft_Ear_Air_Mask_Not_Heard, AppResources.Left_Ear_Air_Mask_Not_Heard },
                        { ImageNameLeft_Ear_Air_Not_Heared, AppResources.Left_Ear_Air_Not_Heared },
                        { ImageNameLeft_Ear_Air_Threshold, AppResources.Left_Ear_Air_Threshold },
                        { ImageNameLeft_Ear_Bone_Forehead_Mask, AppResources.Left_Ear_Bone_Forehead_Mask },
                        { ImageNameLeft_Ear_Bone_Forehead_Mask_Not_Heard, AppResources.Left_Ear_Bone_Forehead_Mask_Not_Heard },
                        { ImageNameLeft_Ear_Bone_Mastoid_Mask, AppResources.Left_Ear_Bone_Mastoid_Mask },
                        { ImageNameLeft_Ear_Bone_Mastoid_Mask_Iso, AppResources.Left_Ear_Bone_Mastoid_Mask_Iso },
                        { ImageNameLeft_Ear_Bone_Mastoid_Mask_Not_Heard, AppResources.Left_Ear_Bone_Mastoid_Mask_Not_Heard },
                        {
                            ImageNameLeft_Ear_Bone_Mastoid_Mask_Not_Heard_Iso,
                            AppResources.Left_Ear_Bone_Mastoid_Mask_Not_Heard_Iso
                        },
                        { ImageNameLeft_Ear_Bone_Not_Heard, AppResources.Left_Ear_Bone_Not_Heard },
                        { ImageNameLeft_Ear_Bone_Not_Heared_Iso, AppResources.Left_Ear_Bone_Not_Heared_Iso },
                        { ImageNameLeft_Ear_Bone_Threshold, AppResources.Left_Ear_Bone_Threshold },
                        { ImageNameLeft_Ear_Bone_Threshold_Iso, AppResources.Left_Ear_Bone_Threshold_Iso },
                        { ImageNameLeft_Ear_Not_Heard, AppResources.Left_Ear_Not_Heard },
                        { ImageNameNot_Heard, AppResources.Not_Heard },
                        { ImageNamepfeil_hoch_blau, AppResources.pfeil_hoch_blau },
                        { ImageNamepfeil_hoch_rot, AppResources.pfeil_hoch_rot },
                        { ImageNamepfeil_hoch_sw, AppResources.pfeil_hoch_sw },
                        { ImageNameRight_Ear_Air_Mask, AppResources.Right_Ear_Air_Mask },
                        { ImageNameRight_Ear_Air_Mask_Not_Heard, AppResources.Right_Ear_Air_Mask_Not_Heard },
                        { ImageNameRight_Ear_Air_Not_Heared, AppResources.Right_Ear_Air_Not_Heared },
                        { ImageNameRight_Ear_Air_Threshold, AppResources.Right_Ear_Air_Threshold },
                        { ImageNameRight_Ear_Bone_Forehead_Mask, AppResources.Right_Ear_Bone_Forehead_Mask },
                        {
                            ImageNameRight_Ear_Bone_Forehead_Mask_Not_Heard,
                            AppResources.Right_Ear_Bone_Forehead_Mask_Not_Heard
                        },
                        { ImageNameRight_Ear_Bone_Mastoid_Mask, AppResources.Right_Ear_Bone_Mastoid_Mask },
                        {
                            ImageNameRight_Ear_Bone_Mastoid_Mask_Iso,
                            AppResources.Right_Ear_Bone_Mastoid_Mask_Iso
                        },
                        {
                            ImageNameRight_Ear_Bone_Mastoid_Mask_Not_Heard,
                            AppResources.Right_Ear_Bone_Mastoid_Mask_Not_Heard
                        },
                        {
                            ImageNameRight_Ear_Bone_Mastoid_Mask_Not_Heard_Iso,
                            AppResources.Right_Ear_Bone_Mastoid_Mask_Not_Heard_Iso
                        },
                        { ImageNameRight_Ear_Bone_Not_Heard, AppResources.Right_Ear_Bone_Not_Heard },
                        { ImageNameRight_Ear_Bone_Not_Heard_Iso, AppResources.Right_Ear_Bone_Not_Heard_Iso },
                        { ImageNameRight_Ear_Bone_Threshold, AppResources.Right_Ear_Bone_Threshold },
                        { ImageNameRight_Ear_Bone_Threshold_Iso, AppResources.Right_Ear_Bone_Threshold_Iso },
                        { ImageNameRight_Ear_Not_Heard, AppResources.Right_Ear_Not_Heard },
                        { ImageNameu_bl, AppResources.u_bl },
                        { ImageNameu_rt, AppResources.u_rt },
                        { ImageNameu_sw, AppResources.u_sw }
                    };

            // Adds each image once. When shading is on, it also adds a second copy right after it.
            foreach (var imageEntry in imagesDictionary)
            {
                chart.Images.Add(new NamedImage(imageEntry.Key, imageEntry.Value));

                if (addShadedImages)
                {
                    // The shaded copy has every RGB channel raised by half of 255 and clamped at
                    // 255, with alpha kept. Its name is the key plus "Shaded", the same suffix
                    // that AddMarker appends.
                    chart.Images.Add(new NamedImage(imageEntry.Key + "Shaded", LightenImage(imageEntry.Value, 0.5d)));
                }
            }
        }

        /// <summary>Updates the tinnitus chart.</summary>
        /// <param name="testDetail">The test detail.</param>
        /// <param name="tinnitusChart">The tinnitus chart.</param>
        /// <param name="colorChartArea">if set to <c>true</c> [color chart area].</param>
        /// <param name="shadedCurve">if set to <c>true</c> [shaded curve].</param>
        /// <param name="clearChart">if set to <c>true</c> [clear chart].</param>
        public static void UpdateTinnitusChart(
            TinnitusTestInformation testDetail,
            Chart tinnitusChart,
            bool colorChartArea = false,
            bool shadedCurve = false,
            bool clearChart = true)
        {
            // Draws one test as a line series. When clearChart is true, it first resets series,
            // labels and the no-data callout and sets up the axes. When clearChart is false, all
            // of that is kept and only the new curve is appended, so several tests can be overlaid
            // on one chart. A null testDetail with clearChart true shows a "no data" callout and
            // stops.
            Contract.Requires<ArgumentNullException>(tinnitusChart != null, "tinnitusChart != null");
            Contract.Requires<ArgumentNullException>(tinnitusChart.ChartAreas != null, "tinnitusChart.ChartAreas != null");

            // The chart area is found by name and created on first use. Later calls therefore
            // reuse and reconfigure the same area rather than adding more.
            var toneAudiometerChartArea = tinnitusChart.ChartAreas.FindByName("tinnitusChartArea");
            if (toneAudiometerChartArea == null)
            {
                toneAudiometerChartArea = new ChartArea("tinnitusChartArea");
                tinnitusChart.ChartAreas.Add(toneAudiometerChartArea);
            }

            // The frequency list is read before the clearing block because the label setup below
            // needs it. It is null when there is no test.
            var frequencies = testDetail != null ? testDetail.TinnitusFrequencyList : null;

            // Series and custom labels are cleared together. Otherwise labels from the previous
            // test would stack on the axis next to the new ones.
            if (clearChart)
            {
                // clear series collection
                if (tinnitusChart.Series != null && tinnitusChart.Series.Any())
                {
                    tinnitusChart.Series.Clear();
                }

                // clear chart area
                if (toneAudiometerChartArea.AxisX.CustomLabels != null && toneAudiometerChartArea.AxisX.CustomLabels.Any())
                {
                    toneAudiometerChartArea.AxisX.CustomLabels.Clear();
                }

                // remove the no-data callout left by an earlier call
                var noDataAnnotation = tinnitusChart.Annotations.FindByName("tinnitusNoDataAnnotation");
                if (noDataAnnotation != null)
                {
                    tinnitusChart.Annotations.Remove(noDataAnnotation);
                }

                // if no details are supplied just draw all lines without any text
                if (testDetail == null)
                {
                    // A plain 0..10 linear grid on both axes gives the callout fixed coordinates
                    // regardless of the previous test's log axis.
                    toneAudiometerChartArea.AxisX.IsLogarithmic = false;
                    toneAudiometerChartArea.AxisX.Minimum = 0.0;
                    toneAudiometerChartArea.AxisX.Maximum = 10.0;
                    toneAudiometerChartArea.AxisY.Minimum = 0.0;
                    toneAudiometerChartArea.AxisY.Maximum = 10.0;

                    // IsSizeAlwaysRelative is false and both axes are assigned, so X, Y, Width and
                    // Height are read in axis units. The box spans X 4..7 and Y 3..7 of the 0..10
                    // grid.
                    tinnitusChart.Annotations.Add(
                        new CalloutAnnotation
                            {
                                // put the label in the center of the chart area coordinates
                                AxisX = toneAudiometerChartArea.AxisX,
                                AxisY = toneAudiometerChartArea.AxisY,
                                Name = "tinnitusNoDataAnnotation",
                                IsSizeAlwaysRelative = false,
                                CalloutStyle = CalloutStyle.Rectangle,
                                BackColor = Color.WhiteSmoke,
                                Y = 3.0,
                                X = 4.0,
                                Height = 4.0,
                                Width = 3.0,
                                Text = AppResources.Common_NoDataToDisplay,
                                Alignment = ContentAlignment.MiddleCenter
                            });

                    // Leaves before any series is added, so the callout is the only content. The
                    // next call with clearChart true removes it by name.
                    return;
                }

                // setup audiometer chart area when test details are supplied
                toneAudiometerChartArea.AxisX.IsLogarithmic = true;
                // X is a base-10 logarithmic axis from 125 Hz to 10001 Hz. The extra 1 keeps the
                // 10000 Hz end point and its label inside the axis range.
                toneAudiometerChartArea.AxisX.LogarithmBase = 10.0;
                float endFrequency = 10000;

                toneAudiometerChartArea.AxisX.Minimum = 125;
                // endFrequency also sets where the zero-level reference line ends.
                toneAudiometerChartArea.AxisX.Maximum = endFrequency + 1;

                toneAudiometerChartArea.AxisX.Title = PathTestResources.Common_Abrevation_KiloHertz;
                toneAudiometerChartArea.AxisX.TitleAlignment = StringAlignment.Far;
                toneAudiometerChartArea.AxisX.IsLabelAutoFit = false;

                // Y is reversed, so -10 dB is at the top and 80 dB at the bottom, in steps of 10.
                // The optional strip lines cover -10..20, 20..40 and 40..110 dB. The last one runs
                // past the axis maximum and is cut off at 80.
                toneAudiometerChartArea.AxisY.IsReversed = true;
                toneAudiometerChartArea.AxisY.Minimum = -10;
                toneAudiometerChartArea.AxisY.Maximum = 80;
                toneAudiometerChartArea.AxisY.Title = PathTestResources.Common_dbhl;
                toneAudiometerChartArea.AxisY.Interval = 10;
                toneAudiometerChartArea.AxisY.IsLabelAutoFit = false;

                // colorize range
                if (colorChartArea)
                {
                    // normal
                    toneAudiometerChartArea.AxisY.StripLines.Add(
                        new StripLine { StripWidth = 30d, IntervalOffset = -10d, BackColor = Color.PaleGreen });

                    // hear impaired
                    toneAudiometerChartArea.AxisY.StripLines.Add(
                        new StripLine { StripWidth = 20d, IntervalOffset = 20d, BackColor = Color.PeachPuff });

                    // deaf
                    toneAudiometerChartArea.AxisY.StripLines.Add(
                        new StripLine { StripWidth = 70d, IntervalOffset = 40d, BackColor = Color.Gainsboro });
                }

                // Automatic labels are replaced by fixed custom labels at the standard
                // frequencies. No labels are added when the frequency list is null.
                if (toneAudiometerChartArea.AxisX.CustomLabels != null && frequencies != null)
                {
                    // extra frequency if not included yet
                    if (!frequencies.Contains(125))
                    {
                        // CreateLogarithmicLabel turns a frequency into a label range in log10
                        // units.
                        toneAudiometerChartArea.AxisX.CustomLabels.Add(CreateLogarithmicLabel(125));
                    }

                    // Fixed label set. Test frequencies outside this set get a point on the curve
                    // but no axis label of their own.
                    foreach (var frequency in new[] { 125, 250, 500, 1000, 1500, 2000, 3000, 4000, 6000, 8000, 10000 })
                    {
                        toneAudiometerChartArea.AxisX.CustomLabels.Add(CreateLogarithmicLabel(frequency));
                    }
                }

                // draw time reference line
                if (tinnitusChart.Series != null)
                {
                    // Horizontal line from (125, 0) to (10000, 0) in black. It marks the 0 dB
                    // level across the whole frequency range.
                    tinnitusChart.Series.Add(CreateLineTypeSeries(125, 0, endFrequency, 0d, Color.Black));
                }
            }

            Color highLightLineColor;
            // Ear is compared as an int against the DeviceEarCode values. Left is blue, right is
            // red, and both ears, any other code or no code is black.
            if (testDetail.Ear != null)
            {
                switch (testDetail.Ear.Value)
                {
                    case (int)DeviceEarCode.LeftEar:
                        highLightLineColor = Color.Blue;
                        break;
                    case (int)DeviceEarCode.RightEar:
                        highLightLineColor = Color.Red;
                        break;
                    default:
                        highLightLineColor = Color.Black;
                        break;
                }
            }
            else
            {
                highLightLineColor = Color.Black;
            }

            if (shadedCurve)
            {
                // With shading, a half-strength lighten turns blue (0,0,255) into (127,127,255)
                // and red into (255,127,127). This matches the lighter shaded marker images.
                highLightLineColor = LightenColor(highLightLineColor, 0.5d);
            }

            // A new series is created on every call and added at the end. With clearChart false,
            // earlier curves stay underneath it.
            var audiometerSeries = new Series { Color = highLightLineColor };
            var pointCollection = audiometerSeries.Points;

            // Frequencies, levels and signal types are parallel arrays indexed by mark.
            // NumberOfMarks sets how many entries are read from the first two.
            var levels = testDetail.TinnitusLevelList;
            var resultList = testDetail.TinnitusSignalTypeList;

            var marksCount = testDetail.NumberOfMarks;
            // Each mark i uses frequencies[i] and levels[i]. Both arrays must hold at least
            // NumberOfMarks entries.
            for (var index = 0; index < marksCount; index++)
            {
                var frequency = frequencies[index];
                var level = levels[index];

                // Levels below -10 are skipped, which drops NotTestedValue (-99). The line then
                // joins the remaining points directly. For example, levels 20, -99, 35 give a
                // two-point line from the first mark to the third.
                if (level >= -10)
                {
                    var pointIndex = pointCollection.AddXY(frequency, level);

                    var point = pointCollection[pointIndex];

                    // find correct marker symbol
                    if (resultList != null && index < resultList.Length)
                    {
                        // The signal type sets the marker image. Points beyond the end of the
                        // signal-type list keep the default series marker.
                        var result = (PtaStimTypes)resultList[index];

                        AddMarker(testDetail.EEar.Value, result, point, shadedCurve);
                    }
                }
            }

            // always add at least one point otherwise it will not get displayed inside the chart...
            if (audiometerSeries.Points.Count == 0)
            {
                // Placeholder point at 1000 Hz, -10 dB, for a test with no plottable levels. The
                // series still needs a point to appear in the chart.
                audiometerSeries.Points.AddXY(1000, -10);
                audiometerSeries.Points[0].BorderDashStyle = ChartDashStyle.NotSet;
            }

            // Type and width are set after the points are added. They apply to the whole series,
            // including the placeholder.
            audiometerSeries.ChartType = SeriesChartType.Line;
            audiometerSeries.BorderWidth = 2;

            if (tinnitusChart.Series != null)
            {
                tinnitusChart.Series.Add(audiometerSeries);
            }
        }

        /// <summary>Updates the audio result table.</summary>
        /// <param name="gridControl">The grid control.</param>
        /// <param name="bandedGridView">The banded grid view.</param>
        /// <param name="testDetails">The test details.</param>
        public static void UpdateAudioResultTable(
            GridControl gridControl, BandedGridView bandedGridView, System.Collections.Generic.List<TinnitusTestInformation> testDetails)
        {
            // initialize table
            DevExpressGridViewHelper.InitializeGridView(bandedGridView);
            // Rebuilds the grid from scratch on every call. Bands are cleared, a blank band holds
            // the frequency column and an "Air" band holds one column per ear found in the tests.
            // The rows are then bound as the data source.
            DevExpressGridViewHelper.SetReadOnly(bandedGridView);

            //// if no test details are available 
            if (testDetails == null || !testDetails.Any() || bandedGridView == null)
            {
                // With no tests the view has already been initialised and set read-only, but no
                // bands, columns or data are set.
                return;
            }

            //// prepare table
            // colorize headline by left and right ear
            bool leftEarAvailable = false, rightEarAvailable = false;
            // Left columns use blue text and right columns red. The back colours are given alpha
            // 80 in ApplyAppearance, so they show as translucent tints.
            Color foreColorLeftEar = Color.Blue, backColorLeftEar = Color.LightSkyBlue;
            Color foreColorRightEar = Color.Red, backColorRightEar = Color.DarkSalmon;
            // LeftEar and BothEars count as left, and RightEar and BothEars count as right. Only ears
            // that occur get a column.
            foreach (TinnitusTestInformation testDetail in testDetails)
            {
                if (testDetail.EEar == DeviceEarCode.LeftEar || testDetail.EEar == DeviceEarCode.BothEars)
                {
                    leftEarAvailable = true;
                }

                if (testDetail.EEar == DeviceEarCode.RightEar || testDetail.EEar == DeviceEarCode.BothEars)
                {
                    rightEarAvailable = true;
                }
            }

            // table column headers
            bandedGridView.Bands.Clear();

            // Both bands are created through bandedGridView.Bands.Add, so they belong to this
            // view.
            var gridBandRow = CreateGridBand(string.Empty, true, () => bandedGridView.Bands.Add());

            // Caption is "Air" followed by the localized dB HL unit in parentheses.
            var gridBandAir = CreateGridBand(
                string.Format("Air ({0})", PathTestResources.Common_dbhl),
                true,
                () => bandedGridView.Bands.Add());

            // Shared factory for the ear columns. Each call adds a new column to the view.
            Func<BandedGridColumn> bandedGridColumnCreationFactory = () => bandedGridView.Columns.Add();

            // FieldName "Frequency" binds this column to TinnitusResultTableRow.Frequency.
            var gridColumnFrequency = CreateGridColumn(
                string.Empty, "Frequency", true, () => bandedGridView.Columns.Add(), gridBandRow);
            // Set after CreateGridColumn, so right alignment overrides the centring that method
            // applies.
            gridColumnFrequency.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            gridColumnFrequency.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            gridColumnFrequency.AppearanceCell.Font = TableFont;

            if (rightEarAvailable)
            {
                // Right is created before Left, so it appears first under the Air band. Its
                // FieldName must match the name built for each row below.
                var gridColumnAirRight = CreateGridColumn(
                    "Right", "AirConductionValueRight", true, bandedGridColumnCreationFactory, gridBandAir);
                // Alpha 80 of 255 blends the salmon back colour with the grid background.
                ApplyAppearance(gridColumnAirRight, foreColorRightEar, Color.FromArgb(80, backColorRightEar), null);
            }

            if (leftEarAvailable)
            {
                var gridColumnAirLeft = CreateGridColumn(
                    "Left", "AirConductionValueLeft", true, bandedGridColumnCreationFactory, gridBandAir);
                ApplyAppearance(gridColumnAirLeft, foreColorLeftEar, Color.FromArgb(80, backColorLeftEar), null);
            }

            //// create data source
            var resultList = new System.Collections.Generic.List<TinnitusResultTableRow>();
            // Every mark of every test becomes its own row. Rows for the same frequency from
            // different tests are not merged.
            foreach (TinnitusTestInformation testDetail in testDetails)
            {
                // Picks the column suffix, "Left" or "Right", from the test's ear code.
                string ear = string.Empty;
                if (testDetail.EEar == DeviceEarCode.LeftEar || testDetail.EEar == DeviceEarCode.BothEars)
                {
                    ear = "Left";
                }

                if (testDetail.EEar == DeviceEarCode.RightEar || testDetail.EEar == DeviceEarCode.BothEars)
                {
                    ear = "Right";
                }

                string fieldName = string.Empty;
                // For each mark, the frequency is formatted with a unit and one decimal, and the
                // level text goes into the ear column for this test.
                for (int index = 0; index < testDetail.NumberOfMarks; index++)
                {
                    var row = new TinnitusResultTableRow();
                    float testFrequency = testDetail.TinnitusFrequencyList[index];
                    row.Frequency = GetFrequencyText(testFrequency, false);
                    // Stays "-" when the level equals NotTestedValue. In that case no signal-type
                    // text is added either.
                    string valueConductionValue = "-";
                    if (testDetail.TinnitusLevelList[index] != NotTestedValue)
                    {
                        // For example, level 25 with a Nbn signal gives "25", then the dB HL unit,
                        // then a space and the narrow-band-noise text.
                        valueConductionValue = string.Format("{0}{1}", testDetail.TinnitusLevelList[index], PathTestResources.Common_dbhl);
                        if (testDetail.TinnitusSignalTypeList != null && index < testDetail.TinnitusSignalTypeList.Length)
                        {
                            valueConductionValue += string.Format(" {0}", GetResultText(testDetail.TinnitusSignalTypeList[index]));
                        }
                    }

                    // Gives "AirConductionValueLeft" or "AirConductionValueRight", the same names
                    // used as column FieldNames above. The row indexer stores the text under that
                    // name.
                    fieldName = string.Format("AirConductionValue{0}", ear);
                    row[fieldName] = valueConductionValue;

                    resultList.Add(row);
                }

                // A new BindingContext gives the grid fresh currency managers for the list it is
                // bound to.
                gridControl.BindingContext = new System.Windows.Forms.BindingContext();
                gridControl.DataSource = resultList;
            }

            // Runs once after all rows are bound, so column widths fit the final content.
            bandedGridView.BestFitColumns();
        }

        /// <summary>Gets the audio result table data to be exported into a pdf.</summary>
        /// <param name="testDetail">The test detail.</param>
        /// <returns>list to be used for datasource</returns>
        public static System.Collections.Generic.List<TinnitusResultTableRow> GetAudioResultTableData(TinnitusTestInformation testDetail)
        {
            // Builds one row per mark for a single test, filling Ear, Frequency, SignalType and
            // AirConductionValue. RightEar gives the right-ear text. Any other code, including
            // BothEars, gives the left-ear text.
            var resultTableData = new System.Collections.Generic.List<TinnitusResultTableRow>();
            for (int index = 0; index < testDetail.NumberOfMarks; index++)
            {
                // Frequency is cut to a whole number before the Hz unit is appended, so 1500.7
                // shows as 1500. The level is shown as it is, even when it is NotTestedValue.
                // SignalType is empty when the list is missing or too short.
                resultTableData.Add(
                    new TinnitusResultTableRow
                        {
                            Ear = testDetail.EEar == DeviceEarCode.RightEar ? PriroVel.TinnitusViewer_Right : PriroVel.TinnitusViewer_Left,
                            Frequency = ((int)(testDetail.TinnitusFrequencyList[index])) + PathTestResources.Common_Abrevation_Hertz,
                            SignalType = testDetail.TinnitusSignalTypeList != null && index < testDetail.TinnitusSignalTypeList.Length ? GetResultText(testDetail.TinnitusSignalTypeList[index]) : string.Empty,
                            AirConductionValue = testDetail.TinnitusLevelList[index] + " " + PathTestResources.Common_dbhl
                        });
            }

            return resultTableData;
        }

        /// <summary>Creates the grid column.</summary>
        /// <param name="caption">The caption.</param>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="isVisible">if set to <c>true</c> [is visible].</param>
        /// <param name="gridColumnFactory">The grid column factory.</param>
        /// <param name="columnOwnerBand">The column owner band.</param>
        /// <returns>The new grid column.</returns>
        private static GridColumn CreateGridColumn(
            string caption,
            string fieldName,
            bool isVisible,
            Func<BandedGridColumn> gridColumnFactory,
            GridBand columnOwnerBand)
        {
            // The factory both creates the column and attaches it to its view. This method only
            // configures it.
            Contract.Requires<ArgumentNullException>(gridColumnFactory != null, "gridColumnFactory != null");

            GridColumn gridColumn = null;
            // If the factory returns null, nothing is configured and null is returned.
            BandedGridColumn bandedGridColumn = gridColumnFactory();
            if (bandedGridColumn != null)
            {
                gridColumn = bandedGridColumn;
                gridColumn.Caption = caption;
                gridColumn.AppearanceHeader.TextOptions.HAlignment =
                    HorzAlignment.Center;
                gridColumn.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
                gridColumn.Visible = isVisible;
                gridColumn.FieldName = fieldName;

                // Assigning OwnerBand places the column under the given band header.
                bandedGridColumn.OwnerBand = columnOwnerBand;
            }

            return gridColumn;
        }

        /// <summary>Applies the appearance.</summary>
        /// <param name="column">The column.</param>
        /// <param name="foreColor">Color of the fore.</param>
        /// <param name="backColor">Color of the back.</param>
        /// <param name="font">The font.</param>
        private static void ApplyAppearance(GridColumn column, Color foreColor, Color backColor, Font font = null)
        {
            // Sets cell colours. The cell font is set to TableFont only when no font is passed in.
            Contract.Requires<ArgumentNullException>(column != null, "column != null");

            column.AppearanceCell.ForeColor = foreColor;
            column.AppearanceCell.BackColor = backColor;
            if (font == null)
            {
                column.AppearanceCell.Font = TableFont;
            }
        }

        /// <summary>Creates the grid band.</summary>
        /// <param name="caption">The caption.</param>
        /// <param name="isVisible">if set to <c>true</c> [is visible].</param>
        /// <param name="gridBandCreationFactory">The grid band creation factory.</param>
        /// <returns>The new grid band.</returns>
        private static GridBand CreateGridBand(string caption, bool isVisible, Func<GridBand> gridBandCreationFactory)
        {
            // Creates a band through the factory and gives it a centred caption and visibility.
            // Returns null if the factory does.
            Contract.Requires<ArgumentNullException>(gridBandCreationFactory != null, "gridBandCreationFactory != null");

            GridBand gridBand = gridBandCreationFactory();
            if (gridBand != null)
            {
                gridBand.Caption = caption;
                gridBand.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                gridBand.Visible = isVisible;
            }

            return gridBand;
        }

        /// <summary>Gets the frequency text.</summary>
        /// <param name="frequency">The frequency.</param>
        /// <param name="useShortText">if set to <c>true</c> [use short text].</param>
        /// <returns>The correct text.</returns>
        public static string GetFrequencyText(float frequency, bool useShortText)
        {
            // Always one decimal, using the current culture's separator. 1500 gives "1500.0 Hz",
            // and with useShortText the unit is empty, leaving "1500.0 " with a trailing space.
            double test = frequency;
            string hertzUnit = useShortText ? string.Empty : PathTestResources.Common_Abrevation_Hertz;
            return string.Format("{0:F1} {1}", test, hertzUnit);
        }

        private static CustomLabel CreateLogarithmicLabel(double value, int row = 0)
        {
            // The label spans value/1.5 to value*1.5 on the axis, and values above 8000 use 1.25
            // instead. Positions are base-10 logarithms, matching the logarithmic X axis.
            double multiple = 1.5;
            if (value > 8000)
            {
                multiple = 1.25;
            }

            // For 1000 the label spans log10(666.7)=2.82 to log10(1500)=3.18 and reads "1". For
            // 10000 it spans 3.90 to 4.10 and reads "10".
            return new CustomLabel(
                Math.Log10(value / multiple),
                Math.Log10(value * multiple),
                (value / 1000).ToString(),
                row,
                LabelMarkStyle.None,
                GridTickTypes.All);
        }

        /// <summary>
        /// Nbn marks get the masked air image and every other signal type gets the threshold
        /// image. Any ear code other than RightEar gets the left-ear image.
        /// </summary>
        private static void AddMarker(
            DeviceEarCode ear, PtaStimTypes result, DataPoint point, bool shaded = false)
        {
            switch (result)
            {
                case PtaStimTypes.Nbn:
                    point.MarkerImage = ear == DeviceEarCode.RightEar
                                            ? ImageNameRight_Ear_Air_Mask
                                            : ImageNameLeft_Ear_Air_Mask;
                    break;
                default:
                    point.MarkerImage = ear == DeviceEarCode.RightEar
                                            ? ImageNameRight_Ear_Air_Threshold
                                            : ImageNameLeft_Ear_Air_Threshold;
                    break;
            }

            if (shaded)
            {
                // The suffix must match the names added by AddTinnitusImagesToChart with
                // addShadedImages set. Otherwise the marker refers to an image the chart does not
                // have.
                point.MarkerImage += "Shaded"; // HACK: shaded image has "Shaded" suffix
            }
        }

        private static Series CreateLineTypeSeries(
            double startX, double startY, double endX, double endY, Color color)
        {
            // Two-point solid line used as a reference line. Its points are given directly in axis
            // units.
            return new Series
                       {
                           ChartType = SeriesChartType.Line,
                           Color = color,
                           BorderWidth = 2,
                           BorderDashStyle = ChartDashStyle.Solid,
                           Points =
                                                  {
                                                      new DataPoint(startX, startY),
                                                      new DataPoint(endX, endY)
                                                  }
                       };
        }

        /// <summary>Gets the result text.</summary>
        /// <param name="result">The result.</param>
        /// <returns>Return the correct string representation.</returns>
        public static string GetResultText(int result)
        {
            // Maps the four known signal types to localized text. Any other value gives an empty
            // string, and callers then append only a space or leave SignalType blank.
            string resultText = string.Empty;

            switch ((PtaStimTypes)result)
            {
                case PtaStimTypes.PulsedSin:
                    resultText = PriroVel.TinnitusViewer_PulsedTone;
                    break;
                case PtaStimTypes.Fm:
                    resultText = PriroVel.TinnitusViewer_FM;
                    break;
                case PtaStimTypes.Sin:
                    resultText = PriroVel.TinnitusViewer_PureTone;
                    break;
                case PtaStimTypes.Nbn:
                    resultText = PriroVel.TinnitusViewer_NarrowBandNoise;
                    break;
            }

            return resultText;
        }

        private static Image LightenImage(Image image, double lightenAmount)
        {
            // Works on a new Bitmap copied from the image and returns that copy. The source image
            // is left unchanged.
            var bmp = new Bitmap(image);
            bmp.SetResolution(image.HorizontalResolution, image.VerticalResolution);
            var lockBmp = new LockBitmap(bmp);
            lockBmp.LockBits();

            for (int y = 0; y < lockBmp.Height; y++)
            {
                for (int x = 0; x < lockBmp.Width; x++)
                {
                    // Each pixel goes through LightenColor with the same amount. Alpha is kept, so
                    // transparent areas stay transparent.
                    var newColor = LightenColor(lockBmp.GetPixel(x, y), lightenAmount);
                    lockBmp.SetPixel(x, y, newColor);
                }
            }

            lockBmp.UnlockBits();

            // Returned only after UnlockBits, which copies the edited buffer back into the bitmap.
            return bmp;
        }

        public static Color DarkenColor(Color inColor, double lightenAmount)
        {
            // Subtracts amount×255 from each RGB channel, clamps at 0 and keeps alpha. Amount 0.2
            // turns (100,200,30) into (49,149,0).
            return Color.FromArgb(
                inColor.A,
                (int)Math.Max(0.0, inColor.R - (255 * lightenAmount)),
                (int)Math.Max(0.0, inColor.G - (255 * lightenAmount)),
                (int)Math.Max(0.0, inColor.B - (255 * lightenAmount)));
        }

        public static Color LightenColor(Color inColor, double lightenAmount)
        {
            // Adds amount×255 to each RGB channel, clamps at 255 and truncates. Amount 0.5 turns
            // (0,128,0) into (127,255,127).
            return Color.FromArgb(
                inColor.A,
                (int)Math.Min(255, inColor.R + (255 * lightenAmount)),
                (int)Math.Min(255, inColor.G + (255 * lightenAmount)),
                (int)Math.Min(255, inColor.B + (255 * lightenAmount)));
        }

        /// <summary>
        /// Gives indexed pixel access to a bitmap through a byte copy of its locked data. Call
        /// order is LockBits, then any GetPixel/SetPixel calls, then UnlockBits. Reading or writing
        /// before LockBits fails because Pixels and Depth are not set.
        /// </summary>
        public class LockBitmap
        {
            /// <summary>
            /// The bitmap being edited. It stays locked between LockBits and UnlockBits.
            /// </summary>
            private readonly Bitmap _source;

            /// <summary>
            /// Lock handle that UnlockBits must pass back to release the bitmap.
            /// </summary>
            private System.Drawing.Imaging.BitmapData _bitmapData;

            /// <summary>
            /// Working copy of the pixel bytes. Edits here reach the bitmap only when UnlockBits
            /// copies them back.
            /// </summary>
            public byte[] Pixels { get; set; }

            public int Depth { get; private set; }

            public int Width { get; private set; }

            public int Height { get; private set; }

            /// <summary>
            /// Start of the locked pixel memory, kept so UnlockBits copies back to the same
            /// address.
            /// </summary>
            private IntPtr _iptr = IntPtr.Zero;

            public LockBitmap(Bitmap source)
            {
                this._source = source;
            }

            public void LockBits()
            {
                // Reads the size and bits per pixel, rejects anything other than 8, 24 or 32, and
                // locks the whole image read-write in its own format. It then copies
                // Width×Height×(Depth/8) bytes into Pixels.
                try
                {
                    // Get width and height of bitmap
                    this.Width = this._source.Width;
                    this.Height = this._source.Height;

                    // get total locked pixels count
                    int pixelCount = this.Width * this.Height;

                    // Create rectangle to lock
                    var rect = new System.Drawing.Rectangle(0, 0, this.Width, this.Height);

                    // get source bitmap pixel format size
                    this.Depth = System.Drawing.Image.GetPixelFormatSize(this._source.PixelFormat);

                    // Check if bpp (Bits Per Pixel) is 8, 24, or 32
                    if (this.Depth != 8 && this.Depth != 24 && this.Depth != 32)
                    {
                        // The per-pixel code below handles only these three layouts.
                        throw new ArgumentException("Only 8, 24 and 32 bpp images are supported.");
                    }

                    // Lock bitmap and return bitmap data
                    this._bitmapData = this._source.LockBits(
                        rect,
                        System.Drawing.Imaging.ImageLockMode.ReadWrite,
                        this._source.PixelFormat);

                    // create byte array to copy pixel values
                    int step = this.Depth / 8;
                    // For a 10×4 image at 32 bpp the buffer is 10×4×4 = 160 bytes.
                    this.Pixels = new byte[pixelCount * step];
                    this._iptr = this._bitmapData.Scan0;

                    // Copy data from pointer to array
                    System.Runtime.InteropServices.Marshal.Copy(this._iptr, this.Pixels, 0, this.Pixels.Length);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }

            /// <summary>
            /// Unlock bitmep data
            /// </summary>
            public void UnlockBits()
            {
                // Writes Pixels back to the saved address and then releases the lock. The bitmap
                // only shows the changes after this call.
                try
                {
                    // Copy data from byte array to pointer
                    System.Runtime.InteropServices.Marshal.Copy(this.Pixels, 0, this._iptr, this.Pixels.Length);

                    // Unlock bitmap data
                    this._source.UnlockBits(this._bitmapData);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }

            /// <summary>
            /// Get the color of the specified pixel
            /// </summary>
            /// <param name="x"></param>
            /// <param name="y"></param>
            /// <returns></returns>
            public Color GetPixel(int x, int y)
            {
                // Reads the bytes at index ((y×Width)+x)×step. For x=2, y=1, width 10 at 32 bpp
                // this is (10+2)×4 = 48. The bytes are stored in blue, green, red, alpha order.
                Color clr = Color.Empty;

                // Get color components count
                int step = this.Depth / 8;

                // Get start index of the specified pixel
                int i = ((y * this.Width) + x) * step;

                // Rejects an index whose step bytes would run past the end of the buffer.
                if (i > this.Pixels.Length - step)
                {
                    throw new IndexOutOfRangeException();
                }

                // Exactly one of the three depth branches matches, because LockBits only accepts
                // 8, 24 or 32.
                if (this.Depth == 32) // For 32 bpp get Red, Green, Blue and Alpha
                {
                    byte b = this.Pixels[i];
                    byte g = this.Pixels[i + 1];
                    byte r = this.Pixels[i + 2];
                    byte a = this.Pixels[i + 3];
                    clr = Color.FromArgb(a, r, g, b);
                }

                if (this.Depth == 24) // For 24 bpp get Red, Green and Blue
                {
                    byte b = this.Pixels[i];
                    byte g = this.Pixels[i + 1];
                    byte r = this.Pixels[i + 2];
                    clr = Color.FromArgb(r, g, b);
                }

                if (this.Depth == 8)
                {
                    // For 8 bpp get color value (Red, Green and Blue values are the same)
                    byte c = this.Pixels[i];
                    // An 8 bpp byte is read as a grey level with the same value in all three
                    // channels.
                    clr = Color.FromArgb(c, c, c);
                }

                return clr;
            }

            /// <summary>
            /// Set the color of the specified pixel
            /// </summary>
            /// <param name="x"></param>
            /// <param name="y"></param>
            /// <param name="color"></param>
            public void SetPixel(int x, int y, Color color)
            {
                // Get color components count
                int step = this.Depth / 8;

                // Get start index of the specified pixel
                int i = ((y * this.Width) + x) * step;

                // Writes at the same index formula and byte order as GetPixel. There is no
                // explicit range check, so an out-of-range index raises the array's own
                // IndexOutOfRangeException.
                if (this.Depth == 32) // For 32 bpp set Red, Green, Blue and Alpha
                {
                    this.Pixels[i] = color.B;
                    this.Pixels[i + 1] = color.G;
                    this.Pixels[i + 2] = color.R;
                    this.Pixels[i + 3] = color.A;
                }

                if (this.Depth == 24) // For 24 bpp set Red, Green and Blue
                {
                    this.Pixels[i] = color.B;
                    this.Pixels[i + 1] = color.G;
                    this.Pixels[i + 2] = color.R;
                }

                // At 8 bpp only the blue channel is stored as the single byte.
                if (this.Depth == 8)
                {
                    // For 8 bpp set color value (Red, Green and Blue values are the same)
                    this.Pixels[i] = color.B;
                }
            }
        }
    }
}
