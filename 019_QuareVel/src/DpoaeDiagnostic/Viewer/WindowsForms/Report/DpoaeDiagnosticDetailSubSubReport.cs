/*
 * Builds the printed DevExpress sub-report for one DPOAE diagnostic test, filled at print time
 * from the inherited AudiologyTestInformation and TestDetailInformation. InitializeComponent lays
 * out the bands and hooks OnDetailSubSubReportBeforePrint to BeforePrint. That handler adds a
 * common test-information header, fills the hosted result grid, and binds the all-results table to
 * the single results sorted by F2 and L2. It then draws either a bar chart or a DP-gram into
 * chart1, and appends a comments footer when the test has comments. The designer code and the
 * handler share the grid, table-cell, picture and chart fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using AudiologyTest.Viewer.WindowsForms.CommonTestInformationReport;
using AudiologyTest.Viewer.WindowsForms.DpChart;
using AudiologyTest.Viewer.WindowsForms.DpGramView;
using AudiologyTest.Viewer.WindowsForms.TestCommentsReport;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.DpoaeThreshold;
using QuareVel.PatientManagement;
using QuareVel.SystemConfiguration;
using QuareVel.UserInterface.WindowsForms.Reports;

namespace QuareVel.DpoaeDiagnostic.Viewer.WindowsForms.Report
{
    /// <summary>
    /// Detail sub-report of a DPOAE diagnostic test
    /// </summary>
    public class DpoaeDiagnosticDetailSubSubReport : QuareVel.UserInterface.WindowsForms.Reports.XtraTestSubReportBase
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraReports.UI.DetailBand EmptyDetails;
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        private DevExpress.XtraReports.UI.DetailReportBand testProtocol;
        private DevExpress.XtraReports.UI.DetailBand testProtocolDetail;
        private DevExpress.XtraReports.UI.GroupHeaderBand testProtocolHeader;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.XRLabel xrReportTitle;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer1;
        /// <summary>
        /// WinForms grid hosted in winControlContainer1 on DetailBand. Only BindTestResultGridData
        /// fills it, and only for modes other than frequency sweep.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridTestResults;
        private DevExpress.XtraGrid.Views.Grid.GridView testResultGridView;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox testResultImage;
        private DevExpress.XtraReports.UI.XRTable xrTable4;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow5;
        private DevExpress.XtraReports.UI.XRTableCell _xrSingleResultGridStimulusL1L2;
        private DevExpress.XtraReports.UI.XRTableCell _xrSingleResultGridCellF2;
        private DevExpress.XtraReports.UI.XRTableCell _xrSingleResultGridNoise;
        private DevExpress.XtraReports.UI.XRTable xrTable2;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow4;
        private DevExpress.XtraReports.UI.XRTableCell levelHeader;
        private DevExpress.XtraReports.UI.XRTableCell _xrSingleResultGridCellF2Header;
        private DevExpress.XtraReports.UI.XRTableCell noiseHeader;
        private DevExpress.XtraReports.UI.XRControlStyle xrControlStyle1;
        /// <summary>
        /// Not created by the designer and never placed in a container; the constructor creates it,
        /// and the print handler only uses it to draw the DP-gram into chart1.
        /// </summary>
        private global::AudiologyTest.Viewer.WindowsForms.DpGramView.DpGramViewer dpGramViewer;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer2;
        /// <summary>
        /// Hosted in winControlContainer2 on DetailBand; both chart paths in the print handler draw
        /// into this one control.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
        private DevExpress.XtraReports.UI.XRTableCell _xrSingleResultGridCellF1;
        private DevExpress.XtraReports.UI.XRTableCell _xrSingleResultGridCellDpHeader;
        private DevExpress.XtraReports.UI.XRTableCell _xrSingleResultGridCellSnrHeader;
        private DevExpress.XtraReports.UI.XRTableCell _xrSingleResultGridCellF1Header;
        private DevExpress.XtraReports.UI.XRTableCell _xrSingleResultGridCellDp;
        private DevExpress.XtraReports.UI.XRTableCell _xrSingleResultGridCellSnr;
        private DevExpress.XtraReports.UI.XRTableCell _xrSingleResultGridCellResult;
        private DevExpress.XtraReports.UI.XRTableCell _xrSingleResultGridCellResultHeader;
        /// <summary>
        /// Sits inside the Result cell of the row table and is bound to each result's ResultImage;
        /// AutoSize lets the row grow to the image.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPictureBox _xrPictureBox1;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;

        public DpoaeDiagnosticDetailSubSubReport()
        {
            // Must run before the viewer below is assigned, because InitializeComponent builds
            // every designer field the print handler later uses.
            InitializeComponent();

            // the viewer cannot be dragged to the Surface => we must do it manually here
            dpGramViewer = new DpGramViewer {Dock = DockStyle.Fill};
        }

        /// <summary>
        /// Uses the Test Information to dynamically generate this report;
        /// e.g. populates it with business logic + patient info
        /// </summary>
        private void OnDetailSubSubReportBeforePrint(object sender, global::System.Drawing.Printing.PrintEventArgs e)
        {
            // The explicit null checks that follow make the handler return quietly when
            // information is missing, so the report prints with only its designer layout.
            Contract.Requires<ArgumentNullException>(AudiologyTestInformation != null);
            Contract.Requires<ArgumentNullException>(TestDetailInformation != null);

            if (AudiologyTestInformation == null)
                return;

            // A null TestDetailInformation or one of another type also yields null here, so
            // nothing is added to the report.
            var testDetail = TestDetailInformation as DpoaeDiagnosticTestInformation;
            if (testDetail == null)
            {
                return;
            }

            // Added first, so the common test information heads this sub-report before the
            // results.
            XtraReport testInformationSubReport = CommonTestInformationSubReport.CreateCommonTestInformationSubReport(AudiologyTestInformation, TestDetailInformation);
            ReportHelper.AddGroupHeaderBand(this, testInformationSubReport);

            // In frequency-sweep mode the grid is left unpopulated and prints as the designer left
            // it.
            if (testDetail.DpDiagnosticMode != DpoaeDiagnosticMode.FrequencySweep)
            {
                BindTestResultGridData(testDetail);
            }

            // set the level indentation: note that the test results (x-axis) are
            // grouped by their F2 frequency (e.g. 1000-1998-2002-...), so the indentation
            // level must be greater (more indentation) than the group level
            testProtocol.Level = 2;

            // Sorted by F2, then by L2. For example (2000,65), (1000,65), (1000,55) becomes
            // (1000,55), (1000,65), (2000,65). The query is deferred, so it runs again each time
            // it is enumerated.
            var allResults = from str in DpoaeHelper.GetDpSingleTestResultList(testDetail)
                                orderby str.Frequency2, str.StimulusLevel2
                                select str;

            CreateAllResultsTableBinding(allResults);

            //
            // Build Dp Chart and DpGram shape data
            //

            var allTestedFrequencies = DpoaeHelper.GetSingleLevelResults(testDetail);
            // The single-level results above feed the DP-gram call below.
            var testedFrequencyList = DpoaeHelper.GetTestedFrequencies(allTestedFrequencies);


            // create and bind the chart
            if (testDetail.DpDiagnosticMode == DpoaeDiagnosticMode.Screening)
            {
                (new DpChartViewer()).UpdateDpBarChart(testDetail, chart1, true);
            }
            else
            {
                // Every mode other than screening, frequency sweep included, takes this branch and
                // reuses the viewer created in the constructor.
                dpGramViewer.UpdateDpGram(testDetail, allTestedFrequencies, chart1, false);
            }

            //
            // START TEST COMMENTS -- will be added at the bottom of SubSubReport
            //
            if (testDetail.HasComments)
            {
                // A missing parameter or a value that is not a bool falls back to false, so
                // demographics are shown by default.
                bool hidePatientDemographics = (this.GetPrintParameter(Signatures.PrintParameterHidePatientDemographics)?.Value as bool?) ?? false; 
                XtraReport commentsSubReport = TestCommentSubReport.CreateTestCommentReport(testDetail, hidePatientDemographics);
                // Added last, so the comments print below the table and chart.
                ReportHelper.AddGroupFooterBand(this, commentsSubReport);
            }
        }

        /// <summary>
        /// Fills the hosted grid from the test detail, then applies the Japanese font override when
        /// the current user language is Japanese.
        /// </summary>
        private void BindTestResultGridData(DpoaeDiagnosticTestInformation testDetail)
        {
            if (testDetail == null)
                return;

            // The font override below must come after this call so it replaces whatever appearance
            // the population step sets.
            DpoaeDiagnosticUiHelper.PopulateResultGrid(testResultGridView, gridTestResults, testDetail, 65);

            // Japanese: MS Gothic 8.25pt
            if (SystemConfigurationManager.Instance?.CurrentUserLanguage?.TwoLetterISOLanguageName == "ja")
            {
                // Relies on the grid already having at least one column after population;
                // Columns[0] throws otherwise.
                var fontFamilies = new FontFamily("MS Gothic");
                testResultGridView.AppearancePrint.HeaderPanel.Font = new Font(fontFamilies, 8.25f);
                testResultGridView.Columns[0].AppearanceCell.Font = new Font(fontFamilies, 8.25f);  // Level column
            }
        }

        /// <summary>
        /// Populate the All Test Result table row group data-bindings
        /// </summary>
        private void CreateAllResultsTableBinding(IEnumerable<DpSingleTestResult> sortedResults)
        {
            // all results may not be present; test this first...
            if ((sortedResults == null) || (sortedResults.Count() == 0))
            {
                // The bindings below are still created for an empty sequence; only the band's
                // visibility changes. Count() enumerates the query once here, and the report
                // enumerates it again.
                testProtocol.Visible = false;               // if no data; hide the entire table
            }
            else
            {
                testProtocol.Visible = true;
            }

            // formatting / data-binding for the 'ALL TEST RESULT' utility:
            var levelBinding = new XRBinding("Text", sortedResults, "StimulusLevelL2L1");
            // Bindings refer to DpSingleTestResult properties by name, so renaming a property
            // silently breaks its cell.
            var testFrequency2Binding = new XRBinding("Text", sortedResults, "Frequency2");
            var testFrequency1Binding = new XRBinding("Text", sortedResults, "Frequency1");

            // F1 gives one decimal place, so 12.345 prints as 12.3 and -3.06 as -3.1.
            var testDpBinding = new XRBinding("Text", sortedResults, "Dpoae", "{0:F1}");
            var testNoiseBinding = new XRBinding("Text", sortedResults, "Noise", "{0:F1}");
            var testSnrBinding = new XRBinding("Text", sortedResults, "SignalNoiseRatio", "{0:F1}");

            var testResultImageBinding = new XRBinding("Image", sortedResults, "ResultImage");

            // bind cell(s) to data members
            //
            testProtocol.DataSource = sortedResults;

            // Each cell gets its binding added here. The Result cell itself has no text binding;
            // only its nested picture box is bound.
            _xrSingleResultGridStimulusL1L2.DataBindings.Add(levelBinding);
            _xrSingleResultGridCellF2.DataBindings.Add(testFrequency2Binding);
            _xrSingleResultGridCellF1.DataBindings.Add(testFrequency1Binding);
            _xrSingleResultGridCellDp.DataBindings.Add(testDpBinding);
            _xrSingleResultGridNoise.DataBindings.Add(testNoiseBinding);
            _xrSingleResultGridCellSnr.DataBindings.Add(testSnrBinding);
            _xrPictureBox1.DataBindings.Add(testResultImageBinding);
        }

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is released here; everything else is left to the base
            // class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code

        /// <summary>
        /// Most sizes, fonts and texts come from the resource file. testProtocol is a detail-report
        /// band holding a header row (RepeatEveryPage) and a seven-cell data row in matching column
        /// order, and its Level of 0 here is raised to 2 at print time. The report's band list
        /// places DetailBand, with the grid and chart, alongside testProtocol, PageHeader and
        /// GroupHeader1. The method ends by subscribing the BeforePrint handler that fills all of
        /// these.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DpoaeDiagnosticDetailSubSubReport));
            this.EmptyDetails = new DevExpress.XtraReports.UI.DetailBand();
            this.winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.gridTestResults = new DevExpress.XtraGrid.GridControl();
            this.testResultGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.testResultImage = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.testProtocol = new DevExpress.XtraReports.UI.DetailReportBand();
            this.testProtocolDetail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrTable4 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow5 = new DevExpress.XtraReports.UI.XRTableRow();
            this._xrSingleResultGridStimulusL1L2 = new DevExpress.XtraReports.UI.XRTableCell();
            this._xrSingleResultGridCellF2 = new DevExpress.XtraReports.UI.XRTableCell();
            this._xrSingleResultGridCellF1 = new DevExpress.XtraReports.UI.XRTableCell();
            this._xrSingleResultGridCellDp = new DevExpress.XtraReports.UI.XRTableCell();
            this._xrSingleResultGridNoise = new DevExpress.XtraReports.UI.XRTableCell();
            this._xrSingleResultGridCellSnr = new DevExpress.XtraReports.UI.XRTableCell();
            this._xrSingleResultGridCellResult = new DevExpress.XtraReports.UI.XRTableCell();
            this._xrPictureBox1 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.testProtocolHeader = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrTable2 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow4 = new DevExpress.XtraReports.UI.XRTableRow();
            this.levelHeader = new DevExpress.XtraReports.UI.XRTableCell();
            this._xrSingleResultGridCellF2Header = new DevExpress.XtraReports.UI.XRTableCell();
            this._xrSingleResultGridCellF1Header = new DevExpress.XtraReports.UI.XRTableCell();
            this._xrSingleResultGridCellDpHeader = new DevExpress.XtraReports.UI.XRTableCell();
            this.noiseHeader = new DevExpress.XtraReports.UI.XRTableCell();
            this._xrSingleResultGridCellSnrHeader = new DevExpress.XtraReports.UI.XRTableCell();
            this._xrSingleResultGridCellResultHeader = new DevExpress.XtraReports.UI.XRTableCell();
            this.GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.xrReportTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.xrControlStyle1 = new DevExpress.XtraReports.UI.XRControlStyle();
            this.winControlContainer2 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            ((System.ComponentModel.ISupportInitialize)(this.gridTestResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.testResultGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.testResultImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // DetailBand
            // 
            this.DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.winControlContainer1,
            this.winControlContainer2});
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
            // EmptyDetails
            // 
            resources.ApplyResources(this.EmptyDetails, "EmptyDetails");
            this.EmptyDetails.Name = "EmptyDetails";
            this.EmptyDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.EmptyDetails.StylePriority.UseFont = false;
            // 
            // winControlContainer1
            // 
            resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
            this.winControlContainer1.Name = "winControlContainer1";
            this.winControlContainer1.WinControl = this.gridTestResults;
            // 
            // gridTestResults
            // 
            resources.ApplyResources(this.gridTestResults, "gridTestResults");
            this.gridTestResults.EmbeddedNavigator.AccessibleDescription = resources.GetString("gridTestResults.EmbeddedNavigator.AccessibleDescription");
            this.gridTestResults.EmbeddedNavigator.AccessibleName = resources.GetString("gridTestResults.EmbeddedNavigator.AccessibleName");
            this.gridTestResults.EmbeddedNavigator.AllowHtmlTextInToolTip = ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("gridTestResults.EmbeddedNavigator.AllowHtmlTextInToolTip")));
            this.gridTestResults.EmbeddedNavigator.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gridTestResults.EmbeddedNavigator.Anchor")));
            this.gridTestResults.EmbeddedNavigator.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridTestResults.EmbeddedNavigator.BackgroundImage")));
            this.gridTestResults.EmbeddedNavigator.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("gridTestResults.EmbeddedNavigator.BackgroundImageLayout")));
            this.gridTestResults.EmbeddedNavigator.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gridTestResults.EmbeddedNavigator.ImeMode")));
            this.gridTestResults.EmbeddedNavigator.MaximumSize = ((System.Drawing.Size)(resources.GetObject("gridTestResults.EmbeddedNavigator.MaximumSize")));
            this.gridTestResults.EmbeddedNavigator.TextLocation = ((DevExpress.XtraEditors.NavigatorButtonsTextLocation)(resources.GetObject("gridTestResults.EmbeddedNavigator.TextLocation")));
            this.gridTestResults.EmbeddedNavigator.ToolTip = resources.GetString("gridTestResults.EmbeddedNavigator.ToolTip");
            this.gridTestResults.EmbeddedNavigator.ToolTipIconType = ((DevExpress.Utils.ToolTipIconType)(resources.GetObject("gridTestResults.EmbeddedNavigator.ToolTipIconType")));
            this.gridTestResults.EmbeddedNavigator.ToolTipTitle = resources.GetString("gridTestResults.EmbeddedNavigator.ToolTipTitle");
            this.gridTestResults.MainView = this.testResultGridView;
            this.gridTestResults.Name = "gridTestResults";
            this.gridTestResults.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.testResultImage});
            this.gridTestResults.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.testResultGridView});
            // 
            // testResultGridView
            // 
            resources.ApplyResources(this.testResultGridView, "testResultGridView");
            this.testResultGridView.GridControl = this.gridTestResults;
            this.testResultGridView.Name = "testResultGridView";
            this.testResultGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.testResultGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.testResultGridView.OptionsBehavior.Editable = false;
            this.testResultGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.testResultGridView.OptionsView.ShowGroupPanel = false;
            this.testResultGridView.RowHeight = 30;
            // 
            // testResultImage
            // 
            resources.ApplyResources(this.testResultImage, "testResultImage");
            this.testResultImage.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("testResultImage.Buttons"))))});
            this.testResultImage.Name = "testResultImage";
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
            // testProtocol
            // 
            this.testProtocol.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.testProtocolDetail,
            this.testProtocolHeader,
            this.GroupFooter1});
            resources.ApplyResources(this.testProtocol, "testProtocol");
            this.testProtocol.Level = 0;
            this.testProtocol.Name = "testProtocol";
            // 
            // testProtocolDetail
            // 
            this.testProtocolDetail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTable4});
            resources.ApplyResources(this.testProtocolDetail, "testProtocolDetail");
            this.testProtocolDetail.Name = "testProtocolDetail";
            // 
            // xrTable4
            // 
            resources.ApplyResources(this.xrTable4, "xrTable4");
            this.xrTable4.Name = "xrTable4";
            this.xrTable4.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow5});
            // 
            // xrTableRow5
            // 
            this.xrTableRow5.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrTableRow5.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this._xrSingleResultGridStimulusL1L2,
            this._xrSingleResultGridCellF2,
            this._xrSingleResultGridCellF1,
            this._xrSingleResultGridCellDp,
            this._xrSingleResultGridNoise,
            this._xrSingleResultGridCellSnr,
            this._xrSingleResultGridCellResult});
            resources.ApplyResources(this.xrTableRow5, "xrTableRow5");
            this.xrTableRow5.Name = "xrTableRow5";
            this.xrTableRow5.StylePriority.UseBorders = false;
            this.xrTableRow5.StylePriority.UseFont = false;
            this.xrTableRow5.StylePriority.UseTextAlignment = false;
            // 
            // _xrSingleResultGridStimulusL1L2
            // 
            resources.ApplyResources(this._xrSingleResultGridStimulusL1L2, "_xrSingleResultGridStimulusL1L2");
            this._xrSingleResultGridStimulusL1L2.Name = "_xrSingleResultGridStimulusL1L2";
            this._xrSingleResultGridStimulusL1L2.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 0, 0, 0, 100F);
            this._xrSingleResultGridStimulusL1L2.StylePriority.UseFont = false;
            this._xrSingleResultGridStimulusL1L2.StylePriority.UsePadding = false;
            this._xrSingleResultGridStimulusL1L2.StylePriority.UseTextAlignment = false;
            // 
            // _xrSingleResultGridCellF2
            // 
            resources.ApplyResources(this._xrSingleResultGridCellF2, "_xrSingleResultGridCellF2");
            this._xrSingleResultGridCellF2.Name = "_xrSingleResultGridCellF2";
            this._xrSingleResultGridCellF2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 20, 0, 0, 100F);
            this._xrSingleResultGridCellF2.StylePriority.UseFont = false;
            this._xrSingleResultGridCellF2.StylePriority.UsePadding = false;
            this._xrSingleResultGridCellF2.StylePriority.UseTextAlignment = false;
            // 
            // _xrSingleResultGridCellF1
            // 
            resources.ApplyResources(this._xrSingleResultGridCellF1, "_xrSingleResultGridCellF1");
            this._xrSingleResultGridCellF1.Name = "_xrSingleResultGridCellF1";
            this._xrSingleResultGridCellF1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 20, 0, 0, 100F);
            this._xrSingleResultGridCellF1.StylePriority.UseFont = false;
            this._xrSingleResultGridCellF1.StylePriority.UsePadding = false;
            this._xrSingleResultGridCellF1.StylePriority.UseTextAlignment = false;
            // 
            // _xrSingleResultGridCellDp
            // 
            resources.ApplyResources(this._xrSingleResultGridCellDp, "_xrSingleResultGridCellDp");
            this._xrSingleResultGridCellDp.Name = "_xrSingleResultGridCellDp";
            this._xrSingleResultGridCellDp.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 35, 0, 0, 100F);
            this._xrSingleResultGridCellDp.StylePriority.UseFont = false;
            this._xrSingleResultGridCellDp.StylePriority.UsePadding = false;
            this._xrSingleResultGridCellDp.StylePriority.UseTextAlignment = false;
            // 
            // _xrSingleResultGridNoise
            // 
            resources.ApplyResources(this._xrSingleResultGridNoise, "_xrSingleResultGridNoise");
            this._xrSingleResultGridNoise.Name = "_xrSingleResultGridNoise";
            this._xrSingleResultGridNoise.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 35, 0, 0, 100F);
            this._xrSingleResultGridNoise.StylePriority.UseFont = false;
            this._xrSingleResultGridNoise.StylePriority.UsePadding = false;
            this._xrSingleResultGridNoise.StylePriority.UseTextAlignment = false;
            // 
            // _xrSingleResultGridCellSnr
            // 
            resources.ApplyResources(this._xrSingleResultGridCellSnr, "_xrSingleResultGridCellSnr");
            this._xrSingleResultGridCellSnr.Name = "_xrSingleResultGridCellSnr";
            this._xrSingleResultGridCellSnr.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 35, 0, 0, 100F);
            this._xrSingleResultGridCellSnr.StylePriority.UseFont = false;
            this._xrSingleResultGridCellSnr.StylePriority.UsePadding = false;
            this._xrSingleResultGridCellSnr.StylePriority.UseTextAlignment = false;
            // 
            // _xrSingleResultGridCellResult
            // 
            this._xrSingleResultGridCellResult.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this._xrPictureBox1});
            resources.ApplyResources(this._xrSingleResultGridCellResult, "_xrSingleResultGridCellResult");
            this._xrSingleResultGridCellResult.Name = "_xrSingleResultGridCellResult";
            this._xrSingleResultGridCellResult.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 100F);
            this._xrSingleResultGridCellResult.StylePriority.UseFont = false;
            this._xrSingleResultGridCellResult.StylePriority.UsePadding = false;
            this._xrSingleResultGridCellResult.StylePriority.UseTextAlignment = false;
            // 
            // _xrPictureBox1
            // 
            this._xrPictureBox1.Borders = DevExpress.XtraPrinting.BorderSide.None;
            resources.ApplyResources(this._xrPictureBox1, "_xrPictureBox1");
            this._xrPictureBox1.Name = "_xrPictureBox1";
            this._xrPictureBox1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 5, 0, 100F);
            this._xrPictureBox1.Sizing = DevExpress.XtraPrinting.ImageSizeMode.AutoSize;
            this._xrPictureBox1.StylePriority.UseBorders = false;
            this._xrPictureBox1.StylePriority.UsePadding = false;
            // 
            // testProtocolHeader
            // 
            this.testProtocolHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTable2});
            resources.ApplyResources(this.testProtocolHeader, "testProtocolHeader");
            this.testProtocolHeader.Name = "testProtocolHeader";
            this.testProtocolHeader.RepeatEveryPage = true;
            // 
            // xrTable2
            // 
            resources.ApplyResources(this.xrTable2, "xrTable2");
            this.xrTable2.Name = "xrTable2";
            this.xrTable2.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow4});
            // 
            // xrTableRow4
            // 
            this.xrTableRow4.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTableRow4.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.levelHeader,
            this._xrSingleResultGridCellF2Header,
            this._xrSingleResultGridCellF1Header,
            this._xrSingleResultGridCellDpHeader,
            this.noiseHeader,
            this._xrSingleResultGridCellSnrHeader,
            this._xrSingleResultGridCellResultHeader});
            resources.ApplyResources(this.xrTableRow4, "xrTableRow4");
            this.xrTableRow4.Name = "xrTableRow4";
            this.xrTableRow4.StylePriority.UseBorders = false;
            this.xrTableRow4.StylePriority.UseFont = false;
            this.xrTableRow4.StylePriority.UseTextAlignment = false;
            // 
            // levelHeader
            // 
            resources.ApplyResources(this.levelHeader, "levelHeader");
            this.levelHeader.Name = "levelHeader";
            this.levelHeader.StylePriority.UseFont = false;
            this.levelHeader.StylePriority.UseTextAlignment = false;
            // 
            // _xrSingleResultGridCellF2Header
            // 
            resources.ApplyResources(this._xrSingleResultGridCellF2Header, "_xrSingleResultGridCellF2Header");
            this._xrSingleResultGridCellF2Header.Name = "_xrSingleResultGridCellF2Header";
            this._xrSingleResultGridCellF2Header.StylePriority.UseFont = false;
            this._xrSingleResultGridCellF2Header.StylePriority.UseTextAlignment = false;
            // 
            // _xrSingleResultGridCellF1Header
            // 
            resources.ApplyResources(this._xrSingleResultGridCellF1Header, "_xrSingleResultGridCellF1Header");
            this._xrSingleResultGridCellF1Header.Name = "_xrSingleResultGridCellF1Header";
            this._xrSingleResultGridCellF1Header.StylePriority.UseFont = false;
            this._xrSingleResultGridCellF1Header.StylePriority.UseTextAlignment = false;
            // 
            // _xrSingleResultGridCellDpHeader
            // 
            resources.ApplyResources(this._xrSingleResultGridCellDpHeader, "_xrSingleResultGridCellDpHeader");
            this._xrSingleResultGridCellDpHeader.Name = "_xrSingleResultGridCellDpHeader";
            this._xrSingleResultGridCellDpHeader.StylePriority.UseFont = false;
            this._xrSingleResultGridCellDpHeader.StylePriority.UseTextAlignment = false;
            // 
            // noiseHeader
            // 
            resources.ApplyResources(this.noiseHeader, "noiseHeader");
            this.noiseHeader.Name = "noiseHeader";
            this.noiseHeader.StylePriority.UseFont = false;
            this.noiseHeader.StylePriority.UseTextAlignment = false;
            // 
            // _xrSingleResultGridCellSnrHeader
            // 
            resources.ApplyResources(this._xrSingleResultGridCellSnrHeader, "_xrSingleResultGridCellSnrHeader");
            this._xrSingleResultGridCellSnrHeader.Name = "_xrSingleResultGridCellSnrHeader";
            this._xrSingleResultGridCellSnrHeader.StylePriority.UseFont = false;
            this._xrSingleResultGridCellSnrHeader.StylePriority.UseTextAlignment = false;
            // 
            // _xrSingleResultGridCellResultHeader
            // 
            resources.ApplyResources(this._xrSingleResultGridCellResultHeader, "_xrSingleResultGridCellResultHeader");
            this._xrSingleResultGridCellResultHeader.Name = "_xrSingleResultGridCellResultHeader";
            this._xrSingleResultGridCellResultHeader.StylePriority.UseFont = false;
            this._xrSingleResultGridCellResultHeader.StylePriority.UseTextAlignment = false;
            // 
            // GroupFooter1
            // 
            resources.ApplyResources(this.GroupFooter1, "GroupFooter1");
            this.GroupFooter1.Name = "GroupFooter1";
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrReportTitle});
            resources.ApplyResources(this.PageHeader, "PageHeader");
            this.PageHeader.Name = "PageHeader";
            // 
            // xrReportTitle
            // 
            resources.ApplyResources(this.xrReportTitle, "xrReportTitle");
            this.xrReportTitle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrReportTitle.Name = "xrReportTitle";
            this.xrReportTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrReportTitle.StylePriority.UseBackColor = false;
            this.xrReportTitle.StylePriority.UseBorders = false;
            this.xrReportTitle.StylePriority.UseFont = false;
            this.xrReportTitle.StylePriority.UseTextAlignment = false;
            // 
            // xrControlStyle1
            // 
            this.xrControlStyle1.Name = "xrControlStyle1";
            this.xrControlStyle1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // winControlContainer2
            // 
            resources.ApplyResources(this.winControlContainer2, "winControlContainer2");
            this.winControlContainer2.Name = "winControlContainer2";
            this.winControlContainer2.WinControl = this.chart1;
            // 
            // chart1
            // 
            resources.ApplyResources(this.chart1, "chart1");
            this.chart1.Name = "chart1";
            // 
            // GroupHeader1
            // 
            resources.ApplyResources(this.GroupHeader1, "GroupHeader1");
            this.GroupHeader1.Name = "GroupHeader1";
            // 
            // DpoaeDiagnosticDetailSubSubReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailBand,
            this.TopMargin,
            this.BottomMargin,
            this.testProtocol,
            this.PageHeader,
            this.GroupHeader1});
            resources.ApplyResources(this, "$this");
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.xrControlStyle1});
            this.Version = "13.2";
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.OnDetailSubSubReportBeforePrint);
            this.Controls.SetChildIndex(this.GroupHeader1, 0);
            this.Controls.SetChildIndex(this.PageHeader, 0);
            this.Controls.SetChildIndex(this.testProtocol, 0);
            this.Controls.SetChildIndex(this.BottomMargin, 0);
            this.Controls.SetChildIndex(this.TopMargin, 0);
            this.Controls.SetChildIndex(this.DetailBand, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gridTestResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.testResultGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.testResultImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
