/*
 * Draws pure-tone audiogram results onto a Windows Forms chart and fills a DevExpress banded grid
 * with the same results as text. AddAudiogramImagesToChart registers marker symbols in the chart
 * under the ImageName constants. UpdatePtaChart later uses those names through AddMarker, so the
 * symbols must be registered first, with shaded copies when shaded curves are wanted.
 * UpdatePtaChart builds the axes, a reference line and one line series each for the air, bone, UCL
 * and ABLB values of a single test. UpdateAudioResultTable scans a list of tests to choose bands
 * and columns, then binds one PtaResultTableRow per test and frequency. LockBitmap and the color
 * helpers produce the lightened symbol images.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using QuareVel.AudiologyTest;
using QuareVel.PTA;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement.Presentation.DevExpress;

namespace QuareVel.Pta.Viewer.WindowsForms
{
    /// <summary>
    /// Keeps no per-call state. The methods work on the chart, grid or image passed in, and only
    /// TableFont is shared between calls.
    /// </summary>
    public static class PtaViewerHelper
    {
        #region Private Constants
        /// <summary>
        /// Marks an untested entry in the threshold, masking and UCL lists. The table shows such
        /// entries as "-" and shows a kind's columns only if some value differs from this one. The
        /// chart leaves the entry out because it falls below the -10 cutoff used there.
        /// </summary>
        private const int NotTestedValue = -99;
        #endregion

        #region Public Constants
        /// <summary>
        /// Symbol images are registered in Chart.Images under these names and later assigned to
        /// DataPoint.MarkerImage by name. Registration and AddMarker must use the same constant. A
        /// lightened copy is registered under the name plus "Shaded".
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
        #endregion

        /// <summary>
        /// One shared font, created once, for the frequency cells and for every measurement column
        /// styled by ApplyAppearance.
        /// </summary>
        private static readonly Font TableFont = new Font("Arial", 12);

        /// <summary>
        /// Diese Hilfsklasse wird verwendet, um die Audio-Ergebnisse in die Tabelle zu schreiben - sie stellt damit quasi
        /// einen einzelnen Tabelleneintrag dar.
        /// </summary>
        private class PtaResultTableRow
        {
            #region Internal Properties

            /// <summary>
            /// Each property is bound by name. UpdateAudioResultTable sets grid column FieldNames
            /// to these exact names and fills them through the string indexer with names built as
            /// kind plus "Left" or "Right". Renaming one silently empties its column.
            /// </summary>
            public string Frequency { get; set; }

            public string AirConductionValueRight { get; set; }

            public string AirMaskingValueRight { get; set; }

            public string BoneConductionValueRight { get; set; }

            public string BoneMaskingValueRight { get; set; }

            public string UclValueRight { get; set; }

            public string AirConductionValueLeft { get; set; }

            public string AirMaskingValueLeft { get; set; }

            public string BoneConductionValueLeft { get; set; }

            public string BoneMaskingValueLeft { get; set; }

            public string UclValueLeft { get; set; }

            /// <summary>
            /// Write-only indexer that finds a property by reflection and sets it. An unknown name,
            /// such as "AirConductionValue" built for a test whose ear is neither side, is ignored
            /// without error and leaves the row's properties null.
            /// </summary>
            public string this[string propertyName]
            {
                set
                {
                    var property = GetType().GetProperty(propertyName);

                    if (property != null)
                    {
                        property.SetValue(this, value);
                    }
                }
            }

            #endregion
        }

        #region Public Methods and Operators

        /// <summary>
        /// Registers the marker symbols in the chart's image collection so the names used by
        /// AddMarker resolve. With addShadedImages, each symbol is also registered as a copy
        /// lightened by 0.5 under its name plus "Shaded". UpdatePtaChart needs those copies when
        /// shadedCurve is true.
        /// </summary>
        public static void AddAudiogramImagesToChart(Chart chart, bool addShadedImages = false)
        {
            Contract.Requires<ArgumentNullException>(chart != null, "chart != null");

            // Maps each ImageName constant to its embedded resource image. A dictionary
            // initializer throws on a repeated key, so every name listed here is unique.
            var images = new Dictionary<string, Image>
            {
                {
                    ImageNameAudiogramLoudspeakerBoth,
                    Properties.AppResources.AudiogramLoudspeakerBoth
                },
                {
                    ImageNameAudiogramLoudspeakerLeft,
                    Properties.AppResources.AudiogramLoudspeakerLeft
                },
                {
                    ImageNameAudiogramLoudspeakerRight,
                    Properties.AppResources.AudiogramLoudspeakerRight
                },
                {ImageNameBone_Forehead, Properties.AppResources.Bone_Forehead},
                {
                    ImageNameBone_Forehead_Not_Heard,
                    Properties.AppResources.Bone_Forehead_Not_Heard
                },
                {ImageNameLeft_Ear_Air_Mask, Properties.AppResources.Left_Ear_Air_Mask},
                {
                    ImageNameLeft_Ear_Air_Mask_Not_Heard,
                    Properties.AppResources.Left_Ear_Air_Mask_Not_Heard
                },
                {
                    ImageNameLeft_Ear_Air_Not_Heared,
                    Properties.AppResources.Left_Ear_Air_Not_Heared
                },
                {
                    ImageNameLeft_Ear_Air_Threshold,
                    Properties.AppResources.Left_Ear_Air_Threshold
                },
                {
                    ImageNameLeft_Ear_Bone_Forehead_Mask,
                    Properties.AppResources.Left_Ear_Bone_Forehead_Mask
                },
                {
                    ImageNameLeft_Ear_Bone_Forehead_Mask_Not_Heard,
                    Properties.AppResources.Left_Ear_Bone_Forehead_Mask_Not_Heard
                },
                {
                    ImageNameLeft_Ear_Bone_Mastoid_Mask,
                    Properties.AppResources.Left_Ear_Bone_Mastoid_Mask
                },
                {
                    ImageNameLeft_Ear_Bone_Mastoid_Mask_Iso,
                    Properties.AppResources.Left_Ear_Bone_Mastoid_Mask_Iso
                },
                {
                    ImageNameLeft_Ear_Bone_Mastoid_Mask_Not_Heard,
                    Properties.AppResources.Left_Ear_Bone_Mastoid_Mask_Not_Heard
                },
                {
                    ImageNameLeft_Ear_Bone_Mastoid_Mask_Not_Heard_Iso,
                    Properties.AppResources.Left_Ear_Bone_Mastoid_Mask_Not_Heard_Iso
                },
                {
                    ImageNameLeft_Ear_Bone_Not_Heard,
                    Properties.AppResources.Left_Ear_Bone_Not_Heard
                },
                {
                    ImageNameLeft_Ear_Bone_Not_Heared_Iso,
                    Properties.AppResources.Left_Ear_Bone_Not_Heared_Iso
                },
                {
                    ImageNameLeft_Ear_Bone_Threshold,
                    Properties.AppResources.Left_Ear_Bone_Threshold
                },
                {
                    ImageNameLeft_Ear_Bone_Threshold_Iso,
                    Properties.AppResources.Left_Ear_Bone_Threshold_Iso
                },
                {
                    ImageNameLeft_Ear_Not_Heard,
                    Properties.AppResources.Left_Ear_Not_Heard
                },
                {ImageNameNot_Heard, Properties.AppResources.Not_Heard},
                {ImageNamepfeil_hoch_blau, Properties.AppResources.pfeil_hoch_blau},
                {ImageNamepfeil_hoch_rot, Properties.AppResources.pfeil_hoch_rot},
                {ImageNamepfeil_hoch_sw, Properties.AppResources.pfeil_hoch_sw},
                {
                    ImageNameRight_Ear_Air_Mask,
                    Properties.AppResources.Right_Ear_Air_Mask
                },
                {
                    ImageNameRight_Ear_Air_Mask_Not_Heard,
                    Properties.AppResources.Right_Ear_Air_Mask_Not_Heard
                },
                {
                    ImageNameRight_Ear_Air_Not_Heared,
                    Properties.AppResources.Right_Ear_Air_Not_Heared
                },
                {
                    ImageNameRight_Ear_Air_Threshold,
                    Properties.AppResources.Right_Ear_Air_Threshold
                },
                {
                    ImageNameRight_Ear_Bone_Forehead_Mask,
                    Properties.AppResources.Right_Ear_Bone_Forehead_Mask
                },
                {
                    ImageNameRight_Ear_Bone_Forehead_Mask_Not_Heard,
                    Properties.AppResources.Right_Ear_Bone_Forehead_Mask_Not_Heard
                },
                {
                    ImageNameRight_Ear_Bone_Mastoid_Mask,
                    Properties.AppResources.Right_Ear_Bone_Mastoid_Mask
                },
                {
                    ImageNameRight_Ear_Bone_Mastoid_Mask_Iso,
                    Properties.AppResources.Right_Ear_Bone_Mastoid_Mask_Iso
                },
                {
                    ImageNameRight_Ear_Bone_Mastoid_Mask_Not_Heard,
                    Properties.AppResources.Right_Ear_Bone_Mastoid_Mask_Not_Heard
                },
                {
                    ImageNameRight_Ear_Bone_Mastoid_Mask_Not_Heard_Iso,
                    Properties.AppResources.Right_Ear_Bone_Mastoid_Mask_Not_Heard_Iso
                },
                {
                    ImageNameRight_Ear_Bone_Not_Heard,
                    Properties.AppResources.Right_Ear_Bone_Not_Heard
                },
                {
                    ImageNameRight_Ear_Bone_Not_Heard_Iso,
                    Properties.AppResources.Right_Ear_Bone_Not_Heard_Iso
                },
                {
                    ImageNameRight_Ear_Bone_Threshold,
                    Properties.AppResources.Right_Ear_Bone_Threshold
                },
                {
                    ImageNameRight_Ear_Bone_Threshold_Iso,
                    Properties.AppResources.Right_Ear_Bone_Threshold_Iso
                },
                {
                    ImageNameRight_Ear_Not_Heard,
                    Properties.AppResources.Right_Ear_Not_Heard
                },
                {ImageNameu_bl, Properties.AppResources.u_bl},
                {ImageNameu_rt, Properties.AppResources.u_rt},
                {ImageNameu_sw, Properties.AppResources.u_sw}
            };

            foreach (var pair in images)
            {
                chart.Images.Add(new NamedImage(pair.Key, pair.Value));

                if (addShadedImages)
                {
                    // LightenImage works on a new bitmap, so the resource image registered under
                    // the plain name keeps its colors. Example: an opaque red pixel (255,0,0)
                    // becomes (255,127,127) in the shaded copy.
                    chart.Images.Add(new NamedImage(pair.Key + "Shaded", LightenImage(pair.Value, 0.5)));
                }
            }
        }

        /// <summary>
        /// Draws one test onto the chart. With clearChart, it first removes series, custom labels
        /// and annotations and then rebuilds the axes. With clearChart false, it only adds the
        /// test's series on top, so several tests can share one chart, for example a shaded test
        /// under a plain one. shadedCurve needs shaded images registered beforehand by
        /// AddAudiogramImagesToChart.
        /// </summary>
        public static void UpdatePtaChart(
            PtaTestInformation testDetail,
            Chart ptaChart,
            bool colorChartArea = false,
            bool shadedCurve = false,
            bool clearChart = true)
        {
            Contract.Requires<ArgumentNullException>(ptaChart != null, "ptaChart != null");
            Contract.Requires<ArgumentNullException>(ptaChart.ChartAreas != null, "ptaChart.ChartAreas != null");

            // Looks up the area by the fixed name "ptaChartArea" and creates it when absent, so a
            // chart without that area still gets one.
            var ptaChartArea = ptaChart.ChartAreas.FindByName("ptaChartArea");

            if (ptaChartArea == null)
            {
                ptaChartArea = new ChartArea("ptaChartArea");
                ptaChart.ChartAreas.Add(ptaChartArea);
            }

            // May be null. With a test present but no frequency list, the X-axis maximum falls
            // back to 16000 Hz and no custom labels are added.
            var audiogramFrequencyList = testDetail?.AudiogramFrequencyList;

            if (clearChart)
            {
                if (ptaChart.Series != null && ptaChart.Series.Any())
                {
                    ptaChart.Series.Clear();
                }

                if (ptaChartArea.AxisX.CustomLabels != null && ptaChartArea.AxisX.CustomLabels.Any())
                {
                    ptaChartArea.AxisX.CustomLabels.Clear();
                }

                // Removes the no-data callout that an earlier call may have added.
                ptaChart.Annotations.Clear();

                // With no test, the chart becomes a linear 0..10 grid with a callout showing the
                // no-data text. The callout is positioned in axis units (IsSizeAlwaysRelative
                // false) as a box 3 wide and 4 high at X 4, Y 3. The method returns here, so no
                // series are added.
                if (testDetail == null)
                {
                    ptaChartArea.AxisX.IsLogarithmic = false;
                    ptaChartArea.AxisX.Minimum = 0;
                    ptaChartArea.AxisX.Maximum = 10;

                    ptaChartArea.AxisY.Minimum = 0;
                    ptaChartArea.AxisY.Maximum = 10;

                    ptaChart.Annotations.Add(
                        new CalloutAnnotation
                        {
                            AxisX = ptaChartArea.AxisX,
                            AxisY = ptaChartArea.AxisY,
                            IsSizeAlwaysRelative = false,
                            CalloutStyle = CalloutStyle.Rectangle,
                            BackColor = Color.WhiteSmoke,
                            Y = 3,
                            X = 4,
                            Height = 4,
                            Width = 3,
                            Text = Properties.AppResources.Common_NoDataToDisplay,
                            Alignment = ContentAlignment.MiddleCenter
                        });

                    return;
                }

                // Frequencies are spaced by decade on a log10 axis from 125 Hz to one above the
                // highest test frequency. Example: a list whose largest value is 8000 gives an
                // axis maximum of 8001.
                ptaChartArea.AxisX.IsLogarithmic = true;
                ptaChartArea.AxisX.LogarithmBase = 10;

                var maxFrequency = audiogramFrequencyList?.Max() ?? 16000;

                ptaChartArea.AxisX.Minimum = 125;
                ptaChartArea.AxisX.Maximum = maxFrequency + 1;

                ptaChartArea.AxisX.Title = Properties.PathTestResources.Common_Abrevation_KiloHertz;
                ptaChartArea.AxisX.TitleAlignment = StringAlignment.Far;
                ptaChartArea.AxisX.IsLabelAutoFit = false;

                // The dB HL scale is reversed, from -10 at the top to 110 at the bottom with a
                // grid line every 10 dB, so larger thresholds plot lower.
                ptaChartArea.AxisY.IsReversed = true;
                ptaChartArea.AxisY.Minimum = -10;
                ptaChartArea.AxisY.Maximum = 110;

                ptaChartArea.AxisY.Title = Properties.PathTestResources.Common_dbhl;
                ptaChartArea.AxisY.Interval = 10;

                ptaChartArea.AxisY.IsLabelAutoFit = false;

                // Optional background bands on the Y axis: green from -10 to 20, peach from 20 to
                // 40 and grey from 40 to 110. Each band starts at its IntervalOffset and is
                // StripWidth high.
                if (colorChartArea)
                {
                    ptaChartArea.AxisY.StripLines.Add(
                        new StripLine {StripWidth = 30, IntervalOffset = -10, BackColor = Color.PaleGreen});
                    ptaChartArea.AxisY.StripLines.Add(
                        new StripLine {StripWidth = 20, IntervalOffset = 20, BackColor = Color.PeachPuff});
                    ptaChartArea.AxisY.StripLines.Add(
                        new StripLine {StripWidth = 70, IntervalOffset = 40, BackColor = Color.Gainsboro});
                }

                // Custom labels replace the automatic ones and are positioned in log10 units by
                // CreateLogarithmicLabel. The twelve fixed frequencies below are labelled whatever
                // the test measured, provided the test has a frequency list.
                if (ptaChartArea.AxisX.CustomLabels != null && audiogramFrequencyList != null)
                {
                    if (!audiogramFrequencyList.Contains(125))
                    {
                        ptaChartArea.AxisX.CustomLabels.Add(CreateLogarithmicLabel(125));
                    }

                    // Anzahl und Position der Frequenzlabel ist fix vorgegeben
                    int[] frequencies = {125, 250, 500, 1000, 1500, 2000, 3000, 4000, 6000, 8000, 12000, 16000};

                    foreach (var x in frequencies)
                    {
                        ptaChartArea.AxisX.CustomLabels.Add(CreateLogarithmicLabel(x));
                    }
                }

                if (ptaChart.Series != null)
                {
                    // Black reference line at 0 dB from 125 Hz to the highest frequency. It is the
                    // first series added in a clearing call.
                    ptaChart.Series.Add(CreateLineTypeSeries(125, 0, maxFrequency, 0, Color.Black));
                }
            }

            // A null test reaches this point only when clearChart is false, and nothing is drawn
            // then.
            if (testDetail == null)
            {
                return;
            }

            Color seriesColor;

            // Ear is compared as an int with the DeviceEarCode values. Left is drawn blue, right
            // red, and any other code black.
            switch (testDetail.Ear)
            {
                case (int)DeviceEarCode.LeftEar: // linkes Ohr
                    seriesColor = Color.Blue;
                    break;
                case (int)DeviceEarCode.RightEar: // rechtes Ohr
                    seriesColor = Color.Red;
                    break;
                default:
                    seriesColor = Color.Black;
                    break;
            }

            // Shading adds 127.5 to each channel and truncates. Example: blue (0,0,255) becomes
            // (127,127,255), a pale version of the curve.
            if (shadedCurve)
            {
                seriesColor = LightenColor(seriesColor, 0.5);
            }

            // A settings mode of 10 adds a "Screening" title to the chart.
            if (testDetail?.PtaSettingsParsed.mode == 10) // Hörscreening
            {
                ptaChart.Titles.Add(new Title("Screening"));
            }

            // Air thresholds become one line series. Each point carries a marker image, and its
            // own dash style decides whether the segment leading to it is drawn.
            var audiogramAirSeries = new Series {Color = seriesColor};
            var audiogramAirSeriesDataCollection = audiogramAirSeries.Points;

            // Initialisierung auf Wert NST
            int lastFrequencyValue = 0;

            var airThresholdList = testDetail.AudiogramThresholdList;
            var airThresholdResults = testDetail.AudiogramThresholdResultList;

            // Pairs frequencies with air thresholds only up to the shorter list. Example: 11
            // frequencies and 9 thresholds plot at most 9 points, and if either list is missing
            // nothing is plotted.
            var minimalFrequencyResultLength = (audiogramFrequencyList == null || airThresholdList == null)
                ? 0 : Math.Min(audiogramFrequencyList.Length, airThresholdList.Length);

            for (var index = 0; index < minimalFrequencyResultLength; index++)
            {
                var currentFrequency = audiogramFrequencyList[index];
                var currentThreshold = airThresholdList[index];

                // Thresholds below -10, including NotTestedValue -99, are left off the curve.
                if (currentThreshold >= -10)
                {
                    // Neuen Punkt zum Audiogramm hinzufügen.
                    var idx = audiogramAirSeriesDataCollection.AddXY(currentFrequency, currentThreshold);
                    var currentAudiogramPoint = audiogramAirSeriesDataCollection[idx];

                    // A point more than twice the last plotted frequency gets dash style NotSet,
                    // so the segment leading to it is not drawn. Example: 1000 then 3000 (3000 >
                    // 2000) leaves a gap, while 1000 then 1500 is joined. The first point always
                    // qualifies because lastFrequencyValue starts at 0.
                    if (currentFrequency > lastFrequencyValue*2) // 2*lastFreq fuer nicht durchgezogene Linie im Chart
                    {
                        currentAudiogramPoint.BorderDashStyle = ChartDashStyle.NotSet;
                    }

                    // When explicit result codes exist, they pick the symbol for each point. A
                    // point beyond the end of that list gets no marker image.
                    if (airThresholdResults != null)
                    {
                        if (index < airThresholdResults.Length)
                        {
                            AddMarker(
                                (AudiogramThresholdResult) airThresholdResults[index],
                                currentAudiogramPoint,
                                shadedCurve);
                        }
                    }
                    else
                    {
                        // Without result codes, the symbol comes from the test itself. Probe types
                        // 2929 and 2930 use the mastoid bone symbol and all others the air symbol.
                        // The left-side symbol is used when EEar is LeftEar, and the right-side
                        // symbol for any other ear code.
                        var resultValue = (testDetail.ProbeType == 2929 ||
                                            testDetail.ProbeType == 2930)
                            ? ((testDetail.EEar == DeviceEarCode.LeftEar)
                                ? AudiogramThresholdResult.BoneConductLeftMastoid
                                : AudiogramThresholdResult.BoneConductRightMastoid)
                            :
                                (testDetail.EEar == DeviceEarCode.LeftEar
                                    ? AudiogramThresholdResult.AirConductLeft
                                    : AudiogramThresholdResult.AirConductRight);

                        AddMarker(resultValue, currentAudiogramPoint, shadedCurve);
                    }

                    // Updated only for plotted points, so a skipped, untested frequency does not
                    // shorten the next gap check.
                    lastFrequencyValue = currentFrequency;
                }
            }

            var audiogramBoneSeries = new Series {Color = seriesColor};
            var audiogramBoneSeriesDataCollection = audiogramBoneSeries.Points;

            var boneThresholdList = testDetail.ThresholdsBoneList;

            // Bone thresholds follow the same walk as air. The loop stops at the end of the bone
            // list and takes markers from SymbolsBoneList.
            if (boneThresholdList != null)
            {
                // Initialisierung auf Wert NST
                lastFrequencyValue = 0;

                // Bone symbols are indexed like the thresholds, so a threshold past the end of
                // this list is plotted without a marker.
                var boneResultsList = testDetail.SymbolsBoneList;

                for (var index = 0; index < audiogramFrequencyList.Length; index++)
                {
                    if (index >= boneThresholdList.Length)
                    {
                        break;
                    }

                    var currentFrequency = audiogramFrequencyList[index];
                    var currentThreshold = boneThresholdList[index];

                    if (currentThreshold >= -10)
                    {
                        // Neuen Punkt zum Audiogramm hinzufügen.
                        var idx = audiogramBoneSeriesDataCollection.AddXY(currentFrequency, currentThreshold);
                        var currentBoneAudiogramPoint = audiogramBoneSeriesDataCollection[idx];

                        // Segments to nearby points are dashed, while the air curve keeps the
                        // series default style. A jump beyond double the previous plotted
                        // frequency hides the segment, as it does for air.
                        currentBoneAudiogramPoint.BorderDashStyle = currentFrequency > lastFrequencyValue*2
                            ? ChartDashStyle.NotSet
                            : ChartDashStyle.Dash;
                        lastFrequencyValue = currentFrequency;

                        if (index < boneResultsList.Length)
                        {
                            AddMarker(
                                (AudiogramThresholdResult) boneResultsList[index],
                                currentBoneAudiogramPoint,
                                shadedCurve);
                        }
                    }
                }
            }

            var audiogramUclSeries = new Series {Color = seriesColor};
            var audiogramUclSeriesDataCollection = audiogramUclSeries.Points;

            var uclThresholdList = testDetail.UclLevelList;

            // UCL levels are plotted as separate points. Every point gets NotSet, so no segments
            // join them and only the markers show.
            if (uclThresholdList != null)
            {
                var uclResultsList = testDetail.UclSymbolList;

                for (var index = 0; index < audiogramFrequencyList.Length; index++)
                {
                    if (index >= uclThresholdList.Length)
                    {
                        break;
                    }

                    var currentFrequency = audiogramFrequencyList[index];
                    var currentThreshold = uclThresholdList[index];

                    if (currentThreshold < -10)
                    {
                        continue;
                    }

                    // Neuen Punkt zum Audiogramm hinzufügen.
                    var idx = audiogramUclSeriesDataCollection.AddXY(currentFrequency, currentThreshold);

                    var currentBoneAudiogramPoint = audiogramUclSeriesDataCollection[idx];

                    currentBoneAudiogramPoint.BorderDashStyle = ChartDashStyle.NotSet;

                    // A level without a matching symbol entry is still plotted, but without a
                    // marker.
                    if (index >= uclResultsList.Length)
                    {
                        continue;
                    }

                    AddMarker((AudiogramThresholdResult) uclResultsList[index], currentBoneAudiogramPoint, shadedCurve);
                }
            }

            // SAT
            var ablbValueSets = new[]
            {
                testDetail.PtaAblb250Struct,
                testDetail.PtaAblb500Struct,
                testDetail.PtaAblb1kStruct,
                testDetail.PtaAblb2kStruct,
                testDetail.PtaAblb3kStruct,
                testDetail.PtaAblb4kStruct,
                testDetail.PtaAblb6kStruct
            };

            // Seven fixed ABLB slots are read, each paired by index with PtaAblbFrequencies. A
            // slot whose len is 0 adds no points.
            var minValueCount = 0;

            // All ABLB values go into one dark green series, whatever the test's ear color or
            // shading.
            var ablbSeries = new Series {Color = Color.DarkGreen};
            var ablbSeriesDataCollection = ablbSeries.Points;

            for (var frequencyIndex = 0; frequencyIndex < 7; frequencyIndex++)
            {
                if (ablbValueSets[frequencyIndex].len == 0)
                {
                    continue;
                }

                // At most 8 measurement pairs are read per frequency. Example: len 10 reads 8
                // pairs, and len 3 reads 3.
                minValueCount = Math.Min((int)ablbValueSets[frequencyIndex].len, 8);

                var frequency = testDetail.PtaAblbFrequencies[frequencyIndex];

                // Für jedes Ohr werden von ABLB eine bestimmte Anzahl von SAT-Werten geliefert
                for (var measureIndex = 0; measureIndex < minValueCount; measureIndex++)
                {
                    // Left and right values are moved apart on the log axis so paired values do
                    // not overlap. At 1000 Hz, the left point sits at 1300 and the right point at
                    // about 769. Points alternate left, right within the one series.
                    var index = ablbSeriesDataCollection.AddXY(frequency*1.3, ablbValueSets[frequencyIndex].left[measureIndex]);
                    var newPointLeft = ablbSeriesDataCollection[index];
                    // The left point hides the segment leading to it, so consecutive pairs are not
                    // joined. The right point keeps the series style, so a line joins each left
                    // value to its right partner.
                    ablbSeriesDataCollection[index].BorderDashStyle = ChartDashStyle.NotSet;

                    index = ablbSeriesDataCollection.AddXY(frequency/1.3, ablbValueSets[frequencyIndex].right[measureIndex]);
                    var newPointRight = ablbSeriesDataCollection[index];

                    AddMarker(AudiogramThresholdResult.AirConductLeft, newPointLeft, shadedCurve);
                    AddMarker(AudiogramThresholdResult.AirConductRight, newPointRight, shadedCurve);
                }
            }

            // An empty series gets one placeholder point at (1000, -10) with a hidden segment and
            // no marker, so no series is added empty.
            if (audiogramAirSeries.Points.Count == 0)
            {
                audiogramAirSeries.Points.AddXY(1000, -10);
                audiogramAirSeries.Points[0].BorderDashStyle = ChartDashStyle.NotSet;
            }

            // Each series is drawn as a 2-pixel line. Series are added in the order air, bone,
            // UCL, ABLB.
            audiogramAirSeries.ChartType = SeriesChartType.Line;
            audiogramAirSeries.BorderWidth = 2;

            if (ptaChart.Series != null)
            {
                ptaChart.Series.Add(audiogramAirSeries);
            }

            if (audiogramBoneSeries.Points.Count == 0)
            {
                audiogramBoneSeries.Points.AddXY(1000, -10);
                audiogramBoneSeries.Points[0].BorderDashStyle = ChartDashStyle.NotSet;
            }

            audiogramBoneSeries.ChartType = SeriesChartType.Line;
            audiogramBoneSeries.BorderWidth = 2;
            ptaChart.Series.Add(audiogramBoneSeries);

            if (audiogramUclSeries.Points.Count == 0)
            {
                audiogramUclSeries.Points.AddXY(1000, -10);
                audiogramUclSeries.Points[0].BorderDashStyle = ChartDashStyle.NotSet;
            }

            audiogramUclSeries.ChartType = SeriesChartType.Line;
            audiogramUclSeries.BorderWidth = 2;
            ptaChart.Series.Add(audiogramUclSeries);

            if (ablbSeries.Points.Count == 0)
            {
                ablbSeries.Points.AddXY(1000, -10);
                ablbSeries.Points[0].BorderDashStyle = ChartDashStyle.NotSet;
            }

            ablbSeries.ChartType = SeriesChartType.Line;
            ablbSeries.BorderWidth = 2;

            ptaChart.Series.Add(ablbSeries);
        }

        /// <summary>
        /// Rebuilds the view's bands and columns from what the tests contain, then binds one row
        /// per test and frequency. Left and right tests produce separate rows for the same
        /// frequency, and each row fills only its own ear's columns.
        /// </summary>
        public static void UpdateAudioResultTable(
            GridControl gridControl,
            BandedGridView bandedGridView,
            List<PtaTestInformation> testDetails)
        {

            DevExpressGridViewHelper.InitializeGridView(bandedGridView);
            DevExpressGridViewHelper.SetReadOnly(bandedGridView);

            // An empty or null list leaves the view initialized, with no new bands and no data.
            if (testDetails == null || !testDetails.Any() || bandedGridView == null)
            {
                return;
            }

            bool leftEar = false;
            bool rightEar = false;
            bool airConduction = false;
            bool airMasking = false;
            bool boneConduction = false;
            bool boneMasking = false;
            bool uclConduction = false;

            Color leftForeColor = Color.Blue;
            Color leftColor = Color.LightSkyBlue;
            Color rigthForeColor = Color.Red;
            Color rigthColor = Color.DarkSalmon;

            // First pass: finds which ears appear and which measurement kinds hold any tested
            // value across all tests. These flags drive both the column layout and which cells the
            // second pass fills.
            foreach (var testDetail in testDetails)
            {
                // A loudspeaker code counts as the ear of its side. The row loop below uses the
                // same mapping.
                if (testDetail.EEar == DeviceEarCode.LeftEar || testDetail.EEar == DeviceEarCode.LeftLoudspeaker)
                {
                    leftEar = true;
                }

                if (testDetail.EEar == DeviceEarCode.RightEar || testDetail.EEar == DeviceEarCode.RightLoudspeaker)
                {
                    rightEar = true;
                }

                // A kind counts as present as soon as one entry in one test differs from
                // NotTestedValue. A kind whose lists hold only -99 gets no columns.
                airConduction = airConduction || (testDetail.AudiogramThresholdList != null && testDetail.AudiogramThresholdList.Any(v => v != NotTestedValue));
                airMasking = airMasking || (testDetail.MaskingAirList != null && testDetail.MaskingAirList.Any(v => v != NotTestedValue));
                boneConduction = boneConduction || (testDetail.ThresholdsBoneList != null && testDetail.ThresholdsBoneList.Any(v => v != NotTestedValue));
                boneMasking = boneMasking || (testDetail.MaskingBoneList != null && testDetail.MaskingBoneList.Any(v => v != NotTestedValue));
                uclConduction = uclConduction || (testDetail.UclLevelList != null && testDetail.UclLevelList.Any(v => v != NotTestedValue));
            }

            // Verwende Wurzel-Knoten in Bändern, falls beide Ohren gemessen worden sind (besser lesbar)
            var useRoot = leftEar && rightEar;

            // Bands are rebuilt from scratch on each call.
            bandedGridView.Bands.Clear();

            const string resultCaption = "Result";
            const string maskCaption = "Mask";
            const string frequencyFieldName = "Frequency";
            const string airConductionValueRightFieldName = "AirConductionValueRight";
            const string airConductionValueLeftFieldName = "AirConductionValueLeft";
            const string airMaskingValueRightFieldName = "AirMaskingValueRight";
            const string airMaskingValueLeftFieldName = "AirMaskingValueLeft";
            const string uclValueLeftFieldName = "UclValueLeft";
            const string uclValueRightFieldName = "UclValueRight";

            // Always-visible band without a caption that holds the frequency column.
            var rootGridBand = CreateGridBand(string.Empty, true, () => bandedGridView.Bands.Add());

            // A top-level kind band is hidden when no test has that kind. With both ears, it gets
            // Result and Mask sub-bands with columns captioned Right and Left; otherwise the
            // columns sit directly under it, captioned Result and Mask. Example: right ear only
            // gives Air > Result, Mask, while both ears give Air > Result > Right, Left and Air >
            // Mask > Right, Left.
            var rootAirConductionBand = CreateGridBand(string.Format("Air ({0})", 
                                                                     Properties.PathTestResources.Common_dbhl), 
                                                       airConduction, 
                                                       () => bandedGridView.Bands.Add());
            GridBand rootAirConductionResultBand = null;
            GridBand rootAirConductionMaskBand = null;

            if (useRoot)
            {
                // Inside this branch useRoot is true, so visibility depends only on the kind flag.
                rootAirConductionResultBand = CreateGridBand(resultCaption, 
                                                             airConduction && useRoot, 
                                                             () => rootAirConductionBand.Children.Add());
                rootAirConductionMaskBand = CreateGridBand(maskCaption, 
                                                           airMasking && useRoot, 
                                                           () => rootAirConductionBand.Children.Add());
            }

            var rootBoneConductionBand = CreateGridBand(string.Format("Bone ({0})", 
                                                                      Properties.PathTestResources.Common_dbhl), 
                                                        boneConduction, 
                                                        () => bandedGridView.Bands.Add());
            GridBand rootBoneConductionResultBand = null;
            GridBand rootBoneConductionMaskBand = null;

            if (useRoot)
            {
                rootBoneConductionResultBand = CreateGridBand(resultCaption, 
                                                              boneConduction && useRoot, 
                                                              () => rootBoneConductionBand.Children.Add());
                rootBoneConductionMaskBand = CreateGridBand(maskCaption, 
                                                            boneMasking && useRoot, 
                                                            () => rootBoneConductionBand.Children.Add());
            }

            var rootUclBand = CreateGridBand(string.Format("UCL ({0})", 
                                                           Properties.PathTestResources.Common_dbhl), 
                                             uclConduction, 
                                             () => bandedGridView.Bands.Add());

            // UCL keine maske vorhanden nur 1 Column abbilden
            GridBand rootUclResultBand = null;
            if (useRoot)
            {
                // UCL has no masking, so only one sub-band is created and each ear has a single
                // UCL column.
                rootUclResultBand = CreateGridBand("UCL", 
                                                   uclConduction && useRoot, 
                                                   () => rootUclBand.Children.Add());
            }

            // Each call adds a new column to the view, and CreateGridColumn then assigns it to its
            // band.
            Func<BandedGridColumn> gridBandColumnCreationCallback = () => bandedGridView.Columns.Add();

            // The frequency column is right-aligned in header and cells, which overrides the
            // centering that CreateGridColumn applies.
            var frequencyColumn = CreateGridColumn(
                string.Empty,
                frequencyFieldName,
                true,
                () => bandedGridView.Columns.Add(),
                rootGridBand);
            
            // Formating
            frequencyColumn.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            frequencyColumn.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            frequencyColumn.AppearanceCell.Font = TableFont;

            if (airConduction)
            {
                if (rightEar)
                {
                    // Right columns are created before left ones, so Right comes first within a
                    // band. Text colors match the chart (red right, blue left), and backgrounds
                    // are the tint colors at alpha 80 of 255.
                    ApplyAppearance(
                        CreateGridColumn(
                            useRoot ? "Right" : resultCaption,
                            airConductionValueRightFieldName,
                            true,
                            gridBandColumnCreationCallback,
                            useRoot ? rootAirConductionResultBand : rootAirConductionBand),
                        rigthForeColor,
                        Color.FromArgb(80, rigthColor));

                    // The mask column is created whenever air is present, but it is visible only
                    // when some test has air masking.
                    ApplyAppearance(
                        CreateGridColumn(
                            useRoot ? "Right" : maskCaption,
                            airMaskingValueRightFieldName,
                            airMasking,
                            gridBandColumnCreationCallback,
                            useRoot ? rootAirConductionMaskBand : rootAirConductionBand),
                        rigthForeColor,
                        Color.FromArgb(80, rigthColor));
                }

                if (leftEar)
                {
                    ApplyAppearance(
                        CreateGridColumn(
                            useRoot ? "Left" : resultCaption,
                            airConductionValueLeftFieldName,
                            true,
                            gridBandColumnCreationCallback,
                            useRoot ? rootAirConductionResultBand : rootAirConductionBand),
                        leftForeColor,
                        Color.FromArgb(80, leftColor));

                    ApplyAppearance(
                        CreateGridColumn(
                            useRoot ? "Left" : maskCaption,
                            airMaskingValueLeftFieldName,
                            airMasking,
                            gridBandColumnCreationCallback,
                            useRoot ? rootAirConductionMaskBand : rootAirConductionBand),
                        leftForeColor,
                        Color.FromArgb(80, leftColor));
                }
            }

            if (boneConduction)
            {
                if (rightEar)
                {
                    ApplyAppearance(
                        CreateGridColumn(
                            useRoot ? "Right" : resultCaption,
                            "BoneConductionValueRight",
                            true,
                            gridBandColumnCreationCallback,
                            useRoot ? rootBoneConductionResultBand : rootBoneConductionBand),
                        rigthForeColor,
                        Color.FromArgb(80, rigthColor));

                    ApplyAppearance(
                        CreateGridColumn(
                            useRoot ? "Right" : maskCaption,
                            "BoneMaskingValueRight",
                            boneMasking,
                            gridBandColumnCreationCallback,
                            useRoot ? rootBoneConductionMaskBand : rootBoneConductionBand),
                        rigthForeColor,
                        Color.FromArgb(80, rigthColor));
                }

                if (leftEar)
                {
                    ApplyAppearance(
                        CreateGridColumn(
                            useRoot ? "Left" : resultCaption,
                            "BoneConductionValueLeft",
                            true,
                            gridBandColumnCreationCallback,
                            useRoot ? rootBoneConductionResultBand : rootBoneConductionBand),
                        leftForeColor,
                        Color.FromArgb(80, leftColor));

                    ApplyAppearance(
                        CreateGridColumn(
                            useRoot ? "Left" : maskCaption,
                            "BoneMaskingValueLeft",
                            boneMasking,
                            gridBandColumnCreationCallback,
                            useRoot ? rootBoneConductionMaskBand : rootBoneConductionBand),
                        leftForeColor,
                        Color.FromArgb(80, leftColor));
                }
            }

            // UCL
            if (uclConduction)
            {
                if (rightEar)
                {
                    ApplyAppearance(
                        CreateGridColumn(
                            useRoot ? "Right" : resultCaption,
                            uclValueRightFieldName,
                            true,
                            gridBandColumnCreationCallback,
                            useRoot ? rootUclResultBand : rootUclBand),
                        rigthForeColor,
                        Color.FromArgb(80, rigthColor));
                }

                if (leftEar)
                {
                    ApplyAppearance(
                        CreateGridColumn(
                            useRoot ? "Left" : resultCaption,
                            uclValueLeftFieldName,
                            true,
                            gridBandColumnCreationCallback,
                            useRoot ? rootUclResultBand : rootUclBand),
                        leftForeColor,
                        Color.FromArgb(80, leftColor));
                }
            }

            // Ergebnisse in DataTableElemente konvertieren.
            var ptaResultTableRows = new List<PtaResultTableRow>();

            // Second pass: builds one row per frequency of each test and writes its cells through
            // the row indexer under names built from kind and ear. A test whose ear is neither
            // side yields rows with only the frequency filled.
            foreach (var testDetail in testDetails)
            {
                var leftOrRightEarString = string.Empty;

                // Loudspeaker codes map to the side they name, as in the first pass. Any other
                // code leaves the ear text empty.
                if (testDetail.EEar == DeviceEarCode.LeftEar || testDetail.EEar == DeviceEarCode.LeftLoudspeaker)
                {
                    leftOrRightEarString = "Left";
                }
                else if (testDetail.EEar == DeviceEarCode.RightEar || testDetail.EEar == DeviceEarCode.RightLoudspeaker)
                {
                    leftOrRightEarString = "Right";
                }

                var columPropertyName = string.Empty;

                // The row count follows AudiogramFrequencyList, and the other lists are read at
                // the same index.
                for (var index = 0; index < testDetail.AudiogramFrequencyList.Length; index++)
                {
                    var tableRow = new PtaResultTableRow();

                    var frequency = testDetail.AudiogramFrequencyList[index];
                    var frequencyAsText = GlobalTestHelper.GetFrequencyText(frequency, false);

                    tableRow.Frequency = frequencyAsText;

                    if (airConduction)
                    {
                        var audiogramThreshold = "-";

                        // A tested value is shown as the number, a space and GetResultText, which
                        // is empty except for not-heard codes. Untested entries and missing lists
                        // show "-". Example: 60 with a not-heard code gives "60 " plus the
                        // resource text, and 60 with any other code gives "60 ".
                        if (testDetail.AudiogramThresholdList != null && testDetail.AudiogramThresholdList[index] != NotTestedValue)
                        {
                            audiogramThreshold = string.Format("{0}", testDetail.AudiogramThresholdList[index]);
                            
                            if (testDetail.AudiogramThresholdResultList != null && index < testDetail.AudiogramThresholdResultList.Length)
                            {
                                audiogramThreshold += string.Format(" {0}", GetResultText(testDetail.AudiogramThresholdResultList[index]));
                            }
                        }

                        // Masking cells are written only when some test has masking, which matches
                        // the visibility of the mask columns.
                        if (airMasking)
                        {
                            string masking = "-";
                           
                            if (testDetail.MaskingAirList != null && testDetail.MaskingAirList[index] != NotTestedValue)
                            {
                                masking = string.Format("{0}", testDetail.MaskingAirList[index]);
                            }

                            // Property names are built from kind plus ear text. Example:
                            // "AirMaskingValue" plus "Right" gives AirMaskingValueRight.
                            columPropertyName = string.Format("AirMaskingValue{0}", leftOrRightEarString);
                            tableRow[columPropertyName] = masking;
                        }

                        columPropertyName = string.Format("AirConductionValue{0}", leftOrRightEarString);
                        tableRow[columPropertyName] = audiogramThreshold;
                    }

                    if (boneConduction)
                    {
                        // Bone cells follow the air rule: the number plus result text, or "-".
                        var audiogramBoneThreshold = "-";
                      
                        if (testDetail.ThresholdsBoneList != null && testDetail.ThresholdsBoneList[index] != NotTestedValue)
                        {
                            audiogramBoneThreshold = string.Format("{0}", testDetail.ThresholdsBoneList[index]);
                            
                            if (testDetail.SymbolsBoneList != null && index < testDetail.SymbolsBoneList.Length)
                            {
                                audiogramBoneThreshold += string.Format(" {0}", GetResultText(testDetail.SymbolsBoneList[index]));
                            }
                        }

                        // Bone-Conduction Wert wird immer hinzugefügt
                        columPropertyName = string.Format("BoneConductionValue{0}", leftOrRightEarString);
                        tableRow[columPropertyName] = audiogramBoneThreshold;

                        if (boneMasking)
                        {
                            string masking = "-";

                            if (testDetail.MaskingBoneList != null && testDetail.MaskingBoneList[index] != NotTestedValue)
                            {
                                masking = string.Format("{0}", testDetail.MaskingBoneList[index]);
                            }

                            columPropertyName = string.Format("BoneMaskingValue{0}", leftOrRightEarString);
                            tableRow[columPropertyName] = masking;
                        }
                    }

                    // UCL cells use the same format, with symbols taken from UclSymbolList.
                    if (uclConduction)
                    {
                        // Ucl Wert wird immer hinzugefügt
                        var boneUclResult = "-";
                        
                        if (testDetail.UclLevelList != null && testDetail.UclLevelList[index] != NotTestedValue)
                        {
                            boneUclResult = string.Format("{0}", testDetail.UclLevelList[index]);
                            
                            if (testDetail.UclSymbolList != null && index < testDetail.UclSymbolList.Length)
                            {
                                boneUclResult += string.Format(" {0}", GetResultText(testDetail.UclSymbolList[index]));
                            }
                        }

                        columPropertyName = string.Format("UclValue{0}", leftOrRightEarString);
                        tableRow[columPropertyName] = boneUclResult;
                    }

                    ptaResultTableRows.Add(tableRow);
                }

                // The same growing list is bound again after each test, so the final binding holds
                // the rows of all tests in test order.
                gridControl.BindingContext = new System.Windows.Forms.BindingContext();
                gridControl.DataSource = ptaResultTableRows;
            }

            // Column widths are fitted after binding, so they reflect the cell texts.
            bandedGridView.BestFitColumns();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Creates a column through the factory and sets its caption, centered header and cell
        /// text, visibility, FieldName and owner band. FieldName must match a PtaResultTableRow
        /// property for the cells to show data. A null column from the factory is returned
        /// unchanged.
        /// </summary>
        private static GridColumn CreateGridColumn(
            string caption,
            string fieldName,
            bool isVisible,
            Func<BandedGridColumn> gridColumnFactory,
            GridBand columnOwnerBand)
        {
            Contract.Requires<ArgumentNullException>(gridColumnFactory != null, "gridColumnFactory != null");

            // The factory both creates and places the column. In this class it is always the
            // view's Columns.Add.
            var gridColumn = gridColumnFactory();

            if (gridColumn != null)
            {
                gridColumn.Caption = caption;
                gridColumn.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                gridColumn.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
                gridColumn.Visible = isVisible;

                gridColumn.FieldName = fieldName;
                gridColumn.OwnerBand = columnOwnerBand;
            }

            return gridColumn;
        }

        /// <summary>
        /// Sets the cell text and background colors. When font is left null, as every call here
        /// leaves it, TableFont is applied.
        /// </summary>
        private static void ApplyAppearance(
            GridColumn column,
            Color foreColor,
            Color backColor,
            Font font = null)
        {
            Contract.Requires<ArgumentNullException>(column != null, "column != null");

            column.AppearanceCell.ForeColor = foreColor;
            column.AppearanceCell.BackColor = backColor;

            if (font == null)
            {
                column.AppearanceCell.Font = TableFont;
            }
        }

        /// <summary>
        /// Same pattern as CreateGridColumn, but for bands. The factory decides where the band
        /// goes, either Bands.Add at top level or a parent band's Children.Add. This method only
        /// sets the caption, the centered header and visibility.
        /// </summary>
        private static GridBand CreateGridBand(
            string caption,
            bool isVisible,
            Func<GridBand> gridBandCreationFactory)
        {
            Contract.Requires<ArgumentNullException>(gridBandCreationFactory != null, "gridBandCreationFactory != null");

            var gridBand = gridBandCreationFactory();

            if (gridBand != null)
            {
                gridBand.Caption = caption;
                gridBand.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                gridBand.Visible = isVisible;
            }

            return gridBand;
        }

        /// <summary>
        /// Builds an axis label spanning value/factor to value×factor in log10 units, matching the
        /// logarithmic X axis, with the text in kHz. Example: 1000 spans 2.82 to 3.18 and is
        /// labelled "1". Above 8000 the factor is 1.25, so 12000 spans 3.98 to 4.18 with label "12"
        /// and its span ends at 15000, below where 16000's span starts at 12800. The label text
        /// uses the current culture's number format.
        /// </summary>
        private static CustomLabel CreateLogarithmicLabel(double value)
        {
            var factor = 1.5;

            if (value > 8000)
            {
                factor = 1.25;
            }
            return new CustomLabel(
                Math.Log10((value / factor)),
                Math.Log10((value * factor)),
                (value / 1000).ToString(),
                0,
                LabelMarkStyle.LineSideMark,
                GridTickTypes.All);
        }

        /// <summary>
        /// Hinzufügen eines Markers (Hintergrundsymbols) direkt auf dem Messpunkt.
        /// </summary>
        /// <param name="result"></param>
        /// <param name="point"></param>
        /// <param name="shaded"></param>
        private static void AddMarker(AudiogramThresholdResult result, DataPoint point, bool shaded = false)
        {
            // Maps a result code to the name of a registered symbol, and codes without a case
            // leave MarkerImage as it was. Some codes use images named differently. Example:
            // BoneConductLeftMastoid uses the Left_Ear_Bone_Threshold image, and all three
            // loudspeaker not-heard codes use Not_Heard.
            switch (result)
            {
                case AudiogramThresholdResult.AirConductLeft:
                    point.MarkerImage = ImageNameLeft_Ear_Air_Threshold;
                    break;
                case AudiogramThresholdResult.AirConductLeftMask:
                    point.MarkerImage = ImageNameLeft_Ear_Air_Mask;
                    break;
                case AudiogramThresholdResult.AirConductLeftMaskNotHeard:
                    point.MarkerImage = ImageNameLeft_Ear_Air_Mask_Not_Heard;
                    break;
                case AudiogramThresholdResult.AirConductLeftNotHeard:
                    point.MarkerImage = ImageNameLeft_Ear_Air_Not_Heared;
                    break;
                case AudiogramThresholdResult.AirConductRight:
                    point.MarkerImage = ImageNameRight_Ear_Air_Threshold;
                    break;
                case AudiogramThresholdResult.AirConductRightMask:
                    point.MarkerImage = ImageNameRight_Ear_Air_Mask;
                    break;
                case AudiogramThresholdResult.AirConductRightMaskNotHeared:
                    point.MarkerImage = ImageNameRight_Ear_Air_Mask_Not_Heard;
                    break;
                case AudiogramThresholdResult.AirConductRightNotHeard:
                    point.MarkerImage = ImageNameRight_Ear_Air_Not_Heared;
                    break;
                case AudiogramThresholdResult.BoneConductForehead:
                    point.MarkerImage = ImageNameBone_Forehead;
                    break;
                case AudiogramThresholdResult.BoneConductForeheadNotHeard:
                    point.MarkerImage = ImageNameBone_Forehead_Not_Heard;
                    break;
                case AudiogramThresholdResult.BoneConductLeftForeheadMask:
                    point.MarkerImage = ImageNameLeft_Ear_Bone_Forehead_Mask;
                    break;
                case AudiogramThresholdResult.BoneConductLeftForeheadMaskNotHeard:
                    point.MarkerImage = ImageNameLeft_Ear_Bone_Forehead_Mask_Not_Heard;
                    break;
                case AudiogramThresholdResult.BoneConductLeftMastoid:
                    point.MarkerImage = ImageNameLeft_Ear_Bone_Threshold;
                    break;
                case AudiogramThresholdResult.BoneConductLeftMastoidMask:
                    point.MarkerImage = ImageNameLeft_Ear_Bone_Mastoid_Mask;
                    break;
                case AudiogramThresholdResult.BoneConductLeftMastoidMaskNotHeard:
                    point.MarkerImage = ImageNameLeft_Ear_Bone_Mastoid_Mask_Not_Heard;
                    break;
                case AudiogramThresholdResult.BoneConductLeftMastoidNotHeard:
                    point.MarkerImage = ImageNameLeft_Ear_Bone_Not_Heard;
                    break;
                case AudiogramThresholdResult.BoneConductRightForeheadMask:
                    point.MarkerImage = ImageNameRight_Ear_Bone_Forehead_Mask;
                    break;
                case AudiogramThresholdResult.BoneConductRightForeheadMaskNotHeard:
                    point.MarkerImage = ImageNameRight_Ear_Bone_Forehead_Mask_Not_Heard;
                    break;
                case AudiogramThresholdResult.BoneConductRightMastoid:
                    point.MarkerImage = ImageNameRight_Ear_Bone_Threshold;
                    break;
                case AudiogramThresholdResult.BoneConductRightMastoidMask:
                    point.MarkerImage = ImageNameRight_Ear_Bone_Mastoid_Mask;
                    break;
                case AudiogramThresholdResult.BoneConductRightMastoidMaskNotHeard:
                    point.MarkerImage = ImageNameRight_Ear_Bone_Mastoid_Mask_Not_Heard;
                    break;
                case AudiogramThresholdResult.BoneConductRightMastoidNotHeard:
                    point.MarkerImage = ImageNameRight_Ear_Bone_Not_Heard;
                    break;
                case AudiogramThresholdResult.NotHeard:
                    point.MarkerImage = ImageNameNot_Heard;
                    break;
                case AudiogramThresholdResult.NotHeardRight:
                    point.MarkerImage = ImageNameRight_Ear_Not_Heard;
                    break;
                case AudiogramThresholdResult.NotHearedLeft:
                    point.MarkerImage = ImageNameLeft_Ear_Not_Heard;
                    break;
                case AudiogramThresholdResult.LoudspeakerLeft:
                    point.MarkerImage = ImageNameAudiogramLoudspeakerLeft;
                    break;
                case AudiogramThresholdResult.LoudspeakerRight:
                    point.MarkerImage = ImageNameAudiogramLoudspeakerRight;
                    break;
                case AudiogramThresholdResult.LoudspeakerBoth:
                    point.MarkerImage = ImageNameAudiogramLoudspeakerBoth;
                    break;
                // All three loudspeaker not-heard values share the generic not-heard symbol.
                case AudiogramThresholdResult.LoudspeakerLeftNotHeard:
                case AudiogramThresholdResult.LoudspeakerRightNotHeard:
                case AudiogramThresholdResult.LoudspeakerBothNotHeard:
                    point.MarkerImage = ImageNameNot_Heard;
                    break;
                case AudiogramThresholdResult.BoneConductRightMastoidIso:
                    point.MarkerImage = ImageNameRight_Ear_Bone_Threshold_Iso;
                    break;
                case AudiogramThresholdResult.BoneConductLeftMastoidIso:
                    point.MarkerImage = ImageNameLeft_Ear_Bone_Threshold_Iso;
                    break;
                case AudiogramThresholdResult.BoneConductRightMastoidMaskIso:
                    point.MarkerImage = ImageNameRight_Ear_Bone_Mastoid_Mask_Iso;
                    break;
                case AudiogramThresholdResult.BoneConductLeftMastoidMaskIso:
                    point.MarkerImage = ImageNameLeft_Ear_Bone_Mastoid_Mask_Iso;
                    break;
                case AudiogramThresholdResult.ArrowUpBlack:
                    point.MarkerImage = ImageNamepfeil_hoch_sw;
                    break;
                case AudiogramThresholdResult.ArrowUpRed:
                    point.MarkerImage = ImageNamepfeil_hoch_rot;
                    break;
                case AudiogramThresholdResult.ArrowUpBlue:
                    point.MarkerImage = ImageNamepfeil_hoch_blau;
                    break;
                case AudiogramThresholdResult.UclRight:
                    point.MarkerImage = ImageNameu_rt;
                    break;
                case AudiogramThresholdResult.UclLeft:
                    point.MarkerImage = ImageNameu_bl;
                    break;
                case AudiogramThresholdResult.UclBoth:
                    point.MarkerImage = ImageNameu_sw;
                    break;
                case AudiogramThresholdResult.BcRMastoidNotHeardIso:
                    point.MarkerImage = ImageNameRight_Ear_Bone_Not_Heard_Iso;
                    break;
                case AudiogramThresholdResult.BcLMastoidNotHeardIso:
                    point.MarkerImage = ImageNameLeft_Ear_Bone_Not_Heared_Iso;
                    break;
                case AudiogramThresholdResult.BcRMastoidMaskNotHeardIso:
                    point.MarkerImage = ImageNameRight_Ear_Bone_Mastoid_Mask_Not_Heard_Iso;
                    break;
                case AudiogramThresholdResult.BcLMastoidMaskNotHeardIso:
                    point.MarkerImage = ImageNameLeft_Ear_Bone_Mastoid_Mask_Not_Heard_Iso;
                    break;
            }

            // Switches to the lightened copy registered under the name plus "Shaded". That copy
            // exists only if AddAudiogramImagesToChart ran with addShadedImages.
            if (shaded)
            {
                point.MarkerImage += "Shaded";
            }
        }

        /// <summary>
        /// Two-point solid line series, used for the 0 dB reference line.
        /// </summary>
        private static Series CreateLineTypeSeries(double startX, double startY, double endX, double endY, Color color)
        {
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

        /// <summary>
        /// Returns the not-heard text from resources for any not-heard code. Every other value
        /// returns an empty string, including values outside the enum. The table appends this text
        /// after a threshold.
        /// </summary>
        public static string GetResultText(int result)
        {
            var retVal = string.Empty;

            switch (result)
            {
                case (int) AudiogramThresholdResult.AirConductRightNotHeard:
                case (int) AudiogramThresholdResult.AirConductLeftNotHeard:
                case (int) AudiogramThresholdResult.AirConductRightMaskNotHeared:
                case (int) AudiogramThresholdResult.AirConductLeftMaskNotHeard:
                case (int) AudiogramThresholdResult.BoneConductRightMastoidNotHeard:
                case (int) AudiogramThresholdResult.BoneConductLeftMastoidNotHeard:
                case (int) AudiogramThresholdResult.BoneConductRightMastoidMaskNotHeard:
                case (int) AudiogramThresholdResult.BoneConductLeftMastoidMaskNotHeard:
                case (int) AudiogramThresholdResult.BoneConductRightForeheadMaskNotHeard:
                case (int) AudiogramThresholdResult.BoneConductLeftForeheadMaskNotHeard:
                case (int) AudiogramThresholdResult.BoneConductForeheadNotHeard:
                case (int) AudiogramThresholdResult.NotHeard:
                case (int) AudiogramThresholdResult.NotHeardRight:
                case (int) AudiogramThresholdResult.NotHearedLeft:
                case (int) AudiogramThresholdResult.LoudspeakerLeftNotHeard:
                case (int) AudiogramThresholdResult.LoudspeakerRightNotHeard:
                case (int) AudiogramThresholdResult.LoudspeakerBothNotHeard:
                case (int) AudiogramThresholdResult.BcRMastoidNotHeardIso:
                case (int) AudiogramThresholdResult.BcLMastoidNotHeardIso:
                case (int) AudiogramThresholdResult.BcRMastoidMaskNotHeardIso:
                case (int) AudiogramThresholdResult.BcLMastoidMaskNotHeardIso:
                {
                    retVal = Properties.PathTestResources.PtaViewerHelper_GetResultText_NR;
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns a lightened copy of the image. Pixels are read and written through LockBitmap
        /// between LockBits and UnlockBits, and the changes reach the bitmap only at UnlockBits.
        /// Alpha is kept, so transparent areas stay transparent. Images that are not 8, 24 or 32
        /// bpp make LockBits throw.
        /// </summary>
        private static Image LightenImage(Image image, double lightenAmount)
        {
            // new Bitmap(image) makes a separate bitmap, so the resource image itself is not
            // changed, and SetResolution gives the copy the source's DPI.
            var bitmap = new Bitmap(image);
            bitmap.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            var lockBitmap = new LockBitmap(bitmap);

            lockBitmap.LockBits();

            for (var y = 0; y < lockBitmap.Height; y++)
            {
                for (var x = 0; x < lockBitmap.Width; x++)
                {
                    // Each pixel is lightened by the same amount. Example: with 0.5, an opaque
                    // blue pixel (0,0,255) becomes (127,127,255).
                    Color color = lockBitmap.GetPixel(x, y);
                    var lightenColor = LightenColor(color, lightenAmount);
                    lockBitmap.SetPixel(x, y, lightenColor);
                }
            }

            lockBitmap.UnlockBits();

            return bitmap;
        }

        #region Public Methods

        /// <summary>
        /// Subtracts 255×amount from each color channel, clamps at 0 and keeps alpha. Example: 0.5
        /// turns (200,100,50) into (72,0,0), because 200-127.5 = 72.5 truncates to 72 and the other
        /// two channels go below 0.
        /// </summary>
        public static Color DarkenColor(Color inColor, double lightenAmount)
        {
            return Color.FromArgb(
                inColor.A,
                (int) Math.Max(0, inColor.R - (255*lightenAmount)),
                (int) Math.Max(0, inColor.G - (255*lightenAmount)),
                (int) Math.Max(0, inColor.B - (255*lightenAmount)));
        }

        /// <summary>
        /// Adds 255×amount to each channel, clamps at 255, truncates and keeps alpha. Example: 0.5
        /// turns black into (127,127,127), and white stays white.
        /// </summary>
        public static Color LightenColor(Color inColor, double lightenAmount)
        {
            return Color.FromArgb(
                inColor.A,
                (int) Math.Min(255, inColor.R + (255*lightenAmount)),
                (int) Math.Min(255, inColor.G + (255*lightenAmount)),
                (int) Math.Min(255, inColor.B + (255*lightenAmount)));
        }
        #endregion

        /// <summary>
        /// Hilfsklasse welche einem System.Drawing.Bitmap Pixel auf Byte Ebene manipulieren lässt
        /// </summary>

        #region LockBitmap

        public class LockBitmap
        {
            #region Private Members

            /// <summary>
            /// The bitmap whose bits are locked and written back. It is held by reference, not
            /// copied.
            /// </summary>
            private readonly Bitmap _source;
            /// <summary>
            /// Start of the locked pixel memory, taken from Scan0 in LockBits and written to in
            /// UnlockBits.
            /// </summary>
            private IntPtr _iptr = IntPtr.Zero;
            /// <summary>
            /// Lock handle returned by Bitmap.LockBits, which UnlockBits passes back to the bitmap.
            /// </summary>
            private BitmapData _bitmapData;

            #endregion

            #region Public Properties

            // Used instead ob the public field for Pixel data

            public byte[] Pixels { get; set; }

            /// <summary>
            /// Bits per pixel, set by LockBits. GetPixel and SetPixel use Depth/8 as bytes per
            /// pixel: 1, 3 or 4.
            /// </summary>
            public int Depth
            {
                get; private set;
            }

            // Getter für die Bild-Breite
            public int Width
            {
                // Zero until LockBits runs, so pixel loops over Width and Height do nothing before
                // the bitmap is locked.
                get; private set;
            }

            // Getter für die Bild-Höhe
            public int Height
            {
                get; private set;
            }

            #endregion

            #region Constructor

            /// <summary>
            /// Initializeiert das LockBitmap mit einem System.Drawing.Bitmap
            /// nachdem die LockBitsung duchrgeführt worde
            /// </summary>
            /// <param name="source">System.Drawing.Bitmap</param>
            public LockBitmap(Bitmap source)
            {
                // Only stores the bitmap. LockBits must run before any pixel access, because
                // Pixels, Width, Height and Depth are set there.
                _source = source;
            }

            #endregion

            #region Lock, Unlock Bits

            /// <summary>
            /// LockBits
            /// </summary>
            public void LockBits()
            {
                // Locks the whole bitmap read-write in its own pixel format and copies its bytes
                // from Scan0 into Pixels. Edits happen on this managed array until UnlockBits
                // copies them back.
                try
                {
                    // Breite und Höhen des Bitmap übernehmen
                    Width = _source.Width;
                    Height = _source.Height;
                    int pixelCount = Width*Height;
                    // LockBits sperrt die Rohdaten des Bitmaps an der eigentlichen 'Physikalischen Adresse' im Speicher
                    // so können wir über die Rohdaten arbeiten und am Bitmap an sich manipulation veranstalten
                    var rect = new Rectangle(0, 0, Width, Height);
                    // Es wird das genutzte PixelForma wie 8,24,32 abgefragt

                    Depth = Image.GetPixelFormatSize(_source.PixelFormat);

                    // Any other depth, for example 16 bpp, throws before the bitmap is locked.
                    if (Depth != 8 && Depth != 24 && Depth != 32)
                    {
                        throw new ArgumentException("Only 8, 24 and 32 bpp images are supported.");
                    }

                    // Der Bitmap wird gelocked und die BitmapData in der Variablen _bitmapData bereitgestellt
                    _bitmapData = _source.LockBits(rect, ImageLockMode.ReadWrite, _source.PixelFormat);
                    int step = Depth/8;

                    // Array size is pixels × bytes per pixel. Example: a 16×16 image at 32 bpp has
                    // step 4 and 256 pixels, giving 1024 bytes.
                    Pixels = new byte[pixelCount*step];
                    _iptr = _bitmapData.Scan0;

                    // Kopiert die gelocken Daten in ein unmanged Data Array (Uint, Bytes, Float, usw) in Pixels 
                    Marshal.Copy(_iptr, Pixels, 0, Pixels.Length);
                }
                catch (System.Exception ex)
                {
                    throw ex;
                }
            }

            /// <summary>
            /// Um die Werte im Bitmp zu setzen, wird die UnlockBits Methode verwendet
            /// </summary>
            public void UnlockBits()
            {
                // Copies Pixels back to the locked memory, then releases the lock. The bitmap
                // shows the edits only after this.
                try
                {
                    // Kopiert die Rohdaten von den Bytes zurück zum Bitmap
                    Marshal.Copy(Pixels, 0, _iptr, Pixels.Length);
                    // Unlock the Bits
                    _source.UnlockBits(_bitmapData);
                }
                catch (System.Exception ex)
                {
                    throw ex;
                }
            }

            #endregion

            #region Get, Set Pixel

            /// <summary>
            /// Die Pixel werde per GetPixel(EinX,EinY) ermittelt und in einem Color bereitgestellt
            /// </summary>
            /// <param name="x">Coordinate X</param>
            /// <param name="y">Coordinate Y</param>
            /// <returns></returns>
            public Color GetPixel(int x, int y)
            {
                // Stays Color.Empty only if Depth matches none of the branches below, which
                // LockBits rules out.
                var clr = Color.Empty;
                // Die Anzahl der Bytes muss anhand der Tiefe des Bildes ermittelt werden
                // z.B. 32bit BMP :   32/8 = 4 
                int cCount = Depth/8;

                // Berechnen des Arrays, kalkulieren der Y Width x plus x Pos und multiplizieren dies mit der PixelCount
                int i = ((y*Width) + x)*cCount;

                // The byte offset is (y×Width+x)×bytes per pixel. Example: x 3, y 2, width 10 at
                // 32 bpp gives (20+3)×4 = 92. An offset whose pixel would run past the end of the
                // array throws IndexOutOfRangeException.
                if (i > Pixels.Length - cCount)
                {
                    throw new IndexOutOfRangeException();
                }

                // Bytes are stored blue first: B, G, R, then A for 32 bpp.
                if (Depth == 32)
                {
                    // Bitmap ist 32bppARGB
                    byte b = Pixels[i];
                    byte g = Pixels[i + 1];
                    byte r = Pixels[i + 2];
                    byte a = Pixels[i + 3]; // a
                    clr = Color.FromArgb(a, r, g, b);
                }
                if (Depth == 24)
                {
                    // Bitmap is 24bppRGB
                    byte b = Pixels[i];
                    byte g = Pixels[i + 1];
                    byte r = Pixels[i + 2];
                    clr = Color.FromArgb(r, g, b);
                }
                // An 8-bit byte is read as a gray level: the same byte is used for all three
                // channels, with full alpha.
                if (Depth == 8)
                {
                    // Bitmap is grayscale
                    byte c = Pixels[i];
                    clr = Color.FromArgb(c, c, c);
                }
                return clr;
            }

            /// <summary>
            /// Setzen eines Pixels
            /// </summary>
            /// <param name="x"></param>
            /// <param name="y"></param>
            /// <param name="color"></param>
            public void SetPixel(int x, int y, Color color)
            {
                // Writes at the same offset as GetPixel, but without a range check. For 8 bpp only
                // the blue channel is stored, which is enough for gray colors whose three channels
                // are equal.
                int cCount = Depth/8;
                int i = ((y*Width) + x)*cCount;

                if (Depth == 32)
                {
                    // Bitmap is 32bppARGB
                    Pixels[i] = color.B;
                    Pixels[i + 1] = color.G;
                    Pixels[i + 2] = color.R;
                    Pixels[i + 3] = color.A;
                }
                if (Depth == 24)
                {
                    // Bitmap is 24bppRGB
                    Pixels[i] = color.B;
                    Pixels[i + 1] = color.G;
                    Pixels[i + 2] = color.R;
                }
                if (Depth == 8)
                {
                    // Bitmap is grayscale
                    Pixels[i] = color.B;
                }
            }

            #endregion
        }
        #endregion

        #endregion
    }
}
