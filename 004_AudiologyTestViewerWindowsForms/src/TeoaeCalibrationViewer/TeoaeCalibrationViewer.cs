/*
 * Draws a probe calibration waveform in a chart hosted inside a DevExpress layout.
 * InitializeComponent builds the controls and one chart area named "calibrationChartArea".
 * UpdateProbeCalibrationChart finds that area by name, clears earlier series and annotations, then
 * plots a black zero baseline, the scaled sample curve against time in milliseconds, and two text
 * labels at the curve's lowest level. Each call replaces what the previous call drew.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraEditors;
using Annotation = System.Windows.Forms.DataVisualization.Charting.Annotation;
using TextAnnotation = System.Windows.Forms.DataVisualization.Charting.TextAnnotation;

namespace AudiologyTest.Viewer.WindowsForms.TeoaeCalibrationViewer
{
    [ToolboxItem(false)]
    public class TeoaeCalibrationViewer : UserControl
    {
        private IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private LabelControl probeCalibrationDate;
        private LabelControl probeSerial;
        private Chart calibrationChart;
        private DevExpress.XtraLayout.LayoutControlItem layoutCalibrationChart;
        private DevExpress.XtraLayout.LayoutControlGroup layoutProbeCalibrationGroup;

        public TeoaeCalibrationViewer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Takes raw signed samples, a factor that turns each sample into a plotted value, and the
        /// sampling rate in hertz.
        /// </summary>
        public void UpdateProbeCalibrationChart(sbyte[] calibrationGraph, double calibrationGraphScale, double frequencySamplingRate)
        {
            // Clearing comes before the input checks, so a null or empty graph leaves the chart
            // blank instead of showing the previous probe.
            calibrationChart.Series.Clear();
            calibrationChart.Annotations.Clear();

            if ((calibrationGraph == null) || (calibrationGraph.Length == 0))
                return;

            // The name must match the one given in InitializeComponent; if it is not found, the
            // method returns with the chart already cleared.
            var chartArea = calibrationChart.ChartAreas.FindByName("calibrationChartArea");

            if (chartArea == null)
                return;

            chartArea.BorderWidth = 0;
            chartArea.AxisX.LabelStyle.Enabled = false;
            chartArea.AxisX.IsLogarithmic = false;
            chartArea.AxisX.MajorGrid.Enabled = false;
            chartArea.AxisX.Enabled = AxisEnabled.False;

            chartArea.AxisY.LabelStyle.Enabled = false;
            chartArea.AxisY.IsLogarithmic = false;
            chartArea.AxisY.MajorGrid.Enabled = false;
            chartArea.AxisY.Enabled = AxisEnabled.False;

            // Converts sample indices to milliseconds: at 25000 Hz there are 25 samples per ms.
            var samplesPerMs = frequencySamplingRate / 1000.0;

            // Thirteen intervals span the samples plus 112 more: 388 samples at 25 per ms gives
            // (500/25)/13, about 1.54 ms per interval.
            var tickInterval = ((calibrationGraph.Length + 112) / samplesPerMs) / 13;
            var line = new Series()
            {
                ChartArea = "calibrationChartArea",
                ChartType = SeriesChartType.Line,
                Color = Color.Black
            };

            // The baseline runs at zero from 0 ms to 13 intervals, which is 20 ms in the example
            // above, extending past the last sample.
            line.Points.Add(new DataPoint(0, 0));
            line.Points.Add(new DataPoint(13 * tickInterval, 0));

            calibrationChart.Series.Add(line);

            var series = new Series {ChartType = SeriesChartType.Line};
            calibrationChart.Series.Add(series);

            // Starting at zero means that if every value is positive, the labels sit on the
            // baseline rather than under the curve.
            var calibrationMinimum = 0.0;

            for (var i = 0; i < calibrationGraph.Length; i++)
            {
                var value = calibrationGraph[i]*calibrationGraphScale;

                // Sample 50 at 25 samples per ms is plotted at 2 ms.
                var point = new DataPoint(i/samplesPerMs,
                    calibrationGraph[i]*calibrationGraphScale);

                series.Points.Add(point);

                if (value < calibrationMinimum)
                    calibrationMinimum = value;
            }

            calibrationChart.Annotations.Add(new TextAnnotation
            {
                AxisX = chartArea.AxisX,
                AxisY = chartArea.AxisY,
                IsSizeAlwaysRelative = false,
                Y = calibrationMinimum,
                X = 0.0*tickInterval,
                Text = Properties.Resources.TeoaeCalibrationViewer_AxisLabelMinimumValue,
                Alignment = ContentAlignment.MiddleLeft
            });

            // Placed six intervals to the right of the first label, on the same minimum level.
            calibrationChart.Annotations.Add(new TextAnnotation
            {
                AxisX = chartArea.AxisX,
                AxisY = chartArea.AxisY,
                IsSizeAlwaysRelative = false,
                Y = calibrationMinimum,
                X = 6 * tickInterval,
                Text = Properties.Resources.TeoaeCalibrationViewer_AxisLabelMaximumValue,
                Alignment = ContentAlignment.MiddleLeft
            });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The chart area name set here is the key the update method looks up.
        /// </summary>
        private void InitializeComponent()
        {
            var calibrationChartArea = new ChartArea();
            var resources = new ComponentResourceManager(typeof(TeoaeCalibrationViewer));
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            calibrationChart = new Chart();
            probeCalibrationDate = new LabelControl();
            probeSerial = new LabelControl();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutProbeCalibrationGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutCalibrationChart = new DevExpress.XtraLayout.LayoutControlItem();
            ((ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((ISupportInitialize)calibrationChart).BeginInit();
            ((ISupportInitialize)layoutControlGroup1).BeginInit();
            ((ISupportInitialize)layoutProbeCalibrationGroup).BeginInit();
            ((ISupportInitialize)layoutCalibrationChart).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomizationMenu = false;
            layoutControl1.Controls.Add(calibrationChart);
            layoutControl1.Controls.Add(probeCalibrationDate);
            layoutControl1.Controls.Add(probeSerial);
            resources.ApplyResources(layoutControl1, "layoutControl1");
            layoutControl1.Name = "layoutControl1";
            layoutControl1.Root = layoutControlGroup1;
            // 
            // calibrationChart
            // 
            calibrationChartArea.Name = "calibrationChartArea";
            calibrationChart.ChartAreas.Add(calibrationChartArea);
            resources.ApplyResources(calibrationChart, "calibrationChart");
            calibrationChart.Name = "calibrationChart";
            // 
            // probeCalibrationDate
            // 
            resources.ApplyResources(probeCalibrationDate, "probeCalibrationDate");
            probeCalibrationDate.Name = "probeCalibrationDate";
            probeCalibrationDate.StyleController = layoutControl1;
            // 
            // probeSerial
            // 
            resources.ApplyResources(probeSerial, "probeSerial");
            probeSerial.Name = "probeSerial";
            probeSerial.StyleController = layoutControl1;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.AppearanceItemCaption.Options.UseTextOptions = true;
            layoutControlGroup1.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(layoutControlGroup1, "layoutControlGroup1");
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {layoutProbeCalibrationGroup});
            layoutControlGroup1.Location = new Point(0, 0);
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Size = new Size(310, 278);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutProbeCalibrationGroup
            // 
            resources.ApplyResources(layoutProbeCalibrationGroup, "layoutProbeCalibrationGroup");
            layoutProbeCalibrationGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {layoutCalibrationChart});
            layoutProbeCalibrationGroup.Location = new Point(0, 0);
            layoutProbeCalibrationGroup.Name = "layoutProbeCalibrationGroup";
            layoutProbeCalibrationGroup.Size = new Size(290, 258);
            // 
            // layoutCalibrationChart
            // 
            layoutCalibrationChart.Control = calibrationChart;
            resources.ApplyResources(layoutCalibrationChart, "layoutCalibrationChart");
            layoutCalibrationChart.Location = new Point(0, 0);
            layoutCalibrationChart.Name = "layoutCalibrationChart";
            layoutCalibrationChart.Size = new Size(266, 215);
            layoutCalibrationChart.TextSize = new Size(0, 0);
            layoutCalibrationChart.TextToControlDistance = 0;
            layoutCalibrationChart.TextVisible = false;
            // 
            // TeoaeCalibrationViewer
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(layoutControl1);
            Name = "TeoaeCalibrationViewer";
            ((ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            layoutControl1.PerformLayout();
            ((ISupportInitialize)calibrationChart).EndInit();
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)layoutProbeCalibrationGroup).EndInit();
            ((ISupportInitialize)layoutCalibrationChart).EndInit();
            ResumeLayout(false);
        }
    }
}
