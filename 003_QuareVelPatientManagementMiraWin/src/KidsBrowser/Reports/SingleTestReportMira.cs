/*
 * Builds a printable report for one patient's chosen audiology tests: each time printing starts,
 * it rebuilds the report header, page header and page footer, then adds one sub report band per
 * test whose type has a registered sub report class, and finally a patient comments band. All of
 * these take their data from the report's PrintParameters, so those must be set before printing.
 * Bands left over from an earlier print run are removed first, which lets the same instance be
 * printed or previewed again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using DevExpress.XtraReports.UI;
using QuareVel.Exception;
using QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports.SubCommonReports;
using QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports.SubPatientReports;
using QuareVel.Properties;
using QuareVel.SystemConfiguration;
using QuareVel.SystemConfiguration.Assembly;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms.Reports;

namespace QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports
{
    public sealed partial class SingleTestReportMira : ReportBase
    {
        #region Construction

        /// <summary>
        /// Result of the last removal of earlier-run bands, kept so that the next print run passes
        /// it back into that removal.
        /// </summary>
        private List<Band> _designerBands;

        /// <summary>
        /// Constructor.
        /// </summary>
        public SingleTestReportMira()
        {
            InitializeComponent();

            // Stops DevExpress from asking the user for report parameters before the preview.
            RequestParameters = false;
            ReportHelper.ApplyPreConfiguredPaperFormat(this);

            // Any build that is not a release build gets an evaluation-only text watermark on each
            // page.
            if (SystemConfigurationManager.Instance.ReleaseType != AssemblyReleaseType.Release)
            {
                Watermark.CopyFrom(ReportHelper.CreateTextWatermark(AppResources.ForEvaluationOnly));
            }

            // Event Registration
            BeforePrint += OnBeforePrint;
        }

        #endregion

        #region Event Implementation

        /// <summary>
        /// The headers, footer and test sub reports are built here at print time from the current
        /// PrintParameters. Bands and header and footer sub reports added by an earlier run are removed
        /// before they are appended again.
        /// </summary>
        private void OnBeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // Must run before anything is added, or repeated prints would stack duplicate headers
            // and test bands.
            _designerBands = this.RemoveBandsOfEarlierRun(_designerBands);
            var reportHeader = new PatientReportHeader();
            reportHeader.AddPrintParameter(PrintParameters);
            ReportHelper.AddReportHeaderBand(this, reportHeader);

            var pageHeader = new PatientPageHeader();
            pageHeader.AddPrintParameter(PrintParameters);
            ReportHelper.AddPageHeaderBand(this, pageHeader);

            var pageFooter = new CommonPageFooter();
            ReportHelper.AddPageFooterBand(this, pageFooter);

            var subReportTypes = GetPrintParameterValue<Dictionary<Guid, Type>>(Signatures.PrintParameterSubReportTypes);
            var audiologyTestDictionary = GetPrintParameterValue<Dictionary<AudiologyTestInformation, ITestInformation>>(Signatures.PrintParameterSelectedAudiologyTestDictionary);
            var patient = GetPrintParameterValue<Patient>(Signatures.PrintParameterPatient);

            // A missing patient or an empty test dictionary stops printing with an exception
            // instead of producing an empty report.
            if (patient == null || audiologyTestDictionary == null || !audiologyTestDictionary.Any() ||
                audiologyTestDictionary.Keys == null || !audiologyTestDictionary.Keys.Any())
            {
                throw ExceptionFactory.Instance.CreateException<ArgumentOutOfRangeException>(
                    Properties.Resources.MultipleDetailTestReportMira_SingleTestReportBeforePrint_No_tests_to_print_available_);
            }

            // Test bands go in before the comments band, so patient comments print after all
            // tests.
            BindDetailSubReports(audiologyTestDictionary, subReportTypes);

            // Add the patient comments if there are any
            if (patient != null && patient.HasComment == true)
            {
                var commentsBand = PatientCommentsSubReport.CreateSubReportBand(1, PrintParameters);
                Bands.Add(commentsBand);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Adds a sub report band for each test that has a registered sub report type.
        /// </summary>
        private void BindDetailSubReports(Dictionary<AudiologyTestInformation, ITestInformation> audiologyTestDictionary, Dictionary<Guid, Type> subReportTypes)
        {
            // The sub report type map may be null; in that case every test is skipped.
            Contract.Requires<ArgumentNullException>(audiologyTestDictionary != null);

            // Groups tests by type signature and puts the newest first within each type, so two
            // tests of the same type dated in March and in January print March first.
            var orderedTests = audiologyTestDictionary.Keys
                .OrderBy(at => at.TestTypeSignature)
                .ThenByDescending(at => at.TestDate)
                .ToList();

            bool addPageBreak = false;
            foreach (var testInformation in orderedTests)
            {
                // If reading the type signature throws InvalidOperationException, the type stays
                // empty and the test is skipped below.
                Guid testType = Guid.Empty;
                try
                {
                    if (testInformation.TestTypeSignature != Guid.Empty)
                    {
                        testType = testInformation.TestTypeSignature;
                    }
                }
                catch (InvalidOperationException)
                {
                    testType = Guid.Empty;
                }

                Type subReportType;
                // Tests with no type, or with a type that has no registered sub report, produce no
                // band.
                if (testType == Guid.Empty || subReportTypes == null || !subReportTypes.TryGetValue(testType, out subReportType))
                {
                    continue;
                }

                // Needs a public parameterless constructor; a class that is not an
                // XtraTestSubReportBase gives null and is skipped.
                var subReport = Activator.CreateInstance(subReportType) as XtraTestSubReportBase;
                if (subReport == null)
                {
                    continue;
                }

                // The sub report gets all parent parameters plus its own test, so each sub report
                // sees only one test.
                subReport.AddPrintParameter(PrintParameters);
                subReport.AddPrintParameter(PrintParameter.Create<AudiologyTestInformation>(Signatures.PrintParameterNameAudiologyTestInformation, testInformation));

                ITestInformation testDetail;
                if (audiologyTestDictionary.TryGetValue(testInformation, out testDetail))
                {
                    subReport.AddPrintParameter(PrintParameter.Create<Guid>(Signatures.PrintParameterNameTestDetailId, testDetail.Id));
                    subReport.AddPrintParameter(PrintParameter.Create<ITestInformation>(Signatures.PrintParameterNameTestDetailInformation, testDetail));
                }

                var detailBand = new DetailBand();
                var detailReportBand = new DetailReportBand();
                var subreportControl = new XRSubreport { ReportSource = subReport };

                detailBand.HeightF = 10f;
                detailBand.Controls.Add(subreportControl);

                // Each further test starts on a new page
                if (addPageBreak)
                {
                    // The flag is set only after a band has been added, so the first printed test
                    // has no break and each later one starts a new page, even when skipped tests
                    // came before it.
                    detailBand.Controls.Add(new XRPageBreak());
                }

                detailReportBand.Controls.Add(detailBand);
                // Each test gets its own DetailReportBand, so the tests print one after another in
                // the sorted order.
                Bands.Add(detailReportBand);

                addPageBreak = true;
            }
        }

        #endregion
    }
}
