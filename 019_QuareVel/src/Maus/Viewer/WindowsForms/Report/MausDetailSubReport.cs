/*
 * Fills a DevExpress sub-report with MAUS results just before it prints. InitializeComponent hooks
 * the BeforePrint handler. The handler reads the base class's test information and adds a
 * common-information sub-report as a group header. It then writes six scores from MausTestViewer
 * into labels, coloured per age group and subtest, and adds a comments sub-report as a group
 * footer when the test has comments. A fixed colour legend from Constants.ResultColors is drawn on
 * every filled report.
 */
using AudiologyTest.Viewer.WindowsForms.CommonTestInformationReport;
using QuareVel.PatientManagement;
using System;
using System.Drawing.Printing;
using DevExpress.XtraReports.UI;
using AudiologyTest.Viewer.WindowsForms.TestCommentsReport;
using QuareVel.UserInterface.WindowsForms.Reports;

namespace QuareVel.Maus.Viewer.WindowsForms.Report
{
    public class MausDetailSubReport : QuareVel.UserInterface.WindowsForms.Reports.XtraTestSubReportBase
    {
        /// <summary>
        /// Reset from TestDetailInformation on each print; it is null when that detail is not a
        /// MausTestInformation, and then FillFields does nothing and no comment footer is added.
        /// </summary>
        private MausTestInformation MausTestInformation { get; set; }

        public MausDetailSubReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Without base test information the method returns before adding any band, so the labels
        /// keep their designer text.
        /// </summary>
        private void OnMausDetailSubSubReportBeforePrint(object sender, PrintEventArgs e)
        {
            if (AudiologyTestInformation == null)
                return;

            MausTestInformation = TestDetailInformation as MausTestInformation;

            // Header bands are added on every BeforePrint call, after the null check and before
            // the fields are filled.
            XtraReport commonTestInformationSubReport = CommonTestInformationSubReport.CreateCommonTestInformationSubReport(AudiologyTestInformation, TestDetailInformation);
            ReportHelper.AddGroupHeaderBand(this, commonTestInformationSubReport);

            FillFields(MausTestInformation);

            if (MausTestInformation != null && MausTestInformation.HasComments)
            {
                // A missing parameter, or a value that is not a bool, counts as false, so
                // demographics stay visible.
                bool hidePatientDemographics = GetPrintParameter(QuareVel.Signatures.PrintParameterHidePatientDemographics)?.Value as bool? ?? false;
                XtraReport commentsSubReport = TestCommentSubReport.CreateTestCommentReport(MausTestInformation, hidePatientDemographics);
                ReportHelper.AddGroupFooterBand(this, commentsSubReport);
            }
        }

