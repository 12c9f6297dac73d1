/*
 * Turns a TympTestInformation into display text and a chart for the tymp viewer and reports. The
 * ECV, peak and TW getters first test a flag in ValidTympState through isStatusSet, so a null test
 * or an unset flag yields an empty string, and the ECV and peak texts switch between ml and mmho
 * formats on a tone frequency of 226. DrawTympChart keeps one named chart area on the chart across
 * calls and rebuilds every series each time. It derives the Y range from the trace, and for 226
 * tests it also adds reference shapes, an ECV bar and a tymp-type label.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using QuareVel.Properties;
using QuareVel.AudiologyTest;

namespace QuareVel.Tymp.Viewer.WindowsForms
{
    public static class TympViewerHelper
    {
        /// <summary>
        /// Tests one flag by AND-ing the enum value with ValidTympState. For example, a state of 5
        /// and a flag value of 4 give 4, so the result is true. Null test information counts as no
        /// flag set.
        /// </summary>
        public static bool isStatusSet(TympTestInformation testInformation, TympStateType bit)
        {
            if (testInformation == null) return false;
            return (testInformation.ValidTympState & (int)bit) != 0;
        }

        public static string GetEcvText(TympTestInformation testInformation)
        {
            if (!isStatusSet(testInformation, TympStateType.EcvValid))
            {
                return string.Empty;
            }

            string text;
            // Only the format string depends on the tone frequency. This method reads
            // ToneFrequency, while the chart and the probe-tone text read
            // SettingsParsed.tone_freq.
            if (testInformation.ToneFrequency == 226)
            {
                text = string.Format(AppResources.TympTestViewer_EcvText_ml, testInformation.ECV);
            }
            else
            {
                text = string.Format(AppResources.TympTestViewer_EcvText_mmho, testInformation.ECV);
            }

            return text;
        }

        public static string GetPeakText(TympTestInformation testInformation)
        {
            if (!isStatusSet(testInformation, TympStateType.PeakValid))
            {
                return string.Empty;
            }

            string text;
            if (testInformation.ToneFrequency == 226)
            {
                text = string.Format(AppResources.TympTestViewer_PeakText_ml
                            , testInformation.Peakml
                            , testInformation.PeakdaPa);
            }
            else
            {
                text = string.Format(AppResources.TympTestViewer_PeakText_mmho
                            , testInformation.Peakml
                            , testInformation.PeakdaPa);
            }

            // For ETF non-perforated records with exactly three peak indexes, the pressure at each
            // index in TracedaPaList is appended. An index of 0 or below prints "--". For example,
            // indexes {12, 0, 30} give Normal from position 12, Toynbee "--" and Valsalva from
            // position 30.
            if (testInformation.TestTypeCode == (int)Type1077.DataExchange.Column.RecordIdentifiers.EtfNonPerforatedRecord)
            {
                if (testInformation.EtfPeakIndexList?.Length == 3)
                {
                    string normaldaPa = testInformation.EtfPeakIndexList[0] > 0 ? testInformation.TracedaPaList[testInformation.EtfPeakIndexList[0]].ToString() : "--";
                    string toynbeedaPa = testInformation.EtfPeakIndexList[1] > 0 ? testInformation.TracedaPaList[testInformation.EtfPeakIndexList[1]].ToString() : "--";
                    string valsalvadaPa = testInformation.EtfPeakIndexList[2] > 0 ? testInformation.TracedaPaList[testInformation.EtfPeakIndexList[2]].ToString() : "--";
                    text += $" (Normal {normaldaPa}, Toynbee {toynbeedaPa}, Valsalva {valsalvadaPa} daPa)";
                }
            }

            return text;
        }

        public static string GetProbetoneText(TympTestInformation testInformation)
        {
            if (testInformation == null)
            {
                return string.Empty;
            }

            // Reads the parsed settings rather than ToneFrequency and checks no validity flag, so
            // it returns text for any non-null test.
            return
                string.Format(AppResources.TympTestViewer_ProbetoneText,
                              testInformation.SettingsParsed.tone_freq);
        }

        public static string GetPressureText(TympTestInformation testInformation)
        {
            if (testInformation == null)
            {
                return string.Empty;
            }

            // A rate of exactly 32000 selects the as-fast-as-possible format. Both formats receive
            // the same three arguments in the order min, max, rate.
            return
                string.Format(
                    testInformation.SettingsParsed.daPa_per_sec == 32000 ? AppResources.TympTestViewer_PressureTextAsFastAsPossible : AppResources.TympTestViewer_PressureText,
                    testInformation.SettingsParsed.daPa_min,
                    testInformation.SettingsParsed.daPa_max,
                    testInformation.SettingsParsed.daPa_per_sec);
        }

        public static string GetTympTw(TympTestInformation testInformation)
        {
            if (!isStatusSet(testInformation, TympStateType.TwValid))
            {
                return string.Empty;
            }

            // TympTw is printed as it is with a daPa suffix, and only the TwValid flag gates it.
            return string.Format("{0} daPa", testInformation.TympTw);
        }

        public static void DrawTympChart(Chart chart1, TympTestInformation testInformation)
        {
            // The X range stays at -200 to 200 when no test is given, so an empty chart still
            // shows its axes and reference shapes.
            double maxdaPa = 200;
            double mindaPa = -200;
            if (testInformation != null)
            {
                // With a test, the X range follows its pressure settings, and CalculateTraces runs
                // before the trace arrays are read further down.
                maxdaPa = testInformation.SettingsParsed.daPa_max;
                mindaPa = testInformation.SettingsParsed.daPa_min;
                //Traces füllen, falls man das noch nicht
                testInformation.CalculateTraces();
            }

            ChartArea ca = chart1.ChartAreas.FindByName("tympChartArea");
            // These settings apply only when the area is first created. Later draws reuse the
            // existing area and change only the X range, the Y title and the Y axis values set
            // further down.
            if (ca == null)
            {
                ca = new ChartArea("tympChartArea");
                ca.AxisX.Enabled = AxisEnabled.True;
                ca.AxisY.IsMarginVisible = true;
                ca.AxisX.IsLogarithmic = false;
                ca.AxisX.IsLabelAutoFit = true;
                ca.AxisX.LabelAutoFitStyle = LabelAutoFitStyles.DecreaseFont;
                ca.AxisX.MajorGrid.Enabled = false;
                ca.AxisX.Maximum = maxdaPa;
                ca.AxisX.Minimum = mindaPa;
                ca.AxisX.Title = "daPa";
                ca.AxisX.TitleAlignment = StringAlignment.Far;
                ca.AxisX.MajorTickMark.Enabled = true;
                ca.AxisX.MajorTickMark.Interval = 100;
                ca.AxisX.MinorTickMark.Enabled = false;
                ca.AxisX.LabelStyle.Enabled = true;
                ca.AxisX.LabelStyle.Interval = ca.AxisX.MajorTickMark.Interval;
                ca.AxisY.Enabled = AxisEnabled.True;
                ca.AxisY.IsLogarithmic = false;
                ca.AxisY.IsMarginVisible = true;
                ca.AxisY.MajorGrid.Enabled = false;
                ca.AxisY.ScaleView.Zoomable = true;
                ca.AxisY.Maximum = 3;
                ca.AxisY.Minimum = 0;
                ca.AxisY.Title = "ml";
                ca.AxisY.TitleAlignment = StringAlignment.Far;
                ca.AxisY.MajorTickMark.Enabled = true;
                ca.AxisY.MajorTickMark.Interval = 0.5;
                ca.AxisY.MajorTickMark.IntervalOffset = 0;
                ca.AxisY.MinorTickMark.Enabled = false;
                ca.AxisY.LabelStyle.Enabled = true;
                chart1.ChartAreas.Add(ca);
            }
            // Set on every call because a reused area still holds the previous test's X range and
            // may still carry the mmho title.
            ca.AxisX.Maximum = maxdaPa;
            ca.AxisX.Minimum = mindaPa;
            ca.AxisY.Title = "ml";

            double maxml = 0;
            double minml = 0;

            // All series are dropped each time, so repeated draws on the same chart do not stack
            // old curves.
            chart1.Series.Clear();

            // Reference shapes are drawn for the empty chart and for 226 tests with a valid ECV.
            // They are a dashed vertical line at 0 daPa and a dashed rectangle spanning -100 to 50
            // daPa and 0.3 to 2 on Y.
            if (testInformation == null ||
                testInformation.SettingsParsed.tone_freq == 226 && isStatusSet(testInformation, TympStateType.EcvValid))
            {
                // Zero-Line
                var tympMinus = new Series
                {
                    ChartType = SeriesChartType.Line,
                    BorderWidth = 1,
                    BorderDashStyle = ChartDashStyle.Dash,
                    Color = Color.Gray
                };
                // The lower end uses the Y minimum left over from the previous draw, or 0 on a new
                // area, because the Y range is recomputed only further down.
                tympMinus.Points.Add(new DataPoint(0, ca.AxisY.Minimum));
                tympMinus.Points.Add(new DataPoint(0, 10));
                var tympMinusPlus = new Series
                {
                    ChartType = SeriesChartType.Line,
                    BorderWidth = 1,
                    BorderDashStyle = ChartDashStyle.Dash,
                    Color = Color.Gray
                };
                tympMinusPlus.Points.Add(new DataPoint(-100, 0.3));
                tympMinusPlus.Points.Add(new DataPoint(-100, 2));
                tympMinusPlus.Points.Add(new DataPoint(50, 2));
                tympMinusPlus.Points.Add(new DataPoint(50, 0.3));
                tympMinusPlus.Points.Add(new DataPoint(-100, 0.3));
                chart1.Series.Add(tympMinus);
                chart1.Series.Add(tympMinusPlus);
            }


            if (testInformation != null)
            {
                //die x Traces kommen als daPa
                int[] traceX = testInformation.TracedaPaList;

                // At 226, each trace value has ECV subtracted before it is plotted, and ECV itself
                // is shown as a thick bar at the minimum pressure, from 0 up to the ECV value. A
                // null ECV counts as 0.
                if (testInformation.SettingsParsed.tone_freq == 226)
                {
                    Series tymp = new Series {ChartType = SeriesChartType.Line, BorderWidth = 2};
                    tymp.Color = testInformation.Ear == (int)DeviceEarCode.LeftEar ? Color.Blue : Color.Red;
                    for (int i = 0; i < testInformation.TraceY.Length; i++)
                    {
                        // An X of Int16.MaxValue marks a missing sample and becomes an empty
                        // point, which leaves a gap in the line. TracedaPaList and TraceY are read
                        // with the same index.
                        if (traceX[i] != Int16.MaxValue)
                        {
                            tymp.Points.Add(new DataPoint(traceX[i], testInformation.TraceY[i] - (testInformation.ECV ?? 0)));
                        }
                        else
                        {
                            tymp.Points.Add(new DataPoint() {IsEmpty = true});
                        }
                    }
                    //Gerade innerhalb des Messbereiches
                    Series ecv = new Series { ChartType = SeriesChartType.Line, BorderWidth = 4 };
                    ecv.Color = testInformation.Ear == (int)DeviceEarCode.LeftEar ? Color.Blue : Color.Red;
                    ecv.Points.Add(new DataPoint(testInformation.SettingsParsed.daPa_min, 0));
                    ecv.Points.Add(new DataPoint(testInformation.SettingsParsed.daPa_min, testInformation.ECV ?? 0));

                    // This is nullable arithmetic: with ECV null the difference is null and ??
                    // turns it into 0. The plotted points subtract 0 instead.
                    maxml = (testInformation.TraceY.Max() - testInformation.ECV) ?? 0;
                    minml = (testInformation.TraceY.Min() - testInformation.ECV) ?? 0;

                    chart1.Series.Add(ecv);
                    chart1.Series.Add(tymp);
                }
                else
                {
                    // Other tone frequencies plot TraceY unshifted, with no ECV bar or reference
                    // shapes, and the Y axis is titled mmho.
                    Series abi = new Series
                    {
                        ChartType = SeriesChartType.Line,
                        BorderWidth = 2
                    };
                    abi.Color = testInformation.Ear == (int)DeviceEarCode.LeftEar ? Color.Blue : Color.Red;
                    for (int i = 0; i < testInformation.TraceY.Length; i++)
                    {
                        if (traceX[i] != Int16.MaxValue)
                        {
                            abi.Points.Add(new DataPoint(traceX[i], testInformation.TraceY[i]));
                        }
                        else
                        {
                            abi.Points.Add(new DataPoint() {IsEmpty = true});
                        }
                    }

                    maxml = testInformation.TraceY.Max();
                    minml = testInformation.TraceY.Min();

                    chart1.Series.Clear();
                    chart1.Series.Add(abi);
                    ca.AxisY.Title = "mmho";
                }
            }

            // Only the minimum is checked for NaN. The maximum is then clamped to the range 1 to
            // 50, and the minimum to at most 0, so the axis always includes zero.
            if (Double.IsNaN(minml))
            {
                minml = 0;
            }

            maxml = Math.Min(50, maxml);
            maxml = Math.Max(1, maxml);
            minml = Math.Min(0, minml);


            // Raises the top to the next 0.5 step. For example, 1.3 gives 1.3 + 0.5 - 0.3 = 1.5,
            // and an exact 2.0 gives 2.5, one extra step.
            ca.AxisY.Maximum = maxml + 0.5 - maxml % 0.5;
            ca.AxisY.Minimum = minml * 1.05;
            // Aims for about five ticks, then raises the step to a multiple of 0.5. A maximum of
            // 1.5 gives 0.3, raised to 0.5, and a maximum of 2.5 gives 0.5, raised to 1.0.
            ca.AxisY.MajorTickMark.Interval = ca.AxisY.Maximum/5;
            ca.AxisY.MajorTickMark.Interval += 0.5 - ca.AxisY.MajorTickMark.Interval % 0.5;
            // Offsetting ticks and labels by -Minimum places them on multiples of the interval
            // counted from zero instead of from the axis bottom. For example, a minimum of -0.21
            // still puts ticks at 0, 0.5 and 1.
            ca.AxisY.MajorTickMark.IntervalOffset = -ca.AxisY.Minimum;
            ca.AxisY.LabelStyle.IntervalOffset = ca.AxisY.MajorTickMark.IntervalOffset;
            ca.AxisY.LabelStyle.Interval = ca.AxisY.MajorTickMark.Interval;




            // Runs after the Y range is set because the label sits at the new Y maximum. Its X is
            // one twentieth into the range, e.g. -200 + 400 / 20 = -180. The transparent marker
            // leaves only the tymp-type text from TympHelper.GetTympType visible.
            if (testInformation != null && testInformation.SettingsParsed.tone_freq == 226)
            {
                var series1 = new Series
                {
                    ChartArea = ca.Name,
                    ChartType = SeriesChartType.Point
                };
                var cp = new DataPoint(mindaPa + (maxdaPa - mindaPa) / 20, ca.AxisY.Maximum)
                {
                    Label = TympHelper.GetTympType(testInformation),
                    Font = new Font("Arial", 12),
                    MarkerColor = System.Drawing.Color.Transparent
                };
                series1.Points.Add(cp);
                chart1.Series.Add(series1);
            }
        }
    }
}
