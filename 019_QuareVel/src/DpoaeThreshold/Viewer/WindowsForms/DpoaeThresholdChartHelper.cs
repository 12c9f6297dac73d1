/*
 * Plots DPOAE estimated thresholds against F2 frequency on a Windows Forms chart, and registers
 * the marker images that the plotted points refer to by name. UpdateDpoaeThresholdChart first
 * removes the series and the no-data callout left by any earlier call. It then sets up a
 * log-base-2 kHz axis and a reversed dB HL axis. After that it either shows a "no data" callout on
 * a linear 0–10 grid, or builds one line series whose points get marker images picked by AddMarker
 * from the result code and the ear. AddImagesToChart adds those images to chart.Images under the
 * same constant names that AddMarker assigns.
 */
using QuareVel.AudiologyTest;
using QuareVel.ResourceManager;
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms.DataVisualization.Charting;

namespace QuareVel.DpoaeThreshold.Viewer.WindowsForms
{
    public static class DpoaeThresholdChartHelper
    {
        /// <summary>
        /// Each constant serves as two keys: the resource key read in AddImagesToChart and the
        /// NamedImage name given to DataPoint.MarkerImage in AddMarker. Renaming one constant
        /// changes both lookups together.
        /// </summary>
        private const string LeftEarAirThreshold = "Left_Ear_Air_Threshold";
        private const string RightEarAirThreshold = "Right_Ear_Air_Threshold";
        private const string LeftEarAirMask = "Left_Ear_Air_Mask";
        private const string DpThresholdSquareRed = "Threshold_square_red";
        private const string ThresholdVBlue = "Threshold_v_blue";
        private const string ThresholdVRed = "Threshold_v_red";
        private const string DpThresholdXGrey = "DPThreshold_x_grey";
        private const string DpThresholdCircleGrey = "DPThreshold_circle_grey";
        private const string DpThresholdSquareGrey = "DPThreshold_square_grey";
        private const string DpThresholdVGrey = "Threshold_v_grey";

