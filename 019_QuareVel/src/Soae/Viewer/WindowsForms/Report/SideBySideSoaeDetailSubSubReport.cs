/*
 * Fills a printed side-by-side SOAE detail panel just before it prints. The BeforePrint handler
 * checks that the base report's test and detail data are set and that the detail is a
 * SoaeTestInformation. CreateGraph then writes the header, sampling rate, data points and dBA
 * labels and redraws the spectrum chart. When candidates exist, UpdatePeakCandidateTable lays out
 * an eight-row table of progress bars and fills the matching frequency and level labels; otherwise
 * the peak headings are replaced by a no-candidate note. The table and chart are WinForms controls
 * drawn into the report through container controls.
 */
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

using QuareVel.AudiologyTest;
using QuareVel.PatientManagement;
using QuareVel.Properties;
using QuareVel.UserInterface.WindowsForms.Reports;

namespace QuareVel.Soae.Viewer.WindowsForms.Report
{
    public class SideBySideSoaeDetailSubSubReport : XtraSideBySideTestReportBase
    {
        /// <summary>
        /// Disposed by Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraReports.UI.DetailBand EmptyDetails;
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer1;
        /// <summary>
        /// WinForms chart drawn into the report through winControlContainer1; InitializeComponent
        /// gives it a logarithmic X axis with a minimum of 500.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart spectrumChart;
        private DevExpress.XtraReports.UI.XRLabel samplingRateValue;
        private DevExpress.XtraReports.UI.XRLabel dataPointsValue;
        private DevExpress.XtraReports.UI.XRLabel dbAText;
        private DevExpress.XtraReports.UI.XRLabel dataPointText;
        private DevExpress.XtraReports.UI.XRLabel samplingRateText;
        private DevExpress.XtraReports.UI.XRLabel dbAValue;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer3;
        /// <summary>
        /// One-column table hosted by winControlContainer3; UpdatePeakCandidateTable puts one
        /// progress bar per candidate in its rows.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraReports.UI.XRLabel levelDbText;
        /// <summary>
        /// The eight level labels and the eight frequency labels below are found by name in
        /// UpdatePeakCandidateTable, so renaming them stops the table fill from reaching them.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel peakLevelValue8;
        private DevExpress.XtraReports.UI.XRLabel peakLevelValue7;
        private DevExpress.XtraReports.UI.XRLabel peakLevelValue6;
        private DevExpress.XtraReports.UI.XRLabel peakLevelValue5;
        private DevExpress.XtraReports.UI.XRLabel peakLevelValue4;
        private DevExpress.XtraReports.UI.XRLabel peakLevelValue3;
        private DevExpress.XtraReports.UI.XRLabel peakLevelValue2;
        private DevExpress.XtraReports.UI.XRLabel peakLevelValue1;
        private DevExpress.XtraReports.UI.XRLabel criterionText;
        private DevExpress.XtraReports.UI.XRLabel peakFrequencyValue8;
        private DevExpress.XtraReports.UI.XRLabel peakFrequencyValue7;
        private DevExpress.XtraReports.UI.XRLabel peakFrequencyValue6;
        private DevExpress.XtraReports.UI.XRLabel peakFrequencyValue5;
        private DevExpress.XtraReports.UI.XRLabel peakFrequencyValue4;
        private DevExpress.XtraReports.UI.XRLabel peakFrequencyValue3;
        private DevExpress.XtraReports.UI.XRLabel peakFrequencyValue2;
        private DevExpress.XtraReports.UI.XRLabel peakFrequencyValue1;
        private DevExpress.XtraReports.UI.XRLabel frequencyHzText;
        private DevExpress.XtraReports.UI.XRLabel peaksText;

        public SideBySideSoaeDetailSubSubReport()
        {
            // InitializeComponent also subscribes SoaeSubSubReportBeforePrint to BeforePrint, so
            // the labels and chart are filled when the report is about to print.
            InitializeComponent();
        }

