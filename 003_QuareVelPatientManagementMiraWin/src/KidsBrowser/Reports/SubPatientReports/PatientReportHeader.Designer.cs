namespace QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports.SubPatientReports
{
    partial class PatientReportHeader
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PatientReportHeader));
            this.xrLabelPatientID = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelPatientPatientRecordNumber = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelPatientName = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelPatientContactFullName = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelPatientDOB = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelPatientContactDateOfBirth = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelGender = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelPatientContactGender = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel10 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel12 = new DevExpress.XtraReports.UI.XRLabel();
            this.logoPictureBox = new DevExpress.XtraReports.UI.XRPictureBox();
            this.xrHospitalAddress = new DevExpress.XtraReports.UI.XRLabel();
            this.xrCommentLine1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrCommentLine2 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrCommentPreviewLine = new DevExpress.XtraReports.UI.XRLabel();
            this.xrReportHeaderCaregiverName = new DevExpress.XtraReports.UI.XRLabel();
            this.xrReportHeaderCaregiverContactPrimaryAddress1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrReportHeaderCaregiverContactPrimaryAddressCity = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            this.xrReportHeaderLeftSideTests = new DevExpress.XtraReports.UI.XRLabel();
            this.xrReportHeaderRightSideTests = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // DetailBand
            // 
            this.DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrReportHeaderCaregiverName,
            this.xrReportHeaderCaregiverContactPrimaryAddress1,
            this.xrReportHeaderCaregiverContactPrimaryAddressCity,
            this.xrLabelPatientID,
            this.xrLabelPatientPatientRecordNumber,
            this.xrLabelPatientContactFullName,
            this.xrLabelPatientName,
            this.xrLabelPatientContactDateOfBirth,
            this.xrLabelPatientDOB,
            this.xrLabelPatientContactGender,
            this.xrLabelGender,
            this.logoPictureBox,
            this.xrHospitalAddress,
            this.xrLabel10,
            this.xrLabel12,
            this.xrCommentPreviewLine,
            this.xrCommentLine1,
            this.xrCommentLine2});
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
            // xrLabelPatientID
            // 
            resources.ApplyResources(this.xrLabelPatientID, "xrLabelPatientID");
            this.xrLabelPatientID.Name = "xrLabelPatientID";
            this.xrLabelPatientID.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelPatientID.StylePriority.UseFont = false;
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
            this.xrLabelPatientName.StylePriority.UseFont = false;
            this.xrLabelPatientName.StylePriority.UseTextAlignment = false;
            // 
            // xrLabelPatientContactFullName
            // 
            resources.ApplyResources(this.xrLabelPatientContactFullName, "xrLabelPatientContactFullName");
            this.xrLabelPatientContactFullName.Name = "xrLabelPatientContactFullName";
            this.xrLabelPatientContactFullName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelPatientContactFullName.StylePriority.UseFont = false;
            // 
            // xrLabelPatientDOB
            // 
            resources.ApplyResources(this.xrLabelPatientDOB, "xrLabelPatientDOB");
            this.xrLabelPatientDOB.Name = "xrLabelPatientDOB";
            this.xrLabelPatientDOB.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelPatientDOB.StylePriority.UseFont = false;
            this.xrLabelPatientDOB.StylePriority.UseTextAlignment = false;
            // 
            // xrLabelPatientContactDateOfBirth
            // 
            resources.ApplyResources(this.xrLabelPatientContactDateOfBirth, "xrLabelPatientContactDateOfBirth");
            this.xrLabelPatientContactDateOfBirth.Name = "xrLabelPatientContactDateOfBirth";
            this.xrLabelPatientContactDateOfBirth.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelPatientContactDateOfBirth.StylePriority.UseFont = false;
            // 
            // xrLabelGender
            // 
            resources.ApplyResources(this.xrLabelGender, "xrLabelGender");
            this.xrLabelGender.Name = "xrLabelGender";
            this.xrLabelGender.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelGender.StylePriority.UseFont = false;
            this.xrLabelGender.StylePriority.UseTextAlignment = false;
            // 
            // xrLabelPatientContactGender
            // 
            resources.ApplyResources(this.xrLabelPatientContactGender, "xrLabelPatientContactGender");
            this.xrLabelPatientContactGender.Name = "xrLabelPatientContactGender";
            this.xrLabelPatientContactGender.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelPatientContactGender.StylePriority.UseFont = false;
            // 
            // xrLabel10
            // 
            resources.ApplyResources(this.xrLabel10, "xrLabel10");
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel10.StylePriority.UseFont = false;
            this.xrLabel10.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel12
            // 
            this.xrLabel12.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.xrLabel12.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(this.xrLabel12, "xrLabel12");
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel12.StylePriority.UseBorderDashStyle = false;
            this.xrLabel12.StylePriority.UseBorders = false;
            this.xrLabel12.StylePriority.UseFont = false;
            // 
            // logoPictureBox
            // 
            resources.ApplyResources(this.logoPictureBox, "logoPictureBox");
            this.logoPictureBox.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.logoPictureBox.Name = "logoPictureBox";
            this.logoPictureBox.StylePriority.UseBorderColor = false;
            this.logoPictureBox.StylePriority.UseBorders = false;
            // 
            // xrHospitalAddress
            // 
            this.xrHospitalAddress.CanShrink = true;
            resources.ApplyResources(this.xrHospitalAddress, "xrHospitalAddress");
            this.xrHospitalAddress.Name = "xrHospitalAddress";
            this.xrHospitalAddress.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrHospitalAddress.ProcessNullValues = DevExpress.XtraReports.UI.ValueSuppressType.SuppressAndShrink;
            this.xrHospitalAddress.StylePriority.UseFont = false;
            this.xrHospitalAddress.StylePriority.UseTextAlignment = false;
            // 
            // xrCommentLine1
            // 
            this.xrCommentLine1.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.xrCommentLine1.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(this.xrCommentLine1, "xrCommentLine1");
            this.xrCommentLine1.Name = "xrCommentLine1";
            this.xrCommentLine1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrCommentLine1.StylePriority.UseBorderDashStyle = false;
            this.xrCommentLine1.StylePriority.UseBorders = false;
            this.xrCommentLine1.StylePriority.UseFont = false;
            // 
            // xrCommentLine2
            // 
            this.xrCommentLine2.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.xrCommentLine2.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(this.xrCommentLine2, "xrCommentLine2");
            this.xrCommentLine2.Name = "xrCommentLine2";
            this.xrCommentLine2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrCommentLine2.StylePriority.UseBorderDashStyle = false;
            this.xrCommentLine2.StylePriority.UseBorders = false;
            this.xrCommentLine2.StylePriority.UseFont = false;
            // 
            // xrCommentPreviewLine
            // 
            this.xrCommentPreviewLine.CanShrink = true;
            resources.ApplyResources(this.xrCommentPreviewLine, "xrCommentPreviewLine");
            this.xrCommentPreviewLine.Multiline = true;
            this.xrCommentPreviewLine.Name = "xrCommentPreviewLine";
            this.xrCommentPreviewLine.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrCommentPreviewLine.StylePriority.UseFont = false;
            this.xrCommentPreviewLine.StylePriority.UseTextAlignment = false;
            // 
            // xrReportHeaderCaregiverName
            // 
            this.xrReportHeaderCaregiverName.CanShrink = true;
            resources.ApplyResources(this.xrReportHeaderCaregiverName, "xrReportHeaderCaregiverName");
            this.xrReportHeaderCaregiverName.Name = "xrReportHeaderCaregiverName";
            this.xrReportHeaderCaregiverName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrReportHeaderCaregiverName.ProcessNullValues = DevExpress.XtraReports.UI.ValueSuppressType.SuppressAndShrink;
            this.xrReportHeaderCaregiverName.StylePriority.UseFont = false;
            this.xrReportHeaderCaregiverName.StylePriority.UseTextAlignment = false;
            // 
            // xrReportHeaderCaregiverContactPrimaryAddress1
            // 
            this.xrReportHeaderCaregiverContactPrimaryAddress1.CanShrink = true;
            resources.ApplyResources(this.xrReportHeaderCaregiverContactPrimaryAddress1, "xrReportHeaderCaregiverContactPrimaryAddress1");
            this.xrReportHeaderCaregiverContactPrimaryAddress1.Name = "xrReportHeaderCaregiverContactPrimaryAddress1";
            this.xrReportHeaderCaregiverContactPrimaryAddress1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrReportHeaderCaregiverContactPrimaryAddress1.ProcessNullValues = DevExpress.XtraReports.UI.ValueSuppressType.SuppressAndShrink;
            this.xrReportHeaderCaregiverContactPrimaryAddress1.StylePriority.UseFont = false;
            this.xrReportHeaderCaregiverContactPrimaryAddress1.StylePriority.UseTextAlignment = false;
            // 
            // xrReportHeaderCaregiverContactPrimaryAddressCity
            // 
            this.xrReportHeaderCaregiverContactPrimaryAddressCity.CanShrink = true;
            resources.ApplyResources(this.xrReportHeaderCaregiverContactPrimaryAddressCity, "xrReportHeaderCaregiverContactPrimaryAddressCity");
            this.xrReportHeaderCaregiverContactPrimaryAddressCity.Name = "xrReportHeaderCaregiverContactPrimaryAddressCity";
            this.xrReportHeaderCaregiverContactPrimaryAddressCity.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrReportHeaderCaregiverContactPrimaryAddressCity.ProcessNullValues = DevExpress.XtraReports.UI.ValueSuppressType.SuppressAndShrink;
            this.xrReportHeaderCaregiverContactPrimaryAddressCity.StylePriority.UseFont = false;
            this.xrReportHeaderCaregiverContactPrimaryAddressCity.StylePriority.UseTextAlignment = false;
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLine1,
            this.xrReportHeaderLeftSideTests,
            this.xrReportHeaderRightSideTests});
            resources.ApplyResources(this.GroupFooter1, "GroupFooter1");
            this.GroupFooter1.Name = "GroupFooter1";
            // 
            // xrLine1
            // 
            resources.ApplyResources(this.xrLine1, "xrLine1");
            this.xrLine1.Name = "xrLine1";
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
            // xrReportHeaderRightSideTests
            // 
            resources.ApplyResources(this.xrReportHeaderRightSideTests, "xrReportHeaderRightSideTests");
            this.xrReportHeaderRightSideTests.Name = "xrReportHeaderRightSideTests";
            this.xrReportHeaderRightSideTests.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrReportHeaderRightSideTests.StylePriority.UseFont = false;
            this.xrReportHeaderRightSideTests.StylePriority.UseForeColor = false;
            this.xrReportHeaderRightSideTests.StylePriority.UseTextAlignment = false;
            // 
            // PatientReportHeader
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

        private DevExpress.XtraReports.UI.XRLabel xrLabelPatientID;
        private DevExpress.XtraReports.UI.XRLabel xrLabelPatientPatientRecordNumber;
        private DevExpress.XtraReports.UI.XRLabel xrLabelPatientName;
        private DevExpress.XtraReports.UI.XRLabel xrLabelPatientContactFullName;
        private DevExpress.XtraReports.UI.XRLabel xrLabelPatientDOB;
        private DevExpress.XtraReports.UI.XRLabel xrLabelPatientContactDateOfBirth;
        private DevExpress.XtraReports.UI.XRLabel xrLabelGender;
        private DevExpress.XtraReports.UI.XRLabel xrLabelPatientContactGender;
        private DevExpress.XtraReports.UI.XRLabel xrLabel10;
        private DevExpress.XtraReports.UI.XRLabel xrLabel12;
        private DevExpress.XtraReports.UI.XRPictureBox logoPictureBox;
        private DevExpress.XtraReports.UI.XRLabel xrHospitalAddress;
        private DevExpress.XtraReports.UI.XRLabel xrCommentLine1;
        private DevExpress.XtraReports.UI.XRLabel xrCommentLine2;
        private DevExpress.XtraReports.UI.XRLabel xrCommentPreviewLine;
        private DevExpress.XtraReports.UI.XRLabel xrReportHeaderCaregiverName;
        private DevExpress.XtraReports.UI.XRLabel xrReportHeaderCaregiverContactPrimaryAddress1;
        private DevExpress.XtraReports.UI.XRLabel xrReportHeaderCaregiverContactPrimaryAddressCity;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;
        private DevExpress.XtraReports.UI.XRLabel xrReportHeaderRightSideTests;
        private DevExpress.XtraReports.UI.XRLabel xrReportHeaderLeftSideTests;
        private DevExpress.XtraReports.UI.XRLine xrLine1;
    }
}
