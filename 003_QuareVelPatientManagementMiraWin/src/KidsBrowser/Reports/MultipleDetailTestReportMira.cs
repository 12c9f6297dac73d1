/*
 * Builds a report that prints several selected audiology tests side by side for one patient. The
 * constructor sets up the designer bands and the paper format, adds an evaluation watermark in
 * non-release builds, then hooks OnBeforePrint. Each time printing starts, that handler clears
 * bands from the previous run and rebuilds the report header, page header and footer from the
 * print parameters. It then checks that a patient and at least one test are present. Finally, it
 * passes the test dictionary and the sub report type map to SideBySideHelper, which builds the
 * detail band.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using QuareVel.Exception;
using QuareVel.PatientManagement.Mira.WindowsForms.Properties;
using QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports.SubCommonReports;
using QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports.SubPatientReports;
using QuareVel.UserInterface.WindowsForms.Reports;

#endregion

namespace QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports
{
    /// <summary>
    /// Defines the Mira-specific Kids Page Report for printing multiple test reports (side by side).
    /// </summary>
    public sealed class MultipleDetailTestReportMira : ReportBase
    {
        #region Fields

        private IContainer components;
        private DetailBand patientDetails;
        private PageHeaderBand PageHeader;
        private PageFooterBand PageFooter;
        private XRControlStyle xrControlStyle1;
        private TopMarginBand topMarginBand1;
        private BottomMarginBand bottomMarginBand1;
        private ReportHeaderBand ReportHeader;
        /// <summary>
        /// Passed to RemoveBandsOfEarlierRun and replaced by its result on every print run; it
        /// starts out null, so the first run passes null.
        /// </summary>
        private List<Band> _designerBands;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MultipleDetailTestReportMira()
        {
            InitializeComponent();

            // Turned off so the report takes its values from PrintParameters instead of prompting
            // the user for report parameter values.
            RequestParameters = false;
            ReportHelper.ApplyPreConfiguredPaperFormat(this);

            // Any release type other than Release gets the evaluation watermark.
            if (SystemConfiguration.SystemConfigurationManager.Instance.ReleaseType != SystemConfiguration.Assembly.AssemblyReleaseType.Release)
            {
                Watermark.CopyFrom(ReportHelper.CreateTextWatermark(QuareVel.Properties.AppResources.ForEvaluationOnly));
            }

            // Headers, footers and detail are built at print time, not here, because they read
            // PrintParameters, which a caller can assign after construction.
            BeforePrint += OnBeforePrint;
        }

        #endregion

        #region Eventhandlers

        /// <summary>
        /// Called before being printed.
        /// </summary>
        /// <param name="sender"> The source of the event. </param>
        /// <param name="e"> A <see cref="System.Drawing.Printing.PrintEventArgs"/> that contains the event data. </param>
        private void OnBeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // Bands and header and footer sub reports added by an earlier run are removed before
            // they are appended again.
            _designerBands = this.RemoveBandsOfEarlierRun(_designerBands);

            // Both headers get the same print parameters and the side-by-side flag; they are added
            // in order: report header, page header, then footer.
            var reportHeader = new PatientReportHeader {ShowSideBySideHeader = true};
            reportHeader.AddPrintParameter(PrintParameters);
            ReportHelper.AddReportHeaderBand(this, reportHeader);
            var pageHeader = new PatientPageHeader {ShowSideBySideHeader = true};
            pageHeader.AddPrintParameter(PrintParameters);
            ReportHelper.AddPageHeaderBand(this, pageHeader);
            ReportHelper.AddPageFooterBand(this, new CommonPageFooter());

            // Maps a Guid to the sub report type used for a test; it is not checked here and goes
            // unchanged to the detail band builder.
            var subReportTypes = GetPrintParameterValue<Dictionary<Guid, Type>>(Signatures.PrintParameterSubReportTypes);
            var printParameterValue = GetPrintParameterValue<Dictionary<AudiologyTestInformation, ITestInformation>>(Signatures.PrintParameterSelectedAudiologyTestDictionary);

            // Printing stops with an exception when the patient is missing or the test dictionary
            // is null or empty. For example, an empty dictionary makes Any() false and ends here,
            // after the headers and footer were already added.
            if (GetPrintParameterValue<Patient>(Signatures.PrintParameterPatient) == null
                || printParameterValue == null || !printParameterValue.Any()
                || printParameterValue.Keys == null || !printParameterValue.Keys.Any())
            {
                throw ExceptionFactory.Instance
                    .CreateException<ArgumentOutOfRangeException>(Resources.MultipleDetailTestReportMira_SingleTestReportBeforePrint_No_tests_to_print_available_);
            }

            // Bind the detail bands
            BindDetailSubReports(printParameterValue, subReportTypes);
        }

        /// <summary>
        /// Binds the data sources of the DETAIL SUB-REPORTS (multi test reports) containing the detailed information. This information
        /// will be presented by the <paramref name="audiologyTestDictionary"/> parameter.
        /// </summary>
        /// <param name="audiologyTestDictionary">The selected audiology test dictionary.</param>
        /// <param name="subReportTypes">The sub report types.</param>
        private void BindDetailSubReports(Dictionary<AudiologyTestInformation, ITestInformation> audiologyTestDictionary, Dictionary<Guid, Type> subReportTypes)
        {
            // One detail band is built from all selected tests, their sub report types, the print
            // parameters and this report's font. It is appended after the headers added earlier in
            // OnBeforePrint.
            Bands.Add(SideBySideHelper.CreateSideBySideDetailBand(
                                                audiologyTestDictionary, subReportTypes,
                                                PrintParameters, Font));
        }

        #endregion  // Eventhandlers

        #region Designer

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit dispose and only if one
            // exists; the base disposal runs in every case.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the bands and styles of the report.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(MultipleDetailTestReportMira));
            patientDetails = new DetailBand();
            PageHeader = new PageHeaderBand();
            PageFooter = new PageFooterBand();
            xrControlStyle1 = new XRControlStyle();
            topMarginBand1 = new TopMarginBand();
            bottomMarginBand1 = new BottomMarginBand();
            ReportHeader = new ReportHeaderBand();
            ((ISupportInitialize)this).BeginInit();

            resources.ApplyResources(DetailBand, "DetailBand");
            resources.ApplyResources(TopMargin, "TopMargin");
            resources.ApplyResources(BottomMargin, "BottomMargin");

            // patientDetails
            resources.ApplyResources(patientDetails, "patientDetails");
            patientDetails.Name = "patientDetails";
            patientDetails.Padding = new PaddingInfo(0, 0, 0, 0, 100F);

            // PageHeader
            resources.ApplyResources(PageHeader, "PageHeader");
            PageHeader.Name = "PageHeader";
            PageHeader.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            PageHeader.PrintOn = PrintOnPages.NotWithReportFooter;

            // PageFooter
            resources.ApplyResources(PageFooter, "PageFooter");
            PageFooter.Name = "PageFooter";
            PageFooter.Padding = new PaddingInfo(0, 0, 0, 0, 100F);

            // xrControlStyle1
            xrControlStyle1.Name = "xrControlStyle1";
            xrControlStyle1.Padding = new PaddingInfo(0, 0, 0, 0, 100F);

            // topMarginBand1
            resources.ApplyResources(topMarginBand1, "topMarginBand1");
            topMarginBand1.Name = "topMarginBand1";

            // bottomMarginBand1
            resources.ApplyResources(bottomMarginBand1, "bottomMarginBand1");
            bottomMarginBand1.Name = "bottomMarginBand1";

            // ReportHeader
            resources.ApplyResources(ReportHeader, "ReportHeader");
            ReportHeader.Name = "ReportHeader";

            // MultipleDetailTestReportMira
            Bands.AddRange(new Band[] {DetailBand, TopMargin, BottomMargin, PageHeader, PageFooter, ReportHeader});
            resources.ApplyResources(this, "$this");
            StyleSheet.AddRange(new[] {xrControlStyle1});
            Version = "13.2";
            Controls.SetChildIndex(ReportHeader, 0);
            Controls.SetChildIndex(PageFooter, 0);
            Controls.SetChildIndex(PageHeader, 0);
            Controls.SetChildIndex(BottomMargin, 0);
            Controls.SetChildIndex(TopMargin, 0);
            Controls.SetChildIndex(DetailBand, 0);
            ((ISupportInitialize)this).EndInit();
        }

        #endregion
    }
}