        /// <summary>
        /// Returns without changing anything when the base report has no test information, no
        /// detail id, or a detail that is not SOAE data; the controls then keep their designer
        /// text.
        /// </summary>
        private void SoaeSubSubReportBeforePrint(object sender, PrintEventArgs e)
        {
            if (AudiologyTestInformation == null)
            {
                return;
            }

            if (TestDetailId == null)
            {
                return;
            }

            var soaeTestInformation = TestDetailInformation as SoaeTestInformation;

            if (soaeTestInformation == null)
            {
                return;
            }

            if (AudiologyTestInformation == null) return;

            CreateGraph(soaeTestInformation);
        }

        private void CreateGraph(SoaeTestInformation soaeTestInformation)
        {
            // A null argument leaves every control untouched.
            if (soaeTestInformation==null) return;

            // The header label receives test name, time stamp, ear, result and transducer lists in
            // one call.
            ReportHelper.ApplySideBySideHeader(xrLabel2, AudiologyTestInformation.TestName, soaeTestInformation.TestTimeStamp, soaeTestInformation.Ear, soaeTestInformation.TestResult,soaeTestInformation.TransducerTypeList,soaeTestInformation.TransducerSerialNumberList);

            // The Hz and dBA formats come from resource strings; data points are printed as plain
            // text.
            samplingRateValue.Text = string.Format(PriroVel.SoaeViewer_SamplingRateValueHz, soaeTestInformation.SamplingFrequency);
            dataPointsValue.Text = string.Format("{0}", soaeTestInformation.DataPoints);
            dbAValue.Text = string.Format(PriroVel.SoaeViewer_DbAValue, soaeTestInformation.DbA);

            SoaeTestViewer.UpdateSpectrumChart(soaeTestInformation, spectrumChart);

            // With zero candidates no table is built and the bar rows stay empty; instead the peak
            // heading gains the no-candidate text and the three column headings are blanked.
            if (soaeTestInformation.NumberCandidates != 0)
            {
                UpdatePeakCandidateTable(soaeTestInformation, tableLayoutPanel1);
            }
            else
            {
                peaksText.Text += " " + PriroVel.SoaeViewer_NoCandidate;
                frequencyHzText.Text = "";
                criterionText.Text = "";
                levelDbText.Text = "";
            }
        }

