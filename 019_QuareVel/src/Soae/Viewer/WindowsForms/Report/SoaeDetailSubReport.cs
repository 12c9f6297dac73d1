/*
 * Prints the details of one SOAE test as a section nested inside another sub-report. When the
 * report is about to print, the BeforePrint handler checks that the test information, a detail id
 * and SOAE-typed detail data are all present. It then adds a common-information sub-report as the
 * group header, fills the summary labels, spectrum chart and candidate table, and adds a comment
 * sub-report as the group footer when the test has comments. The candidate table pairs eight
 * frequency labels and eight level labels, found by name in the detail band, with rows of a hosted
 * Windows Forms table that gets one progress bar per candidate.
 */
namespace QuareVel.Soae.Viewer.WindowsForms.Report
{
  using System;
  using System.ComponentModel;
  using System.Data;
  using System.Drawing;
  using System.Linq;
  using System.Linq.Expressions;
  using System.Windows.Forms;
  using global::AudiologyTest.Viewer.WindowsForms;
  using global::AudiologyTest.Viewer.WindowsForms.CommonTestInformationReport;
  using global::AudiologyTest.Viewer.WindowsForms.TestCommentsReport;
  using DevExpress.XtraEditors;
  using DevExpress.XtraReports.UI;
  using Properties;
  using QuareVel.UserInterface.WindowsForms.Reports;

  /// <summary>
  /// The SOAE sub-sub-report is a report layout to print details of a single SOAE (response) test.
  /// It is not stand-alone but must be part of a sub report.
  /// </summary>
  public class SoaeDetailSubReport : XtraTestSubReportBase
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="SoaeDetailSubReport"/> class.
    /// </summary>
    public SoaeDetailSubReport()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Runs on BeforePrint, wired in InitializeComponent; each guard returns silently, so the
    /// layout prints as designed with no header, chart data or footer added.
    /// </summary>
    void SoaeSubSubReportBeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
    {
      if (this.AudiologyTestInformation == null)
      {
        return;
      }

      if (!this.TestDetailId.HasValue)
      {
        return;
      }

      // The cast gives null when the detail belongs to another test type, so only SOAE details go
      // further.
      var testDetail = this.TestDetailInformation as SoaeTestInformation;

      if (testDetail == null)
      {
        return;
      }

      if (this.AudiologyTestInformation == null)
      {
        return;
      }

      // The header sub-report is built from both the overall test information and this particular
      // detail.
      var subReport = CommonTestInformationSubReport.CreateCommonTestInformationSubReport(this.AudiologyTestInformation, this.TestDetailInformation);

      ReportHelper.AddGroupHeaderBand(this, subReport);
      
      CreateGraph(testDetail);

      if (testDetail.HasComments)
      {
        // The hide-demographics print parameter counts as false when it is missing or its value is
        // not a bool.
        var hideDemographicsValue = this.GetPrintParameter(QuareVel.Signatures.PrintParameterHidePatientDemographics)?.Value as bool?;
        var hideDemographics = hideDemographicsValue ?? false;

        var testComment = TestCommentSubReport.CreateTestCommentReport(testDetail, hideDemographics);

        ReportHelper.AddGroupFooterBand(this, testComment);
      }
    }

    /// <summary>
    /// Fills the sampling rate, data point and dBA labels and the spectrum chart first, then shows
    /// either the no-candidate text or the candidate table.
    /// </summary>
    private void CreateGraph(SoaeTestInformation soaeTestInformation)
    {
      if (soaeTestInformation == null)
      {
        return;
      }

      this.samplingRateValue.Text = string.Format(PriroVel.SoaeViewer_SamplingRateValueHz, soaeTestInformation.SamplingFrequency);
      this.dataPointsValue.Text = string.Format("{0}", soaeTestInformation.DataPoints);
      this.dbAValue.Text = string.Format(PriroVel.SoaeViewer_DbAValue, soaeTestInformation.DbA);

      SoaeTestViewer.UpdateSpectrumChart(soaeTestInformation, this.spectrumChart);

      // With zero candidates the criterion heading shows the no-candidate text, the frequency and
      // level headings are blanked, and the table is not touched.
      if (soaeTestInformation.NumberCandidates == 0)
      {
        this.criterionText.Text = PriroVel.SoaeViewer_NoCandidate;
        this.frequencyHzText.Text = "";
        this.levelDbText.Text = "";

        return;
      }

      this.UpdatePeakCandidateTable(soaeTestInformation, this.tableLayoutPanel1);
    }

