/*
 * Draws an ETF trace as a single line series. It reuses the chart area "etfChartArea" or creates
 * it on first use. A patulous record is plotted as volume in ml over 20 s; any other record is
 * plotted as pressure in daPa over 40 s. Samples are spread evenly across the x range, and the
 * tick and label intervals are derived from the chosen ranges.
 */
using QuareVel.AudiologyTest;
using QuareVel.Type1077.DataExchange.Column;
using QuareVel.PatientManagement;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;

namespace QuareVel.Etf.Viewer.WindowsForms
{
    internal static class EtfViewerHelper
    {
        public static void DrawEtfChart(Chart chart1, EtfTestInformation testInformation)
        {
            // The static axis setup runs only when the area is new. Later calls keep it and
            // overwrite only the ranges, titles and intervals set below.
            ChartArea etfChartArea = chart1.ChartAreas.FindByName("etfChartArea");
            if (etfChartArea == null)
            {
                etfChartArea = new ChartArea("etfChartArea");
                etfChartArea.AxisX.Enabled = AxisEnabled.True;
                etfChartArea.AxisY.IsMarginVisible = true;
                etfChartArea.AxisX.IsLogarithmic = false;

                etfChartArea.AxisX.IsLabelAutoFit = true;
                etfChartArea.AxisX.LabelAutoFitStyle = LabelAutoFitStyles.None;
                etfChartArea.AxisX.MajorGrid.Enabled = false;
                etfChartArea.AxisX.Minimum = 0;
                etfChartArea.AxisX.Title = "s";
                etfChartArea.AxisX.TitleAlignment = StringAlignment.Far;
                etfChartArea.AxisX.MajorTickMark.Enabled = true;
                etfChartArea.AxisX.MinorTickMark.Enabled = false;
                etfChartArea.AxisX.LabelStyle.Enabled = true;

                etfChartArea.AxisY.Enabled = AxisEnabled.True;
                etfChartArea.AxisY.IsLogarithmic = false;

                etfChartArea.AxisY.IsMarginVisible = true;
                etfChartArea.AxisY.MajorGrid.Enabled = false;
                etfChartArea.AxisY.ScaleView.Zoomable = true;
                etfChartArea.AxisY.Maximum = 3;
                etfChartArea.AxisY.Minimum = 0;
                etfChartArea.AxisY.TitleAlignment = StringAlignment.Far;
                etfChartArea.AxisY.MajorTickMark.Enabled = true;
                etfChartArea.AxisY.MajorTickMark.Interval = 0.5;
                etfChartArea.AxisY.MajorTickMark.IntervalOffset = 0;
                etfChartArea.AxisY.MinorTickMark.Enabled = false;
                etfChartArea.AxisY.LabelStyle.Enabled = true;

                chart1.ChartAreas.Add(etfChartArea);
            }

            Series series = new Series
            {
                ChartType = SeriesChartType.Line,
                BorderWidth = 2,
                Color = (testInformation.Ear == (int)DeviceEarCode.LeftEar ? Color.Blue : Color.Red)
            };

            // calculateTraces runs first so that TraceY is filled before it is read. Each sample
            // is inverted and shifted by ECV, so ECV must have a value or .Value throws. With 200
            // samples, sample 50 lands at x = 50 * 20 / 200 = 5 s.
            if (testInformation.TestTypeCode == (int)RecordIdentifiers.EtfPatulousRecord)
            {
                testInformation.calculateTraces();
                etfChartArea.AxisY.Maximum = 0.2;
                etfChartArea.AxisY.Minimum = -0.2;
                etfChartArea.AxisY.MajorTickMark.Interval = 0.1;
                etfChartArea.AxisX.Maximum = 20;
                etfChartArea.AxisY.Title = "ml";
                for (int i = 0; i < testInformation.TraceY.Length; i++)
                {
                    series.Points.Add(new DataPoint(i * etfChartArea.AxisX.Maximum / testInformation.TraceY.Length, -testInformation.TraceY[i] + testInformation.ECV.Value));
                }
            }
            else
            {
                // Pressure traces use 0–250 daPa with ticks every 50, over 40 s.
                etfChartArea.AxisY.Maximum = 250;
                etfChartArea.AxisY.Minimum = 0;
                etfChartArea.AxisY.MajorTickMark.Interval = 50;
                etfChartArea.AxisX.Maximum = 40;
                etfChartArea.AxisY.Title = "daPa";
                for (int i = 0; i < testInformation.TracedaPaList.Length; i++)
                {
                    series.Points.Add(new DataPoint(i * etfChartArea.AxisX.Maximum / testInformation.TracedaPaList.Length, testInformation.TracedaPaList[i]));
                }
            }
            // Clearing just before adding leaves only the current trace, even when the chart is
            // drawn again.
            chart1.Series.Clear();
            chart1.Series.Add(series);

            // Labels follow the tick spacing. The x ticks fall at quarters of the maximum: every 5
            // s for patulous, every 10 s otherwise.
            etfChartArea.AxisY.LabelStyle.Interval = etfChartArea.AxisY.MajorTickMark.Interval;
            etfChartArea.AxisX.MajorTickMark.Interval = etfChartArea.AxisX.Maximum / 4;
            etfChartArea.AxisX.LabelStyle.Interval = etfChartArea.AxisX.MajorTickMark.Interval;
        }
    }
}