        private void UpdatePeakCandidateTable(SoaeTestInformation testDetail, TableLayoutPanel table)
        {
            // Forces one column at full width, reusing an existing style so repeated calls don't
            // add columns.
            if (table.ColumnStyles.Count == 0)
            {
                var style = new ColumnStyle(SizeType.Percent, 100.0f);
                table.ColumnStyles.Add(style);
            }
            else
            {
                table.ColumnStyles[0].SizeType = SizeType.Percent;
                table.ColumnStyles[0].Width = 100.0f;
            }


            // Eight rows of 20 units each, one per pair of peak labels; existing row styles are
            // overwritten rather than added.
            for (int i = 0; i < 8; i++)
            {
                if (table.RowStyles.Count <= i)
                {
                    var rowStyle = new RowStyle(SizeType.Absolute, 20.0f);
                    table.RowStyles.Add(rowStyle);
                }
                else
                {
                    table.RowStyles[i].SizeType = SizeType.Absolute;
                    table.RowStyles[i].Height = 20.0f;
                }
            }

            // Ordering by name puts peakFrequencyValue1 to 8 in sequence, so index n lines up with
            // candidate n and table row n; this order holds only while the suffixes are single
            // digits.
            var freqLables =
                GetBandPrintableControls(DetailBand)
                    .ToArray()
                    .Where(d => d.GetType() == typeof(XRLabel) && ((XRLabel) d).Name.Contains("peakFrequencyValue"))
                    .Select(d => (XRLabel) d).OrderBy(d => d.Name).ToArray();

            // Same lookup for the level labels, so freqLables[n] and levelLables[n] describe the
            // same candidate.
            var levelLables =
                GetBandPrintableControls(DetailBand)
                    .ToArray()
                    .Where(d => d.GetType() == typeof(XRLabel) && ((XRLabel) d).Name.Contains("peakLevelValue"))
                    .Select(d => (XRLabel) d).OrderBy(d => d.Name).ToArray();


            // Bars from an earlier run are released so that each row holds at most one bar.
            while (table.Controls.Count > 0)
            {
                // Disposing a control removes it from its parent's collection, which is what
                // lowers Controls.Count and ends the loop.
                table.Controls[0].Dispose();
            }

            if (testDetail.NumberCandidates != 0)
            {
                // Expects at most eight candidates, matching the labels and rows. Each frequency
                // is shown with one decimal, so 1523.47 becomes 1523.5.
                for (int n = 0; n < testDetail.NumberCandidates; n++)
                {
                    freqLables[n].Text = string.Format("{0:F1}", testDetail.SoaeCandidates.Frequency[n]);
                    levelLables[n].Text = string.Format("{0}", testDetail.SoaeCandidates.Level[n]);

                    // The bar value is StatValue as a percentage of CriterionMax; a StatValue
                    // equal to CriterionMax gives 100.
                    var pb = new ProgressBarControl() {EditValue = 100*(testDetail.SoaeCandidates.StatValue[n]/testDetail.CriterionMax) };
                    pb.Height = 12;
                    // Candidate n goes to column 0, row n, beside its labels.
                    table.Controls.Add(pb, 0, n);
                }
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SideBySideSoaeDetailSubSubReport));
            this.EmptyDetails = new DevExpress.XtraReports.UI.DetailBand();
            this.dbAValue = new DevExpress.XtraReports.UI.XRLabel();
            this.samplingRateValue = new DevExpress.XtraReports.UI.XRLabel();
            this.dataPointsValue = new DevExpress.XtraReports.UI.XRLabel();
            this.dbAText = new DevExpress.XtraReports.UI.XRLabel();
            this.dataPointText = new DevExpress.XtraReports.UI.XRLabel();
            this.samplingRateText = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.spectrumChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.winControlContainer3 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.peaksText = new DevExpress.XtraReports.UI.XRLabel();
            this.frequencyHzText = new DevExpress.XtraReports.UI.XRLabel();
            this.peakFrequencyValue1 = new DevExpress.XtraReports.UI.XRLabel();
            this.peakFrequencyValue2 = new DevExpress.XtraReports.UI.XRLabel();
            this.peakFrequencyValue3 = new DevExpress.XtraReports.UI.XRLabel();
            this.peakFrequencyValue4 = new DevExpress.XtraReports.UI.XRLabel();
            this.peakFrequencyValue5 = new DevExpress.XtraReports.UI.XRLabel();
            this.peakFrequencyValue6 = new DevExpress.XtraReports.UI.XRLabel();
            this.peakFrequencyValue7 = new DevExpress.XtraReports.UI.XRLabel();
            this.peakFrequencyValue8 = new DevExpress.XtraReports.UI.XRLabel();
            this.criterionText = new DevExpress.XtraReports.UI.XRLabel();
            this.peakLevelValue1 = new DevExpress.XtraReports.UI.XRLabel();
            this.peakLevelValue2 = new DevExpress.XtraReports.UI.XRLabel();
            this.peakLevelValue3 = new DevExpress.XtraReports.UI.XRLabel();
            this.peakLevelValue4 = new DevExpress.XtraReports.UI.XRLabel();
            this.peakLevelValue5 = new DevExpress.XtraReports.UI.XRLabel();
            this.peakLevelValue6 = new DevExpress.XtraReports.UI.XRLabel();
            this.peakLevelValue7 = new DevExpress.XtraReports.UI.XRLabel();
            this.peakLevelValue8 = new DevExpress.XtraReports.UI.XRLabel();
            this.levelDbText = new DevExpress.XtraReports.UI.XRLabel();
         ((System.ComponentModel.ISupportInitialize)(this.spectrumChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // DetailBand
            // 
            this.DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.levelDbText,
            this.peakLevelValue8,
            this.peakLevelValue7,
            this.peakLevelValue6,
            this.peakLevelValue5,
            this.peakLevelValue4,
            this.peakLevelValue3,
            this.peakLevelValue2,
            this.peakLevelValue1,
            this.criterionText,
            this.peakFrequencyValue8,
            this.peakFrequencyValue7,
            this.peakFrequencyValue6,
            this.peakFrequencyValue5,
            this.peakFrequencyValue4,
            this.peakFrequencyValue3,
            this.peakFrequencyValue2,
            this.peakFrequencyValue1,
            this.frequencyHzText,
            this.peaksText,
            this.winControlContainer3,
            this.xrLabel2,
            this.winControlContainer1,
            this.samplingRateText,
            this.samplingRateValue,
            this.dataPointText,
            this.dataPointsValue,
            this.dbAText,
            this.dbAValue});
            resources.ApplyResources(this.DetailBand, "DetailBand");
            this.DetailBand.KeepTogether = true;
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
            this.EmptyDetails.Expanded = false;
            resources.ApplyResources(this.EmptyDetails, "EmptyDetails");
            this.EmptyDetails.Name = "EmptyDetails";
            this.EmptyDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.EmptyDetails.StylePriority.UseFont = false;
            // 
            // dbAValue
            // 
            resources.ApplyResources(this.dbAValue, "dbAValue");
            this.dbAValue.Name = "dbAValue";
            this.dbAValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.dbAValue.StylePriority.UseFont = false;
            // 
            // samplingRateValue
            // 
            resources.ApplyResources(this.samplingRateValue, "samplingRateValue");
            this.samplingRateValue.Name = "samplingRateValue";
            this.samplingRateValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.samplingRateValue.StylePriority.UseFont = false;
            // 
            // dataPointsValue
            // 
            resources.ApplyResources(this.dataPointsValue, "dataPointsValue");
            this.dataPointsValue.Name = "dataPointsValue";
            this.dataPointsValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.dataPointsValue.StylePriority.UseFont = false;
            // 
            // dbAText
            // 
            resources.ApplyResources(this.dbAText, "dbAText");
            this.dbAText.Name = "dbAText";
            this.dbAText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.dbAText.StylePriority.UseFont = false;
            // 
            // dataPointText
            // 
            resources.ApplyResources(this.dataPointText, "dataPointText");
            this.dataPointText.Name = "dataPointText";
            this.dataPointText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.dataPointText.StylePriority.UseFont = false;
            // 
            // samplingRateText
            // 
            resources.ApplyResources(this.samplingRateText, "samplingRateText");
            this.samplingRateText.Name = "samplingRateText";
            this.samplingRateText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.samplingRateText.StylePriority.UseFont = false;
            // 
            // xrLabel2
            // 
            resources.ApplyResources(this.xrLabel2, "xrLabel2");
            this.xrLabel2.Multiline = true;
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.StylePriority.UseBackColor = false;
            this.xrLabel2.StylePriority.UseFont = false;
            // 
            // winControlContainer1
            // 
            resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
            this.winControlContainer1.Name = "winControlContainer1";
            this.winControlContainer1.WinControl = this.spectrumChart;
            // 
            // spectrumChart
            // 
            this.spectrumChart.BorderlineColor = System.Drawing.Color.Empty;
            this.spectrumChart.BorderSkin.BackColor = System.Drawing.Color.LightGray;
            this.spectrumChart.BorderSkin.BorderWidth = 2;
            chartArea1.AxisX.IsLogarithmic = true;
            chartArea1.AxisX.IsStartedFromZero = false;
            chartArea1.AxisX.MajorGrid.Enabled = false;
            chartArea1.AxisX.MajorTickMark.Enabled = false;
            chartArea1.AxisX.Minimum = 500D;
            chartArea1.AxisX.TextOrientation = System.Windows.Forms.DataVisualization.Charting.TextOrientation.Horizontal;
            chartArea1.AxisX.Title = "kHz";
            chartArea1.AxisX.TitleAlignment = System.Drawing.StringAlignment.Far;
            chartArea1.AxisY.LabelStyle.Enabled = false;
            chartArea1.AxisY.MajorGrid.Enabled = false;
            chartArea1.AxisY.MajorTickMark.Enabled = false;
            chartArea1.AxisY.TextOrientation = System.Windows.Forms.DataVisualization.Charting.TextOrientation.Horizontal;
            chartArea1.AxisY.Title = "dB";
            chartArea1.AxisY.TitleAlignment = System.Drawing.StringAlignment.Far;
            chartArea1.AxisY2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
            chartArea1.AxisY2.MajorGrid.Enabled = false;
            chartArea1.AxisY2.MajorTickMark.Enabled = false;
            chartArea1.Name = "soaeSpectrum";
            this.spectrumChart.ChartAreas.Add(chartArea1);
            resources.ApplyResources(this.spectrumChart, "spectrumChart");
            this.spectrumChart.Name = "spectrumChart";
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
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // winControlContainer3
            // 
            this.winControlContainer3.DrawMethod = DevExpress.XtraReports.UI.WinControlDrawMethod.MetafileAndBitmap;
            resources.ApplyResources(this.winControlContainer3, "winControlContainer3");
            this.winControlContainer3.Name = "winControlContainer3";
            this.winControlContainer3.WinControl = this.tableLayoutPanel1;
            // 
            // peaksText
            // 
            resources.ApplyResources(this.peaksText, "peaksText");
            this.peaksText.Name = "peaksText";
            this.peaksText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.peaksText.StylePriority.UseFont = false;
            // 
            // frequencyHzText
            // 
            resources.ApplyResources(this.frequencyHzText, "frequencyHzText");
            this.frequencyHzText.Name = "frequencyHzText";
            this.frequencyHzText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.frequencyHzText.StylePriority.UseFont = false;
            // 
            // peakFrequencyValue1
            // 
            resources.ApplyResources(this.peakFrequencyValue1, "peakFrequencyValue1");
            this.peakFrequencyValue1.Name = "peakFrequencyValue1";
            this.peakFrequencyValue1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.peakFrequencyValue1.StylePriority.UseFont = false;
            // 
            // peakFrequencyValue2
            // 
            resources.ApplyResources(this.peakFrequencyValue2, "peakFrequencyValue2");
            this.peakFrequencyValue2.Name = "peakFrequencyValue2";
            this.peakFrequencyValue2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.peakFrequencyValue2.StylePriority.UseFont = false;
            // 
            // peakFrequencyValue3
            // 
            resources.ApplyResources(this.peakFrequencyValue3, "peakFrequencyValue3");
            this.peakFrequencyValue3.Name = "peakFrequencyValue3";
            this.peakFrequencyValue3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.peakFrequencyValue3.StylePriority.UseFont = false;
            // 
            // peakFrequencyValue4
            // 
            resources.ApplyResources(this.peakFrequencyValue4, "peakFrequencyValue4");
            this.peakFrequencyValue4.Name = "peakFrequencyValue4";
            this.peakFrequencyValue4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.peakFrequencyValue4.StylePriority.UseFont = false;
            // 
            // peakFrequencyValue5
            // 
            resources.ApplyResources(this.peakFrequencyValue5, "peakFrequencyValue5");
            this.peakFrequencyValue5.Name = "peakFrequencyValue5";
            this.peakFrequencyValue5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.peakFrequencyValue5.StylePriority.UseFont = false;
            // 
            // peakFrequencyValue6
            // 
            resources.ApplyResources(this.peakFrequencyValue6, "peakFrequencyValue6");
            this.peakFrequencyValue6.Name = "peakFrequencyValue6";
            this.peakFrequencyValue6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.peakFrequencyValue6.StylePriority.UseFont = false;
            // 
            // peakFrequencyValue7
            // 
            resources.ApplyResources(this.peakFrequencyValue7, "peakFrequencyValue7");
            this.peakFrequencyValue7.Name = "peakFrequencyValue7";
            this.peakFrequencyValue7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.peakFrequencyValue7.StylePriority.UseFont = false;
            // 
            // peakFrequencyValue8
            // 
            resources.ApplyResources(this.peakFrequencyValue8, "peakFrequencyValue8");
            this.peakFrequencyValue8.Name = "peakFrequencyValue8";
            this.peakFrequencyValue8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.peakFrequencyValue8.StylePriority.UseFont = false;
            // 
            // criterionText
            // 
            resources.ApplyResources(this.criterionText, "criterionText");
            this.criterionText.Name = "criterionText";
            this.criterionText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.criterionText.StylePriority.UseFont = false;
            // 
            // peakLevelValue1
            // 
            resources.ApplyResources(this.peakLevelValue1, "peakLevelValue1");
            this.peakLevelValue1.Name = "peakLevelValue1";
            this.peakLevelValue1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.peakLevelValue1.StylePriority.UseFont = false;
            // 
            // peakLevelValue2
            // 
            resources.ApplyResources(this.peakLevelValue2, "peakLevelValue2");
            this.peakLevelValue2.Name = "peakLevelValue2";
            this.peakLevelValue2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.peakLevelValue2.StylePriority.UseFont = false;
            // 
            // peakLevelValue3
            // 
            resources.ApplyResources(this.peakLevelValue3, "peakLevelValue3");
            this.peakLevelValue3.Name = "peakLevelValue3";
            this.peakLevelValue3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.peakLevelValue3.StylePriority.UseFont = false;
            // 
            // peakLevelValue4
            // 
            resources.ApplyResources(this.peakLevelValue4, "peakLevelValue4");
            this.peakLevelValue4.Name = "peakLevelValue4";
            this.peakLevelValue4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.peakLevelValue4.StylePriority.UseFont = false;
            // 
            // peakLevelValue5
            // 
            resources.ApplyResources(this.peakLevelValue5, "peakLevelValue5");
            this.peakLevelValue5.Name = "peakLevelValue5";
            this.peakLevelValue5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.peakLevelValue5.StylePriority.UseFont = false;
            // 
            // peakLevelValue6
            // 
            resources.ApplyResources(this.peakLevelValue6, "peakLevelValue6");
            this.peakLevelValue6.Name = "peakLevelValue6";
            this.peakLevelValue6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.peakLevelValue6.StylePriority.UseFont = false;
            // 
            // peakLevelValue7
            // 
            resources.ApplyResources(this.peakLevelValue7, "peakLevelValue7");
            this.peakLevelValue7.Name = "peakLevelValue7";
            this.peakLevelValue7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.peakLevelValue7.StylePriority.UseFont = false;
            // 
            // peakLevelValue8
            // 
            resources.ApplyResources(this.peakLevelValue8, "peakLevelValue8");
            this.peakLevelValue8.Name = "peakLevelValue8";
            this.peakLevelValue8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.peakLevelValue8.StylePriority.UseFont = false;
            // 
            // levelDbText
            // 
            resources.ApplyResources(this.levelDbText, "levelDbText");
            this.levelDbText.Name = "levelDbText";
            this.levelDbText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.levelDbText.StylePriority.UseFont = false;
            // 
            // SideBySideSoaeDetailSubSubReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailBand,
            this.TopMargin,
            this.BottomMargin});
            resources.ApplyResources(this, "$this");
            this.Version = "13.2";
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.SoaeSubSubReportBeforePrint);
            ((System.ComponentModel.ISupportInitialize)(this.spectrumChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on Dispose(true); disposal then continues
            // in the base report.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
