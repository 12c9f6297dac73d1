namespace QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports.SubPatientReports
{
    using System.ComponentModel;
    using DevExpress.XtraReports.UI;

    /// <summary>
    /// SubReport that is designed to display patient details in the page header of a larger report.
    /// </summary>
    public partial class PatientPageHeader
    {
        #region Private Fields

        private IContainer components = null;
        private DevExpress.XtraReports.UI.XRLabel xrLabelPatientID;
        private DevExpress.XtraReports.UI.XRLabel xrLabelPatientPatientRecordNumber;
        private DevExpress.XtraReports.UI.XRLabel xrLabelPatientName;
        private DevExpress.XtraReports.UI.XRLabel xrLabelPatientContactFullName;
        private DevExpress.XtraReports.UI.XRPictureBox logoPictureBox;
        private DevExpress.XtraReports.UI.XRLabel xrReportHeaderRightSideTests;
        private DevExpress.XtraReports.UI.XRLabel xrReportHeaderLeftSideTests;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;
        private DevExpress.XtraReports.UI.XRLine xrLine1;

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code.

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(PatientPageHeader));
            xrLabelPatientID = new DevExpress.XtraReports.UI.XRLabel();
            xrLabelPatientPatientRecordNumber = new DevExpress.XtraReports.UI.XRLabel();
            xrLabelPatientName = new DevExpress.XtraReports.UI.XRLabel();
            xrLabelPatientContactFullName = new DevExpress.XtraReports.UI.XRLabel();
            logoPictureBox = new DevExpress.XtraReports.UI.XRPictureBox();
            xrReportHeaderRightSideTests = new DevExpress.XtraReports.UI.XRLabel();
            xrReportHeaderLeftSideTests = new DevExpress.XtraReports.UI.XRLabel();
            GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // DetailBand
            // 
            this.DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabelPatientID,
            this.xrLabelPatientPatientRecordNumber,
            this.xrLabelPatientContactFullName,
            this.xrLabelPatientName,
            this.logoPictureBox});
            resources.ApplyResources(DetailBand, "DetailBand");
            // 
            // TopMargin
            // 
            resources.ApplyResources(TopMargin, "TopMargin");
            // 
            // BottomMargin
            // 
            resources.ApplyResources(BottomMargin, "BottomMargin");
            // 
            // xrLabelPatientID
            // 
            resources.ApplyResources(this.xrLabelPatientID, "xrLabelPatientID");
            this.xrLabelPatientID.Name = "xrLabelPatientID";
            this.xrLabelPatientID.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelPatientID.StylePriority.UseTextAlignment = false;
            // 
            // xrLabelPatientPatientRecordNumber
            // 
            resources.ApplyResources(this.xrLabelPatientPatientRecordNumber, "xrLabelPatientPatientRecordNumber");
            this.xrLabelPatientPatientRecordNumber.Name = "xrLabelPatientPatientRecordNumber";
            this.xrLabelPatientPatientRecordNumber.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelPatientPatientRecordNumber.StylePriority.UseFont = false;
            // 
            // xrLabelPatientName
            // 
            resources.ApplyResources(this.xrLabelPatientName, "xrLabelPatientName");
            this.xrLabelPatientName.Name = "xrLabelPatientName";
            this.xrLabelPatientName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelPatientName.StylePriority.UseTextAlignment = false;
            // 
            // xrLabelPatientContactFullName
            // 
            resources.ApplyResources(this.xrLabelPatientContactFullName, "xrLabelPatientContactFullName");
            this.xrLabelPatientContactFullName.Name = "xrLabelPatientContactFullName";
            this.xrLabelPatientContactFullName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelPatientContactFullName.StylePriority.UseFont = false;
            // 
            // logoPictureBox
            // 
            resources.ApplyResources(this.logoPictureBox, "logoPictureBox");
            this.logoPictureBox.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.logoPictureBox.Name = "logoPictureBox";
            this.logoPictureBox.StylePriority.UseBorderColor = false;
            this.logoPictureBox.StylePriority.UseBorders = false;
            // 
            // xrReportHeaderRightSideTests
            // 
            resources.ApplyResources(this.xrReportHeaderRightSideTests, "xrReportHeaderRightSideTests");
            this.xrReportHeaderRightSideTests.Name = "xrReportHeaderRightSideTests";
            this.xrReportHeaderRightSideTests.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrReportHeaderRightSideTests.StylePriority.UseFont = false;
            this.xrReportHeaderRightSideTests.StylePriority.UseForeColor = false;
            this.xrReportHeaderRightSideTests.StylePriority.UseTextAlignment = false;
            // 
            // xrReportHeaderLeftSideTests
            // 
            resources.ApplyResources(this.xrReportHeaderLeftSideTests, "xrReportHeaderLeftSideTests");
            this.xrReportHeaderLeftSideTests.Name = "xrReportHeaderLeftSideTests";
            this.xrReportHeaderLeftSideTests.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrReportHeaderLeftSideTests.StylePriority.UseFont = false;
            this.xrReportHeaderLeftSideTests.StylePriority.UseForeColor = false;
            this.xrReportHeaderLeftSideTests.StylePriority.UseTextAlignment = false;
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrReportHeaderRightSideTests,
            this.xrReportHeaderLeftSideTests,
            this.xrLine1});
            resources.ApplyResources(this.GroupFooter1, "GroupFooter1");
            this.GroupFooter1.Name = "GroupFooter1";
            // 
            // xrLine1
            // 
            resources.ApplyResources(this.xrLine1, "xrLine1");
            this.xrLine1.Name = "xrLine1";
            // 
            // PatientPageHeader
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailBand,
            this.TopMargin,
            this.BottomMargin,
            this.GroupFooter1});
            resources.ApplyResources(this, "$this");
            this.Version = "13.2";
            this.Controls.SetChildIndex(this.GroupFooter1, 0);
            this.Controls.SetChildIndex(this.BottomMargin, 0);
            this.Controls.SetChildIndex(this.TopMargin, 0);
            this.Controls.SetChildIndex(this.DetailBand, 0);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
