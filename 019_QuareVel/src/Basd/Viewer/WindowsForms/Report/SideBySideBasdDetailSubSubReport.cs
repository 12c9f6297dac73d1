/*
 * Fills one test's details into a side-by-side report section just before it prints. The
 * constructor builds the layout from embedded resources and then widens the header label to the
 * shared side-by-side width. The BeforePrint handler, wired in InitializeComponent, reads the base
 * class's TestDetailInformation and, if it is a BasdTestInformation, passes it to FillFields.
 * FillFields writes the header through ReportHelper, prepares values with BasdHelper, and passes
 * each value label to BasdDetailSubReport.SetTextOrHide.
 */
using System;
using System.ComponentModel;
using System.Drawing.Printing;

using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Parameters;

using QuareVel.PatientManagement;
using QuareVel.UserInterface.WindowsForms.Reports;

namespace QuareVel.Basd.Viewer.WindowsForms.Report
{
    public class SideBySideBasdDetailSubSubReport : XtraSideBySideTestReportBase
    {
        private IContainer components = null;
        private DevExpress.XtraReports.UI.DetailBand testDetailOverviewDetails;
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        private DevExpress.XtraReports.UI.XRLabel xrSideBySideReportHeaderLabel;
        private DevExpress.XtraReports.UI.XRLabel testModeLabel;
        private DevExpress.XtraReports.UI.XRLabel testModeValue;
        private DevExpress.XtraReports.UI.XRLabel presentationLabel;
        private DevExpress.XtraReports.UI.XRLabel presentationValue;
        private DevExpress.XtraReports.UI.XRLabel levelLabel;
        private DevExpress.XtraReports.UI.XRLabel levelValue;
        private DevExpress.XtraReports.UI.XRLabel frequencyLabel;
        private DevExpress.XtraReports.UI.XRLabel frequencyValue;
        private DevExpress.XtraReports.UI.XRLabel trialsLabel;
        private DevExpress.XtraReports.UI.XRLabel trialsValue;
        private DevExpress.XtraReports.UI.XRLabel reversalsLabel;
        private DevExpress.XtraReports.UI.XRLabel reversalsValue;
        private DevExpress.XtraReports.UI.XRLabel resultLabel;
        private DevExpress.XtraReports.UI.XRLabel resultValue;

        public SideBySideBasdDetailSubSubReport()
        {
            InitializeComponent();

            // This runs after InitializeComponent so that the size loaded from resources does not
            // replace this width.
            xrSideBySideReportHeaderLabel.WidthF = ReportHelper.SideBySideReportWidth;
        }

        private void OnBasdDetailSubSubReportBeforePrint(object sender, PrintEventArgs e)
        {
            // The "as" cast gives null for a null or any other information type, and the section
            // then prints with its designer text unchanged.
            BasdTestInformation testInformation = TestDetailInformation as BasdTestInformation;

            if (testInformation == null)
            {
                return;
            }

            FillFields(testInformation);
        }

