using System;
using QuareVel.Properties;
using QuareVel.UserInterface.WindowsForms.Reports;

namespace QuareVel.TeoaeDiagnostic.Viewer.WindowsForms.Report
{
    public class TeoaeDiagnosticDetailSubReport : XtraTestSubReportBase
    {
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraReports.UI.DetailBand testDetailOverviewDetails;
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer1;
        private System.Windows.Forms.DataVisualization.Charting.Chart stackedChart;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer2;
        private System.Windows.Forms.DataVisualization.Charting.Chart waveForm;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.XRLabel artefactValue;
        private DevExpress.XtraReports.UI.XRLabel stabilityValue;
        private DevExpress.XtraReports.UI.XRLabel resultText;
        private DevExpress.XtraReports.UI.XRLabel stabilityText;
        private DevExpress.XtraReports.UI.XRLabel artefactText;
        private DevExpress.XtraReports.UI.XRLabel resultValue;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;
        private DevExpress.XtraReports.UI.XRLabel levelText;
        private DevExpress.XtraReports.UI.XRLabel levelValue;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public TeoaeDiagnosticDetailSubReport()
        {
            this.InitializeComponent();
        }


        /// <summary>
        /// Behandlung des BeforePrint-Ereignisses - Darstellung entsprechend des geladenen Datensatzes aktualisiert
        /// </summary>
        /// <param name="sender">Referenz auf das Ereignis-X</param>
        /// <param name="e">Aufrufparameter des Ereignisses</param>
        void TeoaeDiagnosticSubSubReportBeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            if (AudiologyTestInformation == null) return;
            if (!TestDetailId.HasValue) return;

            var teoaeDiagnosticTestInformation = TestDetailInformation as TeoaeDiagnosticTestInformation;
            if (teoaeDiagnosticTestInformation == null)
            {
                return;
            }

            if (AudiologyTestInformation == null)
            {
                return;
            }

            // Add the common part of the sub report
            var commonReport = global::AudiologyTest.Viewer.WindowsForms.CommonTestInformationReport.CommonTestInformationSubReport.CreateCommonTestInformationSubReport(AudiologyTestInformation, TestDetailInformation);
            ReportHelper.AddGroupHeaderBand(this, commonReport);

            this.CreateGraph(teoaeDiagnosticTestInformation);

            // Add the comment part of the sub report, if any
            if (teoaeDiagnosticTestInformation.HasComments)
            {
                bool hidePatientDemographics;
                var parameter = this.GetPrintParameter(Signatures.PrintParameterHidePatientDemographics)?.Value as bool?;
                hidePatientDemographics = parameter ?? false;

                var report = global::AudiologyTest.Viewer.WindowsForms.TestCommentsReport.TestCommentSubReport.CreateTestCommentReport(teoaeDiagnosticTestInformation, hidePatientDemographics);
                ReportHelper.AddGroupFooterBand(this, report);
            }
        }

        private void CreateGraph(TeoaeDiagnosticTestInformation teoaeDiagnosticTestInformation)
        {
            if (teoaeDiagnosticTestInformation == null) return;

            this.artefactValue.Text = string.Format("{0:##0} %", teoaeDiagnosticTestInformation.Artefact);
            this.stabilityValue.Text = string.Format("{0:##0} %", teoaeDiagnosticTestInformation.Stability);
            this.levelValue.Text = string.Format("{0} dB peSPL", teoaeDiagnosticTestInformation.StimulusLevelSpl());

            this.levelText.Text = string.Format("{0}", PathTestResources.Common_Level_Caption);

            TeoaeDiagnosticTestResult testResult = TeoaeDiagnosticTestResult.None;
            try
            {
                if (teoaeDiagnosticTestInformation.TestResult != null)
                {
                    testResult = (TeoaeDiagnosticTestResult)teoaeDiagnosticTestInformation.TestResult.Value;
                }
            }
            catch (InvalidCastException)
            {
            }

            switch (testResult)
            {
                case TeoaeDiagnosticTestResult.ValidResponse:
                    this.resultValue.Text = AppResources.QuareVel__AudiologyTest__AudiologyTestResult__DiagnosticValidResponse;
                    break;
                case TeoaeDiagnosticTestResult.IncompleteResponse:
                    this.resultValue.Text = PathTestResources.QuareVel__TeoaeDiagnostic__TeoaeDiagnosticTestResult__IncompleteResponse;
                    break;
                default:
                    this.resultValue.Text = AppResources.QuareVel__AudiologyTest__AudiologyTestResult__DiagnosticInvalidResponse;
                    break;
            }

            TeoaeDiagnosticTestViewer.UpdateStackedChart(teoaeDiagnosticTestInformation, stackedChart);
            TeoaeDiagnosticTestViewer.UpdateWaveChart(teoaeDiagnosticTestInformation, waveForm);
        }
        
