/*
 * Fills a DevExpress subreport with one tympanometry test's results at the moment it starts
 * printing. The BeforePrint handler casts the shared detail information to TympTestInformation and
 * inserts a common test information subreport as a group header. It then writes ECV, peak, probe
 * tone and pressure texts into labels and draws the curve on a hosted Windows Forms chart. When
 * the test has comments, a comment subreport is added as a group footer, and the hide-demographics
 * print parameter is passed on to it.
 */
using AudiologyTest.Viewer.WindowsForms.CommonTestInformationReport;
using AudiologyTest.Viewer.WindowsForms.TestCommentsReport;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.Properties;
using QuareVel.UserInterface.WindowsForms.Reports;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms.DataVisualization.Charting;

namespace QuareVel.Tymp.Viewer.WindowsForms.Report
{
    /// <summary>
    /// Report Subreport master.
    /// </summary>
    public class TympDetailSubReport : XtraTestSubReportBase
    {
        private IContainer components;
        private DetailBand testDetailOverviewDetails;
        private TopMarginBand topMarginBand1;
        private BottomMarginBand bottomMarginBand1;
        private PageHeaderBand PageHeader;
        private XRLabel xrLabel1;
        private XRLabel thresholdLabel;
        private XRLabel labelProbetone;
        private XRLabel scoreLabel;
        private XRLabel labelPeak;
        private XRLabel discrlossLabel;
        private XRLabel labelPressure;
        private XRLabel languageLabel;
        private XRLabel labelECV;
        /// <summary>
        /// Wraps chart1 so a Windows Forms chart can sit inside a report band; FillFields draws
        /// into chart1, and this container renders it in the report.
        /// </summary>
        private WinControlContainer winControlContainer1;
        private Chart chart1;
        private GroupHeaderBand GroupHeader1;
        private GroupFooterBand GroupFooter1;

        /// <summary>
        /// Result detail report.
        /// </summary>
        public TympDetailSubReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets the tymp test information.
        /// </summary>
        /// <value>
        /// The tymp test information.
        /// </value>
        public TympTestInformation TympTestInformation { get; private set; }

        private void OnTympDetailSubSubReportBeforePrint(object sender, PrintEventArgs e)
        {
            // The as-cast yields null for any other detail type; FillFields then returns early and
            // no comment footer is added, but the common header below is still inserted.
            TympTestInformation = TestDetailInformation as TympTestInformation;

            XtraReport commonTestInformationSubReport = CommonTestInformationSubReport
                .CreateCommonTestInformationSubReport(AudiologyTestInformation, TestDetailInformation);
            // Runs on every BeforePrint, so the header subreport is rebuilt from the current test
            // information each time the report prints.
            ReportHelper.AddGroupHeaderBand(this, commonTestInformationSubReport);

            FillFields(TympTestInformation);

            if (TympTestInformation != null && TympTestInformation.HasComments)
            {
                var titlePagePrintParameter = GetPrintParameter(Signatures.PrintParameterHidePatientDemographics);
                // A missing parameter or a non-bool value falls back to false, so demographics
                // stay visible unless the parameter explicitly says true.
                bool hidePatientDemographics = titlePagePrintParameter?.Value as bool? ?? false;
                var testCommentReport = TestCommentSubReport.CreateTestCommentReport(TympTestInformation, hidePatientDemographics);
                ReportHelper.AddGroupFooterBand(this, testCommentReport);
            }
        }

