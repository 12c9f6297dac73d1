/*
 * Fills a side-by-side TEOAE diagnostic detail report section with data just before it prints. The
 * section shows a header label, artefact, stability and stimulus level values, a result text and
 * two embedded Windows Forms charts. InitializeComponent builds the layout from the resource file
 * and registers the BeforePrint handler. That handler returns without filling anything unless the
 * inherited AudiologyTestInformation, TestDetailId and a TEOAE-typed TestDetailInformation are all
 * present, and then calls CreateGraph. CreateGraph writes the labels and hands both charts to
 * TeoaeDiagnosticTestViewer's static update methods.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraReports.UI;
using QuareVel.Properties;
using QuareVel.UserInterface.WindowsForms.Reports;

namespace QuareVel.TeoaeDiagnostic.Viewer.WindowsForms.Report
{
    /// <summary>
    /// Summary description for SideBySideTeoaeDiagnosticDetailSubSubReport.
    /// </summary>
    public class SideBySideTeoaeDiagnosticDetailSubSubReport : XtraSideBySideTestReportBase
    {
        #region Components

        /// <summary>
        /// Disposed in Dispose together with the report.
        /// </summary>
        private IContainer components;

        private DetailBand testDetailOverviewDetails;
        private TopMarginBand topMarginBand1;
        private BottomMarginBand bottomMarginBand1;
        /// <summary>
        /// Receives the multiline header text written by ReportHelper.ApplySideBySideHeader.
        /// </summary>
        private XRLabel xrLabel2;
        private WinControlContainer winControlContainer1;
        /// <summary>
        /// Hosted in winControlContainer1, with a logarithmic X axis titled kHz that starts at 500
        /// and hidden Y labels.
        /// </summary>
        private Chart stackedChart;
        private WinControlContainer winControlContainer2;
        /// <summary>
        /// Hosted in winControlContainer2, with one chart area named waveFormChartArea.
        /// </summary>
        private Chart waveForm;
        private XRLabel artefactValue;
        private XRLabel stabilityValue;

        private XRLabel resultText;
        private XRLabel stabilityText;
        private XRLabel artefactText;
        /// <summary>
        /// Set from the switch in CreateGraph to one of three resource texts.
        /// </summary>
        private XRLabel resultValue;
        private XRLabel levelValue;
        private XRLabel levelText;

        #endregion Components

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SideBySideTeoaeDiagnosticDetailSubSubReport"/> class.
        /// </summary>
        public SideBySideTeoaeDiagnosticDetailSubSubReport()
        {
            // Builds the layout and hooks BeforePrint, so the labels are filled at print time from
            // whatever test information the base class holds then.
            InitializeComponent();
         }
        #endregion Constructors

        #region members

        #region events

        private void TeoaeDiagnosticSubSubReportBeforePrint(object sender, PrintEventArgs e)
        {
            if (AudiologyTestInformation == null) return;
            if (!TestDetailId.HasValue) return;

            // A detail object of any other type yields null here and the section prints unfilled.
            var teoaeDiagnosticTestInformation = TestDetailInformation as TeoaeDiagnosticTestInformation;
            if (teoaeDiagnosticTestInformation == null) return;
            if (AudiologyTestInformation == null) return;
            CreateGraph(teoaeDiagnosticTestInformation);
        }

        #endregion Events

        /// <summary>
        /// Creates the graph.
        /// </summary>
        /// <param name="teoaeDiagnosticTestInformation">The TEOAE diagnostic test information.</param>
        private void CreateGraph(TeoaeDiagnosticTestInformation teoaeDiagnosticTestInformation)
        {
            if (teoaeDiagnosticTestInformation == null) return;

            // The header combines the test name from AudiologyTestInformation with the time stamp,
            // ear, result and transducer lists of this detail.
            ReportHelper.ApplySideBySideHeader(xrLabel2,
                AudiologyTestInformation.TestName,
                teoaeDiagnosticTestInformation.TestTimeStamp,
                teoaeDiagnosticTestInformation.Ear,
                teoaeDiagnosticTestInformation.TestResult,
                teoaeDiagnosticTestInformation.TransducerTypeList,
                teoaeDiagnosticTestInformation.TransducerSerialNumberList);

            // The ##0 pattern prints at least one digit and no decimals, so a numeric 12.6 shows
            // as "13 %" and 0 shows as "0 %".
            artefactValue.Text = string.Format("{0:##0} %", teoaeDiagnosticTestInformation.Artefact);
            stabilityValue.Text = string.Format("{0:##0} %", teoaeDiagnosticTestInformation.Stability);

            // The stimulus level uses default formatting, followed by the unit text.
            levelValue.Text = string.Format("{0} dB peSPL",teoaeDiagnosticTestInformation.StimulusLevelSpl());
            levelText.Text = string.Format("{0}", QuareVel.Properties.PathTestResources.Common_Level_Caption);

            // Starts as InvalidResponse. It stays InvalidResponse when TestResult is null or its value cannot be
            // cast, so the default branch then prints the invalid-response text.
            var testResult = TeoaeDiagnosticTestResult.InvalidResponse;
            try
            {
                if (teoaeDiagnosticTestInformation.TestResult != null)
                    testResult = ((TeoaeDiagnosticTestResult) teoaeDiagnosticTestInformation.TestResult.Value);
            }
            catch (InvalidCastException)
            {
                // still unknown report values
            }
            // The default branch covers InvalidResponse and any other value not named here.
            switch (testResult)
            {
                case TeoaeDiagnosticTestResult.ValidResponse:
                    resultValue.Text = AppResources.QuareVel__AudiologyTest__AudiologyTestResult__DiagnosticValidResponse;
                    break;

                case TeoaeDiagnosticTestResult.IncompleteResponse:
                    resultValue.Text = PathTestResources.QuareVel__TeoaeDiagnostic__TeoaeDiagnosticTestResult__IncompleteResponse;
                    break;

                default:
                    resultValue.Text = AppResources.QuareVel__AudiologyTest__AudiologyTestResult__DiagnosticInvalidResponse;
                    break;
            }

            // Both charts are updated after the labels, using the chart areas named teoaeStacked
            // and waveFormChartArea that InitializeComponent created.
            TeoaeDiagnosticTestViewer.UpdateStackedChart(teoaeDiagnosticTestInformation, stackedChart);
            TeoaeDiagnosticTestViewer.UpdateWaveChart(teoaeDiagnosticTestInformation, waveForm);
        }

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"><c>true</c> if managed resources should be disposed; otherwise, <c>false</c>.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose call, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion


        #region ReSharper generated Windows Forms Designer code
        /// <summary>
        /// Sizes, positions and captions come from the resource file through ApplyResources.
        /// BeginInit and EndInit bracket the chart setup, and the controls go into the inherited
        /// DetailBand.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SideBySideTeoaeDiagnosticDetailSubSubReport));
            this.testDetailOverviewDetails = new DevExpress.XtraReports.UI.DetailBand();
            this.resultValue = new DevExpress.XtraReports.UI.XRLabel();
            this.artefactValue = new DevExpress.XtraReports.UI.XRLabel();
            this.stabilityValue = new DevExpress.XtraReports.UI.XRLabel();
            this.resultText = new DevExpress.XtraReports.UI.XRLabel();
            this.stabilityText = new DevExpress.XtraReports.UI.XRLabel();
            this.artefactText = new DevExpress.XtraReports.UI.XRLabel();
            this.winControlContainer2 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.waveForm = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.stackedChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.levelText = new DevExpress.XtraReports.UI.XRLabel();
            this.levelValue = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.waveForm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackedChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // DetailBand
            // 
            this.DetailBand.Controls.AddRange(new XRControl[] {
            this.levelValue,
            this.levelText,
            this.xrLabel2,
            this.winControlContainer1,
            this.winControlContainer2,
            this.artefactText,
            this.artefactValue,
            this.stabilityText,
            this.stabilityValue,
            this.resultValue,
            this.resultText});
            resources.ApplyResources(this.DetailBand, "DetailBand");
            this.DetailBand.KeepTogether = true;
            // 
            // TopMargin
            // 
            resources.ApplyResources(this.TopMargin, "TopMargin");
            // 
            // BottomMargin
            // 
            resources.ApplyResources(this.BottomMargin, "BottomMargin");
            // 
            // testDetailOverviewDetails
            // 
            resources.ApplyResources(this.testDetailOverviewDetails, "testDetailOverviewDetails");
            this.testDetailOverviewDetails.Name = "testDetailOverviewDetails";
            this.testDetailOverviewDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.testDetailOverviewDetails.StylePriority.UseFont = false;
            // 
            // resultValue
            // 
            resources.ApplyResources(this.resultValue, "resultValue");
            this.resultValue.Name = "resultValue";
            this.resultValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.resultValue.StylePriority.UseFont = false;
            // 
            // artefactValue
            // 
            resources.ApplyResources(this.artefactValue, "artefactValue");
            this.artefactValue.Name = "artefactValue";
            this.artefactValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.artefactValue.StylePriority.UseFont = false;
            // 
            // stabilityValue
            // 
            resources.ApplyResources(this.stabilityValue, "stabilityValue");
            this.stabilityValue.Name = "stabilityValue";
            this.stabilityValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.stabilityValue.StylePriority.UseFont = false;
            // 
            // resultText
            // 
            resources.ApplyResources(this.resultText, "resultText");
            this.resultText.Name = "resultText";
            this.resultText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.resultText.StylePriority.UseFont = false;
            // 
            // stabilityText
            // 
            resources.ApplyResources(this.stabilityText, "stabilityText");
            this.stabilityText.Name = "stabilityText";
            this.stabilityText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.stabilityText.StylePriority.UseFont = false;
            // 
            // artefactText
            // 
            resources.ApplyResources(this.artefactText, "artefactText");
            this.artefactText.Name = "artefactText";
            this.artefactText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.artefactText.StylePriority.UseFont = false;
            // 
            // winControlContainer2
            // 
            resources.ApplyResources(this.winControlContainer2, "winControlContainer2");
            this.winControlContainer2.Name = "winControlContainer2";
            this.winControlContainer2.WinControl = this.waveForm;
            // 
            // waveForm
            // 
            resources.ApplyResources(this.waveForm, "waveForm");
            this.waveForm.BorderlineColor = System.Drawing.Color.Empty;
            chartArea1.Name = "waveFormChartArea";
            this.waveForm.ChartAreas.Add(chartArea1);
            this.waveForm.Name = "waveForm";
            // 
            // xrLabel2
            // 
            resources.ApplyResources(this.xrLabel2, "xrLabel2");
            this.xrLabel2.Multiline = true;
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.StylePriority.UseBackColor = false;
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            // 
            // winControlContainer1
            // 
            resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
            this.winControlContainer1.Name = "winControlContainer1";
            this.winControlContainer1.WinControl = this.stackedChart;
            // 
            // stackedChart
            // 
            resources.ApplyResources(this.stackedChart, "stackedChart");
            this.stackedChart.BorderlineColor = System.Drawing.Color.Empty;
            this.stackedChart.BorderSkin.BackColor = System.Drawing.Color.LightGray;
            this.stackedChart.BorderSkin.BorderWidth = 2;
            chartArea2.AxisX.IsLogarithmic = true;
            chartArea2.AxisX.IsStartedFromZero = false;
            chartArea2.AxisX.MajorGrid.Enabled = false;
            chartArea2.AxisX.MajorTickMark.Enabled = false;
            chartArea2.AxisX.Minimum = 500D;
            chartArea2.AxisX.TextOrientation = System.Windows.Forms.DataVisualization.Charting.TextOrientation.Horizontal;
            chartArea2.AxisX.Title = "kHz";
            chartArea2.AxisX.TitleAlignment = System.Drawing.StringAlignment.Far;
            chartArea2.AxisY.LabelStyle.Enabled = false;
            chartArea2.AxisY.MajorGrid.Enabled = false;
            chartArea2.AxisY.MajorTickMark.Enabled = false;
            chartArea2.AxisY2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
            chartArea2.AxisY2.MajorGrid.Enabled = false;
            chartArea2.AxisY2.MajorTickMark.Enabled = false;
            chartArea2.Name = "teoaeStacked";
            this.stackedChart.ChartAreas.Add(chartArea2);
            this.stackedChart.Name = "stackedChart";
            // 
            // topMarginBand1
            // 
            resources.ApplyResources(this.topMarginBand1, "topMarginBand1");
            this.topMarginBand1.Name = "topMarginBand1";
            // 
            // bottomMarginBand1
            // 
            resources.ApplyResources(this.bottomMarginBand1, "bottomMarginBand1");
            this.bottomMarginBand1.Name = "bottomMarginBand1";
            // 
            // levelText
            // 
            resources.ApplyResources(this.levelText, "levelText");
            this.levelText.Name = "levelText";
            this.levelText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.levelText.StylePriority.UseFont = false;
            // 
            // levelValue
            // 
            resources.ApplyResources(this.levelValue, "levelValue");
            this.levelValue.Name = "levelValue";
            this.levelValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.levelValue.StylePriority.UseFont = false;
            // 
            // SideBySideTeoaeDiagnosticDetailSubSubReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailBand,
            this.TopMargin,
            this.BottomMargin});
            resources.ApplyResources(this, "$this");
            this.Version = "13.2";
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.TeoaeDiagnosticSubSubReportBeforePrint);
            ((System.ComponentModel.ISupportInitialize)(this.waveForm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackedChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion

        #endregion Members
    }
}
