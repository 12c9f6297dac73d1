/*
 * Builds a printed report that sets the ABR test of the right and left ear side by side, with a
 * chart, stimulus labels and inter-aural tables for each ear. When printing starts, OnBeforePrint
 * adds the header and footer bands and copies the selected tests. It picks one test per ear
 * through TryGetLatestTestDetailInformation, then picks the other ear again so that both share the
 * newer test's type code and rate-mode setting. Each chosen test fills its ear's labels and leaves
 * the copy, and an ear without a test has its controls hidden. ShowTest plots both charts,
 * computes inter-aural values when both ears have detail data, and appends the condensed detail
 * and inter-aural sub-reports. Tests still in the copy print afterwards in a generic side-by-side
 * band.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraReports.UI;
using QuareVel.Abr.Model;
using QuareVel.Abr.Model.NormArea;
using QuareVel.Abr.Viewer.WindowsForms.Services;
using QuareVel.Abr.Viewer.WindowsForms.Viewer.AbrDetailsViewer;
using QuareVel.AbrQuick;
using QuareVel.AbrQuick.Viewer.WindowsForms.Viewer;
using QuareVel.ABR.Quick.Viewer.WindowsForms.Report;
using QuareVel.AudiologyTest;
using QuareVel.Exception;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports.SubCommonReports;
using QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports.SubPatientReports;
using QuareVel.PatientManagement.Mira.WindowsForms.Properties;
using QuareVel.Properties;
using QuareVel.Type1077.DataExchange.Column;
using QuareVel.UserInterface;
using QuareVel.UserInterface.WindowsForms.Reports;
using static QuareVel.Signatures;


namespace QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports
{
    /// <summary>
    /// Brainstem evoked response audiometry that also displays ABR inter-aural difference
    /// </summary>
    [UserInterfaceReport(typeof(ABR.Quick.Viewer.WindowsForms.UserInterfaceAbrQuickSupportedTests))]
    public sealed class AbrInterAuralReport
        : ReportBase
    {
        #region Services

        /// <summary>
        /// Provides ABR settings infornation
        /// </summary>
        private readonly AbrViewerSettingsProviderService _abrSettingsService;

        /// <summary>
        /// Provides inter-aural data information
        /// </summary>
        private readonly AbrInterAuralDataProviderService _abrInterAuralDataProviderService;

        /// <summary>
        /// This service is used to "convert" between domain model ABR settings (AbrViewerSettings) and it's UI visibilities (ui versions of color settings, diagram sweep settings...)
        /// </summary>
        private readonly AbrDetailDataProviderService _uiAbrDetailDataProviderService;

        private readonly LevelLatencyDiagramPlotService _levelLatencyDiagramPlotService;

        /// <summary>
        /// Draws one ear's waveforms into a chart in ShowTest and hands back the plotted traces,
        /// keyed by int, which the detail data service reads next.
        /// </summary>
        private readonly AbrDiagramPlotService _abrDiagramPlotService;

        #endregion


        /// <summary>
        /// Default report constructor
        /// </summary>
        public AbrInterAuralReport()
        {
            // The designer bands, charts and labels must exist before any code below or in
            // OnBeforePrint touches them.
            InitializeComponent();
            // One instance of each service serves the whole report and is shared by both ears in
            // ShowTest.
            _abrSettingsService = new AbrViewerSettingsProviderService();
            _uiAbrDetailDataProviderService = new AbrDetailDataProviderService();
            _abrInterAuralDataProviderService = new AbrInterAuralDataProviderService();
            _abrDiagramPlotService = new AbrDiagramPlotService();
            _levelLatencyDiagramPlotService = new LevelLatencyDiagramPlotService();

            // Turns off the DevExpress parameter prompt, so previewing or printing does not ask
            // the user for report parameter values.
            RequestParameters = false;
            ReportHelper.ApplyPreConfiguredPaperFormat(this);
            // Nothing that depends on data is built here; every band, label text and chart is
            // produced in OnBeforePrint from PrintParameters.
            BeforePrint += OnBeforePrint;
        }

        /// <summary>
        /// Assembles the whole report when printing starts. Printing stops with an exception when
        /// the patient print parameter is null.
        /// </summary>
        private void OnBeforePrint(object sender, PrintEventArgs e)
        {            
            // The header and footer bands are added before the patient check below, each taking
            // the same print parameters as this report.
            var reportHeader = new PatientReportHeader();
            reportHeader.AddPrintParameter(PrintParameters);
            ReportHelper.AddReportHeaderBand(this, reportHeader);

            // Requests the side-by-side variant of the page header, in line with the two ear
            // columns of this report.
            var reportPageHeader = new PatientPageHeader
            {
                ShowSideBySideHeader = true,                
            };
            reportPageHeader.AddPrintParameter(PrintParameters);
            ReportHelper.AddPageHeaderBand(this, reportPageHeader);

            var reportFooter = new CommonPageFooter();
            ReportHelper.AddPageFooterBand(this, reportFooter);

            // Maps a Guid to a report Type; this method only hands it on to the band for leftover
            // tests at the end.
            var reportTypes = GetPrintParameterValue<Dictionary<Guid, Type>>(PrintParameterSubReportTypes);
            // A new dictionary is built from the parameter's entries, so the removals below leave
            // the dictionary held in the print parameter unchanged.
            var testDictionary = new Dictionary<AudiologyTestInformation, ITestInformation>(GetPrintParameterValue<Dictionary<AudiologyTestInformation, ITestInformation>>(PrintParameterSelectedAudiologyTestDictionary));

            // The exception comes from ExceptionFactory with a resource text and propagates out of
            // BeforePrint.
            if (GetPrintParameterValue<Patient>(PrintParameterPatient) == null)
            {
                throw ExceptionFactory.Instance.CreateException<ArgumentOutOfRangeException>(Properties.Resources.MultipleDetailTestReportMira_SingleTestReportBeforePrint_No_tests_to_print_available_);
            }
            // The first search for each ear accepts only tests whose type code is one of these two
            // record identifiers.
            var subRecordIdentifiers = new List<RecordIdentifiers>()
            {
                RecordIdentifiers.AbrRecord,
                RecordIdentifiers.EAbrRecord,
            };


            AudiologyTestInformation rightEarAbrAudiologyTestInformation;

            // Picks the newest right-ear ABR test among the two record types. The bool result is
            // not used; the out values, null on failure, carry the outcome.
            TryGetLatestTestDetailInformation(testDictionary, TestAbrQuick, TestObject.RightEar, out AbrQuickTestInformation rightEarAbrTestInformation, out rightEarAbrAudiologyTestInformation, subRecordIdentifiers);

            AudiologyTestInformation leftEarAbrAudiologyTestInformation;
            AbrQuickTestInformation leftEarAbrTestInformation;
            TryGetLatestTestDetailInformation(testDictionary, TestAbrQuick, TestObject.LeftEar, out leftEarAbrTestInformation, out leftEarAbrAudiologyTestInformation, subRecordIdentifiers);

            // Ensure both tests are generated at the same level in ABR rate-mode
            // The test type and rate-mode of the more recent ear test determine the test used for the other ear.
            if ((leftEarAbrTestInformation?.TestTimeStamp ?? DateTime.MinValue) > (rightEarAbrTestInformation?.TestTimeStamp ?? DateTime.MinValue))
            {
                // The left ear is the newer one here. A missing test or timestamp counts as
                // DateTime.MinValue, so a tie, including no test on either ear, goes to the else
                // branch, where the right ear leads.
                if (leftEarAbrTestInformation?.TestTypeCode != null)
                {
                    // The rate-mode flag of the newer test is captured once, and the local filter
                    // below compares every candidate against it.
                    var leftEarRateModeEnabled = TestHelper.IsAbrOptionEnabled(leftEarAbrTestInformation.Options, AbrOptions.RateMode);
                    bool AbrFilterQuery(AbrQuickTestInformation aqt) => (aqt.TestTypeCode == leftEarAbrTestInformation.TestTypeCode) && (TestHelper.IsAbrOptionEnabled(aqt.Options, AbrOptions.RateMode) == leftEarRateModeEnabled);
                    // Searches the right ear again with no record-identifier restriction, keeping
                    // only tests with the left ear's type code and the same rate-mode flag. If
                    // none matches, both right-ear outs become null and the right column is hidden
                    // below.
                    TryGetLatestTestDetailInformation(testDictionary, TestAbrQuick, TestObject.RightEar, out rightEarAbrTestInformation, out rightEarAbrAudiologyTestInformation, null, AbrFilterQuery);
                }
                else
                {
                    // The newer test has no type code to match against, so the right ear is
                    // dropped and its controls are hidden below.
                    rightEarAbrTestInformation = null;
                }
            }
            else
            {
                // Mirror of the branch above, with the right ear as the newer test, or winning the
                // tie, so the left ear is searched again.
                if (rightEarAbrTestInformation?.TestTypeCode != null)
                {
                    var rightEarRateModeEnabled = TestHelper.IsAbrOptionEnabled(rightEarAbrTestInformation.Options, AbrOptions.RateMode);
                    bool AbrFilterQuery(AbrQuickTestInformation aqt) => (aqt.TestTypeCode == rightEarAbrTestInformation.TestTypeCode) && (TestHelper.IsAbrOptionEnabled(aqt.Options, AbrOptions.RateMode) == rightEarRateModeEnabled);
                    TryGetLatestTestDetailInformation(testDictionary, TestAbrQuick, TestObject.LeftEar, out leftEarAbrTestInformation, out leftEarAbrAudiologyTestInformation, null, AbrFilterQuery);
                }
                else
                {
                    leftEarAbrTestInformation = null;
                }
            }

            // Removing the chosen test from the copy keeps it out of the leftover side-by-side
            // band added at the end.
            if (rightEarAbrTestInformation != null)
            {
                RemoveTestFromDictionary(rightEarAbrTestInformation, testDictionary);
                // The header name prefers the dictionary key's TestName and falls back to the
                // detail's own TestName when no key was found.
                xrLabelRightEarAbrTestInformation.ApplySideBySideHeader(rightEarAbrAudiologyTestInformation?.TestName ?? rightEarAbrTestInformation.TestName, rightEarAbrTestInformation.TestTimeStamp, rightEarAbrTestInformation.Ear, rightEarAbrTestInformation.TestResult, rightEarAbrTestInformation.TransducerTypeList, rightEarAbrTestInformation.TransducerSerialNumberList);
                SetStimulusInformation(rightEarAbrTestInformation, labelRightEarStimulusTypeValue, labelRightEarStimulusPolarityValue);
                // Depending on rate mode, this fills either a level or a rate in Hz; see
                // SetStimulusTypeInformation.
                SetStimulusTypeInformation(rightEarAbrTestInformation, labelRightEarStimulusRate, labelRightEarStimulusRateValue);
                SetAbrAverageValue(rightEarAbrTestInformation, labelRightEarAveragesValue);
            }
            else
            {
                HideRightEarHeaderControls();
            }

            // Same steps for the left ear with its own labels.
            if (leftEarAbrTestInformation != null)
            {
                RemoveTestFromDictionary(leftEarAbrTestInformation, testDictionary);
                xrLabelLeftEarAbrTestInformation.ApplySideBySideHeader(leftEarAbrAudiologyTestInformation?.TestName ?? leftEarAbrTestInformation.TestName, leftEarAbrTestInformation.TestTimeStamp, leftEarAbrTestInformation.Ear, leftEarAbrTestInformation.TestResult, leftEarAbrTestInformation.TransducerTypeList, leftEarAbrTestInformation.TransducerSerialNumberList);
                SetStimulusInformation(leftEarAbrTestInformation, labelLeftEarStimulusTypeValue, labelLeftEarStimulusPolarityValue);
                SetStimulusTypeInformation(leftEarAbrTestInformation, labelLeftEarStimulusRate, labelLeftEarStimulusRateValue);
                SetAbrAverageValue(leftEarAbrTestInformation, labelLeftEarAveragesValue);
            }
            else
            {
                HideLeftEarHeaderControls();
            }            

            if (leftEarAbrTestInformation == null && rightEarAbrTestInformation == null)
            {
                // With no test for either ear, the whole ear-column band is hidden, and only the
                // headers, the footer and any leftover tests print.
                Detail1.Visible = false;
            }

            if (leftEarAbrTestInformation != null || rightEarAbrTestInformation != null)
            {
                // ShowTest accepts one null ear and skips plotting it, while the other ear still
                // prints.
                ShowTest(leftEarAbrTestInformation, _abrChartLeftEar, rightEarAbrTestInformation, _abrChartRightEar);
            }

            // Any selected test that was not chosen for an ear, including older ABR tests, is
            // printed in a side-by-side detail band at the end.
            if (testDictionary.Any())
            {
                Bands.Add(SideBySideHelper.CreateSideBySideDetailBand(testDictionary, reportTypes, PrintParameters, Font));
            }
        }

        /// <summary>
        /// Searches the most recent test of the given test type and ear. Optionally the test must have one of the given
        /// sub-record identifiers as test type code and must match the given ABR filter query.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="testDictionary"></param>
        /// <param name="testTypeSignature"></param>
        /// <param name="ear"></param>
        /// <param name="testDetailInformation"></param>
        /// <param name="audiologyTestInformation"></param>
        /// <param name="subRecordIdentifiers"></param>
        /// <param name="abrFilterQuery"></param>
        /// <returns></returns>
        private bool TryGetLatestTestDetailInformation<T>(Dictionary<AudiologyTestInformation, ITestInformation> testDictionary, Guid testTypeSignature, TestObject ear, out T testDetailInformation, out AudiologyTestInformation audiologyTestInformation, IEnumerable<RecordIdentifiers> subRecordIdentifiers = null, Func<AbrQuickTestInformation, bool> abrFilterQuery = null)
        where T : class, ITestInformation
        {
            // The outs are reset first, so every false return leaves both null; a second search
            // therefore wipes out an earlier pick when nothing matches.
            testDetailInformation = default(T);
            audiologyTestInformation = null;

            if (testDictionary == null || !testDictionary.Any())
            {
                return false;
            }
            // Candidates share the test type signature and ear and are ordered newest TestDate
            // first. The query is deferred and only runs when it is enumerated below.
            var tmp = testDictionary.Keys.Where(t => t.TestTypeSignature == testTypeSignature &&
                                                     t.ETestObject == ear).OrderByDescending(t => t.TestDate);

            if (abrFilterQuery != null)
            {
                // Keeps only entries whose value is an AbrQuickTestInformation that passes the
                // filter, and orders the result newest first again.
                tmp = tmp.Where(x => (testDictionary[x] is AbrQuickTestInformation aqt) && abrFilterQuery(aqt)).OrderByDescending(t => t.TestDate);
            }

            // Without identifiers, the newest candidate wins, or null if there is none.
            if (subRecordIdentifiers == null || !subRecordIdentifiers.Any())
            {
                audiologyTestInformation = tmp.FirstOrDefault();
            }
            else
            {
                // Walks the candidates newest first and stops at the first whose type code is in
                // the list.
                foreach (var testInformation in tmp)
                {
                    var testDetail = testDictionary[testInformation];
                    if (testDetail?.TestTypeCode == null)
                    {
                        continue;
                    }
                    var testTypeCode = testDetail.TestTypeCode.Value;
                    // A code that names no RecordIdentifiers member is skipped rather than cast,
                    // so an unknown integer never matches.
                    if (!Enum.IsDefined(typeof(RecordIdentifiers), testTypeCode))
                    {
                        continue;
                    }
                    var recordIdentifier = (RecordIdentifiers) testTypeCode;
                    if (subRecordIdentifiers.Contains(recordIdentifier))
                    {
                        audiologyTestInformation = testInformation;
                        break;
                    }
                }
            }


            if (audiologyTestInformation != null)
            {
                // The value is cast with as, so a value of another type yields a null detail while
                // the method still returns true.
                testDetailInformation = testDictionary[audiologyTestInformation] as T;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the detail's own AudiologyTestInformation as the key. A null detail or null key
        /// leaves the dictionary untouched, and an absent key is skipped.
        /// </summary>
        private void RemoveTestFromDictionary<T>(T testDetailInformation, Dictionary<AudiologyTestInformation, ITestInformation> testDictionary)
            where T : class, ITestInformation
        {
            if (testDetailInformation?.AudiologyTestInformation == null) return;
            if (testDictionary.ContainsKey(testDetailInformation.AudiologyTestInformation))
            {
                testDictionary.Remove(testDetailInformation.AudiologyTestInformation);
            }
        }
        #region Helper methods
        /// <summary>
        /// Plots the ABR charts of both ears, computes the inter-aural values and appends the detail sub-reports.
        /// </summary>
        /// <param name="leftEarAbrTest"></param>
        /// <param name="leftEarAbrChartControl"></param>
        /// <param name="rightEarAbrTest"></param>
        /// <param name="rightEarAbrChartControl"></param>
        private void ShowTest(AbrQuickTestInformation leftEarAbrTest, Chart leftEarAbrChartControl, AbrQuickTestInformation rightEarAbrTest, Chart rightEarAbrChartControl)
        {
            // An ear without a test keeps null traces, which are passed on to the detail data
            // service as they are.
            Dictionary<int, UiAbrTrace> leftEarUiAbrTraces = null;
            Dictionary<int, UiAbrTrace> rightEarUiAbrTraces = null;

            if (leftEarAbrTest != null)
            {
                // The Jewett marker is read before FixJewetts runs on the test, and that marker is
                // what the chart is plotted with.
                var jewettMarker = AbrQuickTestHelper.GetLatestAbrQuickJewettMarker(leftEarAbrTest);
                AbrQuickTestHelper.FixJewetts(leftEarAbrTest);


                AbrViewerSettings abrViewerSettings = null;
                var sameAsCurrentTest = false;
                {
                    // The id of the test open in the current viewer, if the print parameters carry
                    // one.
                    var templateId = GetPrintParameter(PrintParameterCurrentTestDetailIdInCurrentTestViewer)?.Value;
                    if (templateId != null)
                    {
                        try
                        {
                            // The unboxing cast throws when the value is not a Guid, and the catch
                            // then treats it as no match.
                            sameAsCurrentTest = ((Guid)templateId) == leftEarAbrTest.Id;
                        }
                        catch (System.Exception)
                        {
                            sameAsCurrentTest = false;
                        }
                    }
                }
                if (sameAsCurrentTest)
                {
                    // Only for the test open in the viewer are the viewer's own settings used and
                    // stored for this test through Set. If that parameter holds no
                    // AbrViewerSettings, the fallback below applies.
                    abrViewerSettings = GetPrintParameter(PrintParameterTestViewerSettings)?.Value as AbrViewerSettings;
                    if (abrViewerSettings != null)
                    {
                        _abrSettingsService.Set(leftEarAbrTest, abrViewerSettings);
                    }
                }
                if (abrViewerSettings == null)
                {
                    // Every other test gets settings derived from its own test information.
                    abrViewerSettings = _abrSettingsService.CreateSettingsFromTestInformation(leftEarAbrTest);
                }


                // Quick ABR charts are 300 high and all others 360; the width set in the designer
                // is kept.
                var newHeight = leftEarAbrTest.IsQuickAbr ? 300 : 360;

                leftEarAbrChartControl.Size = new System.Drawing.Size(leftEarAbrChartControl.Size.Width, newHeight);

                NormAreaSet normAreaSet = null;
                // The norm area set is returned but not used in this report.
                _abrDiagramPlotService.Plot(leftEarAbrChartControl, leftEarAbrTest, jewettMarker, abrViewerSettings, out leftEarUiAbrTraces, out normAreaSet);
            }
            if (rightEarAbrTest != null)
            {
                // The right ear repeats the left-ear steps with its own chart, settings lookup and
                // traces.
                var jewettMarker = AbrQuickTestHelper.GetLatestAbrQuickJewettMarker(rightEarAbrTest);
                AbrQuickTestHelper.FixJewetts(rightEarAbrTest);


                AbrViewerSettings abrViewerSettings = null;
                var sameAsCurrentTest = false;
                {
                    var templateId = GetPrintParameter(PrintParameterCurrentTestDetailIdInCurrentTestViewer)?.Value;
                    if (templateId != null)
                    {
                        try
                        {
                            sameAsCurrentTest = ((Guid)templateId) == rightEarAbrTest.Id;
                        }
                        catch (System.Exception)
                        {
                            sameAsCurrentTest = false;
                        }
                    }
                }
                if (sameAsCurrentTest)
                {
                    abrViewerSettings = GetPrintParameter(PrintParameterTestViewerSettings)?.Value as AbrViewerSettings;
                    if (abrViewerSettings != null)
                    {
                        _abrSettingsService.Set(rightEarAbrTest, abrViewerSettings);
                    }
                }
                if (abrViewerSettings == null)
                {
                    abrViewerSettings = _abrSettingsService.CreateSettingsFromTestInformation(rightEarAbrTest);
                }


                var newHeight = rightEarAbrTest.IsQuickAbr ? 300 : 360;

                rightEarAbrChartControl.Size = new System.Drawing.Size(rightEarAbrChartControl.Size.Width, newHeight);

                NormAreaSet normAreaSet = null;
                _abrDiagramPlotService.Plot(rightEarAbrChartControl, rightEarAbrTest, jewettMarker, abrViewerSettings, out rightEarUiAbrTraces, out normAreaSet);
            }


            // Get is called for both ears, including an ear whose test and traces are null; the
            // flags passed are the same for both.
            var leftEarDetailData = _uiAbrDetailDataProviderService.Get(leftEarAbrTest, leftEarUiAbrTraces, true, true);
            var rightEarDetailData = _uiAbrDetailDataProviderService.Get(rightEarAbrTest, rightEarUiAbrTraces, true, true);

            if (leftEarDetailData != null && rightEarDetailData != null)
            {
                // Inter-aural values need data from both ears, so with one ear missing this step
                // is skipped and each ear prints its own values only.
                _abrInterAuralDataProviderService.ComputeInterAuralValuePair(leftEarDetailData, rightEarDetailData);
            }

            // Part 1 (each ear's condensed latency and interpeak table) is appended before part 2
            // (each ear's inter-aural table), so the inter-aural tables print below.
            PrintDetailInformationReports(rightEarAbrTest, rightEarDetailData, leftEarAbrTest, leftEarDetailData);
            PrintInterAuralInformationReports(rightEarAbrTest, rightEarDetailData, leftEarAbrTest, leftEarDetailData);
        }





        #endregion

        /// <summary>
        /// Generate detail report of ABR test (I)
        /// </summary>
        /// <param name="rightEarAbrTest"></param>
        /// <param name="rightEarDetailData"></param>
        /// <param name="leftEarAbrTest"></param>
        /// <param name="leftEarDetailData"></param>
        private void PrintDetailInformationReports(AbrQuickTestInformation rightEarAbrTest, IEnumerable<AbrDetailsUiData> rightEarDetailData, AbrQuickTestInformation leftEarAbrTest, IEnumerable<AbrDetailsUiData> leftEarDetailData)
        {
            // Either sub-report may be null, for a missing ear or for a quick ABR or ECochG test.
            // The pair is appended with left first, the reverse of this method's parameter order.
            var leftEarSubReport = CreateSubReport<AbrDetailInformationCondensedReport>(leftEarAbrTest, leftEarDetailData);
            var rightEarSubReport = CreateSubReport<AbrDetailInformationCondensedReport>(rightEarAbrTest, rightEarDetailData);
            SideBySideHelper.AppendSideBySideReport(this, leftEarSubReport, rightEarSubReport);
        }

        /// <summary>
        /// Generate detail report of ABR test (II)
        /// </summary>
        /// <param name="rightEarAbrTest"></param>
        /// <param name="rightEarDetailData"></param>
        /// <param name="leftEarAbrTest"></param>
        /// <param name="leftEarDetailData"></param>
        private void PrintInterAuralInformationReports(AbrQuickTestInformation rightEarAbrTest, IEnumerable<AbrDetailsUiData> rightEarDetailData, AbrQuickTestInformation leftEarAbrTest, IEnumerable<AbrDetailsUiData> leftEarDetailData)
        {
            // Same null rules as above; the checks here come before CreateSubReport, which repeats
            // them.
            XtraReport leftEarSubReport = null;
            XtraReport rightEarSubReport = null;

            if (leftEarAbrTest != null && leftEarDetailData != null)
            {
                leftEarSubReport = CreateSubReport<AbrInterAuralInformationCondensedReport>(leftEarAbrTest, leftEarDetailData);
            }

            if (rightEarAbrTest != null && rightEarDetailData != null)
            {
                rightEarSubReport = CreateSubReport<AbrInterAuralInformationCondensedReport>(rightEarAbrTest, rightEarDetailData);
            }
            // Appended after the detail pair, so these tables sit below it.
            SideBySideHelper.AppendSideBySideReport(this, leftEarSubReport, rightEarSubReport);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XtraTestSubReportBase"/> class and the instance will be returned as the <i>subreport</i>. All required parameters will be added.
        /// <br />
        /// <br />
        /// <b><u>WARNING:</u></b> The sub-report will be returned only if <paramref name="abrTestInformation"/> and <paramref name="abrUiDetailData"/> are not <i>null</i>, the test is neither a quick ABR nor an ECochG test <i>and</i> the created report derives from <b><see cref="XtraTestSubReportBase"/></b>.
        /// </summary>
        /// <typeparam name="T">The type of the sub-report that derives from <see cref="XtraTestSubReportBase"/></typeparam>
        /// <param name="abrTestInformation">The information display on the view. Given as the print parameter of the sub-report.</param>
        /// <param name="abrUiDetailData">The information display on the view. Given as the print parameter of the sub-report.</param>
        /// <returns>A view that is loaded and ready for printing. (OR <see langword="null"/>)</returns>
        private XtraReport CreateSubReport<T>(AbrQuickTestInformation abrTestInformation, IEnumerable<AbrDetailsUiData> abrUiDetailData)
            where T : XtraReport, new()
        {
            // Returns null rather than a report with empty data when either input is missing.
            if (abrTestInformation == null || abrUiDetailData == null) return null;

            if (abrTestInformation.IsQuickAbr || abrTestInformation.IsECochG) return null; // quick ABR and ECochG tests must not print this sub-report

            // Instantiates T and keeps it only when it derives from XtraTestSubReportBase, the
            // type that supplies AddPrintParameter here.
            if (!(new T() is XtraTestSubReportBase report)) return null;

            // Passes the test itself under the shared test detail parameter name.
            report.AddPrintParameter(new UserInterface.PrintParameter
            {
                Name = PrintParameterNameTestDetailInformation,
                Value = abrTestInformation,
            });
            // The detail data goes under the name defined by AbrDetailInformationSubReport,
            // whatever T is.
            report.AddPrintParameter(new UserInterface.PrintParameter
            {
                Name = AbrDetailInformationSubReport.PrintParameterUiAbrDetailData,
                Value = abrUiDetailData,
            });
            return report;
        }

        /// <summary>
        /// winControlContainer1 holds the right-ear chart, so the chart and its container are
        /// hidden together, and CanShrink lets the container's height shrink.
        /// </summary>
        private void HideRightEarHeaderControls()
        {
            _abrChartRightEar.Visible = false;
            winControlContainer1.Visible = false;
            winControlContainer1.CanShrink = true;
            xrLabelRightEarAbrTestInformation.Visible = false;

            labelRightEarStimulusType.Visible = false;
            labelRightEarStimulusTypeValue.Visible = false;
            labelRightEarStimulusPolarityValue.Visible = false;
            labelRightEarStimulusPolarity.Visible = false;
            labelRightEarStimulusRate.Visible = false;
            labelRightEarStimulusRateValue.Visible = false;
            labelRightEarAverages.Visible = false;
            labelRightEarAveragesValue.Visible = false;
        }

        /// <summary>
        /// winControlContainer2 holds the left-ear chart. This hides the same set of controls as
        /// the right-ear method, for the left column.
        /// </summary>
        private void HideLeftEarHeaderControls()
        {
            _abrChartLeftEar.Visible = false;
            winControlContainer2.Visible = false;
            winControlContainer2.CanShrink = true;
            xrLabelLeftEarAbrTestInformation.Visible = false;

            labelLeftEarStimulusType.Visible = false;
            labelLeftEarStimulusTypeValue.Visible = false;
            labelLeftEarStimulusPolarity.Visible = false;
            labelLeftEarStimulusPolarityValue.Visible = false;
            labelLeftEarStimulusRate.Visible = false;
            labelLeftEarStimulusRateValue.Visible = false;
            labelLeftEarAverages.Visible = false;
            labelLeftEarAveragesValue.Visible = false;
        }

        /// <summary>
        /// Each value falls back to the shared not-available text when the test has no stimulus
        /// type or polarity.
        /// </summary>
        private void SetStimulusInformation(AbrQuickTestInformation testDetail, XRLabel labelStimulusTypeValue, XRLabel labelStimulusPolarityValue)
        {
            var notAvailableText = PriroVel.AbrQuickInformationViewer_NotAvailableText;
            labelStimulusTypeValue.Text = testDetail.StimulusType.HasValue ? TestHelper.GetStimulusTypeName(testDetail.StimulusType) : notAvailableText;
            labelStimulusPolarityValue.Text = testDetail.StimulusPolarity.HasValue ? TestHelper.GetStimulusPolarityName(testDetail.StimulusPolarity) : notAvailableText;
        }

        private void SetStimulusTypeInformation(AbrQuickTestInformation testDetail, XRLabel labelStimulusRate, XRLabel labelStimulusRateValue)
        {
            var notAvailableText = PriroVel.AbrQuickInformationViewer_NotAvailableText;
            // In rate mode, the rate caption is relabelled as a level and the value shows
            // RateModeLevel formatted as a dB nHL resource string.
            if (TestHelper.IsAbrOptionEnabled(testDetail.Options, AbrOptions.RateMode))
            {
                labelStimulusRate.Text = PathTestResources.Common_Level;
                labelStimulusRateValue.Text = testDetail.InterStimulusInterval.HasValue ? string.Format(PriroVel.AbrQuickViewer_DbValueNhl, testDetail.RateModeLevel) : notAvailableText;
            }
            else
            {
                // Otherwise the rate is 16000 divided by InterStimulusInterval; for example, 400
                // gives "40 Hz". Both operands are integers in this expression, so 16000 and 300
                // give "53 Hz".
                labelStimulusRateValue.Text = testDetail.InterStimulusInterval.HasValue ? string.Format("{0} Hz", 16000 / testDetail.InterStimulusInterval) : notAvailableText;
            }
        }

        /// <summary>
        /// Quick ABR records hide the averages value label and leave its caption as set in the
        /// designer.
        /// </summary>
        private void SetAbrAverageValue(AbrQuickTestInformation testDetail, XRLabel xrAverageLabel)
        {
            if (testDetail.TestTypeCode == (int)RecordIdentifiers.QuickAbrRecord)
            {
                xrAverageLabel.Visible = false;
                return;
            }

            var averageValueString = PriroVel.AbrQuickInformationViewer_NotAvailableText;
            try
            {
                // Whatever this sets is overwritten below whenever the frame list can be read.
                if (testDetail.NumberOfFrames != null)
                {
                    averageValueString = string.Format("{0}", testDetail.MaxFramesPerTrace);
                }
                // Shows the span of frames per trace: 500, 1000 and 1000 give "500-1000", and
                // equal counts give a single number.
                if (testDetail.NumberOfFramesList.Min() != testDetail.NumberOfFramesList.Max())
                {
                    averageValueString = string.Format("{0}-{1}", testDetail.NumberOfFramesList.Min(), testDetail.NumberOfFramesList.Max());
                }
                else
                {
                    averageValueString = string.Format("{0}", testDetail.NumberOfFramesList.Min());
                }
            }
            catch
            {
            }
            // If Min or Max throws, for example on an empty list, the empty catch keeps whichever
            // text was set before the throw.
            xrAverageLabel.Text = averageValueString;
        }

        #region Designer

        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        private IContainer components;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer1;
        private System.Windows.Forms.DataVisualization.Charting.Chart _abrChartRightEar;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer2;
        private System.Windows.Forms.DataVisualization.Charting.Chart _abrChartLeftEar;
        /// <summary>
        /// Sub-band at level 0 that holds Detail1 with both ear columns.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        /// <summary>
        /// Carries every ear label and both chart containers; OnBeforePrint hides it when neither
        /// ear has a test.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private DevExpress.XtraReports.UI.XRLabel xrLabelLeftEarAbrTestInformation;
        private DevExpress.XtraReports.UI.XRLabel xrLabelRightEarAbrTestInformation;
        private DevExpress.XtraReports.UI.XRLabel labelRightEarStimulusType;
        private DevExpress.XtraReports.UI.XRLabel labelRightEarStimulusTypeValue;
        private DevExpress.XtraReports.UI.XRLabel labelRightEarStimulusRate;
        private DevExpress.XtraReports.UI.XRLabel labelRightEarStimulusRateValue;
        private DevExpress.XtraReports.UI.XRLabel labelRightEarStimulusPolarityValue;
        private DevExpress.XtraReports.UI.XRLabel labelRightEarStimulusPolarity;
        private DevExpress.XtraReports.UI.XRLabel labelRightEarAverages;
        private DevExpress.XtraReports.UI.XRLabel labelRightEarAveragesValue;
        private DevExpress.XtraReports.UI.XRLabel labelLeftEarStimulusType;
        private DevExpress.XtraReports.UI.XRLabel labelLeftEarStimulusTypeValue;
        private DevExpress.XtraReports.UI.XRLabel labelLeftEarStimulusPolarity;
        private DevExpress.XtraReports.UI.XRLabel labelLeftEarStimulusPolarityValue;
        private DevExpress.XtraReports.UI.XRLabel labelLeftEarStimulusRate;
        private DevExpress.XtraReports.UI.XRLabel labelLeftEarStimulusRateValue;
        private DevExpress.XtraReports.UI.XRLabel labelLeftEarAverages;
        private DevExpress.XtraReports.UI.XRLabel labelLeftEarAveragesValue;

        /// <summary>
        /// Disposes the component container on an explicit dispose, then lets the base report
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: layout and text come from the resource file. It wires each chart into
        /// its container, puts all ear controls into Detail1, and registers the bands together with
        /// the margin and detail bands inherited from the base.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AbrInterAuralReport));
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this._abrChartRightEar = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
            this._abrChartLeftEar = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.winControlContainer2 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            this.labelLeftEarStimulusType = new DevExpress.XtraReports.UI.XRLabel();
            this.labelLeftEarStimulusTypeValue = new DevExpress.XtraReports.UI.XRLabel();
            this.labelLeftEarStimulusPolarity = new DevExpress.XtraReports.UI.XRLabel();
            this.labelLeftEarStimulusPolarityValue = new DevExpress.XtraReports.UI.XRLabel();
            this.labelLeftEarStimulusRate = new DevExpress.XtraReports.UI.XRLabel();
            this.labelLeftEarStimulusRateValue = new DevExpress.XtraReports.UI.XRLabel();
            this.labelLeftEarAverages = new DevExpress.XtraReports.UI.XRLabel();
            this.labelLeftEarAveragesValue = new DevExpress.XtraReports.UI.XRLabel();
            this.labelRightEarStimulusPolarityValue = new DevExpress.XtraReports.UI.XRLabel();
            this.labelRightEarStimulusPolarity = new DevExpress.XtraReports.UI.XRLabel();
            this.labelRightEarAverages = new DevExpress.XtraReports.UI.XRLabel();
            this.labelRightEarAveragesValue = new DevExpress.XtraReports.UI.XRLabel();
            this.labelRightEarStimulusRate = new DevExpress.XtraReports.UI.XRLabel();
            this.labelRightEarStimulusRateValue = new DevExpress.XtraReports.UI.XRLabel();
            this.labelRightEarStimulusType = new DevExpress.XtraReports.UI.XRLabel();
            this.labelRightEarStimulusTypeValue = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelLeftEarAbrTestInformation = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelRightEarAbrTestInformation = new DevExpress.XtraReports.UI.XRLabel();
            this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this._abrChartRightEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._abrChartLeftEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // DetailBand
            // 
            resources.ApplyResources(this.DetailBand, "DetailBand");
            this.DetailBand.Expanded = false;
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
            // Detail
            // 
            resources.ApplyResources(this.Detail, "Detail");
            this.Detail.Name = "Detail";
            // 
            // PageFooter
            // 
            resources.ApplyResources(this.PageFooter, "PageFooter");
            this.PageFooter.Name = "PageFooter";
            // 
            // _abrChartRightEar
            // 
            resources.ApplyResources(this._abrChartRightEar, "_abrChartRightEar");
            this._abrChartRightEar.Name = "_abrChartRightEar";
            // 
            // winControlContainer1
            // 
            resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
            this.winControlContainer1.Name = "winControlContainer1";
            this.winControlContainer1.WinControl = this._abrChartRightEar;
            // 
            // _abrChartLeftEar
            // 
            resources.ApplyResources(this._abrChartLeftEar, "_abrChartLeftEar");
            this._abrChartLeftEar.Name = "_abrChartLeftEar";
            // 
            // winControlContainer2
            // 
            resources.ApplyResources(this.winControlContainer2, "winControlContainer2");
            this.winControlContainer2.Name = "winControlContainer2";
            this.winControlContainer2.WinControl = this._abrChartLeftEar;
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail1});
            resources.ApplyResources(this.DetailReport, "DetailReport");
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.labelLeftEarStimulusType,
            this.labelLeftEarStimulusTypeValue,
            this.labelLeftEarStimulusPolarity,
            this.labelLeftEarStimulusPolarityValue,
            this.labelLeftEarStimulusRate,
            this.labelLeftEarStimulusRateValue,
            this.labelLeftEarAverages,
            this.labelLeftEarAveragesValue,
            this.labelRightEarStimulusPolarityValue,
            this.labelRightEarStimulusPolarity,
            this.labelRightEarAverages,
            this.labelRightEarAveragesValue,
            this.labelRightEarStimulusRate,
            this.labelRightEarStimulusRateValue,
            this.labelRightEarStimulusType,
            this.labelRightEarStimulusTypeValue,
            this.xrLabelLeftEarAbrTestInformation,
            this.xrLabelRightEarAbrTestInformation,
            this.winControlContainer1,
            this.winControlContainer2});
            resources.ApplyResources(this.Detail1, "Detail1");
            this.Detail1.Name = "Detail1";
            // 
            // labelLeftEarStimulusType
            // 
            resources.ApplyResources(this.labelLeftEarStimulusType, "labelLeftEarStimulusType");
            this.labelLeftEarStimulusType.Name = "labelLeftEarStimulusType";
            this.labelLeftEarStimulusType.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelLeftEarStimulusType.StylePriority.UseFont = false;
            // 
            // labelLeftEarStimulusTypeValue
            // 
            resources.ApplyResources(this.labelLeftEarStimulusTypeValue, "labelLeftEarStimulusTypeValue");
            this.labelLeftEarStimulusTypeValue.Name = "labelLeftEarStimulusTypeValue";
            this.labelLeftEarStimulusTypeValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelLeftEarStimulusTypeValue.StylePriority.UseFont = false;
            // 
            // labelLeftEarStimulusPolarity
            // 
            resources.ApplyResources(this.labelLeftEarStimulusPolarity, "labelLeftEarStimulusPolarity");
            this.labelLeftEarStimulusPolarity.Name = "labelLeftEarStimulusPolarity";
            this.labelLeftEarStimulusPolarity.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelLeftEarStimulusPolarity.StylePriority.UseFont = false;
            // 
            // labelLeftEarStimulusPolarityValue
            // 
            resources.ApplyResources(this.labelLeftEarStimulusPolarityValue, "labelLeftEarStimulusPolarityValue");
            this.labelLeftEarStimulusPolarityValue.Name = "labelLeftEarStimulusPolarityValue";
            this.labelLeftEarStimulusPolarityValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelLeftEarStimulusPolarityValue.StylePriority.UseFont = false;
            // 
            // labelLeftEarStimulusRate
            // 
            resources.ApplyResources(this.labelLeftEarStimulusRate, "labelLeftEarStimulusRate");
            this.labelLeftEarStimulusRate.Name = "labelLeftEarStimulusRate";
            this.labelLeftEarStimulusRate.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelLeftEarStimulusRate.StylePriority.UseFont = false;
            // 
            // labelLeftEarStimulusRateValue
            // 
            resources.ApplyResources(this.labelLeftEarStimulusRateValue, "labelLeftEarStimulusRateValue");
            this.labelLeftEarStimulusRateValue.Name = "labelLeftEarStimulusRateValue";
            this.labelLeftEarStimulusRateValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelLeftEarStimulusRateValue.StylePriority.UseFont = false;
            // 
            // labelLeftEarAverages
            // 
            resources.ApplyResources(this.labelLeftEarAverages, "labelLeftEarAverages");
            this.labelLeftEarAverages.Name = "labelLeftEarAverages";
            this.labelLeftEarAverages.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelLeftEarAverages.StylePriority.UseFont = false;
            // 
            // labelLeftEarAveragesValue
            // 
            resources.ApplyResources(this.labelLeftEarAveragesValue, "labelLeftEarAveragesValue");
            this.labelLeftEarAveragesValue.Name = "labelLeftEarAveragesValue";
            this.labelLeftEarAveragesValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelLeftEarAveragesValue.StylePriority.UseFont = false;
            // 
            // labelRightEarStimulusPolarityValue
            // 
            resources.ApplyResources(this.labelRightEarStimulusPolarityValue, "labelRightEarStimulusPolarityValue");
            this.labelRightEarStimulusPolarityValue.Name = "labelRightEarStimulusPolarityValue";
            this.labelRightEarStimulusPolarityValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelRightEarStimulusPolarityValue.StylePriority.UseFont = false;
            // 
            // labelRightEarStimulusPolarity
            // 
            resources.ApplyResources(this.labelRightEarStimulusPolarity, "labelRightEarStimulusPolarity");
            this.labelRightEarStimulusPolarity.Name = "labelRightEarStimulusPolarity";
            this.labelRightEarStimulusPolarity.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelRightEarStimulusPolarity.StylePriority.UseFont = false;
            // 
            // labelRightEarAverages
            // 
            resources.ApplyResources(this.labelRightEarAverages, "labelRightEarAverages");
            this.labelRightEarAverages.Name = "labelRightEarAverages";
            this.labelRightEarAverages.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelRightEarAverages.StylePriority.UseFont = false;
            // 
            // labelRightEarAveragesValue
            // 
            resources.ApplyResources(this.labelRightEarAveragesValue, "labelRightEarAveragesValue");
            this.labelRightEarAveragesValue.Name = "labelRightEarAveragesValue";
            this.labelRightEarAveragesValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelRightEarAveragesValue.StylePriority.UseFont = false;
            // 
            // labelRightEarStimulusRate
            // 
            resources.ApplyResources(this.labelRightEarStimulusRate, "labelRightEarStimulusRate");
            this.labelRightEarStimulusRate.Name = "labelRightEarStimulusRate";
            this.labelRightEarStimulusRate.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelRightEarStimulusRate.StylePriority.UseFont = false;
            // 
            // labelRightEarStimulusRateValue
            // 
            resources.ApplyResources(this.labelRightEarStimulusRateValue, "labelRightEarStimulusRateValue");
            this.labelRightEarStimulusRateValue.Name = "labelRightEarStimulusRateValue";
            this.labelRightEarStimulusRateValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelRightEarStimulusRateValue.StylePriority.UseFont = false;
            // 
            // labelRightEarStimulusType
            // 
            resources.ApplyResources(this.labelRightEarStimulusType, "labelRightEarStimulusType");
            this.labelRightEarStimulusType.Name = "labelRightEarStimulusType";
            this.labelRightEarStimulusType.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelRightEarStimulusType.StylePriority.UseFont = false;
            // 
            // labelRightEarStimulusTypeValue
            // 
            resources.ApplyResources(this.labelRightEarStimulusTypeValue, "labelRightEarStimulusTypeValue");
            this.labelRightEarStimulusTypeValue.Name = "labelRightEarStimulusTypeValue";
            this.labelRightEarStimulusTypeValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.labelRightEarStimulusTypeValue.StylePriority.UseFont = false;
            // 
            // xrLabelLeftEarAbrTestInformation
            // 
            resources.ApplyResources(this.xrLabelLeftEarAbrTestInformation, "xrLabelLeftEarAbrTestInformation");
            this.xrLabelLeftEarAbrTestInformation.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabelLeftEarAbrTestInformation.Name = "xrLabelLeftEarAbrTestInformation";
            this.xrLabelLeftEarAbrTestInformation.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelLeftEarAbrTestInformation.StylePriority.UseBackColor = false;
            this.xrLabelLeftEarAbrTestInformation.StylePriority.UseBorders = false;
            this.xrLabelLeftEarAbrTestInformation.StylePriority.UseFont = false;
            this.xrLabelLeftEarAbrTestInformation.StylePriority.UseTextAlignment = false;
            // 
            // xrLabelRightEarAbrTestInformation
            // 
            resources.ApplyResources(this.xrLabelRightEarAbrTestInformation, "xrLabelRightEarAbrTestInformation");
            this.xrLabelRightEarAbrTestInformation.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabelRightEarAbrTestInformation.Name = "xrLabelRightEarAbrTestInformation";
            this.xrLabelRightEarAbrTestInformation.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelRightEarAbrTestInformation.StylePriority.UseBackColor = false;
            this.xrLabelRightEarAbrTestInformation.StylePriority.UseBorders = false;
            this.xrLabelRightEarAbrTestInformation.StylePriority.UseFont = false;
            this.xrLabelRightEarAbrTestInformation.StylePriority.UseTextAlignment = false;
            // 
            // ReportHeader
            // 
            resources.ApplyResources(this.ReportHeader, "ReportHeader");
            this.ReportHeader.Name = "ReportHeader";
            // 
            // PageHeader
            // 
            resources.ApplyResources(this.PageHeader, "PageHeader");
            this.PageHeader.Name = "PageHeader";
            // 
            // AbrInterAuralReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailBand,
            this.TopMargin,
            this.BottomMargin,
            this.PageFooter,
            this.DetailReport,
            this.ReportHeader,
            this.PageHeader});
            resources.ApplyResources(this, "$this");
            this.Version = "13.2";
            this.Controls.SetChildIndex(this.PageHeader, 0);
            this.Controls.SetChildIndex(this.ReportHeader, 0);
            this.Controls.SetChildIndex(this.DetailReport, 0);
            this.Controls.SetChildIndex(this.PageFooter, 0);
            this.Controls.SetChildIndex(this.BottomMargin, 0);
            this.Controls.SetChildIndex(this.TopMargin, 0);
            this.Controls.SetChildIndex(this.DetailBand, 0);
            ((System.ComponentModel.ISupportInitialize)(this._abrChartRightEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._abrChartLeftEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
