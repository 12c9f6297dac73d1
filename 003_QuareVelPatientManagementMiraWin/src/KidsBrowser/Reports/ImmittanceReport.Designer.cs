using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.UserInterface.WindowsForms.Reports;

namespace QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports
{
    public sealed class ImmittanceReport : ReportBase
    {
        #region Private variables and properties

        private const int MaxFrequenciesForDpResultTable = 13;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer1;
        private System.Windows.Forms.DataVisualization.Charting.Chart _tympChartRightEar;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer2;
        private System.Windows.Forms.DataVisualization.Charting.Chart _tympChartLeftEar;
        private DevExpress.XtraReports.UI.XRTable _xrTableReflexData;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTable xrTable2;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableCell xrCellLeftEcvTitle;
        private DevExpress.XtraReports.UI.XRTableCell xrCellRightEcv;
        private DevExpress.XtraReports.UI.XRTableCell xrCellLeftPeakTitle;
        private DevExpress.XtraReports.UI.XRTableCell xrCellRightPeak;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private DevExpress.XtraReports.UI.XRTableCell xrCellLeftProbeToneTitle;
        private DevExpress.XtraReports.UI.XRTableCell xrCellRightProbeTone;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer4;
        private System.Windows.Forms.DataVisualization.Charting.Chart _leftOaeChart;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer3;
        private System.Windows.Forms.DataVisualization.Charting.Chart _rightOaeChart;
        private DevExpress.XtraReports.UI.XRTable _xrTableRightOaeData;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private DevExpress.XtraReports.UI.XRTable _xrTableLeftOaeData;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        private DevExpress.XtraReports.UI.XRTableCell xrCellRightTw;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrCellLeftEcv;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
        private DevExpress.XtraReports.UI.XRTableCell xrCellLeftPeak;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        private DevExpress.XtraReports.UI.XRTableCell xrCellLeftProbeTone;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
        private DevExpress.XtraReports.UI.XRTableCell xrCellLeftTw;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.XRLabel xrLabelImmittanceRightEarTestTimeStamp;
        private DevExpress.XtraReports.UI.XRLabel xrLabelImmittanceReportTitle;
        private DevExpress.XtraReports.UI.XRLabel xrLabelImmttanceLeftEarTestTimeStamp;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private DevExpress.XtraReports.UI.XRLine xrLine1;
        private DevExpress.XtraReports.UI.XRLine xrLine2;
        private DevExpress.XtraReports.UI.XRLabel xrTableOaeReportHeader;
        private DevExpress.XtraReports.UI.XRLabel xrLeftOaeLeftEarTestTimeStamp;
        private DevExpress.XtraReports.UI.XRLabel xrLeftOaeRightEarTestTimeStamp;

        #endregion

        #region Constructor(s)

        public ImmittanceReport()
        {
            InitializeComponent();
            this.RequestParameters = false;
            ReportHelper.ApplyPreConfiguredPaperFormat(this);
            this.BeforePrint += OnBeforePrint;
        }

        #endregion

        #region Methods

        private void OnBeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            PatientManagement.Mira.WindowsForms.KidsBrowser.Reports.SubPatientReports.PatientReportHeader subReport = new SubPatientReports.PatientReportHeader();
            subReport.AddPrintParameter(this.PrintParameters);
            ReportHelper.AddReportHeaderBand(this, subReport);

            // Page header
            SubPatientReports.PatientPageHeader pagerHeader = new SubPatientReports.PatientPageHeader();
            pagerHeader.AddPrintParameter(this.PrintParameters);
            ReportHelper.AddPageHeaderBand(this, pagerHeader);

            // Page footer
            SubCommonReports.CommonPageFooter pageFooter = new SubCommonReports.CommonPageFooter();
            ReportHelper.AddPageFooterBand(this, pageFooter);

            var subReportTypes = this.GetPrintParameterValue<Dictionary<Guid, Type>>(QuareVel.Signatures.PrintParameterSubReportTypes);
            var selectedTestsToPrintDict = new Dictionary<AudiologyTestInformation, PatientManagement.ITestInformation>(this.GetPrintParameterValue<Dictionary<AudiologyTestInformation, PatientManagement.ITestInformation>>(QuareVel.Signatures.PrintParameterSelectedAudiologyTestDictionary));

            var patient = this.GetPrintParameterValue<PatientManagement.Patient>(QuareVel.Signatures.PrintParameterPatient);
            if (patient == null)
            {
                throw QuareVel.Exception.ExceptionFactory.Instance.CreateException<ArgumentOutOfRangeException>(QuareVel.PatientManagement.Mira.WindowsForms.Properties.Resources.MultipleDetailTestReportMira_SingleTestReportBeforePrint_No_tests_to_print_available_);
            }