        /// <summary>
        /// Needs a chart area named "dpoaeThresholdChartArea". Without it, the method returns after
        /// clearing series and callout, so the chart is left empty. isPrintedReport set to false
        /// adds coloured background bands for on-screen use.
        /// </summary>
        public static void UpdateDpoaeThresholdChart(DpoaeThresholdTestInformation testDetail, Chart chart, bool isPrintedReport = true)
        {
            // Clearing first makes repeated calls safe: series and callouts from a previous call
            // don't pile up.
            chart.Series.Clear();

            Annotation noDataCallout = chart.Annotations.FindByName("dpoaeThresholdNoDataCallout");
            if (noDataCallout != null)
            {
                chart.Annotations.Remove(noDataCallout);
            }

            ChartArea chartArea = chart.ChartAreas.FindByName("dpoaeThresholdChartArea");
            if (chartArea == null)
            {
                return;
            }
            Axis axisX = chartArea.AxisX;
            Axis axisX2 = chartArea.AxisX2;
            Axis axisY = chartArea.AxisY;

            // On a log axis the grid interval counts powers of the base, so an interval of 1 puts
            // gridlines at 0.5, 1, 2, 4 and 8 kHz.
            axisX.IsLogarithmic = true;
            axisX.LogarithmBase = 2;
            axisX.MajorGrid.Interval = 1;
            axisX.MajorGrid.Enabled = true;
            axisX.Minimum = 0.5;
            axisX.Maximum = 12;
            axisX.LabelStyle.Format = "G";
            axisX.Title = Properties.PathTestResources.Common_Abrevation_KiloHertz;
            axisX.TitleAlignment = StringAlignment.Far;

            axisX2.Enabled = AxisEnabled.True;
            axisX2.IsLogarithmic = true;
            axisX2.LogarithmBase = 2;
            // Math.Log10(3) / Math.Log10(2) is log2 3, about 1.585. As an offset on the log-2
            // scale it shifts the secondary grid off the octave lines, for example from 0.5 kHz to
            // about 1.5 kHz, then 3 and 6 kHz.
            axisX2.MajorGrid.IntervalOffset = Math.Log10(3) / Math.Log10(2);
            axisX2.MajorGrid.Interval = 1;
            axisX2.MajorGrid.Enabled = true;
            // Only the gridlines of the secondary axis are wanted; its labels would duplicate the
            // primary axis.
            axisX2.LabelStyle.Enabled = false;
            axisX2.Minimum = 0.5;
            axisX2.Maximum = 12;
            axisX2.LabelStyle.Format = "G";
            axisX.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont | LabelAutoFitStyles.DecreaseFont;
            axisX.LabelAutoFitMaxFontSize = 8;
            axisX.LabelAutoFitMinFontSize = 8;
            axisX.IsLabelAutoFit = true;
            // Reversing the axis plots higher dB HL values lower, as on an audiogram. The axis
            // spans -10 to 80 in steps of 10.
            axisY.IsReversed = true;
            axisY.Minimum = -10;
            axisY.Maximum = 80;
            axisY.Title = Properties.PathTestResources.Common_dbhl;
            axisY.Interval = 10;


            axisY.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont | LabelAutoFitStyles.DecreaseFont;
            axisY.LabelAutoFitMaxFontSize = 8;
            axisY.LabelAutoFitMinFontSize = 8;
            axisY.IsLabelAutoFit = true;

            if (!isPrintedReport)
            {
                // Bands: -10 to 20 pale green, 20 to 40 peach, and 40 upward grey.
                axisY.StripLines.Add(new StripLine { StripWidth = 30, IntervalOffset = -10, BackColor = Color.PaleGreen });
                axisY.StripLines.Add(new StripLine { StripWidth = 20, IntervalOffset = 20, BackColor = Color.PeachPuff });
                axisY.StripLines.Add(new StripLine { StripWidth = 70, IntervalOffset = 40, BackColor = Color.Gainsboro });
            }

            // A strip 1 unit wide starting at -0.5 draws a thick black line centred on 0 dB HL, in
            // both printed and on-screen modes.
            axisY.StripLines.Add(new StripLine { StripWidth = 1, IntervalOffset = -(0.5), BackColor = Color.Black });

            int[] dpThresholdFrequencyDataList = null;
            int[] estimatedThresholdValueList = null;
            int[] estimatedThresholdTypeCodeList = null;
            if (testDetail != null)
            {
                dpThresholdFrequencyDataList = testDetail.F2ArrayList;
                estimatedThresholdValueList = testDetail.EstimatedThresholdValueList;
                estimatedThresholdTypeCodeList = testDetail.EstimatedThresholdTypeCodeList;
            }

            // The loop below indexes all three arrays with the F2 index, so the value and
            // type-code arrays must be at least as long as F2ArrayList. Their lengths are not
            // compared here.
            if (testDetail == null ||
                dpThresholdFrequencyDataList == null || dpThresholdFrequencyDataList.Length == 0 ||
                estimatedThresholdValueList == null || estimatedThresholdValueList.Length == 0 ||
                estimatedThresholdTypeCodeList == null || estimatedThresholdTypeCodeList.Length == 0)
            {
                // A log axis can't have a minimum of 0, so the log scale is turned off before the
                // 0–10 range is set. The callout uses axis units (IsSizeAlwaysRelative is false),
                // so its box spans x 4 to 7. The next call with data restores the log scale at the
                // top.
                axisX.IsLogarithmic = false;
                axisX.Minimum = 0;
                axisX.Maximum = 10;

                axisY.Minimum = 0;
                axisY.Maximum = 10;

                chart.Annotations.Add(new CalloutAnnotation()
                {
                    Name = "dpoaeThresholdNoDataCallout",
                    AxisX = axisX,
                    AxisY = axisY,
                    IsSizeAlwaysRelative = false,
                    CalloutStyle = CalloutStyle.Rectangle,
                    BackColor = Color.WhiteSmoke,
                    Y = 3.0,
                    X = 4.0,
                    Height = 4.0,
                    Width = 3.0,
                    Text = Properties.AppResources.Common_NoDataToDisplay,
                    Alignment = ContentAlignment.MiddleCenter
                });

                return;
            }

            // Blue for the left ear; red for any other value, including a null ear.
            Series series = new Series
            {
                Color = (testDetail.Ear == (int)DeviceEarCode.LeftEar ? Color.Blue : Color.Red)
            };

            DataPointCollection points = series.Points;
            for (int i = 0; i < dpThresholdFrequencyDataList.Length; i++)
            {
                int currentEstimatedThresholdTypeCode = estimatedThresholdTypeCodeList[i];
                if (currentEstimatedThresholdTypeCode != 0) // not measured at all
                {
                    int estimatedThreshold = estimatedThresholdValueList[i];
                    // F2 is stored in Hz and plotted in kHz, for example 2000 becomes 2.0.
                    int pointIndex = points.AddXY(dpThresholdFrequencyDataList[i] / 1000.0, estimatedThreshold);
                    DataPoint point = points[pointIndex];
                    // Values below -10 lie beyond the top of the reversed axis. Setting NotSet on
                    // this point hides the line drawn for it.
                    if (estimatedThreshold < -10)
                    {
                        point.BorderDashStyle = ChartDashStyle.NotSet;
                    }
                    AddMarker(currentEstimatedThresholdTypeCode, point, testDetail.Ear);
                }
            }

            // Create dummy point for xAxis minimum
            if (series.Points.Count == 0)
            {
                // Reached when every type code was 0. A single point at 1.5 kHz and -10 dB, with
                // no marker and its line hidden, keeps the series from being empty.
                series.Points.AddXY(1.5, -10);
                series.Points[0].BorderDashStyle = ChartDashStyle.NotSet;
            }

            chart.Series.Add(series);
            // Series[0] is the series just added, because the collection was cleared at the start.
            chart.Series[0].ChartType = SeriesChartType.Line;
            chart.Series[0].BorderWidth = 2;
        }