    /// <summary>
    /// Sets the hosted table to one full-width column and eight rows 20 units high, then writes
    /// each candidate into its label pair and adds a bar to its row.
    /// </summary>
    private void UpdatePeakCandidateTable(SoaeTestInformation testDetail, TableLayoutPanel table)
    {
      // An existing first column style is reset instead of adding another, so repeated calls keep
      // a single column.
      if (table.ColumnStyles.Count == 0)
      {
        var sizeType = new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F);

        table.ColumnStyles.Add(sizeType);
      }
      else
      {
        table.ColumnStyles[0].SizeType = System.Windows.Forms.SizeType.Percent;
        table.ColumnStyles[0].Width = 100F;        
      }

      // Eight rows match the eight label pairs; missing row styles are added and existing ones are
      // reset.
      for (var i = 0; i < 8; i++)
      {
        if (table.RowStyles.Count <= i)
        {
          var rowStyle = new RowStyle(System.Windows.Forms.SizeType.Absolute, 20F);
          table.RowStyles.Add(rowStyle);
        }
        else
        {
          table.RowStyles[i].SizeType = System.Windows.Forms.SizeType.Absolute;
          table.RowStyles[i].Height = 20F;
        }
      }

      // Labels are selected by name fragment and sorted by name, so index 0 is peakFrequencyValue1
      // and index 7 is peakFrequencyValue8. The order holds because each suffix is a single digit.
      // The exact type test skips subclasses of XRLabel.
      var xrFrequencyLabels = this.GetBandPrintableControls(this.DetailBand).ToArray()
        .Where(d => d.GetType() == typeof(XRLabel) && ((XRLabel)d).Name.Contains(@"peakFrequencyValue"))
        .Select(d => (XRLabel)d)
        .OrderBy(d => d.Name)
        .ToArray();

      var xrAmplitudeLabels = this.GetBandPrintableControls(this.DetailBand).ToArray()
        .Where(d => d.GetType() == typeof(XRLabel) && ((XRLabel)d).Name.Contains(@"peakLevelValue"))
        .Select(d => (XRLabel)d)
        .OrderBy(d => d.Name)
        .ToArray();
      
      // Bars left from an earlier print are removed and disposed first, so printing again does not
      // stack a second set of bars in the cells.
      foreach (var oldProgressBar in table.Controls.OfType<ProgressBarControl>().ToArray())
      {
        table.Controls.Remove(oldProgressBar);
        oldProgressBar.Dispose();
      }

