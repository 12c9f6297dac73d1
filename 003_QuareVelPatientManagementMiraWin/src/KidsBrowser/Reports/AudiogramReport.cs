/*
 * Builds a printable audiogram history report for one patient at print time from values the caller
 * stores as print parameters. The constructor prepares three charts and hooks OnBeforePrint, which
 * attaches the header and footer bands and reads the patient and a map of selected tests. It
 * splits that map into audiometric tests, drawn per ear or into one combined chart, and other
 * tests. The audiometric tests also fill two threshold tables through FillTable, which builds each
 * row with MakeOneAudioTableRow. The other tests go to an extra side-by-side detail band.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Configuration;
using System.Collections.Generic;
using System.Drawing.Printing;
using DevExpress.XtraReports.UI;
using QuareVel.UserInterface.WindowsForms.Reports;
using QuareVel.Pta.Viewer.WindowsForms;
using QuareVel.PatientManagement;
using QuareVel.Exception;
using QuareVel.PTA;
using QuareVel.Reporting;
using QuareVel.Properties;
using QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports.SubPatientReports;

namespace QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports
{
    /// <summary>
    /// Report drawing the audiograms of the selected audiometric tests, per ear or in one combined chart,
    /// followed by the other selected tests side by side
    /// </summary>
    public sealed class AudiogramReport : ReportBase
    {
        private const int MaxFrequenciesForDpResultTable = 13;
        /// <summary>
        /// Container owned by this report; Dispose releases it before the base report.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        /// <summary>
        /// winControlContainer1 hosts chartRightEar and winControlContainer2 hosts chartLeftEar, so
        /// removing a container from the band removes its chart from the printout.
        /// </summary>
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer1;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartRightEar;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer2;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartLeftEar;
        private DevExpress.XtraReports.UI.WinControlContainer wccCombined;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartCombined;
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTable xrTable2;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.XRLabel xrLabelAudiogramReportTitle;
        private DevExpress.XtraReports.UI.XRLabel xrLabelAudiogramLeftEarTestTimeStamp;
        private DevExpress.XtraReports.UI.XRLabel xrLabelAudiogramRightEarTestTimeStamp;
        private DevExpress.XtraReports.UI.XRLine xrLine1;
        private readonly string sessionPatient = "session";
        /// <summary>
        /// Content is not built here but in OnBeforePrint, so print parameters set after
        /// construction are still used.
        /// </summary>
        public AudiogramReport()
        {
            InitializeComponent();
            this.RequestParameters = false;
            // Paper format is applied before any band is added, so the layout below is measured
            // against it.
            ReportHelper.ApplyPreConfiguredPaperFormat(this);
            // All three charts get the same audiogram images, because which of them survives is
            // only decided at print time.
            PtaViewerHelper.AddAudiogramImagesToChart(this.chartLeftEar, true);
            PtaViewerHelper.AddAudiogramImagesToChart(this.chartRightEar, true);
            PtaViewerHelper.AddAudiogramImagesToChart(this.chartCombined, true);
            // Every band, chart series and table row is produced in this handler rather than at
            // design time.
            this.BeforePrint += OnBeforePrint;
        }

        /// <summary>
        /// In BeforePrint it sets the report header, page header and footer
        /// and fills the charts and tables with the selected tests
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBeforePrint(object sender, PrintEventArgs e)
        {
            // The parameter must hold a boxed ReportCategory; null or any other type throws when
            // unboxed. Only AudiogramHistoryCombined selects the combined chart.
            var showCombined = (ReportCategory)this.GetPrintParameterValue<object>(Signatures.PrintParameterReportCategory) == ReportCategory.AudiogramHistoryCombined;
            // Add the header here 
            var faReportHeader = new PatientReportHeader();

            // pass the print parameters to the header
            faReportHeader.AddPrintParameter(PrintParameters);

            // add the customized header to this report
            ReportHelper.AddReportHeaderBand(this, faReportHeader);


            // Page header gets the same print parameters as the report header so both show the
            // same patient data.
            var faPageHeader = new PatientPageHeader();
            // pass the print parameters to the header
            faPageHeader.AddPrintParameter(PrintParameters);

            // add the customized page header for this report
            ReportHelper.AddPageHeaderBand(this, faPageHeader);

            // Add the customized footer
            var faPageFooter = new SubCommonReports.CommonPageFooter();

            // add the customized page footer for this report
            ReportHelper.AddPageFooterBand(this, faPageFooter);

            // Get the patient detai
            var patient = this.GetPrintParameterValue<Patient>(Signatures.PrintParameterPatient);

            // Get test dictionary to groups audiogram by test type
            var testdictionary = this.GetPrintParameterValue<Dictionary<AudiologyTestInformation, ITestInformation>>(Signatures.PrintParameterSelectedAudiologyTestDictionary);

            // In combined mode the two ear labels keep their designer text instead of the ear
            // names.
            if (!showCombined)
            {
                xrLabelAudiogramRightEarTestTimeStamp.Text = AppResources.QuareVel__AudiologyTest__TestObject__RightEar;
                xrLabelAudiogramLeftEarTestTimeStamp.Text = AppResources.QuareVel__AudiologyTest__TestObject__LeftEar;
            }

            // In combined mode only the combined chart and tables are printed
            if (!showCombined)
            {
                // The combined chart is dropped and both tables move up 250 report units into the
                // space it occupied.
                ReportHelper.RemoveControlFromBand(this.DetailBand, this.wccCombined); ;
                this.xrTable1.TopF -= 250;
                this.xrTable2.TopF -= 250;
            }
            else
            {
                // In combined mode both per-ear chart containers are removed, so only wccCombined
                // and the tables remain.
                ReportHelper.RemoveControlFromBand(this.DetailBand, this.winControlContainer1); ;
                ReportHelper.RemoveControlFromBand(this.DetailBand, this.winControlContainer2); ;
            }

            // A missing patient aborts printing with an exception built through ExceptionFactory,
            // after the header bands have already been attached.
            if (patient == null)
            {
                throw ExceptionFactory.Instance.CreateException<ArgumentOutOfRangeException>(QuareVel.PatientManagement.Mira.WindowsForms.Properties.Resources.MultipleDetailTestReportMira_SingleTestReportBeforePrint_No_tests_to_print_available_);
            }

            // With no test map, the charts and tables are left exactly as designed, with no data
            // added.
            if (testdictionary != null)
            {
                // We must know is tests audiometric tests or other tests
                var ptas = testdictionary.Where(t => (t.Key.TestTypeSignature == Signatures.TestPta)).ToDictionary(t => t.Key, t => t.Value);
                // Both filters use the same key test, so every entry lands in exactly one of the
                // two maps.
                var notptas = testdictionary.Where(t => (t.Key.TestTypeSignature != Signatures.TestPta)).ToDictionary(t => t.Key, t => t.Value);

                // Split the audiometric tests by ear and sort them by date
                var leftEarTests = ptas.Values.Where(t => (t.Ear.Value & 5) != 0).OrderBy(t => t.TestTimeStamp).ToArray();
                // The left filter keeps Ear values that share a bit with 5 and the right filter
                // those sharing a bit with 80; a value matching both masks appears in both arrays
                // and is drawn twice.
                var rightEarTests = ptas.Values.Where(t => (t.Ear.Value & 80) != 0).OrderBy(t =>t.TestTimeStamp).ToArray();

                // the latest test of each ear is painted last
                var firstCall = new[] { true, true };
                // Every test except the newest is drawn with the fourth argument true; with tests
                // T1<T2<T3 this loop draws T1 and T2, then T3 is drawn below with false.
                for (var i = 0; i < leftEarTests.Count() - 1; i++)
                {
                    // firstCall is true only for the first drawing on a given chart, so the helper
                    // can tell the first series from later ones.
                    PtaViewerHelper.UpdatePtaChart(leftEarTests[i] as PtaTestInformation, showCombined ? chartCombined : chartLeftEar, false, true, firstCall[0]);
                    firstCall[0] = false;
                }
                for (var i = 0; i < rightEarTests.Count() - 1; i++)
                {
                    // In combined mode both ears share firstCall[0], so after any left-ear drawing
                    // no right-ear call on chartCombined gets true.
                    PtaViewerHelper.UpdatePtaChart(rightEarTests[i] as PtaTestInformation, showCombined ? chartCombined : chartRightEar, false, true, firstCall[showCombined ? 0 : 1]);
                    firstCall[showCombined ? 0 : 1] = false;
                }

                // Empty arrays skip the final drawing; Last() would throw on an empty sequence.
                if (leftEarTests.Count() > 0)
                {
                    PtaViewerHelper.UpdatePtaChart(leftEarTests.Last() as PtaTestInformation, showCombined ? chartCombined : chartLeftEar, false, false, firstCall[0]);
                    firstCall[0] = false;
                }
                if (rightEarTests.Count() > 0)
                {
                    PtaViewerHelper.UpdatePtaChart(rightEarTests.Last() as PtaTestInformation, showCombined ? chartCombined : chartRightEar, false, false, firstCall[showCombined ? 0 : 1]);
                }

                // Tables list the newest test first, the reverse of the chart order; xrTable1 gets
                // left-ear tests and xrTable2 right-ear tests.
                FillTable(xrTable1, leftEarTests.OrderByDescending(t => t.TestTimeStamp).ToArray(), AppResources.QuareVel__AudiologyTest__DeviceEarCode__LeftEar);
                FillTable(xrTable2, rightEarTests.OrderByDescending(t => t.TestTimeStamp).ToArray(), AppResources.QuareVel__AudiologyTest__DeviceEarCode__RightEar);

                // Non-audiometric tests are printed after the audiogram section in their own
                // detail band.
                if (notptas.Any())
                {
                    // With no audiometric tests at all, charts, tables and title are removed and
                    // the detail band shrinks to 50 units, so the page starts almost directly with
                    // the side-by-side band.
                    if (!leftEarTests.Any() && !rightEarTests.Any())
                    {
                        ReportHelper.RemoveControlFromBand(DetailBand, wccCombined);
                        ReportHelper.RemoveControlFromBand(DetailBand, winControlContainer1);
                        ReportHelper.RemoveControlFromBand(DetailBand, winControlContainer2);
                        ReportHelper.RemoveControlFromBand(DetailBand, xrTable1);
                        ReportHelper.RemoveControlFromBand(DetailBand, xrTable2);
                        DetailBand.HeightF = 50f;
                        xrLabelAudiogramReportTitle.Text = string.Empty;
                    }
                    // The map of subreport types is passed with the other tests so the helper can
                    // choose a subreport for each test.
                    var subreports = GetPrintParameterValue<Dictionary<Guid, Type>>(Signatures.PrintParameterSubReportTypes);
                    Bands.Add(SideBySideHelper.CreateSideBySideDetailBand(notptas, subreports, this.PrintParameters, this.Font));
                }
            }
        }

        /// <summary>Fills the given table by measurement values read from given tests.
        /// </summary>
        /// <param name="table"></param>
        /// <param name="tests"></param>
        /// <param name="captionText"></param>
        private void FillTable(XRTable table, ITestInformation[] tests, string captionText = null)
        {
            // Clearing first also drops the designer rows, so an empty test array leaves a table
            // with no rows.
            table.Rows.Clear();

            if (tests.Count() == 0)
            {
                return;
            }

            // The optional caption is a single centred cell above the header row.
            if (!String.IsNullOrWhiteSpace(captionText))
            {
                var captionrow = new XRTableRow();
                captionrow.Cells.Add(new XRTableCell() { Text = captionText, TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter });
                table.Rows.Add(captionrow);
            }

            // Default mode gives 11 frequency columns and extended mode 15.
            int[] DEFAULT_FREQ = { 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000 };
            int[] EXTENDED_FREQ = { 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000, 10000, 12500, 14000, 16000 };
            var frequency = DEFAULT_FREQ;

            // check if extended frequencies may be shown
            var extendedFreq = ConfigurationManager.AppSettings["HistoryReportExtendedFrequencies"];
            // Extended columns are used only when the setting is exactly "true"; "True" or a
            // missing key keep the default list.
            if (!string.IsNullOrEmpty(extendedFreq) && extendedFreq == "true")
            {
                frequency = EXTENDED_FREQ;
            }

            // Passing null frequencies makes MakeOneAudioTableRow build the header row of
            // frequencies in kHz.
            var row = MakeOneAudioTableRow(null, string.Empty, frequency, null, null, null);
            row.BackColor = Color.LightGray;
            table.Rows.Add(row);
            // Each test gets four rows that share one background, and the colour alternates per
            // test; with two tests the header is grey, the first test white and the second grey.
            var color = Color.White;
            foreach (var test in tests)
            {
                // Every element must be a PtaTestInformation. Any other type makes ptaTest null,
                // and the next line throws.
                var ptaTest = test as PtaTestInformation;
                row = MakeOneAudioTableRow(ptaTest.TestTimeStamp, "AC", frequency, ptaTest.AudiogramFrequencyList, ptaTest.AudiogramThresholdList, ptaTest.AudiogramThresholdResultList);
                row.BackColor = color;
                table.Rows.Add(row);
                // Mask rows pass no symbol list, so their cells show a level with result code 99.
                row = MakeOneAudioTableRow(ptaTest.TestTimeStamp, "AC Mask", frequency, ptaTest.AudiogramFrequencyList, ptaTest.MaskingAirList, null);
                row.BackColor = color;
                table.Rows.Add(row);
                row = MakeOneAudioTableRow(ptaTest.TestTimeStamp, "BC", frequency, ptaTest.AudiogramFrequencyList, ptaTest.ThresholdsBoneList, ptaTest.SymbolsBoneList);
                row.BackColor = color;
                table.Rows.Add(row);
                row = MakeOneAudioTableRow(ptaTest.TestTimeStamp, "BC Mask", frequency, ptaTest.AudiogramFrequencyList, ptaTest.MaskingBoneList, null);
                row.BackColor = color;
                table.Rows.Add(row);
                color = color == Color.White ? Color.LightGray : Color.White;
            }
        }

        /// <summary>Creates one table row in the test summary report to print one audio column.
        /// </summary>
        /// <param name="type">Audio column type</param>
        /// <param name="masterfreq">Master frequency list</param>
        /// <param name="frequencies">List of frequencies which have results</param>
        /// <param name="levels">List of frequency levels</param>
        /// <param name="symbol">List of symbols to determine the result text behind the frequency level</param>
        /// <returns>Returns the row filled with proper values</returns>
        private static XRTableRow MakeOneAudioTableRow(DateTime? timestamp, string type, int[] masterfreq, int[] frequencies, int[] levels, int[] symbol)
        {
            // Each row has a date cell, a type cell and one cell per master frequency, in that
            // order.
            var rw = new XRTableRow();
            var font = new Font("Arial", 9);
            // A null frequencies list marks the header row; then timestamp, type, levels and
            // symbols are ignored.
            var caption = (frequencies != null ? false : true);
            var extendedFreq = ConfigurationManager.AppSettings["HistoryReportExtendedFrequencies"];
            // Re-reads the same setting as FillTable, so the "-" placeholder appears only in
            // extended mode.
            var isExtended = (!string.IsNullOrEmpty(extendedFreq) && extendedFreq == "true") ? true : false;
            if (levels == null)
            {
                // A missing level list is replaced by 18 entries of -99, which are below the print
                // threshold, so the row shows only its date and type.
                levels = new int[18];
                for (int i = 0; i < 18; i++)
                {
                    levels[i] = -99;
                }
            }
            // Caption of the row
            rw.Cells.Add(new XRTableCell { Text = caption ? "Date" : timestamp.ToString(), TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter, Font = font });
            // Widening the first two cells by 3 and 1.5 gives date and type more room relative to
            // the frequency cells.
            rw.Cells[0].WidthF *= 3;
            rw.Cells.Add(new XRTableCell { Text = caption ? "Type" : type, TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter, Font = font });
            rw.Cells[1].WidthF *= 1.5f;
            // and the following columns contain audio thresholds for each frequency
            foreach (var frequency in masterfreq)
            {
                // Header cells show the frequency divided by 1000 in the current culture, e.g.
                // 1500 becomes 1.5.
                var cell = new XRTableCell { Text = caption ? (frequency / 1000.0).ToString() : string.Empty, Font = font, TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter };
                if (!caption)
                {
                    // Level and symbol are found by the position of the frequency in the test's
                    // own list, so the three lists must line up index by index.
                    var levelindex = frequencies.ToList().IndexOf(frequency);
                    // A master frequency the test did not measure stays blank.
                    if (levelindex != -1)
                    {
                        var level = levels[levelindex];
                        var val = symbol == null ? 99 : symbol[levelindex];  // Explicit result text 99=none
                        // A level of 1000 Hz at 20 with symbol 0 prints "20" followed by
                        // GetResultText(0); -99 or lower prints nothing, or "-" in extended mode.
                        if (level > -99)
                        {
                            cell.Text = String.Format("{0} {1}", level, PtaViewerHelper.GetResultText(val));
                        }
                        else if (isExtended)
                        {
                            cell.Text = "-";
                        }
                    }
                }
                rw.Cells.Add(cell);
            }
            return rw;
        }

        /// <summary>
        /// Releases the component container only on explicit disposal, then lets the base report
        /// dispose its bands.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AudiogramReport));
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this.chartRightEar = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.chartLeftEar = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.winControlContainer2 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.chartCombined = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.wccCombined = new DevExpress.XtraReports.UI.WinControlContainer();
            this.xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTable2 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            this.xrLabelAudiogramReportTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelAudiogramLeftEarTestTimeStamp = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabelAudiogramRightEarTestTimeStamp = new DevExpress.XtraReports.UI.XRLabel();
            this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            ((System.ComponentModel.ISupportInitialize)(this.chartRightEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLeftEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartCombined)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // DetailBand
            // 
            this.DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLine1,
            this.winControlContainer2,
            this.winControlContainer1,
            this.xrLabelAudiogramRightEarTestTimeStamp,
            this.xrLabelAudiogramLeftEarTestTimeStamp,
            this.xrLabelAudiogramReportTitle,
            this.wccCombined,
            this.xrTable1,
            this.xrTable2});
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
            // chartRightEar
            // 
            resources.ApplyResources(this.chartRightEar, "chartRightEar");
            this.chartRightEar.Name = "chartRightEar";
            // 
            // winControlContainer1
            // 
            resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
            this.winControlContainer1.Name = "winControlContainer1";
            this.winControlContainer1.WinControl = this.chartRightEar;
            // 
            // chartLeftEar
            // 
            resources.ApplyResources(this.chartLeftEar, "chartLeftEar");
            this.chartLeftEar.Name = "chartLeftEar";
            // 
            // winControlContainer2
            // 
            resources.ApplyResources(this.winControlContainer2, "winControlContainer2");
            this.winControlContainer2.Name = "winControlContainer2";
            this.winControlContainer2.WinControl = this.chartLeftEar;
            // 
            // chartCombined
            // 
            resources.ApplyResources(this.chartCombined, "chartCombined");
            this.chartCombined.Name = "chartCombined";
            // 
            // wccCombined
            // 
            resources.ApplyResources(this.wccCombined, "wccCombined");
            this.wccCombined.Name = "wccCombined";
            this.wccCombined.WinControl = this.chartCombined;
            // 
            // xrTable1
            // 
            this.xrTable1.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom)));
            resources.ApplyResources(this.xrTable1, "xrTable1");
            this.xrTable1.Name = "xrTable1";
            this.xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow1});
            this.xrTable1.StylePriority.UseBorders = false;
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
            this.xrTableCell1.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom)));
            resources.ApplyResources(this.xrTableCell1, "xrTableCell1");
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell1.StylePriority.UseBorders = false;
            this.xrTableCell1.StylePriority.UseFont = false;
            // 
            // xrTable2
            // 
            this.xrTable2.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom)));
            resources.ApplyResources(this.xrTable2, "xrTable2");
            this.xrTable2.Name = "xrTable2";
            this.xrTable2.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow2});
            this.xrTable2.StylePriority.UseBorders = false;
            // 
            // xrTableRow2
            // 
            this.xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell2});
            resources.ApplyResources(this.xrTableRow2, "xrTableRow2");
            this.xrTableRow2.Name = "xrTableRow2";
            // 
            // xrTableCell2
            // 
            this.xrTableCell2.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom)));
            resources.ApplyResources(this.xrTableCell2, "xrTableCell2");
            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell2.StylePriority.UseBorders = false;
            this.xrTableCell2.StylePriority.UseFont = false;
            // 
            // xrLine1
            // 
            resources.ApplyResources(this.xrLine1, "xrLine1");
            this.xrLine1.Name = "xrLine1";
            // 
            // xrLabelAudiogramReportTitle
            // 
            this.xrLabelAudiogramReportTitle.AutoWidth = true;
            resources.ApplyResources(this.xrLabelAudiogramReportTitle, "xrLabelAudiogramReportTitle");
            this.xrLabelAudiogramReportTitle.Name = "xrLabelAudiogramReportTitle";
            this.xrLabelAudiogramReportTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelAudiogramReportTitle.StylePriority.UseFont = false;
            this.xrLabelAudiogramReportTitle.StylePriority.UseTextAlignment = false;
            this.xrLabelAudiogramReportTitle.WordWrap = false;
            // 
            // xrLabelAudiogramLeftEarTestTimeStamp
            // 
            resources.ApplyResources(this.xrLabelAudiogramLeftEarTestTimeStamp, "xrLabelAudiogramLeftEarTestTimeStamp");
            this.xrLabelAudiogramLeftEarTestTimeStamp.Name = "xrLabelAudiogramLeftEarTestTimeStamp";
            this.xrLabelAudiogramLeftEarTestTimeStamp.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelAudiogramLeftEarTestTimeStamp.StylePriority.UseFont = false;
            this.xrLabelAudiogramLeftEarTestTimeStamp.StylePriority.UseForeColor = false;
            this.xrLabelAudiogramLeftEarTestTimeStamp.StylePriority.UseTextAlignment = false;
            this.xrLabelAudiogramLeftEarTestTimeStamp.WordWrap = false;
            // 
            // xrLabelAudiogramRightEarTestTimeStamp
            // 
            resources.ApplyResources(this.xrLabelAudiogramRightEarTestTimeStamp, "xrLabelAudiogramRightEarTestTimeStamp");
            this.xrLabelAudiogramRightEarTestTimeStamp.Name = "xrLabelAudiogramRightEarTestTimeStamp";
            this.xrLabelAudiogramRightEarTestTimeStamp.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabelAudiogramRightEarTestTimeStamp.StylePriority.UseFont = false;
            this.xrLabelAudiogramRightEarTestTimeStamp.StylePriority.UseForeColor = false;
            this.xrLabelAudiogramRightEarTestTimeStamp.StylePriority.UseTextAlignment = false;
            this.xrLabelAudiogramRightEarTestTimeStamp.WordWrap = false;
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
            // AudiogramReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailBand,
            this.TopMargin,
            this.BottomMargin,
            this.PageFooter,
            this.ReportHeader,
            this.PageHeader});
            resources.ApplyResources(this, "$this");
            this.Version = "13.2";
            this.Controls.SetChildIndex(this.PageHeader, 0);
            this.Controls.SetChildIndex(this.ReportHeader, 0);
            this.Controls.SetChildIndex(this.PageFooter, 0);
            this.Controls.SetChildIndex(this.BottomMargin, 0);
            this.Controls.SetChildIndex(this.TopMargin, 0);
            this.Controls.SetChildIndex(this.DetailBand, 0);
            ((System.ComponentModel.ISupportInitialize)(this.chartRightEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLeftEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartCombined)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion

    }
}
