/*
 * Draws an audiogram into a Windows Forms Chart from one test record. UpdateMagicAudioChart first
 * clears the chart's series and annotations and looks up the area named "magicAudioChartArea". It
 * then either shows a "no data" callout on a plain 0–10 grid, or sets up a base-10 logarithmic
 * frequency axis with a reversed level axis and plots one point per tested frequency. Each point
 * takes its threshold and its symbol code from lists that run parallel to the audiogram frequency
 * list. AddMarker maps the symbol code through ResultToImageNameMap to an image name and looks
 * that name up in the chart's Images collection, so the images are expected to be registered there
 * first; GetNamedImageFromResource builds such entries from application resources.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using QuareVel.AudiologyTest;
using QuareVel.Magic.Screen;
using QuareVel.Properties;
using AppResourceManager = QuareVel.ResourceManager.ComponentResourceManagementBase<QuareVel.Properties.AppResources>;

namespace QuareVel.Magic.Audio.Viewer.WindowsForms
{
    internal static class MagicAudioChartHelper
    {
        public static void UpdateMagicAudioChart(MagicAudioTestInformation testDetail,
            Chart magicAudioChart, bool colorChartArea = false)
        {

            // Only the chart is checked; testDetail is read without a check further down.
            Contract.Requires<ArgumentNullException>(magicAudioChart != null, "magicAudioChart != null");

            // Clearing first means repeated calls redraw the chart instead of stacking new series
            // on top of old ones.
            if (magicAudioChart.Series != null && magicAudioChart.Series.Any())
            {
                magicAudioChart.Series.Clear();
            }

            magicAudioChart.Annotations.Clear();

            // If the chart has no area with this exact name, the method returns here, after series
            // and annotations are already cleared, so the chart is left empty.
            var area = magicAudioChart.ChartAreas.FindByName("magicAudioChartArea");

            if (area == null)
            {
                return;
            }
            // A null FrequencyTestList selects the placeholder view, but the plotting branch reads
            // FrequenciesList and the audiogram lists instead.
            if (testDetail.FrequencyTestList == null)
            {
                // Logarithmic scaling is switched off so the axis can start at 0; with
                // IsSizeAlwaysRelative false, the callout's X, Y, Width and Height below are in
                // axis units on this 0–10 grid.
                area.AxisX.IsLogarithmic = false;
                area.AxisX.Minimum = 0;
                area.AxisX.Maximum = 10;
                area.AxisY.Minimum = 0;
                area.AxisY.Maximum = 10;
                magicAudioChart.Annotations.Add(
                    new CalloutAnnotation
                    {

                        AxisX = area.AxisX,
                        AxisY = area.AxisY,
                        IsSizeAlwaysRelative = false,
                        CalloutStyle = CalloutStyle.Rectangle,
                        BackColor = Color.WhiteSmoke,
                        Y = 3,
                        X = 4,
                        Height = 4,
                        Width = 3,
                        Text = AppResources.Common_NoDataToDisplay,
                        Alignment = ContentAlignment.MiddleCenter
                    });

            }
            else
            {

                var series = new Series();

                // Ear is an int compared against DeviceEarCode values: left is blue, right is red,
                // and any other code is black.
                switch (testDetail.Ear)
                {
                    case (int)DeviceEarCode.LeftEar:
                        series.Color = Color.Blue;
                        break;
                    case (int)DeviceEarCode.RightEar:
                        series.Color = Color.Red;
                        break;
                    default:
                        series.Color = Color.Black;
                        break;
                }

                // Because the axis is logarithmic, custom label positions are given as log10
                // values, while Minimum and Maximum below stay in plain frequency units (125 to
                // 10000).
                area.AxisX.IsLogarithmic = true;
                area.AxisX.LogarithmBase = 10;
                area.AxisX.CustomLabels.Add(AddLogarithmicLabel(250));
                area.AxisX.CustomLabels.Add(AddLogarithmicLabel(500));
                area.AxisX.CustomLabels.Add(AddLogarithmicLabel(1000));
                area.AxisX.CustomLabels.Add(AddLogarithmicLabel(2000));
                area.AxisX.CustomLabels.Add(AddLogarithmicLabel(3000));
                area.AxisX.CustomLabels.Add(AddLogarithmicLabel(4000));
                area.AxisX.CustomLabels.Add(AddLogarithmicLabel(6000));
                area.AxisX.CustomLabels.Add(AddLogarithmicLabel(8000));
                area.AxisX.CustomLabels.Add(AddLogarithmicLabel(10000));
                area.AxisX.Minimum = 125;
                area.AxisX.Maximum = 10000;
                area.AxisX.Title = "kHz";
                area.AxisX.TitleAlignment = StringAlignment.Far;
                // Reversing the axis draws -10 at the top and 100 at the bottom, with grid steps
                // of 10.
                area.AxisY.IsReversed = true;
                area.AxisY.Minimum = -10;
                area.AxisY.Maximum = 100;
                area.AxisY.Title = "dB/HL";
                area.AxisY.Interval = 10;

                // Each strip starts at IntervalOffset and spans StripWidth, giving bands -10..20
                // (green), 20..40 (peach) and 40..110 (grey). The last band runs past the axis
                // maximum of 100.
                if (colorChartArea)
                {
                    area.AxisY.StripLines.Add(new StripLine
                    {
                        StripWidth = 30,
                        IntervalOffset = -10,
                        BackColor = Color.PaleGreen
                    });
                    area.AxisY.StripLines.Add(new StripLine
                    {
                        StripWidth = 20,
                        IntervalOffset = 20,
                        BackColor = Color.PeachPuff
                    });
                    area.AxisY.StripLines.Add(new StripLine
                    {
                        StripWidth = 70,
                        IntervalOffset = 40,
                        BackColor = Color.Gainsboro
                    });
                }
                if (magicAudioChart.Series != null)
                {
                    // Adds a thin black line at level 0 across the full axis range, from 125 to
                    // 10000.
                    magicAudioChart.Series.Add(CreateLine(area.AxisX.Minimum, 0, area.AxisX.Maximum, 0, Color.Black));
                }
                var audiogramFrequencyList = testDetail.AudiogramFrequencyList;
                var audiogramThresholdList2 = testDetail.AudiogramThresholdList2;

                var audiogramSymbolList = testDetail.AudiogramSymbolList;
                // drawLines only affects whether segments between close frequencies are dashed
                // (see the doubling test below).
                var drawLines = audiogramSymbolList
                                    .Contains((int)AudiogramThresholdResult.BoneConductForehead) ||
                                audiogramSymbolList.Contains((int)AudiogramThresholdResult.NotHeard);

                // Sorting in ascending order keeps lastFrequency below each new frequency, which
                // the doubling test relies on.
                var distinctTestFrequenceis = testDetail.FrequenciesList.Distinct().OrderBy((f) => f).ToList();
                var lastFrequency = 0;
                var points = series.Points;
                foreach (var frequency in distinctTestFrequenceis)
                {

                    // Zero cannot be drawn on a logarithmic axis, so it is skipped.
                    if (frequency == 0)
                    {
                        continue;
                    }
                    // When a frequency is missing from the audiogram list, frIndex stays -1 and
                    // the frequency is skipped.
                    var frIndex = -1;
                    for (var i = 0; i < audiogramFrequencyList.Length; i++)
                    {
                        if (audiogramFrequencyList[i] == frequency)
                        {
                            frIndex = i;
                            break;
                        }
                    }
                    if (frIndex < 0)
                    {
                        continue;
                    }

                    // The threshold and, further down, the symbol are read at frIndex, so both
                    // lists must be at least as long as the audiogram frequency list. AddXY
                    // returns the index of the new point.
                    var pointIndex = points.AddXY(frequency, audiogramThresholdList2[frIndex]);

                    var point = points[pointIndex];
                    // Example: 500 then 1000 gives 1000 <= 1000, so the point is dashed if
                    // drawLines is set; 1000 then 3000 gives 3000 > 2000, so the style is NotSet.
                    // The first point compares against 0 and always gets NotSet. When drawLines is
                    // false and the test passes, the style is left untouched.
                    if (frequency <= (lastFrequency * 2))
                    {
                        if (drawLines)
                        {
                            point.BorderDashStyle = ChartDashStyle.Dash;
                        }
                    }
                    else
                    {
                        point.BorderDashStyle = ChartDashStyle.NotSet;
                    }

                    AddMarker(audiogramSymbolList[frIndex], point, magicAudioChart);

                    lastFrequency = frequency;

                }
                // If no frequency matched, the series still gets a single point at 1000 and -10,
                // the top of the reversed axis.
                if (points.Count == 0)
                {

                    points.AddXY(1000, -10);
                    points[0].BorderDashStyle = ChartDashStyle.NotSet;

                }


                series.ChartType = SeriesChartType.Line;
                series.BorderWidth = 2;
                if (magicAudioChart.Series != null)
                {
                    magicAudioChart.Series.Add(series);
                }
            }
        }


        /// <summary>
        /// Builds a label spanning from half to double the frequency, on log10 positions, with the
        /// text in kHz. Example: 1000 spans log10(500) ≈ 2.70 to log10(2000) ≈ 3.30 and reads "1";
        /// 250 reads "0.25". ToString uses the current culture, so the decimal separator can vary.
        /// </summary>
        public static CustomLabel AddLogarithmicLabel(double value)
        {
            return new CustomLabel(Math.Log10(value / 2), Math.Log10(value * 2), (value / 1000.0).ToString(), 0,
                                   LabelMarkStyle.LineSideMark, GridTickTypes.All);


        }

        /// <summary>
        /// Maps each threshold result to the name of a marker image; any result without an entry
        /// gets no marker.
        /// </summary>
        static readonly Dictionary<AudiogramThresholdResult, string> ResultToImageNameMap = new Dictionary
                <AudiogramThresholdResult, string>
        {
            {AudiogramThresholdResult.AirConductLeft, "Left_Ear_Air_Threshold"},
            {AudiogramThresholdResult.AirConductLeftMask, "Left_Ear_Air_Mask"},
            {AudiogramThresholdResult.AirConductLeftMaskNotHeard, "Left_Ear_Air_Mask_Not_Heard"},
            {AudiogramThresholdResult.AirConductLeftNotHeard, "Left_Ear_Air_Not_Heared"},
            {AudiogramThresholdResult.AirConductRight, "Right_Ear_Air_Threshold"},
            {AudiogramThresholdResult.AirConductRightMask, "Right_Ear_Air_Mask"},
            {
                AudiogramThresholdResult.AirConductRightMaskNotHeared,
                "Right_Ear_Air_Mask_Not_Heard"
            },
            {AudiogramThresholdResult.AirConductRightNotHeard, "Right_Ear_Air_Not_Heared"},
            {AudiogramThresholdResult.BoneConductForehead, "Bone_Forehead"},
            {AudiogramThresholdResult.BoneConductForeheadNotHeard, "Bone_Forehead_Not_Heard"},
            {AudiogramThresholdResult.BoneConductLeftForeheadMask, "Left_Ear_Bone_Forehead_Mask"},
            {
                AudiogramThresholdResult.BoneConductLeftForeheadMaskNotHeard,
                "Left_Ear_Bone_Forehead_Mask_Not_Heard"
            },
            {AudiogramThresholdResult.BoneConductLeftMastoid, "Left_Ear_Bone_Threshold"},
            {AudiogramThresholdResult.BoneConductLeftMastoidMask, "Left_Ear_Bone_Mastoid_Mask"},
            {
                AudiogramThresholdResult.BoneConductLeftMastoidMaskNotHeard,
                "Left_Ear_Bone_Mastoid_Mask_Not_Heard"
            },
            {AudiogramThresholdResult.BoneConductLeftMastoidNotHeard, "Left_Ear_Bone_Not_Heared"},
            {AudiogramThresholdResult.BoneConductRightForeheadMask, "Right_Ear_Bone_Forehead_Mask"},
            {
                AudiogramThresholdResult.BoneConductRightForeheadMaskNotHeard,
                "Right_Ear_Bone_Forehead_Mask_Not_Heard"
            },
            {AudiogramThresholdResult.BoneConductRightMastoid, "Right_Ear_Bone_Threshold"},
            {AudiogramThresholdResult.BoneConductRightMastoidMask, "Right_Ear_Bone_Mastoid_Mask"},
            {
                AudiogramThresholdResult.BoneConductRightMastoidMaskNotHeard, "Right_Ear_Bone_Mastoid_Mask_Not_Heard"
            },
            {AudiogramThresholdResult.BoneConductRightMastoidNotHeard, "Right_Ear_Bone_Not_Heared"},
            {AudiogramThresholdResult.NotHeard, "Not_Heard"},
            {AudiogramThresholdResult.NotHeardRight, "Right_Ear_Not_Heard"},
            {AudiogramThresholdResult.NotHearedLeft, "Left_Ear_Not_Heard"},
            {AudiogramThresholdResult.ArrowUpRed, "pfeil_hoch_rot"},
            {AudiogramThresholdResult.ArrowUpBlue, "pfeil_hoch_blau"},
            {AudiogramThresholdResult.ArrowUpBlack, "pfeil_hoch_sw"}
        };


        /// <summary>
        /// ResourceManager.GetObject returns null for an unknown name, and "as" gives null for a
        /// non-Image object; in both cases the entry keeps the name but has no image.
        /// </summary>
        public static NamedImage GetNamedImageFromResource(string name)
        {
            return new NamedImage
            {
                Image = AppResourceManager.Instance.ResourceManager.GetObject(name) as Image,
                Name = name
            };
        }

        public static void AddMarker(int result, DataPoint point, Chart chart)
        {
            string imageName;
            // The int code is narrowed to short before it is cast to the enum, and codes missing
            // from the map leave the point without a marker.
            if (ResultToImageNameMap.TryGetValue((AudiogramThresholdResult)(short)result, out imageName))
            {
                // The indexer looks the name up in the chart's registered images, and its Name is
                // the same string, so the image must already be registered under imageName.
                point.MarkerImage = chart.Images[imageName].Name;
            }
        }



        /// <summary>
        /// Returns a separate two-point solid series; in a line chart it draws as a straight
        /// segment from (startX, startY) to (endX, endY).
        /// </summary>
        public static Series CreateLine(double startX, double startY, double endX, double endY, Color color)
        {
            return new Series
            {
                ChartType = SeriesChartType.Line,
                Color = color,
                BorderWidth = 1,
                BorderDashStyle = ChartDashStyle.Solid,
                Points =
                    {
                        new DataPoint(startX,startY),
                        new DataPoint(endX,endY)
                    }
            };
        }
    }
}