        private void FillFields(MausTestInformation testInformation)
        {
            if (testInformation == null)
                return;

            // The code below reads indexes 0 to 5, so the array needs at least six entries
            // (Constants.MausTotalResults is 6); a shorter array throws IndexOutOfRangeException.
            int[] resultScores = MausTestViewer.CalculateResultScores(testInformation);

            // The score is written as plain integer text, so 12 becomes "12".
            label_result0.Text = String.Format("{0}", resultScores[0]);
            label_result1.Text = String.Format("{0}", resultScores[1]);
            label_result2.Text = String.Format("{0}", resultScores[2]);
            label_result3.Text = String.Format("{0}", resultScores[3]);
            label_result4.Text = String.Format("{0}", resultScores[4]);
            label_result5.Text = String.Format("{0}", resultScores[5]);

            // A missing AgeRef counts as age group 0, as in MausTestViewer. The last argument is
            // the subtest index and must match the score index.
            label_result0.BackColor = MausTestViewer.GetResultColor(resultScores[0], testInformation.AgeRef ?? 0, 0);
            // ForeColor is derived from the BackColor set on the line before, so that assignment
            // must come first.
            label_result0.ForeColor = MausTestViewer.GetForeColorFor(label_result0.BackColor);

            label_result1.BackColor = MausTestViewer.GetResultColor(resultScores[1], testInformation.AgeRef ?? 0, 1);
            label_result1.ForeColor = MausTestViewer.GetForeColorFor(label_result1.BackColor);

            label_result2.BackColor = MausTestViewer.GetResultColor(resultScores[2], testInformation.AgeRef ?? 0, 2);
            label_result2.ForeColor = MausTestViewer.GetForeColorFor(label_result2.BackColor);

            label_result3.BackColor = MausTestViewer.GetResultColor(resultScores[3], testInformation.AgeRef ?? 0, 3);
            label_result3.ForeColor = MausTestViewer.GetForeColorFor(label_result3.BackColor);

            label_result4.BackColor = MausTestViewer.GetResultColor(resultScores[4], testInformation.AgeRef ?? 0, 4);
            label_result4.ForeColor = MausTestViewer.GetForeColorFor(label_result4.BackColor);

            label_result5.BackColor = MausTestViewer.GetResultColor(resultScores[5], testInformation.AgeRef ?? 0, 5);
            label_result5.ForeColor = MausTestViewer.GetForeColorFor(label_result5.BackColor);

            // Only AgeRef 0, 1 and 2 set the text, mapped one higher to reference texts 1 to 3. A
            // null AgeRef or any other value leaves the designer text, even though null AgeRef is
            // coloured as group 0 above.
            if (testInformation.AgeRef.HasValue)
            {
                switch (testInformation.AgeRef.Value)
                {
                    case 0:
                        label_ageref.Text = QuareVel.Properties.PriroVel.Maus_AgeReference_1;
                        break;
                    case 1:
                        label_ageref.Text = QuareVel.Properties.PriroVel.Maus_AgeReference_2;
                        break;
                    case 2:
                        label_ageref.Text = QuareVel.Properties.PriroVel.Maus_AgeReference_3;
                        break;

                }
            }

            // The legend does not depend on the test: label_ageN takes ResultColors[N], so
            // label_age0 is red and label_age4 is green.
            label_age0.BackColor = Constants.ResultColors[0];
            label_age0.ForeColor = MausTestViewer.GetForeColorFor(label_age0.BackColor);
            label_age1.BackColor = Constants.ResultColors[1];
            label_age1.ForeColor = MausTestViewer.GetForeColorFor(label_age1.BackColor);
            label_age2.BackColor = Constants.ResultColors[2];
            label_age2.ForeColor = MausTestViewer.GetForeColorFor(label_age2.BackColor);
            label_age3.BackColor = Constants.ResultColors[3];
            label_age3.ForeColor = MausTestViewer.GetForeColorFor(label_age3.BackColor);
            label_age4.BackColor = Constants.ResultColors[4];
            label_age4.ForeColor = MausTestViewer.GetForeColorFor(label_age4.BackColor);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose, not from a
            // finaliser.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Sizes, positions and texts come from the resource file through ApplyResources. The last
        /// steps add the bands, subscribe BeforePrint and order the bands with SetChildIndex.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MausDetailSubReport));
            this.testDetailOverviewDetails = new DevExpress.XtraReports.UI.DetailBand();
            this.label_result0 = new DevExpress.XtraReports.UI.XRLabel();
            this.scoreLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.label_result1 = new DevExpress.XtraReports.UI.XRLabel();
            this.resultLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            this.tValuesLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.rawValueLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.label_age4 = new DevExpress.XtraReports.UI.XRLabel();
            this.label_age3 = new DevExpress.XtraReports.UI.XRLabel();
            this.label_age2 = new DevExpress.XtraReports.UI.XRLabel();
            this.label_age1 = new DevExpress.XtraReports.UI.XRLabel();
            this.label_age0 = new DevExpress.XtraReports.UI.XRLabel();
            this.label_ageref = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
            this.label_result5 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
            this.label_result4 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            this.label_result3 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.label_result2 = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // DetailBand
            // 
            this.DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.rawValueLabel,
            this.label_result0,
            this.resultLabel,
            this.label_result1,
            this.label_result2,
            this.xrLabel2,
            this.label_result3,
            this.xrLabel4,
            this.label_result4,
            this.xrLabel6,
            this.label_result5,
            this.xrLabel8,
            this.scoreLabel,
            this.tValuesLabel,
            this.label_ageref,
            this.label_age0,
            this.label_age1,
            this.label_age2,
            this.label_age3,
            this.label_age4,
            this.xrLabel3});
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
            // label_result0
            // 
            resources.ApplyResources(this.label_result0, "label_result0");
            this.label_result0.Name = "label_result0";
            this.label_result0.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.label_result0.StylePriority.UseFont = false;
            this.label_result0.StylePriority.UsePadding = false;
            this.label_result0.StylePriority.UseTextAlignment = false;
            // 
            // scoreLabel
            // 
            resources.ApplyResources(this.scoreLabel, "scoreLabel");
            this.scoreLabel.Name = "scoreLabel";
            this.scoreLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.scoreLabel.StylePriority.UseFont = false;
            this.scoreLabel.StylePriority.UsePadding = false;
            this.scoreLabel.StylePriority.UseTextAlignment = false;
            // 
            // label_result1
            // 
            resources.ApplyResources(this.label_result1, "label_result1");
            this.label_result1.Name = "label_result1";
            this.label_result1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.label_result1.StylePriority.UseFont = false;
            this.label_result1.StylePriority.UsePadding = false;
            this.label_result1.StylePriority.UseTextAlignment = false;
            // 
            // resultLabel
            // 
            resources.ApplyResources(this.resultLabel, "resultLabel");
            this.resultLabel.Name = "resultLabel";
            this.resultLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.resultLabel.StylePriority.UseFont = false;
            this.resultLabel.StylePriority.UsePadding = false;
            this.resultLabel.StylePriority.UseTextAlignment = false;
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
            // xrLabel3
            // 
            resources.ApplyResources(this.xrLabel3, "xrLabel3");
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.StylePriority.UsePadding = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            // 
            // tValuesLabel
            // 
            resources.ApplyResources(this.tValuesLabel, "tValuesLabel");
            this.tValuesLabel.Name = "tValuesLabel";
            this.tValuesLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.tValuesLabel.StylePriority.UseFont = false;
            this.tValuesLabel.StylePriority.UsePadding = false;
            this.tValuesLabel.StylePriority.UseTextAlignment = false;
            // 
            // rawValueLabel
            // 
            resources.ApplyResources(this.rawValueLabel, "rawValueLabel");
            this.rawValueLabel.Name = "rawValueLabel";
            this.rawValueLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.rawValueLabel.StylePriority.UseFont = false;
            this.rawValueLabel.StylePriority.UsePadding = false;
            this.rawValueLabel.StylePriority.UseTextAlignment = false;
            // 
            // label_age4
            // 
            resources.ApplyResources(this.label_age4, "label_age4");
            this.label_age4.Name = "label_age4";
            this.label_age4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.label_age4.StylePriority.UsePadding = false;
            this.label_age4.StylePriority.UseTextAlignment = false;
            // 
            // label_age3
            // 
            resources.ApplyResources(this.label_age3, "label_age3");
            this.label_age3.Name = "label_age3";
            this.label_age3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.label_age3.StylePriority.UsePadding = false;
            this.label_age3.StylePriority.UseTextAlignment = false;
            // 
            // label_age2
            // 
            resources.ApplyResources(this.label_age2, "label_age2");
            this.label_age2.Name = "label_age2";
            this.label_age2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.label_age2.StylePriority.UsePadding = false;
            this.label_age2.StylePriority.UseTextAlignment = false;
            // 
            // label_age1
            // 
            resources.ApplyResources(this.label_age1, "label_age1");
            this.label_age1.Name = "label_age1";
            this.label_age1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.label_age1.StylePriority.UsePadding = false;
            this.label_age1.StylePriority.UseTextAlignment = false;
            // 
            // label_age0
            // 
            resources.ApplyResources(this.label_age0, "label_age0");
            this.label_age0.Name = "label_age0";
            this.label_age0.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.label_age0.StylePriority.UsePadding = false;
            this.label_age0.StylePriority.UseTextAlignment = false;
            // 
            // label_ageref
            // 
            resources.ApplyResources(this.label_ageref, "label_ageref");
            this.label_ageref.Name = "label_ageref";
            this.label_ageref.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.label_ageref.StylePriority.UseFont = false;
            this.label_ageref.StylePriority.UsePadding = false;
            this.label_ageref.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel8
            // 
            resources.ApplyResources(this.xrLabel8, "xrLabel8");
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.xrLabel8.StylePriority.UseFont = false;
            this.xrLabel8.StylePriority.UsePadding = false;
            this.xrLabel8.StylePriority.UseTextAlignment = false;
            // 
            // label_result5
            // 
            resources.ApplyResources(this.label_result5, "label_result5");
            this.label_result5.Name = "label_result5";
            this.label_result5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.label_result5.StylePriority.UseFont = false;
            this.label_result5.StylePriority.UsePadding = false;
            this.label_result5.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel6
            // 
            resources.ApplyResources(this.xrLabel6, "xrLabel6");
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.xrLabel6.StylePriority.UseFont = false;
            this.xrLabel6.StylePriority.UsePadding = false;
            this.xrLabel6.StylePriority.UseTextAlignment = false;
            // 
            // label_result4
            // 
            resources.ApplyResources(this.label_result4, "label_result4");
            this.label_result4.Name = "label_result4";
            this.label_result4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.label_result4.StylePriority.UseFont = false;
            this.label_result4.StylePriority.UsePadding = false;
            this.label_result4.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel4
            // 
            resources.ApplyResources(this.xrLabel4, "xrLabel4");
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.xrLabel4.StylePriority.UseFont = false;
            this.xrLabel4.StylePriority.UsePadding = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            // 
            // label_result3
            // 
            resources.ApplyResources(this.label_result3, "label_result3");
            this.label_result3.Name = "label_result3";
            this.label_result3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.label_result3.StylePriority.UseFont = false;
            this.label_result3.StylePriority.UsePadding = false;
            this.label_result3.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel2
            // 
            resources.ApplyResources(this.xrLabel2, "xrLabel2");
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UsePadding = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            // 
            // label_result2
            // 
            resources.ApplyResources(this.label_result2, "label_result2");
            this.label_result2.Name = "label_result2";
            this.label_result2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.label_result2.StylePriority.UseFont = false;
            this.label_result2.StylePriority.UsePadding = false;
            this.label_result2.StylePriority.UseTextAlignment = false;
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
            // MausDetailSubReport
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
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.OnMausDetailSubSubReportBeforePrint);
            this.Controls.SetChildIndex(this.GroupFooter1, 0);
            this.Controls.SetChildIndex(this.GroupHeader1, 0);
            this.Controls.SetChildIndex(this.PageHeader, 0);
            this.Controls.SetChildIndex(this.BottomMargin, 0);
            this.Controls.SetChildIndex(this.TopMargin, 0);
            this.Controls.SetChildIndex(this.DetailBand, 0);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        #endregion

        private DevExpress.XtraReports.UI.DetailBand testDetailOverviewDetails;
        private TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        private PageHeaderBand PageHeader;
        private XRLabel xrLabel1;
        private XRLabel resultLabel;
        /// <summary>
        /// label_result0 to label_result5 show scores 0 to 5 in order; FillFields sets them by
        /// name, so each label must stay paired with its score index.
        /// </summary>
        private XRLabel label_result0;
        private XRLabel scoreLabel;
        private XRLabel label_result1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel8;
        private DevExpress.XtraReports.UI.XRLabel label_result5;
        private DevExpress.XtraReports.UI.XRLabel xrLabel6;
        private DevExpress.XtraReports.UI.XRLabel label_result4;
        private DevExpress.XtraReports.UI.XRLabel xrLabel4;
        private DevExpress.XtraReports.UI.XRLabel label_result3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel label_result2;
        private DevExpress.XtraReports.UI.XRLabel label_ageref;
        private DevExpress.XtraReports.UI.XRLabel label_age4;
        private DevExpress.XtraReports.UI.XRLabel label_age3;
        private DevExpress.XtraReports.UI.XRLabel label_age2;
        private DevExpress.XtraReports.UI.XRLabel label_age1;
        /// <summary>
        /// label_age0 to label_age4 form the colour legend, one per entry of
        /// Constants.ResultColors.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel label_age0;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.XRLabel tValuesLabel;
        private DevExpress.XtraReports.UI.XRLabel rawValueLabel;
        /// <summary>
        /// Both bands are listed in Bands in InitializeComponent.
        /// </summary>
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;
    }
}