        private void FillFields(BasdTestInformation testInformation)
        {
            if(testInformation == null)
            {
                return;
            }

            ReportHelper.ApplySideBySideHeader(
                xrSideBySideReportHeaderLabel,
                testInformation.TestName,
                testInformation.TestTimeStamp,
                testInformation.Ear,
                testInformation.TestResult,
                testInformation.TransducerTypeList,
                testInformation.TransducerSerialNumberList);

            // The header is written from the raw test information, while the value rows use the
            // BasdResult prepared from that same object.
            BasdHelper.BasdResult result = BasdHelper.PrepareResult(testInformation);

            // Frequency, trials and reversals also pass their caption label, while test mode,
            // presentation, level and result pass null.
            BasdDetailSubReport.SetTextOrHide(testModeValue, result.TestMode, null);
            BasdDetailSubReport.SetTextOrHide(presentationValue, result.Presentation, null);
            BasdDetailSubReport.SetTextOrHide(levelValue, result.Level, null);
            BasdDetailSubReport.SetTextOrHide(resultValue, result.Result, null);
            BasdDetailSubReport.SetTextOrHide(frequencyValue, result.Frequency, frequencyLabel);
            BasdDetailSubReport.SetTextOrHide(trialsValue, result.Trials, trialsLabel);
            BasdDetailSubReport.SetTextOrHide(reversalsValue, result.Reversals, reversalsLabel);
        }

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Places all fifteen labels on the base DetailBand with KeepTogether set, adds the base
        /// bands to Bands, and registers the BeforePrint handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SideBySideBasdDetailSubSubReport));
            this.testDetailOverviewDetails = new DevExpress.XtraReports.UI.DetailBand();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.xrSideBySideReportHeaderLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.testModeLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.testModeValue = new DevExpress.XtraReports.UI.XRLabel();
            this.presentationLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.presentationValue = new DevExpress.XtraReports.UI.XRLabel();
            this.levelLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.levelValue = new DevExpress.XtraReports.UI.XRLabel();
            this.frequencyLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.frequencyValue = new DevExpress.XtraReports.UI.XRLabel();
            this.trialsLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.trialsValue = new DevExpress.XtraReports.UI.XRLabel();
            this.reversalsLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.reversalsValue = new DevExpress.XtraReports.UI.XRLabel();
            this.resultLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.resultValue = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // DetailBand
            // 
            this.DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrSideBySideReportHeaderLabel,
            this.testModeLabel,
            this.presentationLabel,
            this.levelLabel,
            this.frequencyLabel,
            this.trialsLabel,
            this.reversalsLabel,
            this.resultLabel,
            this.testModeValue,
            this.presentationValue,
            this.levelValue,
            this.frequencyValue,
            this.trialsValue,
            this.reversalsValue,
            this.resultValue});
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
            // xrSideBySideReportHeaderLabel
            // 
            resources.ApplyResources(this.xrSideBySideReportHeaderLabel, "xrSideBySideReportHeaderLabel");
            this.xrSideBySideReportHeaderLabel.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrSideBySideReportHeaderLabel.Multiline = true;
            this.xrSideBySideReportHeaderLabel.Name = "xrSideBySideReportHeaderLabel";
            this.xrSideBySideReportHeaderLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrSideBySideReportHeaderLabel.StylePriority.UseBackColor = false;
            this.xrSideBySideReportHeaderLabel.StylePriority.UseBorders = false;
            this.xrSideBySideReportHeaderLabel.StylePriority.UseFont = false;
            this.xrSideBySideReportHeaderLabel.StylePriority.UsePadding = false;
            this.xrSideBySideReportHeaderLabel.StylePriority.UseTextAlignment = false;
            // 
            // testModeLabel
            // 
            resources.ApplyResources(this.testModeLabel, "testModeLabel");
            this.testModeLabel.Name = "testModeLabel";
            this.testModeLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 3, 0, 100F);
            this.testModeLabel.StylePriority.UseFont = false;
            this.testModeLabel.StylePriority.UsePadding = false;
            // 
            // testModeValue
            // 
            resources.ApplyResources(this.testModeValue, "testModeValue");
            this.testModeValue.Name = "testModeValue";
            this.testModeValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.testModeValue.StylePriority.UseFont = false;
            // 
            // presentationLabel
            // 
            resources.ApplyResources(this.presentationLabel, "presentationLabel");
            this.presentationLabel.Name = "presentationLabel";
            this.presentationLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 3, 0, 100F);
            this.presentationLabel.StylePriority.UseFont = false;
            this.presentationLabel.StylePriority.UsePadding = false;
            // 
            // presentationValue
            // 
            resources.ApplyResources(this.presentationValue, "presentationValue");
            this.presentationValue.Name = "presentationValue";
            this.presentationValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.presentationValue.StylePriority.UseFont = false;
            // 
            // levelLabel
            // 
            resources.ApplyResources(this.levelLabel, "levelLabel");
            this.levelLabel.Name = "levelLabel";
            this.levelLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 3, 0, 100F);
            this.levelLabel.StylePriority.UseFont = false;
            this.levelLabel.StylePriority.UsePadding = false;
            // 
            // levelValue
            // 
            resources.ApplyResources(this.levelValue, "levelValue");
            this.levelValue.Name = "levelValue";
            this.levelValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.levelValue.StylePriority.UseFont = false;
            // 
            // frequencyLabel
            // 
            resources.ApplyResources(this.frequencyLabel, "frequencyLabel");
            this.frequencyLabel.Name = "frequencyLabel";
            this.frequencyLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 3, 0, 100F);
            this.frequencyLabel.StylePriority.UseFont = false;
            this.frequencyLabel.StylePriority.UsePadding = false;
            // 
            // frequencyValue
            // 
            resources.ApplyResources(this.frequencyValue, "frequencyValue");
            this.frequencyValue.Name = "frequencyValue";
            this.frequencyValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.frequencyValue.StylePriority.UseFont = false;
            // 
            // trialsLabel
            // 
            resources.ApplyResources(this.trialsLabel, "trialsLabel");
            this.trialsLabel.Name = "trialsLabel";
            this.trialsLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 3, 0, 100F);
            this.trialsLabel.StylePriority.UseFont = false;
            this.trialsLabel.StylePriority.UsePadding = false;
            // 
            // trialsValue
            // 
            resources.ApplyResources(this.trialsValue, "trialsValue");
            this.trialsValue.Name = "trialsValue";
            this.trialsValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.trialsValue.StylePriority.UseFont = false;
            // 
            // reversalsLabel
            // 
            resources.ApplyResources(this.reversalsLabel, "reversalsLabel");
            this.reversalsLabel.Name = "reversalsLabel";
            this.reversalsLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 3, 0, 100F);
            this.reversalsLabel.StylePriority.UseFont = false;
            this.reversalsLabel.StylePriority.UsePadding = false;
            // 
            // reversalsValue
            // 
            resources.ApplyResources(this.reversalsValue, "reversalsValue");
            this.reversalsValue.Name = "reversalsValue";
            this.reversalsValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.reversalsValue.StylePriority.UseFont = false;
            // 
            // resultLabel
            // 
            resources.ApplyResources(this.resultLabel, "resultLabel");
            this.resultLabel.Name = "resultLabel";
            this.resultLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 3, 0, 100F);
            this.resultLabel.StylePriority.UseFont = false;
            this.resultLabel.StylePriority.UsePadding = false;
            // 
            // resultValue
            // 
            resources.ApplyResources(this.resultValue, "resultValue");
            this.resultValue.Name = "resultValue";
            this.resultValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.resultValue.StylePriority.UseFont = false;
            // 
            // SideBySideBasdDetailSubSubReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailBand,
            this.TopMargin,
            this.BottomMargin});
            resources.ApplyResources(this, "$this");
            this.Version = "13.2";
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.OnBasdDetailSubSubReportBeforePrint);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion
    }
}
