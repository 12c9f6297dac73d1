/*
 * Draws a level-latency diagram into a given chart, replacing whatever it held before. Plot first
 * sets up one chart area. It then adds a shaded normative latency range for waves I, III and V
 * when a norm area set is available. Finally it adds one point series per wave, built from the
 * first three Jewett markers of the visible traces. In rate-mode tests the x axis stands for rate
 * instead of level, and when printing, the area keeps its automatic position and a legend is
 * added.
 */
namespace QuareVel.Abr.Viewer.WindowsForms.Services
{
    using QuareVel.Abr.Model.NormArea;
    using QuareVel.Abr.Service;
    using QuareVel.AbrQuick;
    using QuareVel.AbrQuick.Viewer.WindowsForms.Viewer;
    using QuareVel.PatientManagement;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms.DataVisualization.Charting;

    public class LevelLatencyDiagramPlotService
    {
        /// <summary>
        /// normAreaSet may be null, in which case it is looked up from the test's NormAreaId; when
        /// both are missing, no norm ranges are drawn. When abrTraces is null, only the norms are
        /// drawn.
        /// </summary>
        public void Plot(Dictionary<int, UiAbrTrace> abrTraces, AbrQuickTestInformation testDetail, NormAreaSet normAreaSet, Chart chart, bool isPrinting = false)
        {
            chart.Annotations.Clear();
            chart.Series.Clear();
            chart.ChartAreas.Clear();

            ChartArea chartArea1 = new ChartArea("ChartArea1");

            // X Axis
            chartArea1.AxisX.Enabled = AxisEnabled.True;
            chartArea1.AxisX.MajorGrid.Enabled = false;
            chartArea1.AxisX.Maximum = 95;
            chartArea1.AxisX.Minimum = 0;
            // The same RateMode check is repeated below as isRateModeTest, which chooses how norm
            // ranges are looked up.
            chartArea1.AxisX.Title = PatientManagement.TestHelper.IsAbrOptionEnabled(testDetail.Options, AudiologyTest.AbrOptions.RateMode) ? Properties.PriroVel.AbrViewerRateHz : Properties.PriroVel.AbrViewerLeveldBnHL;
            chartArea1.AxisX.MajorTickMark.Enabled = true;
            chartArea1.AxisX.MajorTickMark.Interval = 10;
            chartArea1.AxisX.LabelStyle.Enabled = true;
            chartArea1.AxisX.LabelStyle.Interval = chartArea1.AxisX.MajorTickMark.Interval;
            chartArea1.AxisX.IsLabelAutoFit = true;
            chartArea1.AxisX.LabelAutoFitStyle = LabelAutoFitStyles.None;

            // Y Axis
            chartArea1.AxisY.Enabled = AxisEnabled.True;
            chartArea1.AxisY.IsLogarithmic = false;
            chartArea1.AxisY.IsMarginVisible = true;
            chartArea1.AxisY.IsReversed = false;
            chartArea1.AxisY.MajorGrid.Enabled = false;
            // Latency on the y axis spans 0 to 13, with a tick every 1 and a label every 2.
            chartArea1.AxisY.Maximum = 13;
            chartArea1.AxisY.Minimum = 0;
            chartArea1.AxisY.Title = Properties.PathTestResources.AbrViewer_LatencyDiagram_YAxisTitle;
            chartArea1.AxisY.MajorTickMark.Enabled = true;
            chartArea1.AxisY.MajorTickMark.Interval = 1;
            chartArea1.AxisY.MinorTickMark.Enabled = false;
            chartArea1.AxisY.LabelStyle.Enabled = true;
            chartArea1.AxisY.LabelStyle.Interval = 2;
            chartArea1.AxisY.LabelStyle.Font = new Font(new FontFamily("Microsoft Sans Serif"), 9);
            chartArea1.AxisX.LabelStyle.Font = new Font(new FontFamily("Microsoft Sans Serif"), 9);

            chart.ChartAreas.Add(chartArea1);

            // If this should be printed then the chart can't resize itself with its parent
            if (isPrinting == false)
            {
                // Positions are percentages of the chart and leave room on the right. Printing
                // skips this, so the area takes its automatic layout.
                chartArea1.Position.X = 10;
                chartArea1.Position.Y = 5;
                chartArea1.Position.Width = 70;
                chartArea1.Position.Height = 90;
            }

            // Stimulus levels are indexed by trace number and give each point's x value.
            byte[] traceLevels = testDetail.StimulusLevel;

            // when doing the report with multiple test results as one selection
            // the normAreaSet can be explicitly set to avoid overhead
            if (normAreaSet == null && testDetail.NormAreaId != null)
            {
                normAreaSet = StandardNormAreasProviderService.Instance.GetNormArea(testDetail.NormAreaId.Value);
            }

            bool isRateModeTest = PatientManagement.TestHelper.IsAbrOptionEnabled(testDetail.Options, AudiologyTest.AbrOptions.RateMode);
            // Used as the rate argument of norm lookups in level mode. It is 16000 divided by the
            // inter-stimulus interval in integer division, so an interval of 800 gives 20; without
            // an interval it stays 10.
            int freqScaling = 10;

            if (testDetail.InterStimulusInterval != null)
            {
                freqScaling = 16000 / testDetail.InterStimulusInterval.Value;
            }

            int[] normAreas = new[] { 1, 3, 5 };
            string[] norms = { "I", "III", "V" };
            MarkerStyle[] markerStyles = new[] { MarkerStyle.Square, MarkerStyle.Triangle, MarkerStyle.Circle };

            for (int j = 0; j < 3; j++)
            {
                if (normAreaSet != null)
                {
                    Series ss = new Series
                    {
                        Name = string.Format("Normative_{0}", norms[j]),
                        ChartType = SeriesChartType.Range,
                        BorderWidth = 1,
                        BorderColor = Color.DarkGray,
                        Color = Color.PaleGreen,
                        IsVisibleInLegend = false
                    };

                    // Adds one range point every 10 from 0 to 90. In level mode x is the level and
                    // the rate is fixed. In rate mode the level is fixed to RateModeLevel and x is
                    // the rate, and a missing RateModeLevel leaves the series without points.
                    for (int i = 0; i <= 90; i += 10)
                    {
                        NormAreaEntity nia = null;
                        if (isRateModeTest == false)
                        {
                            nia = normAreaSet.GetSingleNormLatencyRange(normAreas[j], i, freqScaling);
                        }
                        else if (testDetail.RateModeLevel != null)
                        {
                            nia = normAreaSet.GetSingleNormLatencyRange(normAreas[j], testDetail.RateModeLevel.Value, i);
                        }

                        if (nia != null)
                        {
                            DataPoint dp = new DataPoint(i, new[] { nia.Start, nia.End });
                            ss.Points.Add(dp);
                        }
                    }

                    // Norm series are added before the trace points, so the points are drawn over
                    // the shaded ranges.
                    chart.Series.Add(ss);
                }
            }

            if (abrTraces != null)
            {
                Series[] waveTypeSeries = new Series[3];

                for (int i = 0; i < 3; i++)
                {
                    // Points are blue for a left-ear test and red otherwise.
                    waveTypeSeries[i] = new Series
                    {
                        Name = string.Format("Wave {0}", norms[i]),
                        ChartType = SeriesChartType.Point,
                        Color = testDetail.Ear == (int)AudiologyTest.DeviceEarCode.LeftEar ? Color.Blue : Color.Red,
                        MarkerStyle = markerStyles[i],
                        MarkerSize = 8
                    };
                }

                // Loops over trace indexes 0 to NumberOfTraces - 1; a null NumberOfTraces makes
                // the comparison false, so the loop does not run. Missing and hidden traces are
                // skipped.
                for (int i = 0; i < testDetail.NumberOfTraces; i++)
                {
                    abrTraces.TryGetValue(i, out UiAbrTrace uiAbrTrace);
                    if (uiAbrTrace == null || uiAbrTrace.IsVisible == false)
                    {
                        continue;
                    }

                    JewettMarkerState[] traceFlags = uiAbrTrace.AbrTraceJewettValidFlags;
                    int[] traceJewetts = uiAbrTrace.AbrTraceJewetts;

                    if (traceFlags == null || traceJewetts == null)
                    {
                        continue;
                    }

                    // The first three Jewett entries are plotted as waves I, III and V, and only
                    // Active and ActiveAutoSetByInstrument markers are shown.
                    for (int j = 0; j < 3; j++)
                    {
                        JewettMarkerState state = traceFlags[j];

                        if (state != JewettMarkerState.Active && state != JewettMarkerState.ActiveAutoSetByInstrument)
                        {
                            continue;
                        }

                        // Jewett values are divided by 16, so a value of 92 plots at 5.75.
                        waveTypeSeries[j].Points.Add(new DataPoint(traceLevels[i], traceJewetts[j] / 16d));
                    }
                }

                for (int j = 0; j < 3; j++)
                {
                    chart.Series.Add(waveTypeSeries[j]);
                }
            }

            // The legend is docked inside the chart area and is only added when printing.
            if (isPrinting)
            {
                Legend legend = new Legend
                {
                    DockedToChartArea = chartArea1.Name,
                    IsDockedInsideChartArea = true
                };

                chart.Legends.Add(legend);
            }
        }
    }
}
