/*
 * Builds a printable DevExpress overview of a patient's selected audiology tests, one table row
 * per test. The constructor lays out the bands and registers a binding from each row property to a
 * table cell. OnBeforePrint runs at print time. It adds the report header, page header and footer
 * from the print parameters and reads the patient and the test dictionary. It may drop the
 * examiner binding, then hands one sorted BindingSource to both the detail report band and the
 * binding helper. Bindings must be registered in the constructor because OnBeforePrint removes and
 * applies them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTest;
using QuareVel.Exception;
using QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports.SubCommonReports;
using QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports.SubPatientReports;
using QuareVel.PatientManagement.Mira.WindowsForms.Properties;
using QuareVel.Properties;
using Resources = QuareVel.PatientManagement.Mira.WindowsForms.Properties.Resources;
using QuareVel.SystemConfiguration;
using QuareVel.SystemConfiguration.Assembly;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms.Reports;

namespace QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports
{
    public class PatientTestOverviewReport : ReportBase
    {
        #region Class Variables
        #region Components
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraReports.UI.DetailBand patientDetails;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.XRControlStyle xrControlStyle1;
        private DetailReportBand testResultOverview;
        private DetailBand testResultOverviewDetails;
        private FormattingRule formattingRule1;
        private GroupHeaderBand testResultOverviewHeader;
        private TopMarginBand topMarginBand1;
        private BottomMarginBand bottomMarginBand1;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrHeaderTestTypeTitle;
        private XRTableCell xrHeaderEarTitle;
        private XRTableCell xrHeaderTestDateTitle;
        private XRTableCell xrHeaderInstrument;
        private XRTableCell xrHeaderProbeTitle;
        private XRTableCell xrHeaderExaminerTitle;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTestTypeCell;
        private XRTableCell xrEarCell;
        private XRTableCell xrTestDateCell;
        private XRTableCell xrInstrumentCell;
        private XRTableCell xrProbeCell;
        private XRTableCell xrExaminerCell;
        private XRPictureBox xrTestResultImage;
        private XRTableCell xrTableCell2;
        private XRTableCell xrHeaderTestResultTitle;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel1;
        private ReportHeaderBand ReportHeader;

        #region Binding
        /// <summary>
        /// Maps TestReportDataRow properties to the detail cells. It is filled in the constructor,
        /// then pruned and given its data in OnBeforePrint, so the same instance carries state
        /// between the two.
        /// </summary>
        private readonly XrBindingHelper<TestReportDataRow> _audiologyTestBindingHelper;
        #endregion

        #endregion
        #endregion

        #region Class Functions

        #region Publics
        public PatientTestOverviewReport()
        {
            InitializeComponent();
            // Turns off the parameter prompt, since all values arrive as print parameters set in
            // code.
            RequestParameters = false;
            this.ApplyPreConfiguredPaperFormat();

            // Every build except Release gets the evaluation watermark.
            if (SystemConfigurationManager.Instance.ReleaseType != AssemblyReleaseType.Release)
            {
                Watermark.CopyFrom(ReportHelper.CreateTextWatermark(AppResources.ForEvaluationOnly));
            }

            // Header bands and data are attached only at print time, because the print parameters
            // they read are set after construction.
            this.BeforePrint += OnBeforePrint;

            _audiologyTestBindingHelper = new XrBindingHelper<TestReportDataRow>();
            _audiologyTestBindingHelper.AddText(xrTestTypeCell, at => at.TestDetailName);
            _audiologyTestBindingHelper.AddText(xrEarCell, at => at.TestObjectName);
            _audiologyTestBindingHelper.AddText(xrTestDateCell, at => at.TestDate);
            // The picture box sits inside xrTableCell2, so the result column is bound through the
            // image rather than the cell.
            _audiologyTestBindingHelper.AddImage(xrTestResultImage, at => at.ResultImage);
            _audiologyTestBindingHelper.AddText(xrInstrumentCell, at => at.InstrumentSerialNumber);
            _audiologyTestBindingHelper.AddText(xrProbeCell, at => at.TransducerSerials);
            _audiologyTestBindingHelper.AddText(xrExaminerCell, at => at.Examiner);
        }
        #endregion

        #region Privates

        /// <summary>
        /// Band creation comes before data binding, so headers exist even when the test list is
        /// empty. The order of RemoveBinding before ApplyDataSource matters, because a removed
        /// binding must not receive the data source.
        /// </summary>
        private void OnBeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            //Create Report Header for the AudiologyTest Export
            var header = new PatientReportHeader();
            header.AddPrintParameter(PrintParameters);
            this.AddReportHeaderBand(header);

            //Create the Print Header
            var patientPageHeader = new PatientPageHeader();
            patientPageHeader.AddPrintParameter(PrintParameters);
            this.AddPageHeaderBand(patientPageHeader);

            //Create the Print Footer
            var footer = new CommonPageFooter();
            this.AddPageFooterBand(footer);

            //Create Bindings
            var patient = GetPrintParameterValue<Patient>(Signatures.PrintParameterPatient);
            // This value may be null or empty. That is not an error here:
            // CreateTestDataBindingSource then returns null and the overview table has no rows.
            var selectedAudiologyTestDictionary = GetPrintParameterValue<Dictionary<AudiologyTestInformation, ITestInformation>>(Signatures.PrintParameterSelectedAudiologyTestDictionary);

            // Only a missing patient stops printing; the exception text comes from the resources.
            if (patient == null)
                throw ExceptionFactory.Instance.CreateException<ArgumentOutOfRangeException>(Resources.MultipleDetailTestReportMira_SingleTestReportBeforePrint_No_tests_to_print_available_);


            //hide the patient demographic
            bool hidePatientDemographics = false;
            var pp = GetPrintParameter(Signatures.PrintParameterHidePatientDemographics);
            // A missing parameter or a non-bool value leaves demographics shown (false).
            if (pp?.Value is bool)
                hidePatientDemographics = (bool)pp.Value;

            if (hidePatientDemographics)
            {
                // Only the examiner cell loses its binding; its header column still prints, just
                // with empty cells.
                _audiologyTestBindingHelper.RemoveBinding(xrExaminerCell);
            }

            var dataBinding = CreateTestDataBindingSource(selectedAudiologyTestDictionary);

            // The band and the helper share one BindingSource, so the band iterates the rows while
            // each bound cell reads from the current row.
            testResultOverview.DataSource = dataBinding;
            _audiologyTestBindingHelper.ApplyDataSource(dataBinding);
        }

        /// <summary>
        /// Returns null for a null or empty dictionary. Otherwise it flattens each pair into a
        /// TestReportDataRow, skipping pairs with a null side, so the result can hold zero rows.
        /// </summary>
        private static BindingSource CreateTestDataBindingSource(Dictionary<AudiologyTestInformation, ITestInformation> tests)
        {
            if (tests == null || !tests.Any())
                return null;

            var dataRows = new List<TestReportDataRow>();
            foreach (var keyValuePair in tests)
            {
                var atInfo = keyValuePair.Key;
                var info = keyValuePair.Value;
                // A pair with a null value is dropped silently rather than printed half-empty.
                if (atInfo == null || info == null)
                    continue;

                var dataRow = new TestReportDataRow
                {
                    TestDetailName = atInfo.TestDetailName,
                    TestObjectName = atInfo.TestObjectName,
                    ERightEarResult = atInfo.ERightEarTestResult,
                    ELeftEarResult = atInfo.ELeftEarTestResult,
                    TestDate = atInfo.TestDate,
                    Examiner = atInfo.ExaminerOrEmpty,
                    ResultImage = atInfo.TestResultImage,
                    InstrumentSerialNumber = info.InstrumentSerialNumber,
                    TransducerSerials = info.TransducerSerialsListAsString
                };

                dataRows.Add(dataRow);
            }

            //Sort Report by Test Date descending, then Test Name, then Results descending
            dataRows = dataRows.OrderByDescending(dr => dr.TestDate)
                .ThenBy(dr => dr.TestDetailName)
                .ThenByDescending(dr => dr.ERightEarResult)
                .ThenByDescending(dr => dr.ELeftEarResult)
                .ToList();

            // The list is already sorted, so the report shows the rows in this order without its
            // own sort.
            return new BindingSource { DataSource = dataRows };
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Disposes the designer container only on explicit disposal, then lets the base report
        /// release its bands.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PatientTestOverviewReport));
            patientDetails = new DevExpress.XtraReports.UI.DetailBand();
            PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            xrControlStyle1 = new DevExpress.XtraReports.UI.XRControlStyle();
            testResultOverview = new DevExpress.XtraReports.UI.DetailReportBand();
            testResultOverviewDetails = new DevExpress.XtraReports.UI.DetailBand();
            xrTable2 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTestTypeCell = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTestResultImage = new DevExpress.XtraReports.UI.XRPictureBox();
            xrEarCell = new DevExpress.XtraReports.UI.XRTableCell();
            xrTestDateCell = new DevExpress.XtraReports.UI.XRTableCell();
            xrInstrumentCell = new DevExpress.XtraReports.UI.XRTableCell();
            xrProbeCell = new DevExpress.XtraReports.UI.XRTableCell();
            xrExaminerCell = new DevExpress.XtraReports.UI.XRTableCell();
            testResultOverviewHeader = new DevExpress.XtraReports.UI.GroupHeaderBand();
            xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            xrHeaderTestTypeTitle = new DevExpress.XtraReports.UI.XRTableCell();
            xrHeaderTestResultTitle = new DevExpress.XtraReports.UI.XRTableCell();
            xrHeaderEarTitle = new DevExpress.XtraReports.UI.XRTableCell();
            xrHeaderTestDateTitle = new DevExpress.XtraReports.UI.XRTableCell();
            xrHeaderInstrument = new DevExpress.XtraReports.UI.XRTableCell();
            xrHeaderProbeTitle = new DevExpress.XtraReports.UI.XRTableCell();
            xrHeaderExaminerTitle = new DevExpress.XtraReports.UI.XRTableCell();
            GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            formattingRule1 = new DevExpress.XtraReports.UI.FormattingRule();
            topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            ((System.ComponentModel.ISupportInitialize)(xrTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // DetailBand
            // 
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
            // patientDetails
            // 
            resources.ApplyResources(patientDetails, "patientDetails");
            patientDetails.Name = "patientDetails";
            patientDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // PageHeader
            // 
            resources.ApplyResources(PageHeader, "PageHeader");
            PageHeader.Name = "PageHeader";
            PageHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            PageHeader.PrintOn = ((DevExpress.XtraReports.UI.PrintOnPages)((DevExpress.XtraReports.UI.PrintOnPages.AllPages | DevExpress.XtraReports.UI.PrintOnPages.NotWithReportHeader)));
            // 
            // PageFooter
            // 
            resources.ApplyResources(PageFooter, "PageFooter");
            PageFooter.Name = "PageFooter";
            PageFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrControlStyle1
            // 
            xrControlStyle1.Name = "xrControlStyle1";
            xrControlStyle1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // testResultOverview
            // 
            testResultOverview.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            testResultOverviewDetails,
            testResultOverviewHeader,
            GroupFooter1});
            testResultOverview.Level = 0;
            testResultOverview.Name = "testResultOverview";
            // 
            // testResultOverviewDetails
            // 
            testResultOverviewDetails.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrTable2});
            resources.ApplyResources(testResultOverviewDetails, "testResultOverviewDetails");
            testResultOverviewDetails.Name = "testResultOverviewDetails";
            // 
            // xrTable2
            // 
            resources.ApplyResources(xrTable2, "xrTable2");
            xrTable2.Name = "xrTable2";
            xrTable2.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            xrTableRow2});
            // 
            // xrTableRow2
            // 
            xrTableRow2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            xrTestTypeCell,
            xrTableCell2,
            xrEarCell,
            xrTestDateCell,
            xrInstrumentCell,
            xrProbeCell,
            xrExaminerCell});
            resources.ApplyResources(xrTableRow2, "xrTableRow2");
            xrTableRow2.Name = "xrTableRow2";
            xrTableRow2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 4, 0, 100F);
            xrTableRow2.StylePriority.UseBorders = false;
            xrTableRow2.StylePriority.UseFont = false;
            xrTableRow2.StylePriority.UsePadding = false;
            // 
            // xrTestTypeCell
            // 
            xrTestTypeCell.Name = "xrTestTypeCell";
            xrTestTypeCell.StylePriority.UseFont = false;
            resources.ApplyResources(xrTestTypeCell, "xrTestTypeCell");
            // 
            // xrTableCell2
            // 
            xrTableCell2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrTestResultImage});
            xrTableCell2.Name = "xrTableCell2";
            xrTableCell2.StylePriority.UseFont = false;
            resources.ApplyResources(xrTableCell2, "xrTableCell2");
            // 
            // xrTestResultImage
            // 
            resources.ApplyResources(xrTestResultImage, "xrTestResultImage");
            xrTestResultImage.Name = "xrTestResultImage";
            xrTestResultImage.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 100F);
            xrTestResultImage.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            xrTestResultImage.StylePriority.UsePadding = false;
            // 
            // xrEarCell
            // 
            xrEarCell.Name = "xrEarCell";
            xrEarCell.StylePriority.UseFont = false;
            resources.ApplyResources(xrEarCell, "xrEarCell");
            // 
            // xrTestDateCell
            // 
            xrTestDateCell.Name = "xrTestDateCell";
            xrTestDateCell.StylePriority.UseFont = false;
            resources.ApplyResources(xrTestDateCell, "xrTestDateCell");
            // 
            // xrInstrumentCell
            // 
            xrInstrumentCell.Name = "xrInstrumentCell";
            xrInstrumentCell.StylePriority.UseFont = false;
            resources.ApplyResources(xrInstrumentCell, "xrInstrumentCell");
            // 
            // xrProbeCell
            // 
            xrProbeCell.Name = "xrProbeCell";
            xrProbeCell.StylePriority.UseFont = false;
            resources.ApplyResources(xrProbeCell, "xrProbeCell");
            // 
            // xrExaminerCell
            // 
            xrExaminerCell.Name = "xrExaminerCell";
            xrExaminerCell.StylePriority.UseFont = false;
            resources.ApplyResources(xrExaminerCell, "xrExaminerCell");
            // 
            // testResultOverviewHeader
            // 
            testResultOverviewHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrTable1});
            resources.ApplyResources(testResultOverviewHeader, "testResultOverviewHeader");
            testResultOverviewHeader.Name = "testResultOverviewHeader";
            testResultOverviewHeader.RepeatEveryPage = true;
            // 
            // xrTable1
            // 
            resources.ApplyResources(xrTable1, "xrTable1");
            xrTable1.Name = "xrTable1";
            xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            xrTableRow1});
            // 
            // xrTableRow1
            // 
            xrTableRow1.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            xrHeaderTestTypeTitle,
            xrHeaderTestResultTitle,
            xrHeaderEarTitle,
            xrHeaderTestDateTitle,
            xrHeaderInstrument,
            xrHeaderProbeTitle,
            xrHeaderExaminerTitle});
            resources.ApplyResources(xrTableRow1, "xrTableRow1");
            xrTableRow1.Name = "xrTableRow1";
            xrTableRow1.StylePriority.UseBorders = false;
            xrTableRow1.StylePriority.UseFont = false;
            // 
            // xrHeaderTestTypeTitle
            // 
            xrHeaderTestTypeTitle.Name = "xrHeaderTestTypeTitle";
            xrHeaderTestTypeTitle.StylePriority.UseFont = false;
            resources.ApplyResources(xrHeaderTestTypeTitle, "xrHeaderTestTypeTitle");
            // 
            // xrHeaderTestResultTitle
            // 
            xrHeaderTestResultTitle.Name = "xrHeaderTestResultTitle";
            xrHeaderTestResultTitle.StylePriority.UseFont = false;
            resources.ApplyResources(xrHeaderTestResultTitle, "xrHeaderTestResultTitle");
            // 
            // xrHeaderEarTitle
            // 
            xrHeaderEarTitle.Name = "xrHeaderEarTitle";
            xrHeaderEarTitle.StylePriority.UseFont = false;
            resources.ApplyResources(xrHeaderEarTitle, "xrHeaderEarTitle");
            // 
            // xrHeaderTestDateTitle
            // 
            xrHeaderTestDateTitle.Name = "xrHeaderTestDateTitle";
            xrHeaderTestDateTitle.StylePriority.UseFont = false;
            resources.ApplyResources(xrHeaderTestDateTitle, "xrHeaderTestDateTitle");
            // 
            // xrHeaderInstrument
            // 
            xrHeaderInstrument.Name = "xrHeaderInstrument";
            xrHeaderInstrument.StylePriority.UseFont = false;
            resources.ApplyResources(xrHeaderInstrument, "xrHeaderInstrument");
            // 
            // xrHeaderProbeTitle
            // 
            xrHeaderProbeTitle.Name = "xrHeaderProbeTitle";
            xrHeaderProbeTitle.StylePriority.UseFont = false;
            resources.ApplyResources(xrHeaderProbeTitle, "xrHeaderProbeTitle");
            // 
            // xrHeaderExaminerTitle
            // 
            xrHeaderExaminerTitle.Name = "xrHeaderExaminerTitle";
            xrHeaderExaminerTitle.StylePriority.UseFont = false;
            resources.ApplyResources(xrHeaderExaminerTitle, "xrHeaderExaminerTitle");
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            xrLabel1});
            resources.ApplyResources(GroupFooter1, "GroupFooter1");
            GroupFooter1.Name = "GroupFooter1";
            GroupFooter1.StylePriority.UseFont = false;
            // 
            // xrLabel1
            // 
            xrLabel1.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel1.BorderWidth = 1F;
            resources.ApplyResources(xrLabel1, "xrLabel1");
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseBorderWidth = false;
            xrLabel1.StylePriority.UseFont = false;
            // 
            // formattingRule1
            // 
            formattingRule1.Name = "formattingRule1";
            // 
            // topMarginBand1
            // 
            resources.ApplyResources(topMarginBand1, "topMarginBand1");
            topMarginBand1.Name = "topMarginBand1";
            // 
            // bottomMarginBand1
            // 
            resources.ApplyResources(bottomMarginBand1, "bottomMarginBand1");
            bottomMarginBand1.Name = "bottomMarginBand1";
            // 
            // ReportHeader
            // 
            resources.ApplyResources(ReportHeader, "ReportHeader");
            ReportHeader.Name = "ReportHeader";
            // 
            // PatientTestOverviewReport
            // 
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            DetailBand,
            TopMargin,
            BottomMargin,
            PageHeader,
            PageFooter,
            testResultOverview,
            ReportHeader});
            resources.ApplyResources(this, "$this");
            FormattingRuleSheet.AddRange(new DevExpress.XtraReports.UI.FormattingRule[] {
            formattingRule1});
            StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            xrControlStyle1});
            Version = "13.2";
            Controls.SetChildIndex(ReportHeader, 0);
            Controls.SetChildIndex(testResultOverview, 0);
            Controls.SetChildIndex(PageFooter, 0);
            Controls.SetChildIndex(PageHeader, 0);
            Controls.SetChildIndex(BottomMargin, 0);
            Controls.SetChildIndex(TopMargin, 0);
            Controls.SetChildIndex(DetailBand, 0);
            ((System.ComponentModel.ISupportInitialize)(xrTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion

        #region Non-Public Types
        /// <summary>
        /// One flat row per printed test, combining the AudiologyTestInformation key with the
        /// ITestInformation value of a dictionary entry.
        /// </summary>
        internal class TestReportDataRow
        {
            public string TestDetailName { get; set; }
            public string TestObjectName { get; set; }
            public DateTime? TestDate { get; set; }
            public string Examiner { get; set; }
            public Bitmap ResultImage { get; set; }
            public long? InstrumentSerialNumber { get; set; }
            public string TransducerSerials { get; set; }
            /// <summary>
            /// The ear results are not bound to any cell; they exist only as sort keys in
            /// CreateTestDataBindingSource.
            /// </summary>
            public AudiologyTestResult? ERightEarResult { get; set; }
            public AudiologyTestResult? ELeftEarResult { get; set; }
        }
        #endregion

        #endregion

    }
}