            // Show all selected immittance tests:
            List<Type1077.DataExchange.Column.RecordIdentifiers> tymRecordIds = new List<Type1077.DataExchange.Column.RecordIdentifiers>()
            {
                Type1077.DataExchange.Column.RecordIdentifiers.TympRecord,
            };
            List<Type1077.DataExchange.Column.RecordIdentifiers> reflexRecordIds = new List<Type1077.DataExchange.Column.RecordIdentifiers>()
            {
                Type1077.DataExchange.Column.RecordIdentifiers.ReflexRecord,
            };
            // Looking for ImmittanceRightEar test information
            Tymp.TympTestInformation tympTestInfoRight;
            if (this.TryGetLatestTestDetailInformation<Tymp.TympTestInformation>(selectedTestsToPrintDict,
                                                       QuareVel.Signatures.TestTymp,
                                                       AudiologyTest.TestObject.RightEar,
                                                       out tympTestInfoRight, tymRecordIds))
            {
                xrLabelImmittanceRightEarTestTimeStamp.Text = string.Format("{0} {1:g}",
                                                                            QuareVel.Properties.AppResources.QuareVel__AudiologyTest__TestObject__RightEar,
                                                                            tympTestInfoRight.TestTimeStamp);
            }
            else
            {
                xrLabelImmittanceRightEarTestTimeStamp.Text = QuareVel.Properties.AppResources.QuareVel__AudiologyTest__TestObject__RightEar;
            }
            Tymp.TympTestInformation tympTestInfoLeft;
            if (this.TryGetLatestTestDetailInformation<Tymp.TympTestInformation>(selectedTestsToPrintDict,
                                                       QuareVel.Signatures.TestTymp,
                                                       AudiologyTest.TestObject.LeftEar,
                                                       out tympTestInfoLeft, tymRecordIds))
            {
                xrLabelImmttanceLeftEarTestTimeStamp.Text = string.Format("{0:g} {1}",
                                                                          tympTestInfoLeft.TestTimeStamp,
                                                                          QuareVel.Properties.AppResources.QuareVel__AudiologyTest__TestObject__LeftEar);
            }
            else
            {
                xrLabelImmttanceLeftEarTestTimeStamp.Text = QuareVel.Properties.AppResources.QuareVel__AudiologyTest__TestObject__LeftEar;
            }

            Reflex.ReflexTestInformation reflexTestInfoRight;
            this.TryGetLatestTestDetailInformation<Reflex.ReflexTestInformation>(selectedTestsToPrintDict,
                                                       QuareVel.Signatures.TestReflex,
                                                       AudiologyTest.TestObject.RightEar,
                                                       out reflexTestInfoRight, reflexRecordIds);
            Reflex.ReflexTestInformation reflexTestInfoLeft;
            this.TryGetLatestTestDetailInformation<Reflex.ReflexTestInformation>(selectedTestsToPrintDict,
                                                       QuareVel.Signatures.TestReflex,
                                                       AudiologyTest.TestObject.LeftEar,
                                                       out reflexTestInfoLeft, reflexRecordIds);

            // Fill immittance with test results
            Tymp.Viewer.WindowsForms.TympViewerHelper.DrawTympChart(_tympChartRightEar, tympTestInfoRight);
            xrCellRightEcv.Text = Tymp.Viewer.WindowsForms.TympViewerHelper.GetEcvText(tympTestInfoRight);
            xrCellRightPeak.Text = Tymp.Viewer.WindowsForms.TympViewerHelper.GetPeakText(tympTestInfoRight);
            xrCellRightProbeTone.Text = Tymp.Viewer.WindowsForms.TympViewerHelper.GetProbetoneText(tympTestInfoRight);
            xrCellRightTw.Text = Tymp.Viewer.WindowsForms.TympViewerHelper.GetTympTw(tympTestInfoRight);

            Tymp.Viewer.WindowsForms.TympViewerHelper.DrawTympChart(_tympChartLeftEar, tympTestInfoLeft);
            xrCellLeftEcv.Text = Tymp.Viewer.WindowsForms.TympViewerHelper.GetEcvText(tympTestInfoLeft);
            xrCellLeftPeak.Text = Tymp.Viewer.WindowsForms.TympViewerHelper.GetPeakText(tympTestInfoLeft);
            xrCellLeftProbeTone.Text = Tymp.Viewer.WindowsForms.TympViewerHelper.GetProbetoneText(tympTestInfoLeft);
            xrCellLeftTw.Text = Tymp.Viewer.WindowsForms.TympViewerHelper.GetTympTw(tympTestInfoLeft);

            Reflex.Viewer.WindowsForms.ReflexViewerHelper.CreateThresholdTable(_xrTableReflexData, reflexTestInfoLeft, reflexTestInfoRight);