        /// <summary>
        /// Freigabe der zugewiesenen Ressourcen
        /// </summary>
        /// <param name="disposing">TRUE - zugewiesenen Ressourcen verwalteter Objekte freigeben; sonst FALSE.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TeoaeDiagnosticDetailSubReport));
            this.testDetailOverviewDetails = new DevExpress.XtraReports.UI.DetailBand();
            this.resultValue = new DevExpress.XtraReports.UI.XRLabel();
            this.artefactValue = new DevExpress.XtraReports.UI.XRLabel();
            this.stabilityValue = new DevExpress.XtraReports.UI.XRLabel();
            this.resultText = new DevExpress.XtraReports.UI.XRLabel();
            this.stabilityText = new DevExpress.XtraReports.UI.XRLabel();
            this.artefactText = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            this.winControlContainer2 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.waveForm = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.stackedChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.levelText = new DevExpress.XtraReports.UI.XRLabel();
            this.levelValue = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.waveForm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackedChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // DetailBand
            // 
            this.DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.levelText,
            this.levelValue,
            this.winControlContainer1,
            this.xrLabel2,
            this.artefactValue,
            this.resultText,
            this.stabilityValue,
            this.stabilityText,
            this.resultValue,
            this.artefactText,
            this.xrLabel3,
            this.winControlContainer2});
            resources.ApplyResources(this.DetailBand, "DetailBand");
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
            this.resultText.StylePriority.UseTextAlignment = false;
            // 
            // stabilityText
            // 
            resources.ApplyResources(this.stabilityText, "stabilityText");
            this.stabilityText.Name = "stabilityText";
            this.stabilityText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.stabilityText.StylePriority.UseFont = false;
            this.stabilityText.StylePriority.UseTextAlignment = false;
            // 
            // artefactText
            // 
            resources.ApplyResources(this.artefactText, "artefactText");
            this.artefactText.Name = "artefactText";
            this.artefactText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.artefactText.StylePriority.UseFont = false;
            this.artefactText.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel3
            // 
            resources.ApplyResources(this.xrLabel3, "xrLabel3");
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel3.StylePriority.UseBackColor = false;
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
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
            this.waveForm.BorderlineColor = System.Drawing.Color.LightGray;
            this.waveForm.BorderlineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            this.waveForm.BorderlineWidth = 2;
            chartArea1.Name = "waveFormChartArea";
            this.waveForm.ChartAreas.Add(chartArea1);
            this.waveForm.Name = "waveForm";
            // 
            // xrLabel2
            // 
            resources.ApplyResources(this.xrLabel2, "xrLabel2");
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
            this.stackedChart.BorderlineColor = System.Drawing.Color.LightGray;
            this.stackedChart.BorderlineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            this.stackedChart.BorderlineWidth = 2;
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
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel1});
            resources.ApplyResources(this.PageHeader, "PageHeader");
            this.PageHeader.Name = "PageHeader";
            // 
            // xrLabel1
            // 
            resources.ApplyResources(this.xrLabel1, "xrLabel1");
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel1.StylePriority.UseFont = false;
            // 
            // GroupHeader1
            // 
            resources.ApplyResources(this.GroupHeader1, "GroupHeader1");
            this.GroupHeader1.Name = "GroupHeader1";
            // 
            // GroupFooter1
            // 
            resources.ApplyResources(this.GroupFooter1, "GroupFooter1");
            this.GroupFooter1.Name = "GroupFooter1";
            // 
            // levelText
            // 
            resources.ApplyResources(this.levelText, "levelText");
            this.levelText.Name = "levelText";
            this.levelText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.levelText.StylePriority.UseFont = false;
            this.levelText.StylePriority.UseTextAlignment = false;
            // 
            // levelValue
            // 
            resources.ApplyResources(this.levelValue, "levelValue");
            this.levelValue.Name = "levelValue";
            this.levelValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.levelValue.StylePriority.UseFont = false;
            // 
            // TeoaeDiagnosticDetailSubReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailBand,
            this.TopMargin,
            this.BottomMargin,
            this.PageHeader,
            this.GroupHeader1,
            this.GroupFooter1});
            resources.ApplyResources(this, "$this");
            this.Version = "13.2";
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.TeoaeDiagnosticSubSubReportBeforePrint);
            this.Controls.SetChildIndex(this.GroupFooter1, 0);
            this.Controls.SetChildIndex(this.GroupHeader1, 0);
            this.Controls.SetChildIndex(this.PageHeader, 0);
            this.Controls.SetChildIndex(this.BottomMargin, 0);
            this.Controls.SetChildIndex(this.TopMargin, 0);
            this.Controls.SetChildIndex(this.DetailBand, 0);
            ((System.ComponentModel.ISupportInitialize)(this.waveForm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stackedChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
    }
}