        /// <summary>
        /// The code is cast through short to the enum. Any code not matched below leaves
        /// MarkerImage unset, so the point shows only as a line vertex. Ear-dependent cases use the
        /// right-ear image whenever ear isn't LeftEar, including when it is null.
        /// </summary>
        private static void AddMarker(int result, DataPoint point, int? ear)
        {
            string marker = null;
            switch ((DpoaeThresholdResult)(short)result)
            {
                case DpoaeThresholdResult.NotHeardGrey:
                    marker = DpThresholdVGrey;
                    break;

                case DpoaeThresholdResult.NotExtrapolatedWithSkippedLevels:
                    marker = DpThresholdSquareGrey;
                    break;

                case DpoaeThresholdResult.ExtrapolatedWithSkippedLevels:
                    marker = ear == (int)DeviceEarCode.LeftEar ? DpThresholdXGrey : DpThresholdCircleGrey;
                    break;

                case DpoaeThresholdResult.NotHeard:
                    marker = ear == (int)DeviceEarCode.LeftEar ? ThresholdVBlue : ThresholdVRed;
                    break;

                case DpoaeThresholdResult.NotExtrapolatedResult:
                    marker = ear == (int)DeviceEarCode.LeftEar ? LeftEarAirMask : DpThresholdSquareRed;
                    break;

                case DpoaeThresholdResult.ExtrapolatedResult:
                    marker = ear == (int)DeviceEarCode.LeftEar ? LeftEarAirThreshold : RightEarAirThreshold;
                    break;
            }

            if (marker != null)
            {
                point.MarkerImage = marker; ;
            }
        }

        /// <summary>
        /// Reads each image from the AppResources resource manager and adds it under its key. If a
        /// key is missing or its object isn't an Image, the `as` cast gives a NamedImage whose
        /// Image is null.
        /// </summary>
        public static void AddImagesToChart(Chart chart)
        {
            System.Resources.ResourceManager resourceManager = ComponentResourceManagementBase<Properties.AppResources>.Instance.ResourceManager;
            NamedImagesCollection namedImages = chart.Images;

            string[] imageNames = { LeftEarAirMask, LeftEarAirThreshold, RightEarAirThreshold, DpThresholdSquareGrey,
                                      DpThresholdSquareRed, ThresholdVBlue, DpThresholdVGrey, ThresholdVRed, DpThresholdXGrey,DpThresholdCircleGrey,
            };

            foreach (string imageName in imageNames)
            {
                var image = new NamedImage()
                {
                    Image = resourceManager.GetObject(imageName) as Image,
                    Name = imageName
                };
                namedImages.Add(image);
            }
        }
    }
}