            // Now get the Oae tests, if present
            int reportColumnsCount = 0;
            int reportRowsCount = 0;
            Dictionary<int, List<DpoaeDiagnostic.DpSingleTestResult>> dpGramResultsRight = null;
            Dictionary<int, List<DpoaeDiagnostic.DpSingleTestResult>> dpGramResultsLeft = null;
            int[] testedFrequenciesRight = null;
            int[] testedFrequenciesLeft = null;
            DpoaeThreshold.DpoaeThresholdTestInformation dpoaeTestInformationRight;
            this.TryGetLatestTestDetailInformation<DpoaeThreshold.DpoaeThresholdTestInformation>(selectedTestsToPrintDict, QuareVel.Signatures.TestDpoaeDiagnostic, AudiologyTest.TestObject.RightEar, out dpoaeTestInformationRight);
            if (dpoaeTestInformationRight != null)
            {
                dpGramResultsRight = DpoaeDiagnostic.DpoaeHelper.GetSingleLevelResults(dpoaeTestInformationRight);
                testedFrequenciesRight = DpoaeDiagnostic.DpoaeHelper.GetTestedFrequencies(dpGramResultsRight);
                reportRowsCount = dpGramResultsRight.Count;
                reportColumnsCount = testedFrequenciesRight.Count();
            }
            DpoaeThreshold.DpoaeThresholdTestInformation dpoaeTestInformationLeft;
            this.TryGetLatestTestDetailInformation<DpoaeThreshold.DpoaeThresholdTestInformation>(selectedTestsToPrintDict, QuareVel.Signatures.TestDpoaeDiagnostic, AudiologyTest.TestObject.LeftEar, out dpoaeTestInformationLeft);
            if (dpoaeTestInformationLeft != null)
            {
                dpGramResultsLeft = DpoaeDiagnostic.DpoaeHelper.GetSingleLevelResults(dpoaeTestInformationLeft);
                testedFrequenciesLeft = DpoaeDiagnostic.DpoaeHelper.GetTestedFrequencies(dpGramResultsLeft);
                reportRowsCount = Math.Max(reportRowsCount, dpGramResultsLeft.Count);
                reportColumnsCount = Math.Max(reportColumnsCount, testedFrequenciesLeft.Count());
            }

            if (dpoaeTestInformationRight != null)
            {
                xrLeftOaeRightEarTestTimeStamp.Text = string.Format("{0} {1:g}",
                                                                    QuareVel.Properties.AppResources.QuareVel__AudiologyTest__TestObject__RightEar,
                                                                    dpoaeTestInformationRight.TestTimeStamp);

                var dpGramResults = DpoaeDiagnostic.DpoaeHelper.GetSingleLevelResults(dpoaeTestInformationRight);
                var testedFrequencies = DpoaeDiagnostic.DpoaeHelper.GetTestedFrequencies(dpGramResults);
                var dpgramStimulusDatas = new global::AudiologyTest.Viewer.WindowsForms.DpGramView.DpGramViewer().UpdateDpGram(dpoaeTestInformationRight, dpGramResults, _rightOaeChart, false);
                if (dpgramStimulusDatas != null && testedFrequencies.Count() <= MaxFrequenciesForDpResultTable)
                {
                    QuareVel.UserInterface.WindowsForms.UserInterfaceManagement.Presentation.Microsoft.MsChartHelper.DisableAllLegends(_rightOaeChart);

                    QuareVel.DpoaeDiagnostic.Viewer.WindowsForms.DpoaeDiagnosticUiHelper.PopulateResultGridTable(_xrTableRightOaeData, 
                                                                                                                   dpoaeTestInformationRight.EEar,
                                                                                                                   dpGramResultsRight,
                                                                                                                   testedFrequenciesRight,
                                                                                                                   _rightOaeChart, 
                                                                                                                   dpgramStimulusDatas, 
                                                                                                                   reportColumnsCount,
                                                                                                                   reportRowsCount);
                }
                else
                {
                    _xrTableRightOaeData.Visible = false;
                }
            }
            else
            {
                xrLeftOaeRightEarTestTimeStamp.Text = string.Format("{0}",
                                                                    QuareVel.Properties.AppResources.QuareVel__AudiologyTest__TestObject__RightEar);
                _rightOaeChart.Visible = false;
                QuareVel.UserInterface.WindowsForms.UserInterfaceManagement.Presentation.Microsoft.MsChartHelper.DisableAllLegends(_rightOaeChart);

                _xrTableRightOaeData.Visible = false;
            }

            if (dpoaeTestInformationLeft != null)
            {
                xrLeftOaeLeftEarTestTimeStamp.Text = string.Format("{0:g} {1}",
                                                                   dpoaeTestInformationLeft.TestTimeStamp,
                                                                   QuareVel.Properties.AppResources.QuareVel__AudiologyTest__TestObject__LeftEar);

                var dpGramResults = DpoaeDiagnostic.DpoaeHelper.GetSingleLevelResults(dpoaeTestInformationLeft);
                var testedFrequencies = DpoaeDiagnostic.DpoaeHelper.GetTestedFrequencies(dpGramResults);
                var dpgramStimulusDatas = new global::AudiologyTest.Viewer.WindowsForms.DpGramView.DpGramViewer().UpdateDpGram(dpoaeTestInformationLeft, dpGramResults, _leftOaeChart, false);
                if (dpgramStimulusDatas != null && testedFrequencies.Count() <= MaxFrequenciesForDpResultTable)
                {
                    QuareVel.UserInterface.WindowsForms.UserInterfaceManagement.Presentation.Microsoft.MsChartHelper.DisableAllLegends(_leftOaeChart);

                    QuareVel.DpoaeDiagnostic.Viewer.WindowsForms.DpoaeDiagnosticUiHelper.PopulateResultGridTable(_xrTableLeftOaeData,
                                                                                                                   dpoaeTestInformationLeft.EEar,
                                                                                                                   dpGramResultsLeft,
                                                                                                                   testedFrequenciesLeft,
                                                                                                                   _leftOaeChart,
                                                                                                                   dpgramStimulusDatas,
                                                                                                                   reportColumnsCount,
                                                                                                                   reportRowsCount);
                }
                else
                {
                    _xrTableLeftOaeData.Visible = false;
                }
            }
            else
            {
                xrLeftOaeLeftEarTestTimeStamp.Text = string.Format("{0}",
                                                                    QuareVel.Properties.AppResources.QuareVel__AudiologyTest__TestObject__LeftEar);
                _leftOaeChart.Visible = false;
                QuareVel.UserInterface.WindowsForms.UserInterfaceManagement.Presentation.Microsoft.MsChartHelper.DisableAllLegends(_leftOaeChart);

                _xrTableLeftOaeData.Visible = false;
            }
            if (dpoaeTestInformationRight == null && dpoaeTestInformationLeft == null)
            {
                // Remove subreport, and decrease the height of the main report Detail
                ReportHelper.RemoveControlFromBand(Detail1, xrTableOaeReportHeader);
                ReportHelper.RemoveControlFromBand(Detail1, _xrTableRightOaeData);
                ReportHelper.RemoveControlFromBand(Detail1, _xrTableLeftOaeData);
                ReportHelper.RemoveControlFromBand(Detail1, winControlContainer3);
                ReportHelper.RemoveControlFromBand(Detail1, winControlContainer4);
                Detail1.HeightF -= 250f;
            }