        private void FillFields(TympTestInformation testInformation)
        {
            if (testInformation == null)
            {
                return;
            }

            // The headline is the resource template filled with the test detail name.
            this.xrLabel1.Text = string.Format(AppResources.Reporting_TestDetailHeadline, AudiologyTestInformation.TestDetailName);

            this.labelECV.Text = TympViewerHelper.GetEcvText(testInformation);
            string tympTw = TympViewerHelper.GetTympTw(testInformation);
            if (!string.IsNullOrEmpty(tympTw))
            {
                // If the TW helper returns "x", the label reads "<ECV text>  -  TW: x"; for a null
                // or empty result the ECV text stays alone.
                this.labelECV.Text += string.Format("  -  TW: {0}", tympTw);
            }
            this.labelPeak.Text = TympViewerHelper.GetPeakText(testInformation);
            this.labelProbetone.Text = TympViewerHelper.GetProbetoneText(testInformation);
            this.labelPressure.Text = TympViewerHelper.GetPressureText(testInformation);

            // The chart is drawn after all the label texts have been set, from the same test
            // information.
            TympViewerHelper.DrawTympChart(this.chart1, testInformation);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TympDetailSubReport));
            this.testDetailOverviewDetails = new DetailBand();
            this.labelProbetone = new XRLabel();
            this.scoreLabel = new XRLabel();
            this.labelPeak = new XRLabel();
            this.thresholdLabel = new XRLabel();
            this.topMarginBand1 = new TopMarginBand();
            this.bottomMarginBand1 = new BottomMarginBand();
            this.PageHeader = new PageHeaderBand();
            this.xrLabel1 = new XRLabel();
            this.winControlContainer1 = new WinControlContainer();
            this.chart1 = new Chart();
            this.discrlossLabel = new XRLabel();
            this.labelPressure = new XRLabel();
            this.languageLabel = new XRLabel();
            this.labelECV = new XRLabel();
            this.GroupHeader1 = new GroupHeaderBand();
            this.GroupFooter1 = new GroupFooterBand();
            ((ISupportInitialize)(this.chart1)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // DetailBand
            // 
            this.DetailBand.Controls.AddRange(new XRControl[] {
                this.languageLabel,
                this.thresholdLabel,
                this.scoreLabel,
                this.discrlossLabel,
                this.labelECV,
                this.labelProbetone,
                this.labelPeak,
                this.labelPressure,
                this.winControlContainer1});
            resources.ApplyResources(this.DetailBand, "DetailBand");
            this.DetailBand.StylePriority.UseFont = false;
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
            this.testDetailOverviewDetails.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.testDetailOverviewDetails.StylePriority.UseFont = false;
            // 
            // labelProbetone
            // 
            resources.ApplyResources(this.labelProbetone, "labelProbetone");
            this.labelProbetone.Name = "labelProbetone";
            this.labelProbetone.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            this.labelProbetone.StylePriority.UseFont = false;
            this.labelProbetone.StylePriority.UsePadding = false;
            this.labelProbetone.StylePriority.UseTextAlignment = false;
            // 
            // scoreLabel
            // 
            resources.ApplyResources(this.scoreLabel, "scoreLabel");
            this.scoreLabel.Name = "scoreLabel";
            this.scoreLabel.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            this.scoreLabel.StylePriority.UseFont = false;
            this.scoreLabel.StylePriority.UsePadding = false;
            this.scoreLabel.StylePriority.UseTextAlignment = false;
            // 
            // labelPeak
            // 
            resources.ApplyResources(this.labelPeak, "labelPeak");
            this.labelPeak.Name = "labelPeak";
            this.labelPeak.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            this.labelPeak.StylePriority.UseFont = false;
            this.labelPeak.StylePriority.UsePadding = false;
            this.labelPeak.StylePriority.UseTextAlignment = false;
            // 
            // thresholdLabel
            // 
            resources.ApplyResources(this.thresholdLabel, "thresholdLabel");
            this.thresholdLabel.Name = "thresholdLabel";
            this.thresholdLabel.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            this.thresholdLabel.StylePriority.UseFont = false;
            this.thresholdLabel.StylePriority.UsePadding = false;
            this.thresholdLabel.StylePriority.UseTextAlignment = false;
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
            this.PageHeader.Controls.AddRange(new XRControl[] {
                this.xrLabel1});
            resources.ApplyResources(this.PageHeader, "PageHeader");
            this.PageHeader.Name = "PageHeader";
            // 
            // xrLabel1
            // 
            resources.ApplyResources(this.xrLabel1, "xrLabel1");
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel1.StylePriority.UseFont = false;
            // 
            // winControlContainer1
            // 
            resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
            this.winControlContainer1.Name = "winControlContainer1";
            this.winControlContainer1.WinControl = this.chart1;
            // 
            // chart1
            // 
            resources.ApplyResources(this.chart1, "chart1");
            this.chart1.Name = "chart1";
            // 
            // discrlossLabel
            // 
            resources.ApplyResources(this.discrlossLabel, "discrlossLabel");
            this.discrlossLabel.Name = "discrlossLabel";
            this.discrlossLabel.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            this.discrlossLabel.StylePriority.UseFont = false;
            this.discrlossLabel.StylePriority.UsePadding = false;
            this.discrlossLabel.StylePriority.UseTextAlignment = false;
            // 
            // labelPressure
            // 
            resources.ApplyResources(this.labelPressure, "labelPressure");
            this.labelPressure.Name = "labelPressure";
            this.labelPressure.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            this.labelPressure.StylePriority.UseFont = false;
            this.labelPressure.StylePriority.UsePadding = false;
            this.labelPressure.StylePriority.UseTextAlignment = false;
            // 
            // languageLabel
            // 
            resources.ApplyResources(this.languageLabel, "languageLabel");
            this.languageLabel.Name = "languageLabel";
            this.languageLabel.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            this.languageLabel.StylePriority.UseFont = false;
            this.languageLabel.StylePriority.UsePadding = false;
            this.languageLabel.StylePriority.UseTextAlignment = false;
            // 
            // labelECV
            // 
            resources.ApplyResources(this.labelECV, "labelECV");
            this.labelECV.Name = "labelECV";
            this.labelECV.Padding = new PaddingInfo(2, 2, 2, 0, 100F);
            this.labelECV.StylePriority.UseFont = false;
            this.labelECV.StylePriority.UsePadding = false;
            this.labelECV.StylePriority.UseTextAlignment = false;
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
            // TympDetailSubReport
            // 
            this.Bands.AddRange(new Band[] {
                this.DetailBand,
                this.TopMargin,
                this.BottomMargin,
                this.PageHeader,
                this.GroupHeader1,
                this.GroupFooter1});
            resources.ApplyResources(this, "$this");
            this.Version = "13.2";
            this.BeforePrint += new PrintEventHandler(this.OnTympDetailSubSubReportBeforePrint);
            this.Controls.SetChildIndex(this.GroupFooter1, 0);
            this.Controls.SetChildIndex(this.GroupHeader1, 0);
            this.Controls.SetChildIndex(this.PageHeader, 0);
            this.Controls.SetChildIndex(this.BottomMargin, 0);
            this.Controls.SetChildIndex(this.TopMargin, 0);
            this.Controls.SetChildIndex(this.DetailBand, 0);
            ((ISupportInitialize)(this.chart1)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }
    }
}
