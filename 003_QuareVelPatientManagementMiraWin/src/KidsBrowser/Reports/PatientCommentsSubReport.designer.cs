namespace QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports
{
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraReports.UI;
    using QuareVel.UserInterface;
    using QuareVel.UserInterface.WindowsForms.Reports;

    public class PatientCommentsSubReport : ReportBase
    {
        private readonly XrBindingHelper<Comment> _commentBindingHelper;

        private IContainer components;

        private GroupHeaderBand GroupHeader1;
        private XRTable xrTableCommentHeader;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCellCommentCreatedHeader;
        private XRTableCell xrTableCellCommentHeader;
        private XRTableCell xrTableCellCreatedByHeader;
        private XRTable xrTable3;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCellCommentCreated;
        private XRTableCell xrTableCellComment;
        private XRTableCell xrExaminerCell;

        public PatientCommentsSubReport()
        {
            InitializeComponent();

            _commentBindingHelper = new XrBindingHelper<Comment>();
            _commentBindingHelper.AddText(xrTableCellCommentCreated, c => c.CreationDate);
            _commentBindingHelper.AddText(xrTableCellComment, c => c.Text);
            _commentBindingHelper.AddText(xrExaminerCell, c => c.Examiner);

            BeforePrint += OnBeforePrint;
        }

        private void OnBeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var patient = GetPrintParameterValue<Patient>(Signatures.PrintParameterPatient);
            if (patient == null)
            {
                return;
            }

            bool hidePatientData = false;
            var hidePatientDataParameter = GetPrintParameter(Signatures.PrintParameterHidePatientDemographics);
            if (hidePatientDataParameter?.Value is bool)
            {
                hidePatientData = (bool)hidePatientDataParameter.Value;
            }

            if (hidePatientData)
            {
                _commentBindingHelper.RemoveBinding(xrExaminerCell);
            }

            if (patient.Comments != null && patient.Comments.Any())
            {
                var patientBindingSource = new BindingSource() {DataSource = patient, DataMember = "Comments"};

                DataSource = patientBindingSource;
                _commentBindingHelper.ApplyDataSource(patientBindingSource);
            }
            else
            {
                Visible = false;
            }
        }

        public static DetailReportBand CreateSubReportBand(int level, PrintParameterDictionary printParameters = null)
        {
            var detailReportBand = new DetailReportBand() {Level = level};

            var patientCommentsSubReport = new PatientCommentsSubReport() {PrintParameters = printParameters};

            var detailBand = new DetailBand() {HeightF = 10};
            detailBand.Controls.Add(new XRSubreport() {ReportSource = patientCommentsSubReport});

            detailReportBand.Controls.Add(detailBand);

            return detailReportBand;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing
                && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PatientCommentsSubReport));
            this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrTableCommentHeader = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCellCommentCreatedHeader = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellCommentHeader = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellCreatedByHeader = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTable3 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCellCommentCreated = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCellComment = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrExaminerCell = new DevExpress.XtraReports.UI.XRTableCell();
            ((System.ComponentModel.ISupportInitialize)(this.xrTableCommentHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // DetailBand
            // 
            this.DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTable3});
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
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTableCommentHeader});
            resources.ApplyResources(this.GroupHeader1, "GroupHeader1");
            this.GroupHeader1.KeepTogether = true;
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.RepeatEveryPage = true;
            // 
            // xrTableCommentHeader
            // 
            resources.ApplyResources(this.xrTableCommentHeader, "xrTableCommentHeader");
            this.xrTableCommentHeader.Name = "xrTableCommentHeader";
            this.xrTableCommentHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(4, 0, 0, 0, 100F);
            this.xrTableCommentHeader.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow2});
            this.xrTableCommentHeader.StylePriority.UseFont = false;
            this.xrTableCommentHeader.StylePriority.UsePadding = false;
            // 
            // xrTableRow2
            // 
            this.xrTableRow2.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCellCommentCreatedHeader,
            this.xrTableCellCommentHeader,
            this.xrTableCellCreatedByHeader});
            resources.ApplyResources(this.xrTableRow2, "xrTableRow2");
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.StylePriority.UseBorders = false;
            this.xrTableRow2.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCellCommentCreatedHeader
            // 
            resources.ApplyResources(this.xrTableCellCommentCreatedHeader, "xrTableCellCommentCreatedHeader");
            this.xrTableCellCommentCreatedHeader.Name = "xrTableCellCommentCreatedHeader";
            this.xrTableCellCommentCreatedHeader.StylePriority.UseFont = false;
            // 
            // xrTableCellCommentHeader
            // 
            resources.ApplyResources(this.xrTableCellCommentHeader, "xrTableCellCommentHeader");
            this.xrTableCellCommentHeader.Name = "xrTableCellCommentHeader";
            this.xrTableCellCommentHeader.StylePriority.UseFont = false;
            // 
            // xrTableCellCreatedByHeader
            // 
            this.xrTableCellCreatedByHeader.Name = "xrTableCellCreatedByHeader";
            resources.ApplyResources(this.xrTableCellCreatedByHeader, "xrTableCellCreatedByHeader");
            this.xrTableCellCreatedByHeader.StylePriority.UseFont = false;
            // 
            // xrTable3
            // 
            resources.ApplyResources(this.xrTable3, "xrTable3");
            this.xrTable3.Name = "xrTable3";
            this.xrTable3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTable3.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow3});
            this.xrTable3.StylePriority.UseFont = false;
            this.xrTable3.StylePriority.UsePadding = false;
            // 
            // xrTableRow3
            // 
            this.xrTableRow3.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCellCommentCreated,
            this.xrTableCellComment,
            this.xrExaminerCell});
            resources.ApplyResources(this.xrTableRow3, "xrTableRow3");
            this.xrTableRow3.Name = "xrTableRow3";
            this.xrTableRow3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTableRow3.StylePriority.UseBorders = false;
            this.xrTableRow3.StylePriority.UsePadding = false;
            // 
            // xrTableCellCommentCreated
            // 
            this.xrTableCellCommentCreated.Borders = DevExpress.XtraPrinting.BorderSide.None;
            resources.ApplyResources(this.xrTableCellCommentCreated, "xrTableCellCommentCreated");
            this.xrTableCellCommentCreated.Name = "xrTableCellCommentCreated";
            this.xrTableCellCommentCreated.Padding = new DevExpress.XtraPrinting.PaddingInfo(4, 0, 0, 0, 100F);
            this.xrTableCellCommentCreated.StylePriority.UseBorders = false;
            this.xrTableCellCommentCreated.StylePriority.UseFont = false;
            this.xrTableCellCommentCreated.StylePriority.UsePadding = false;
            this.xrTableCellCommentCreated.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCellComment
            // 
            this.xrTableCellComment.Borders = DevExpress.XtraPrinting.BorderSide.None;
            resources.ApplyResources(this.xrTableCellComment, "xrTableCellComment");
            this.xrTableCellComment.Name = "xrTableCellComment";
            this.xrTableCellComment.Padding = new DevExpress.XtraPrinting.PaddingInfo(4, 0, 0, 0, 100F);
            this.xrTableCellComment.StylePriority.UseBorders = false;
            this.xrTableCellComment.StylePriority.UseFont = false;
            this.xrTableCellComment.StylePriority.UsePadding = false;
            this.xrTableCellComment.StylePriority.UseTextAlignment = false;
            // 
            // xrExaminerCell
            // 
            this.xrExaminerCell.Borders = DevExpress.XtraPrinting.BorderSide.None;
            resources.ApplyResources(this.xrExaminerCell, "xrExaminerCell");
            this.xrExaminerCell.Name = "xrExaminerCell";
            this.xrExaminerCell.Padding = new DevExpress.XtraPrinting.PaddingInfo(4, 0, 0, 0, 100F);
            this.xrExaminerCell.StylePriority.UseBorders = false;
            this.xrExaminerCell.StylePriority.UseFont = false;
            this.xrExaminerCell.StylePriority.UsePadding = false;
            this.xrExaminerCell.StylePriority.UseTextAlignment = false;
            // 
            // PatientCommentsSubReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailBand,
            this.TopMargin,
            this.BottomMargin,
            this.GroupHeader1});
            resources.ApplyResources(this, "$this");
            this.Version = "13.2";
            this.Controls.SetChildIndex(this.GroupHeader1, 0);
            this.Controls.SetChildIndex(this.BottomMargin, 0);
            this.Controls.SetChildIndex(this.TopMargin, 0);
            this.Controls.SetChildIndex(this.DetailBand, 0);
            ((System.ComponentModel.ISupportInitialize)(this.xrTableCommentHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion
    }
}