            if (selectedTestsToPrintDict.Any())
            {
                // Key is the audiology test information, value the actual ITest object (e.g. AudiometryTest, AudiometryCombinedBoneConductionTest, ...)
                Bands.Add(SideBySideHelper.CreateSideBySideDetailBand(selectedTestsToPrintDict,
                                                    subReportTypes,
                                                    this.PrintParameters,
                                                    this.Font));
            }
        }

        private bool TryGetLatestTestDetailInformation<T>(Dictionary<PatientManagement.AudiologyTestInformation, PatientManagement.ITestInformation> testDictionary,
                                                          Guid testTypeSignature,
                                                          AudiologyTest.TestObject ear,
                                                          out T testDetailInformation,
                                                          IEnumerable<Type1077.DataExchange.Column.RecordIdentifiers> subRecordIdentifiers = null)
            where T : class, PatientManagement.ITestInformation
        {
            testDetailInformation = null;

            PatientManagement.AudiologyTestInformation testInformationKey = null;
            if (testDictionary == null || !testDictionary.Any())
            {
                return false;
            }
            // First look for the requested test in general
            var sortedTestList = from t in testDictionary.Keys where t.TestTypeSignature == testTypeSignature && t.ETestObject == ear orderby t.TestDate descending select t;
            if (subRecordIdentifiers == null || !subRecordIdentifiers.Any())
            {
                // get the first one of the sorted test list
                testInformationKey = sortedTestList.FirstOrDefault();
            }
            else
            {
                // Find subRecordIdentifier
                foreach (PatientManagement.AudiologyTestInformation testInformation in sortedTestList)
                {
                    var test = testDictionary[testInformation];
                    if (test != null && test.TestTypeCode != null)
                    {
                        int recordTypeCode = test.TestTypeCode.Value;
                        Type1077.DataExchange.Column.RecordIdentifiers recordIdentifier;
                        if (Enum.IsDefined(typeof(Type1077.DataExchange.Column.RecordIdentifiers), recordTypeCode))
                        {
                            recordIdentifier = (Type1077.DataExchange.Column.RecordIdentifiers)recordTypeCode;
                            if (subRecordIdentifiers.Contains(recordIdentifier))
                            {
                                testInformationKey = testInformation;
                                break;
                            }
                        }
                    }
                }
            }
            if (testInformationKey != null)
            {
                testDetailInformation = testDictionary[testInformationKey] as T;
                // Remove audiology test from list
                testDictionary.Remove(testInformationKey);
                return true;
            }
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImmittanceReport));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this._tympChartRightEar = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
            this._tympChartLeftEar = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.winControlContainer2 = new DevExpress.XtraReports.UI.WinControlContainer();
            this._xrTableReflexData = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTable2 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrCellLeftEcvTitle = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellRightEcv = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellLeftPeakTitle = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellRightPeak = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrCellLeftProbeToneTitle = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellRightProbeTone = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellRightTw = new DevExpress.XtraReports.UI.XRTableCell();
            this._rightOaeChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.winControlContainer3 = new DevExpress.XtraReports.UI.WinControlContainer();
            this._leftOaeChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.winControlContainer4 = new DevExpress.XtraReports.UI.WinControlContainer();
            this._xrTableRightOaeData = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow8 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            this._xrTableLeftOaeData = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow9 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow4 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellLeftEcv = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellLeftPeak = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow5 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell10 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellLeftProbeTone = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell12 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrCellLeftTw = new DevExpress.XtraReports.UI.XRTableCell();
            this.DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLine2 = new DevExpress.XtraReports.UI.XRLine();
            this.xrTableOaeReportHeader = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLeftOaeLeftEarTestTimeStamp = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLeftOaeRightEarTestTimeStamp = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            this.xrLabelImmittanceRightEarTestTimeStamp = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelImmittanceReportTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelImmttanceLeftEarTestTimeStamp = new DevExpress.XtraReports.UI.XRLabel();
            this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this._tympChartRightEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._tympChartLeftEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._xrTableReflexData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rightOaeChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._leftOaeChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._xrTableRightOaeData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._xrTableLeftOaeData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // DetailBand
            // 
            resources.ApplyResources(this.DetailBand, "DetailBand");
            this.DetailBand.Expanded = false;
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
            // _tympChartRightEar
            // 
            resources.ApplyResources(this._tympChartRightEar, "_tympChartRightEar");
            this._tympChartRightEar.Name = "_tympChartRightEar";
            // 
            // winControlContainer1
            // 
            resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
            this.winControlContainer1.Name = "winControlContainer1";
            this.winControlContainer1.WinControl = this._tympChartRightEar;
            // 
            // _tympChartLeftEar
            // 
            resources.ApplyResources(this._tympChartLeftEar, "_tympChartLeftEar");
            this._tympChartLeftEar.Name = "_tympChartLeftEar";
            // 
            // winControlContainer2
            // 
            resources.ApplyResources(this.winControlContainer2, "winControlContainer2");
            this.winControlContainer2.Name = "winControlContainer2";
            this.winControlContainer2.WinControl = this._tympChartLeftEar;
            // 
            // _xrTableReflexData
            // 
            resources.ApplyResources(this._xrTableReflexData, "_xrTableReflexData");
            this._xrTableReflexData.KeepTogether = true;
            this._xrTableReflexData.Name = "_xrTableReflexData";
            this._xrTableReflexData.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow1});
            this._xrTableReflexData.StylePriority.UseFont = false;
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell1});
            resources.ApplyResources(this.xrTableRow1, "xrTableRow1");
            this.xrTableRow1.Name = "xrTableRow1";
            // 
            // xrTableCell1
            // 
            resources.ApplyResources(this.xrTableCell1, "xrTableCell1");
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell1.StylePriority.UseFont = false;
            // 
            // xrTable2
            // 
            resources.ApplyResources(this.xrTable2, "xrTable2");
            this.xrTable2.Name = "xrTable2";
            this.xrTable2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTable2.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow2,
            this.xrTableRow3});
            this.xrTable2.StylePriority.UsePadding = false;
            // 
            // xrTableRow2
            // 
            this.xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrCellLeftEcvTitle,
            this.xrCellRightEcv,
            this.xrCellLeftPeakTitle,
            this.xrCellRightPeak});
            resources.ApplyResources(this.xrTableRow2, "xrTableRow2");
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.StylePriority.UseFont = false;
            this.xrTableRow2.StylePriority.UseTextAlignment = false;
            // 
            // xrCellLeftEcvTitle
            // 
            resources.ApplyResources(this.xrCellLeftEcvTitle, "xrCellLeftEcvTitle");
            this.xrCellLeftEcvTitle.Name = "xrCellLeftEcvTitle";
            this.xrCellLeftEcvTitle.StylePriority.UseFont = false;
            // 
            // xrCellRightEcv
            // 
            resources.ApplyResources(this.xrCellRightEcv, "xrCellRightEcv");
            this.xrCellRightEcv.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.xrCellRightEcv.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrCellRightEcv.Name = "xrCellRightEcv";
            this.xrCellRightEcv.StylePriority.UseBorderColor = false;
            this.xrCellRightEcv.StylePriority.UseBorderDashStyle = false;
            this.xrCellRightEcv.StylePriority.UseBorders = false;
            this.xrCellRightEcv.StylePriority.UseFont = false;
            this.xrCellRightEcv.StylePriority.UseTextAlignment = false;
            // 
            // xrCellLeftPeakTitle
            // 
            resources.ApplyResources(this.xrCellLeftPeakTitle, "xrCellLeftPeakTitle");
            this.xrCellLeftPeakTitle.Name = "xrCellLeftPeakTitle";
            this.xrCellLeftPeakTitle.StylePriority.UseFont = false;
            this.xrCellLeftPeakTitle.StylePriority.UseTextAlignment = false;
            // 
            // xrCellRightPeak
            // 
            resources.ApplyResources(this.xrCellRightPeak, "xrCellRightPeak");
            this.xrCellRightPeak.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.xrCellRightPeak.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrCellRightPeak.Name = "xrCellRightPeak";
            this.xrCellRightPeak.StylePriority.UseBorderColor = false;
            this.xrCellRightPeak.StylePriority.UseBorderDashStyle = false;
            this.xrCellRightPeak.StylePriority.UseBorders = false;
            this.xrCellRightPeak.StylePriority.UseFont = false;
            this.xrCellRightPeak.StylePriority.UseTextAlignment = false;
            // 
            // xrTableRow3
            // 
            this.xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrCellLeftProbeToneTitle,
            this.xrCellRightProbeTone,
            this.xrTableCell6,
            this.xrCellRightTw});
            resources.ApplyResources(this.xrTableRow3, "xrTableRow3");
            this.xrTableRow3.Name = "xrTableRow3";
            this.xrTableRow3.StylePriority.UseFont = false;
            this.xrTableRow3.StylePriority.UseTextAlignment = false;
            // 
            // xrCellLeftProbeToneTitle
            // 
            resources.ApplyResources(this.xrCellLeftProbeToneTitle, "xrCellLeftProbeToneTitle");
            this.xrCellLeftProbeToneTitle.Name = "xrCellLeftProbeToneTitle";
            this.xrCellLeftProbeToneTitle.StylePriority.UseFont = false;
            // 
            // xrCellRightProbeTone
            // 
            resources.ApplyResources(this.xrCellRightProbeTone, "xrCellRightProbeTone");
            this.xrCellRightProbeTone.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.xrCellRightProbeTone.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrCellRightProbeTone.Name = "xrCellRightProbeTone";
            this.xrCellRightProbeTone.StylePriority.UseBorderColor = false;
            this.xrCellRightProbeTone.StylePriority.UseBorderDashStyle = false;
            this.xrCellRightProbeTone.StylePriority.UseBorders = false;
            this.xrCellRightProbeTone.StylePriority.UseFont = false;
            this.xrCellRightProbeTone.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell6
            // 
            resources.ApplyResources(this.xrTableCell6, "xrTableCell6");
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell6.StylePriority.UseFont = false;
            this.xrTableCell6.StylePriority.UseTextAlignment = false;
            // 
            // xrCellRightTw
            // 
            resources.ApplyResources(this.xrCellRightTw, "xrCellRightTw");
            this.xrCellRightTw.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.xrCellRightTw.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrCellRightTw.Name = "xrCellRightTw";
            this.xrCellRightTw.StylePriority.UseBorderColor = false;
            this.xrCellRightTw.StylePriority.UseBorderDashStyle = false;
            this.xrCellRightTw.StylePriority.UseBorders = false;
            this.xrCellRightTw.StylePriority.UseFont = false;
            this.xrCellRightTw.StylePriority.UseTextAlignment = false;
            // 
            // _rightOaeChart
            // 
            resources.ApplyResources(this._rightOaeChart, "_rightOaeChart");
            chartArea1.Name = "ChartArea1";
            this._rightOaeChart.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this._rightOaeChart.Legends.Add(legend1);
            this._rightOaeChart.Name = "_rightOaeChart";
            series1.ChartArea = "ChartArea1";
            series1.Font = new System.Drawing.Font("Ume Gothic C4", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this._rightOaeChart.Series.Add(series1);
            // 
            // winControlContainer3
            // 
            resources.ApplyResources(this.winControlContainer3, "winControlContainer3");
            this.winControlContainer3.Name = "winControlContainer3";
            this.winControlContainer3.WinControl = this._rightOaeChart;
            // 
            // _leftOaeChart
            // 
            resources.ApplyResources(this._leftOaeChart, "_leftOaeChart");
            chartArea2.Name = "ChartArea1";
            this._leftOaeChart.ChartAreas.Add(chartArea2);
            legend2.Name = "Legend1";
            this._leftOaeChart.Legends.Add(legend2);
            this._leftOaeChart.Name = "_leftOaeChart";
            series2.ChartArea = "ChartArea1";
            series2.Font = new System.Drawing.Font("Ume Gothic C4", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            series2.Legend = "Legend1";
            series2.Name = "Series1";
            this._leftOaeChart.Series.Add(series2);
            // 
            // winControlContainer4
            // 
            resources.ApplyResources(this.winControlContainer4, "winControlContainer4");
            this.winControlContainer4.Name = "winControlContainer4";
            this.winControlContainer4.WinControl = this._leftOaeChart;
            // 
            // _xrTableRightOaeData
            // 
            resources.ApplyResources(this._xrTableRightOaeData, "_xrTableRightOaeData");
            this._xrTableRightOaeData.Name = "_xrTableRightOaeData";
            this._xrTableRightOaeData.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow8});
            // 
            // xrTableRow8
            // 
            this.xrTableRow8.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell2});
            resources.ApplyResources(this.xrTableRow8, "xrTableRow8");
            this.xrTableRow8.Name = "xrTableRow8";
            // 
            // xrTableCell2
            // 
            resources.ApplyResources(this.xrTableCell2, "xrTableCell2");
            this.xrTableCell2.Name = "xrTableCell2";
            // 
            // _xrTableLeftOaeData
            // 
            resources.ApplyResources(this._xrTableLeftOaeData, "_xrTableLeftOaeData");
            this._xrTableLeftOaeData.Name = "_xrTableLeftOaeData";
            this._xrTableLeftOaeData.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow9});
            // 
            // xrTableRow9
            // 
            this.xrTableRow9.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell3});
            resources.ApplyResources(this.xrTableRow9, "xrTableRow9");
            this.xrTableRow9.Name = "xrTableRow9";
            // 
            // xrTableCell3
            // 
            resources.ApplyResources(this.xrTableCell3, "xrTableCell3");
            this.xrTableCell3.Name = "xrTableCell3";
            // 
            // xrTable1
            // 
            resources.ApplyResources(this.xrTable1, "xrTable1");
            this.xrTable1.Name = "xrTable1";
            this.xrTable1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow4,
            this.xrTableRow5});
            this.xrTable1.StylePriority.UsePadding = false;
            // 
            // xrTableRow4
            // 
            this.xrTableRow4.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell4,
            this.xrCellLeftEcv,
            this.xrTableCell8,
            this.xrCellLeftPeak});
            resources.ApplyResources(this.xrTableRow4, "xrTableRow4");
            this.xrTableRow4.Name = "xrTableRow4";
            this.xrTableRow4.StylePriority.UseFont = false;
            this.xrTableRow4.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell4
            // 
            resources.ApplyResources(this.xrTableCell4, "xrTableCell4");
            this.xrTableCell4.Name = "xrTableCell4";
            this.xrTableCell4.StylePriority.UseFont = false;
            // 
            // xrCellLeftEcv
            // 
            resources.ApplyResources(this.xrCellLeftEcv, "xrCellLeftEcv");
            this.xrCellLeftEcv.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.xrCellLeftEcv.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrCellLeftEcv.Name = "xrCellLeftEcv";
            this.xrCellLeftEcv.StylePriority.UseBorderColor = false;
            this.xrCellLeftEcv.StylePriority.UseBorderDashStyle = false;
            this.xrCellLeftEcv.StylePriority.UseBorders = false;
            this.xrCellLeftEcv.StylePriority.UseFont = false;
            this.xrCellLeftEcv.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell8
            // 
            resources.ApplyResources(this.xrTableCell8, "xrTableCell8");
            this.xrTableCell8.Name = "xrTableCell8";
            this.xrTableCell8.StylePriority.UseFont = false;
            this.xrTableCell8.StylePriority.UseTextAlignment = false;
            // 
            // xrCellLeftPeak
            // 
            resources.ApplyResources(this.xrCellLeftPeak, "xrCellLeftPeak");
            this.xrCellLeftPeak.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.xrCellLeftPeak.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrCellLeftPeak.Name = "xrCellLeftPeak";
            this.xrCellLeftPeak.StylePriority.UseBorderColor = false;
            this.xrCellLeftPeak.StylePriority.UseBorderDashStyle = false;
            this.xrCellLeftPeak.StylePriority.UseBorders = false;
            this.xrCellLeftPeak.StylePriority.UseFont = false;
            this.xrCellLeftPeak.StylePriority.UseTextAlignment = false;
            // 
            // xrTableRow5
            // 
            this.xrTableRow5.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell10,
            this.xrCellLeftProbeTone,
            this.xrTableCell12,
            this.xrCellLeftTw});
            resources.ApplyResources(this.xrTableRow5, "xrTableRow5");
            this.xrTableRow5.Name = "xrTableRow5";
            this.xrTableRow5.StylePriority.UseFont = false;
            this.xrTableRow5.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell10
            // 
            resources.ApplyResources(this.xrTableCell10, "xrTableCell10");
            this.xrTableCell10.Name = "xrTableCell10";
            this.xrTableCell10.StylePriority.UseFont = false;
            // 
            // xrCellLeftProbeTone
            // 
            resources.ApplyResources(this.xrCellLeftProbeTone, "xrCellLeftProbeTone");
            this.xrCellLeftProbeTone.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.xrCellLeftProbeTone.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrCellLeftProbeTone.Name = "xrCellLeftProbeTone";
            this.xrCellLeftProbeTone.StylePriority.UseBorderColor = false;
            this.xrCellLeftProbeTone.StylePriority.UseBorderDashStyle = false;
            this.xrCellLeftProbeTone.StylePriority.UseBorders = false;
            this.xrCellLeftProbeTone.StylePriority.UseFont = false;
            this.xrCellLeftProbeTone.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell12
            // 
            resources.ApplyResources(this.xrTableCell12, "xrTableCell12");
            this.xrTableCell12.Name = "xrTableCell12";
            this.xrTableCell12.StylePriority.UseFont = false;
            this.xrTableCell12.StylePriority.UseTextAlignment = false;
            // 
            // xrCellLeftTw
            // 
            resources.ApplyResources(this.xrCellLeftTw, "xrCellLeftTw");
            this.xrCellLeftTw.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.xrCellLeftTw.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrCellLeftTw.Name = "xrCellLeftTw";
            this.xrCellLeftTw.StylePriority.UseBorderColor = false;
            this.xrCellLeftTw.StylePriority.UseBorderDashStyle = false;
            this.xrCellLeftTw.StylePriority.UseBorders = false;
            this.xrCellLeftTw.StylePriority.UseFont = false;
            this.xrCellLeftTw.StylePriority.UseTextAlignment = false;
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
            this.xrLine2,
            this.xrTableOaeReportHeader,
            this.xrLeftOaeLeftEarTestTimeStamp,
            this.xrLeftOaeRightEarTestTimeStamp,
            this.xrLine1,
            this.xrLabelImmittanceRightEarTestTimeStamp,
            this.xrLabelImmittanceReportTitle,
            this.xrLabelImmttanceLeftEarTestTimeStamp,
            this.winControlContainer1,
            this.winControlContainer2,
            this._xrTableReflexData,
            this.xrTable2,
            this.winControlContainer3,
            this.winControlContainer4,
            this._xrTableRightOaeData,
            this._xrTableLeftOaeData,
            this.xrTable1});
            resources.ApplyResources(this.Detail1, "Detail1");
            this.Detail1.Name = "Detail1";
            // 
            // xrLine2
            // 
            resources.ApplyResources(this.xrLine2, "xrLine2");
            this.xrLine2.Name = "xrLine2";
            // 
            // xrTableOaeReportHeader
            // 
            resources.ApplyResources(this.xrTableOaeReportHeader, "xrTableOaeReportHeader");
            this.xrTableOaeReportHeader.Name = "xrTableOaeReportHeader";
            this.xrTableOaeReportHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTableOaeReportHeader.StylePriority.UseFont = false;
            this.xrTableOaeReportHeader.StylePriority.UseTextAlignment = false;
            this.xrTableOaeReportHeader.WordWrap = false;
            // 
            // xrLeftOaeLeftEarTestTimeStamp
            // 
            resources.ApplyResources(this.xrLeftOaeLeftEarTestTimeStamp, "xrLeftOaeLeftEarTestTimeStamp");
            this.xrLeftOaeLeftEarTestTimeStamp.Name = "xrLeftOaeLeftEarTestTimeStamp";
            this.xrLeftOaeLeftEarTestTimeStamp.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLeftOaeLeftEarTestTimeStamp.StylePriority.UseFont = false;
            this.xrLeftOaeLeftEarTestTimeStamp.StylePriority.UseForeColor = false;
            this.xrLeftOaeLeftEarTestTimeStamp.StylePriority.UseTextAlignment = false;
            this.xrLeftOaeLeftEarTestTimeStamp.WordWrap = false;
            // 
            // xrLeftOaeRightEarTestTimeStamp
            // 
            resources.ApplyResources(this.xrLeftOaeRightEarTestTimeStamp, "xrLeftOaeRightEarTestTimeStamp");
            this.xrLeftOaeRightEarTestTimeStamp.Name = "xrLeftOaeRightEarTestTimeStamp";
            this.xrLeftOaeRightEarTestTimeStamp.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLeftOaeRightEarTestTimeStamp.StylePriority.UseFont = false;
            this.xrLeftOaeRightEarTestTimeStamp.StylePriority.UseForeColor = false;
            this.xrLeftOaeRightEarTestTimeStamp.StylePriority.UseTextAlignment = false;
            this.xrLeftOaeRightEarTestTimeStamp.WordWrap = false;
            // 
            // xrLine1
            // 
            this.xrLine1.AnchorVertical = DevExpress.XtraReports.UI.VerticalAnchorStyles.Top;
            resources.ApplyResources(this.xrLine1, "xrLine1");
            this.xrLine1.Name = "xrLine1";
            // 
            // xrLabelImmittanceRightEarTestTimeStamp
            // 
            resources.ApplyResources(this.xrLabelImmittanceRightEarTestTimeStamp, "xrLabelImmittanceRightEarTestTimeStamp");
            this.xrLabelImmittanceRightEarTestTimeStamp.Name = "xrLabelImmittanceRightEarTestTimeStamp";
            this.xrLabelImmittanceRightEarTestTimeStamp.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelImmittanceRightEarTestTimeStamp.StylePriority.UseFont = false;
            this.xrLabelImmittanceRightEarTestTimeStamp.StylePriority.UseForeColor = false;
            this.xrLabelImmittanceRightEarTestTimeStamp.StylePriority.UseTextAlignment = false;
            this.xrLabelImmittanceRightEarTestTimeStamp.WordWrap = false;
            // 
            // xrLabelImmittanceReportTitle
            // 
            resources.ApplyResources(this.xrLabelImmittanceReportTitle, "xrLabelImmittanceReportTitle");
            this.xrLabelImmittanceReportTitle.Name = "xrLabelImmittanceReportTitle";
            this.xrLabelImmittanceReportTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelImmittanceReportTitle.StylePriority.UseFont = false;
            this.xrLabelImmittanceReportTitle.StylePriority.UseTextAlignment = false;
            this.xrLabelImmittanceReportTitle.WordWrap = false;
            // 
            // xrLabelImmttanceLeftEarTestTimeStamp
            // 
            resources.ApplyResources(this.xrLabelImmttanceLeftEarTestTimeStamp, "xrLabelImmttanceLeftEarTestTimeStamp");
            this.xrLabelImmttanceLeftEarTestTimeStamp.Name = "xrLabelImmttanceLeftEarTestTimeStamp";
            this.xrLabelImmttanceLeftEarTestTimeStamp.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelImmttanceLeftEarTestTimeStamp.StylePriority.UseFont = false;
            this.xrLabelImmttanceLeftEarTestTimeStamp.StylePriority.UseForeColor = false;
            this.xrLabelImmttanceLeftEarTestTimeStamp.StylePriority.UseTextAlignment = false;
            this.xrLabelImmttanceLeftEarTestTimeStamp.WordWrap = false;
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
            // ImmittanceReport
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
            ((System.ComponentModel.ISupportInitialize)(this._tympChartRightEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._tympChartLeftEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._xrTableReflexData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rightOaeChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._leftOaeChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._xrTableRightOaeData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._xrTableLeftOaeData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
