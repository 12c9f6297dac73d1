/*
 * Prints an ITestInformation's comments as a table of timestamp, text and examiner, with a header
 * row that repeats on every page. Callers set Test and AnonymizeData either directly or through
 * the two static factories, and BeforePrint reads them. At print time the report binds its cells
 * to the test's Comments collection, leaving out the examiner when anonymizing, or hides itself
 * when the test has none. CreateSubReportBand nests the report inside a parent report's detail
 * band. CreateTestCommentReport returns it as a standalone report.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.PatientManagement;

// ReSharper disable CSharpWarnings::CS1591

namespace AudiologyTest.Viewer.WindowsForms.TestCommentsReport
{
    public class TestCommentSubReport : XtraReport
    {
        private IContainer components;
        private DetailBand TestComments;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private GroupHeaderBand TestCommentsGroupHeader;
        private XRTable xrCommentDetailsTable;
        private XRTableRow xrCommentsTable;
        private XRTableCell xrCommentTimeStampCell;
        private XRTableCell xrCommentCell;
        private XRTableCell xrExaminerCell;
        private XRTable xrCommentHeaderTable;
        private XRTableRow xrCommentHeaderRow;
        private XRTableCell xrTestTimestampHeaderCell;
        private XRTableCell xrCommentDetailHeaderCell;
        private XRTableCell xrExaminerHeaderCell;

        public TestCommentSubReport()
        {
            InitializeComponent();
            BeforePrint += OnBeforePrint;
        }

        public ITestInformation Test { get; set; }

        public bool AnonymizeData { get; set; }

        private void OnBeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // With no test set, nothing is bound or hidden and the report prints as designed.
            if (Test == null)
                return;

            if (Test.HasComments)
            {
                BindTestComment(Test, AnonymizeData);
            }
            else
            {
                // Hides the report so a test without comments adds no empty table.
                Visible = false;
            }
        }

        /// <summary>
        /// Dereferences dataSource immediately, so a null argument throws. The band is returned
        /// even without comments, shrinkable and holding no subreport.
        /// </summary>
        public static DetailReportBand CreateSubReportBand(ITestInformation dataSource, int level)
        {
            var detailReportBand = new DetailReportBand
            {
                Level = level,
                CanShrink = true,
                Height = 10
            };

            if (dataSource.HasComments)
            {
                var testCommentSubreport = new TestCommentSubReport() {Test = dataSource};
                var detailBand = new DetailBand() {CanShrink = true, HeightF = 10};
                detailBand.Controls.Add(new XRSubreport() {ReportSource = testCommentSubreport});
                detailReportBand.Controls.Add(detailBand);
            }

            return detailReportBand;
        }

        /// <summary>
        /// AnonymizeData defaults to false, so the examiner is printed unless the caller asks
        /// otherwise.
        /// </summary>
        public static XtraReport CreateTestCommentReport(ITestInformation dataSource, bool anonymizeData = false)
        {
            return new TestCommentSubReport()
            {
                Test = dataSource,
                Height = 10,
                AnonymizeData = anonymizeData
            };
        }

        private void BindTestComment(ITestInformation dataSource, bool anonymizeData)
        {
            // Clearing first means a later print binds from an empty set instead of adding to
            // earlier bindings.
            DataBindings.Clear();
            xrCommentTimeStampCell.DataBindings.Clear();
            xrCommentCell.DataBindings.Clear();
            xrExaminerCell.DataBindings.Clear();

            DataSource = dataSource;
            // With this data member, the detail band repeats once per comment, and each
            // "Comments." path reads from the current comment.
            DataMember = "Comments";

            var binding1 = new XRBinding("Text", dataSource, "Comments.Text");
            var binding2 = new XRBinding("Text", dataSource, "Comments.CreationDate");
            var binding3 = new XRBinding("Text", dataSource, "Comments.Examiner");

            xrCommentTimeStampCell.DataBindings.Add(binding2);
            xrCommentCell.DataBindings.Add(binding1);
            // When anonymizing, the examiner cell gets no binding, so no examiner name reaches the
            // output.
            if (!anonymizeData)
            {
                xrExaminerCell.DataBindings.Add(binding3);
            }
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
        /// The group header is kept together and repeated on every page, so the column captions
        /// head each page of comments.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(TestCommentSubReport));
            TestComments = new DetailBand();
            xrCommentDetailsTable = new XRTable();
            xrCommentsTable = new XRTableRow();
            xrCommentTimeStampCell = new XRTableCell();
            xrCommentCell = new XRTableCell();
            xrExaminerCell = new XRTableCell();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            TestCommentsGroupHeader = new GroupHeaderBand();
            xrCommentHeaderTable = new XRTable();
            xrCommentHeaderRow = new XRTableRow();
            xrTestTimestampHeaderCell = new XRTableCell();
            xrCommentDetailHeaderCell = new XRTableCell();
            xrExaminerHeaderCell = new XRTableCell();
            ((ISupportInitialize)xrCommentDetailsTable).BeginInit();
            ((ISupportInitialize)xrCommentHeaderTable).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // TestComments
            // 
            TestComments.Controls.AddRange(new XRControl[] {xrCommentDetailsTable});
            resources.ApplyResources(TestComments, "TestComments");
            TestComments.Name = "TestComments";
            TestComments.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            TestComments.StylePriority.UseTextAlignment = false;
            // 
            // xrCommentDetailsTable
            // 
            resources.ApplyResources(xrCommentDetailsTable, "xrCommentDetailsTable");
            xrCommentDetailsTable.Name = "xrCommentDetailsTable";
            xrCommentDetailsTable.Padding = new PaddingInfo(4, 0, 0, 0, 100F);
            xrCommentDetailsTable.Rows.AddRange(new XRTableRow[] {xrCommentsTable});
            // 
            // xrCommentsTable
            // 
            xrCommentsTable.Borders = BorderSide.Bottom;
            xrCommentsTable.Cells.AddRange(new XRTableCell[] {xrCommentTimeStampCell, xrCommentCell, xrExaminerCell});
            xrCommentsTable.Name = "xrCommentsTable";
            xrCommentsTable.Padding = new PaddingInfo(0, 5, 3, 0, 100F);
            xrCommentsTable.StylePriority.UseBorders = false;
            xrCommentsTable.StylePriority.UsePadding = false;
            xrCommentsTable.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrCommentsTable, "xrCommentsTable");
            // 
            // xrCommentTimeStampCell
            // 
            xrCommentTimeStampCell.Borders = BorderSide.None;
            xrCommentTimeStampCell.Name = "xrCommentTimeStampCell";
            xrCommentTimeStampCell.Padding = new PaddingInfo(4, 0, 0, 0, 100F);
            xrCommentTimeStampCell.StylePriority.UseBorders = false;
            xrCommentTimeStampCell.StylePriority.UsePadding = false;
            xrCommentTimeStampCell.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrCommentTimeStampCell, "xrCommentTimeStampCell");
            // 
            // xrCommentCell
            // 
            xrCommentCell.Borders = BorderSide.None;
            xrCommentCell.Name = "xrCommentCell";
            xrCommentCell.Padding = new PaddingInfo(4, 0, 0, 0, 100F);
            xrCommentCell.StylePriority.UseBorders = false;
            xrCommentCell.StylePriority.UsePadding = false;
            xrCommentCell.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrCommentCell, "xrCommentCell");
            // 
            // xrExaminerCell
            // 
            xrExaminerCell.Borders = BorderSide.None;
            xrExaminerCell.Name = "xrExaminerCell";
            xrExaminerCell.Padding = new PaddingInfo(4, 0, 0, 0, 100F);
            xrExaminerCell.StylePriority.UseBorders = false;
            xrExaminerCell.StylePriority.UsePadding = false;
            xrExaminerCell.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrExaminerCell, "xrExaminerCell");
            // 
            // TopMargin
            // 
            resources.ApplyResources(TopMargin, "TopMargin");
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            TopMargin.StylePriority.UseFont = false;
            // 
            // BottomMargin
            // 
            resources.ApplyResources(BottomMargin, "BottomMargin");
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // TestCommentsGroupHeader
            // 
            TestCommentsGroupHeader.Controls.AddRange(new XRControl[] {xrCommentHeaderTable});
            resources.ApplyResources(TestCommentsGroupHeader, "TestCommentsGroupHeader");
            TestCommentsGroupHeader.KeepTogether = true;
            TestCommentsGroupHeader.Name = "TestCommentsGroupHeader";
            TestCommentsGroupHeader.RepeatEveryPage = true;
            // 
            // xrCommentHeaderTable
            // 
            resources.ApplyResources(xrCommentHeaderTable, "xrCommentHeaderTable");
            xrCommentHeaderTable.Name = "xrCommentHeaderTable";
            xrCommentHeaderTable.Padding = new PaddingInfo(4, 0, 0, 0, 100F);
            xrCommentHeaderTable.Rows.AddRange(new XRTableRow[] {xrCommentHeaderRow});
            xrCommentHeaderTable.StylePriority.UsePadding = false;
            // 
            // xrCommentHeaderRow
            // 
            xrCommentHeaderRow.Borders = BorderSide.Bottom;
            xrCommentHeaderRow.Cells.AddRange(new XRTableCell[] {xrTestTimestampHeaderCell, xrCommentDetailHeaderCell, xrExaminerHeaderCell});
            resources.ApplyResources(xrCommentHeaderRow, "xrCommentHeaderRow");
            xrCommentHeaderRow.Name = "xrCommentHeaderRow";
            xrCommentHeaderRow.StylePriority.UseBorders = false;
            xrCommentHeaderRow.StylePriority.UseFont = false;
            // 
            // xrTestTimestampHeaderCell
            // 
            xrTestTimestampHeaderCell.Name = "xrTestTimestampHeaderCell";
            resources.ApplyResources(xrTestTimestampHeaderCell, "xrTestTimestampHeaderCell");
            // 
            // xrCommentDetailHeaderCell
            // 
            xrCommentDetailHeaderCell.Name = "xrCommentDetailHeaderCell";
            resources.ApplyResources(xrCommentDetailHeaderCell, "xrCommentDetailHeaderCell");
            // 
            // xrExaminerHeaderCell
            // 
            xrExaminerHeaderCell.Name = "xrExaminerHeaderCell";
            resources.ApplyResources(xrExaminerHeaderCell, "xrExaminerHeaderCell");
            // 
            // TestCommentSubReport
            // 
            Bands.AddRange(new Band[] {TestComments, TopMargin, BottomMargin, TestCommentsGroupHeader});
            resources.ApplyResources(this, "$this");
            Version = "13.2";
            ((ISupportInitialize)xrCommentDetailsTable).EndInit();
            ((ISupportInitialize)xrCommentHeaderTable).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