      if (testDetail.NumberCandidates != 0)
      {
        for (var i = 0; i < testDetail.NumberCandidates; i++)
        {
          xrFrequencyLabels[i].Text = string.Format(@"{0:F1}", testDetail.SoaeCandidates.Frequency[i]);
          xrAmplitudeLabels[i].Text = string.Format(@"{0}", testDetail.SoaeCandidates.Level[i]);

          var progressBar = new ProgressBarControl();
          var statValue = testDetail.SoaeCandidates.StatValue[i];

          // The bar value is the candidate's statistic as a percentage of the criterion maximum;
          // for example, a statistic equal to the maximum gives 100.
          progressBar.EditValue = ((statValue / testDetail.CriterionMax) * 100);
          progressBar.Height = 12;

          // Candidate i goes into column 0, row i, which lines it up with label pair i.
          table.Controls.Add(progressBar, 0, i);
        }
      }      
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // Only the components container is disposed here; everything else is left to the base
      // report.
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }

    #region Component Designer generated code

    private System.ComponentModel.IContainer components = null;
    private DevExpress.XtraReports.UI.DetailBand EmptyDetails;
    private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
    private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
    private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
    private DevExpress.XtraReports.UI.XRLabel xrLabel1;
    private DevExpress.XtraReports.UI.XRLabel xrLabel2;
    /// <summary>
    /// Hosts spectrumChart, which gets its data from SoaeTestViewer.UpdateSpectrumChart on each
    /// print.
    /// </summary>
    private DevExpress.XtraReports.UI.WinControlContainer winControlContainer1;
    private System.Windows.Forms.DataVisualization.Charting.Chart spectrumChart;
    private DevExpress.XtraReports.UI.XRLabel xrLabel3;
    private DevExpress.XtraReports.UI.XRLabel samplingRateValue;
    private DevExpress.XtraReports.UI.XRLabel dataPointsValue;
    private DevExpress.XtraReports.UI.XRLabel dbAText;
    private DevExpress.XtraReports.UI.XRLabel dataPointsText;
    private DevExpress.XtraReports.UI.XRLabel samplingRateText;
    private DevExpress.XtraReports.UI.XRLabel dbAValue;
    private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
    private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;
    private DevExpress.XtraReports.UI.WinControlContainer winControlContainer2;
    /// <summary>
    /// Printed through winControlContainer2, which draws it as a bitmap, so the progress bars
    /// appear as a picture of the panel.
    /// </summary>
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    /// <summary>
    /// The peak labels are found by name fragment, not by field, so renaming them breaks the
    /// candidate table.
    /// </summary>
    private DevExpress.XtraReports.UI.XRLabel peakLevelValue1;
    private DevExpress.XtraReports.UI.XRLabel peakFrequencyValue1;
    private DevExpress.XtraReports.UI.XRLabel levelDbText;
    private DevExpress.XtraReports.UI.XRLabel criterionText;
    private DevExpress.XtraReports.UI.XRLabel frequencyHzText;
    private DevExpress.XtraReports.UI.XRLabel peakFrequencyValue3;
    private DevExpress.XtraReports.UI.XRLabel peakFrequencyValue2;
    private DevExpress.XtraReports.UI.XRLabel peakFrequencyValue4;
    private DevExpress.XtraReports.UI.XRLabel peakFrequencyValue5;
    private DevExpress.XtraReports.UI.XRLabel peakLevelValue8;
    private DevExpress.XtraReports.UI.XRLabel peakLevelValue7;
    private DevExpress.XtraReports.UI.XRLabel peakLevelValue6;
    private DevExpress.XtraReports.UI.XRLabel peakLevelValue5;
    private DevExpress.XtraReports.UI.XRLabel peakFrequencyValue8;
    private DevExpress.XtraReports.UI.XRLabel peakFrequencyValue7;
    private DevExpress.XtraReports.UI.XRLabel peakFrequencyValue6;
    private DevExpress.XtraReports.UI.XRLabel peakLevelValue4;
    private DevExpress.XtraReports.UI.XRLabel peakLevelValue3;
    private DevExpress.XtraReports.UI.XRLabel peakLevelValue2;

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SoaeDetailSubReport));
      this.EmptyDetails = new DevExpress.XtraReports.UI.DetailBand();
      this.dbAValue = new DevExpress.XtraReports.UI.XRLabel();
      this.samplingRateValue = new DevExpress.XtraReports.UI.XRLabel();
      this.dataPointsValue = new DevExpress.XtraReports.UI.XRLabel();
      this.dbAText = new DevExpress.XtraReports.UI.XRLabel();
      this.dataPointsText = new DevExpress.XtraReports.UI.XRLabel();
      this.samplingRateText = new DevExpress.XtraReports.UI.XRLabel();
      this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
      this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
      this.winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
      this.spectrumChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
      this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
      this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
      this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
      this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
      this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
      this.GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.winControlContainer2 = new DevExpress.XtraReports.UI.WinControlContainer();
      this.frequencyHzText = new DevExpress.XtraReports.UI.XRLabel();
      this.criterionText = new DevExpress.XtraReports.UI.XRLabel();
      this.levelDbText = new DevExpress.XtraReports.UI.XRLabel();
      this.peakFrequencyValue1 = new DevExpress.XtraReports.UI.XRLabel();
      this.peakLevelValue1 = new DevExpress.XtraReports.UI.XRLabel();
      this.peakFrequencyValue2 = new DevExpress.XtraReports.UI.XRLabel();
      this.peakFrequencyValue3 = new DevExpress.XtraReports.UI.XRLabel();
      this.peakFrequencyValue4 = new DevExpress.XtraReports.UI.XRLabel();
      this.peakFrequencyValue5 = new DevExpress.XtraReports.UI.XRLabel();
      this.peakLevelValue2 = new DevExpress.XtraReports.UI.XRLabel();
      this.peakLevelValue3 = new DevExpress.XtraReports.UI.XRLabel();
      this.peakLevelValue4 = new DevExpress.XtraReports.UI.XRLabel();
      this.peakFrequencyValue6 = new DevExpress.XtraReports.UI.XRLabel();
      this.peakFrequencyValue7 = new DevExpress.XtraReports.UI.XRLabel();
      this.peakFrequencyValue8 = new DevExpress.XtraReports.UI.XRLabel();
      this.peakLevelValue5 = new DevExpress.XtraReports.UI.XRLabel();
      this.peakLevelValue6 = new DevExpress.XtraReports.UI.XRLabel();
      this.peakLevelValue7 = new DevExpress.XtraReports.UI.XRLabel();
      this.peakLevelValue8 = new DevExpress.XtraReports.UI.XRLabel();
      ((System.ComponentModel.ISupportInitialize)(this.spectrumChart)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      // 
      // DetailBand
      // 
      this.DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.peakLevelValue8,
            this.peakLevelValue7,
            this.peakLevelValue6,
            this.peakLevelValue5,
            this.peakFrequencyValue8,
            this.peakFrequencyValue7,
            this.peakFrequencyValue6,
            this.peakLevelValue4,
            this.peakLevelValue3,
            this.peakLevelValue2,
            this.peakFrequencyValue3,
            this.peakFrequencyValue2,
            this.peakLevelValue1,
            this.peakFrequencyValue1,
            this.levelDbText,
            this.criterionText,
            this.frequencyHzText,
            this.winControlContainer2,
            this.xrLabel2,
            this.winControlContainer1,
            this.xrLabel3,
            this.samplingRateValue,
            this.samplingRateText,
            this.dataPointsText,
            this.dataPointsValue,
            this.dbAText,
            this.dbAValue,
            this.peakFrequencyValue4,
            this.peakFrequencyValue5});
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
      this.dbAText.StylePriority.UseTextAlignment = false;
      // 
      // dataPointsText
      // 
      resources.ApplyResources(this.dataPointsText, "dataPointsText");
      this.dataPointsText.Name = "dataPointsText";
      this.dataPointsText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.dataPointsText.StylePriority.UseFont = false;
      this.dataPointsText.StylePriority.UseTextAlignment = false;
      // 
      // samplingRateText
      // 
      resources.ApplyResources(this.samplingRateText, "samplingRateText");
      this.samplingRateText.Name = "samplingRateText";
      this.samplingRateText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.samplingRateText.StylePriority.UseFont = false;
      this.samplingRateText.StylePriority.UseTextAlignment = false;
      // 
      // xrLabel3
      // 
      resources.ApplyResources(this.xrLabel3, "xrLabel3");
      this.xrLabel3.Name = "xrLabel3";
      this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.xrLabel3.StylePriority.UseBackColor = false;
      this.xrLabel3.StylePriority.UseFont = false;
      this.xrLabel3.StylePriority.UseTextAlignment = false;
      // 
      // xrLabel2
      // 
      resources.ApplyResources(this.xrLabel2, "xrLabel2");
      this.xrLabel2.Name = "xrLabel2";
      this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.xrLabel2.StylePriority.UseBackColor = false;
      this.xrLabel2.StylePriority.UseFont = false;
      this.xrLabel2.StylePriority.UseTextAlignment = false;
      // 
      // winControlContainer1
      // 
      resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
      this.winControlContainer1.Name = "winControlContainer1";
      this.winControlContainer1.WinControl = this.spectrumChart;
      // 
      // spectrumChart
      // 
      this.spectrumChart.BorderlineColor = System.Drawing.Color.LightGray;
      this.spectrumChart.BorderlineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
      this.spectrumChart.BorderlineWidth = 2;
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
      this.bottomMarginBand1.Name = "bottomMarginBand1";
      // 
      // PageHeader
      // 
      this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel1});
      resources.ApplyResources(this.PageHeader, "PageHeader");
      this.PageHeader.Name = "PageHeader";
      // 
      // xrLabel1
      // 
      resources.ApplyResources(this.xrLabel1, "xrLabel1");
      this.xrLabel1.Name = "xrLabel1";
      this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.xrLabel1.StylePriority.UseFont = false;
      // 
      // GroupHeader1
      // 
      resources.ApplyResources(this.GroupHeader1, "GroupHeader1");
      this.GroupHeader1.Name = "GroupHeader1";
      // 
      // GroupFooter1
      // 
      resources.ApplyResources(this.GroupFooter1, "GroupFooter1");
      this.GroupFooter1.Name = "GroupFooter1";
      // 
      // tableLayoutPanel1
      // 
      resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      // 
      // winControlContainer2
      // 
      this.winControlContainer2.DrawMethod = DevExpress.XtraReports.UI.WinControlDrawMethod.Bitmap;
      resources.ApplyResources(this.winControlContainer2, "winControlContainer2");
      this.winControlContainer2.Name = "winControlContainer2";
      this.winControlContainer2.WinControl = this.tableLayoutPanel1;
      // 
      // frequencyHzText
      // 
      resources.ApplyResources(this.frequencyHzText, "frequencyHzText");
      this.frequencyHzText.Name = "frequencyHzText";
      this.frequencyHzText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.frequencyHzText.StylePriority.UseFont = false;
      this.frequencyHzText.StylePriority.UseTextAlignment = false;
      // 
      // criterionText
      // 
      resources.ApplyResources(this.criterionText, "criterionText");
      this.criterionText.Name = "criterionText";
      this.criterionText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.criterionText.StylePriority.UseFont = false;
      this.criterionText.StylePriority.UseTextAlignment = false;
      // 
      // levelDbText
      // 
      resources.ApplyResources(this.levelDbText, "levelDbText");
      this.levelDbText.Name = "levelDbText";
      this.levelDbText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.levelDbText.StylePriority.UseFont = false;
      this.levelDbText.StylePriority.UseTextAlignment = false;
      // 
      // peakFrequencyValue1
      // 
      resources.ApplyResources(this.peakFrequencyValue1, "peakFrequencyValue1");
      this.peakFrequencyValue1.Name = "peakFrequencyValue1";
      this.peakFrequencyValue1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.peakFrequencyValue1.StylePriority.UseFont = false;
      this.peakFrequencyValue1.StylePriority.UseTextAlignment = false;
      // 
      // peakLevelValue1
      // 
      resources.ApplyResources(this.peakLevelValue1, "peakLevelValue1");
      this.peakLevelValue1.Name = "peakLevelValue1";
      this.peakLevelValue1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.peakLevelValue1.StylePriority.UseFont = false;
      this.peakLevelValue1.StylePriority.UseTextAlignment = false;
      // 
      // peakFrequencyValue2
      // 
      resources.ApplyResources(this.peakFrequencyValue2, "peakFrequencyValue2");
      this.peakFrequencyValue2.Name = "peakFrequencyValue2";
      this.peakFrequencyValue2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.peakFrequencyValue2.StylePriority.UseFont = false;
      this.peakFrequencyValue2.StylePriority.UseTextAlignment = false;
      // 
      // peakFrequencyValue3
      // 
      resources.ApplyResources(this.peakFrequencyValue3, "peakFrequencyValue3");
      this.peakFrequencyValue3.Name = "peakFrequencyValue3";
      this.peakFrequencyValue3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.peakFrequencyValue3.StylePriority.UseFont = false;
      this.peakFrequencyValue3.StylePriority.UseTextAlignment = false;
      // 
      // peakFrequencyValue4
      // 
      resources.ApplyResources(this.peakFrequencyValue4, "peakFrequencyValue4");
      this.peakFrequencyValue4.Name = "peakFrequencyValue4";
      this.peakFrequencyValue4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.peakFrequencyValue4.StylePriority.UseFont = false;
      this.peakFrequencyValue4.StylePriority.UseTextAlignment = false;
      // 
      // peakFrequencyValue5
      // 
      resources.ApplyResources(this.peakFrequencyValue5, "peakFrequencyValue5");
      this.peakFrequencyValue5.Name = "peakFrequencyValue5";
      this.peakFrequencyValue5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.peakFrequencyValue5.StylePriority.UseFont = false;
      this.peakFrequencyValue5.StylePriority.UseTextAlignment = false;
      // 
      // peakLevelValue2
      // 
      resources.ApplyResources(this.peakLevelValue2, "peakLevelValue2");
      this.peakLevelValue2.Name = "peakLevelValue2";
      this.peakLevelValue2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.peakLevelValue2.StylePriority.UseFont = false;
      this.peakLevelValue2.StylePriority.UseTextAlignment = false;
      // 
      // peakLevelValue3
      // 
      resources.ApplyResources(this.peakLevelValue3, "peakLevelValue3");
      this.peakLevelValue3.Name = "peakLevelValue3";
      this.peakLevelValue3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.peakLevelValue3.StylePriority.UseFont = false;
      this.peakLevelValue3.StylePriority.UseTextAlignment = false;
      // 
      // peakLevelValue4
      // 
      resources.ApplyResources(this.peakLevelValue4, "peakLevelValue4");
      this.peakLevelValue4.Name = "peakLevelValue4";
      this.peakLevelValue4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.peakLevelValue4.StylePriority.UseFont = false;
      this.peakLevelValue4.StylePriority.UseTextAlignment = false;
      // 
      // peakFrequencyValue6
      // 
      resources.ApplyResources(this.peakFrequencyValue6, "peakFrequencyValue6");
      this.peakFrequencyValue6.Name = "peakFrequencyValue6";
      this.peakFrequencyValue6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.peakFrequencyValue6.StylePriority.UseFont = false;
      this.peakFrequencyValue6.StylePriority.UseTextAlignment = false;
      // 
      // peakFrequencyValue7
      // 
      resources.ApplyResources(this.peakFrequencyValue7, "peakFrequencyValue7");
      this.peakFrequencyValue7.Name = "peakFrequencyValue7";
      this.peakFrequencyValue7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.peakFrequencyValue7.StylePriority.UseFont = false;
      this.peakFrequencyValue7.StylePriority.UseTextAlignment = false;
      // 
      // peakFrequencyValue8
      // 
      resources.ApplyResources(this.peakFrequencyValue8, "peakFrequencyValue8");
      this.peakFrequencyValue8.Name = "peakFrequencyValue8";
      this.peakFrequencyValue8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.peakFrequencyValue8.StylePriority.UseFont = false;
      this.peakFrequencyValue8.StylePriority.UseTextAlignment = false;
      // 
      // peakLevelValue5
      // 
      resources.ApplyResources(this.peakLevelValue5, "peakLevelValue5");
      this.peakLevelValue5.Name = "peakLevelValue5";
      this.peakLevelValue5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.peakLevelValue5.StylePriority.UseFont = false;
      this.peakLevelValue5.StylePriority.UseTextAlignment = false;
      // 
      // peakLevelValue6
      // 
      resources.ApplyResources(this.peakLevelValue6, "peakLevelValue6");
      this.peakLevelValue6.Name = "peakLevelValue6";
      this.peakLevelValue6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.peakLevelValue6.StylePriority.UseFont = false;
      this.peakLevelValue6.StylePriority.UseTextAlignment = false;
      // 
      // peakLevelValue7
      // 
      resources.ApplyResources(this.peakLevelValue7, "peakLevelValue7");
      this.peakLevelValue7.Name = "peakLevelValue7";
      this.peakLevelValue7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.peakLevelValue7.StylePriority.UseFont = false;
      this.peakLevelValue7.StylePriority.UseTextAlignment = false;
      // 
      // peakLevelValue8
      // 
      resources.ApplyResources(this.peakLevelValue8, "peakLevelValue8");
      this.peakLevelValue8.Name = "peakLevelValue8";
      this.peakLevelValue8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
      this.peakLevelValue8.StylePriority.UseFont = false;
      this.peakLevelValue8.StylePriority.UseTextAlignment = false;
      // 
      // SoaeDetailSubReport
      // 
      this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailBand,
            this.TopMargin,
            this.BottomMargin,
            this.PageHeader,
            this.GroupHeader1,
            this.GroupFooter1});
      resources.ApplyResources(this, "$this");
      this.Version = "13.2";
      this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.SoaeSubSubReportBeforePrint);
      this.Controls.SetChildIndex(this.GroupFooter1, 0);
      this.Controls.SetChildIndex(this.GroupHeader1, 0);
      this.Controls.SetChildIndex(this.PageHeader, 0);
      this.Controls.SetChildIndex(this.BottomMargin, 0);
      this.Controls.SetChildIndex(this.TopMargin, 0);
      this.Controls.SetChildIndex(this.DetailBand, 0);
      ((System.ComponentModel.ISupportInitialize)(this.spectrumChart)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
    }

    #endregion
  }
}
