/*
 * Builds the printed detail section for a BASD test. The constructor only lays out the bands,
 * labels and the hosted chart. All data work runs in the BeforePrint handler. It reads the test
 * data held by the base class, inserts a shared test-information header, writes the prepared
 * result strings into the value labels and draws the progress chart. It then adds a comments
 * footer when comments exist, and always adds a reference-table footer.
 */
using System;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using AudiologyTest.Viewer.WindowsForms.CommonTestInformationReport;
using AudiologyTest.Viewer.WindowsForms.TestCommentsReport;
using QuareVel.PatientManagement;
using QuareVel.UserInterface.WindowsForms.Reports;

namespace QuareVel.Basd.Viewer.WindowsForms.Report
{
  /// <summary>
  /// Subreport for BASD test information/result content.
  /// </summary>
  public class BasdDetailSubReport 
    : XtraTestSubReportBase
  {
    /// <summary>
    /// Container for designer components; Dispose releases it only when it is non-null.
    /// </summary>
    private IContainer                                components;
    private DetailBand                                testDetailOverviewDetails;
    private TopMarginBand                             topMarginBand1;
    private BottomMarginBand                          bottomMarginBand1;
    private PageHeaderBand                            PageHeader;
    private XRLabel                                   xrLabel1;
    private XRLabel                                   testModeValue;
    private XRLabel                                   testModeLabel;
    private XRLabel                                   presentationLabel;
    private XRLabel                                   presentationValue;
    private XRLabel                                   levelLabel;
    private XRLabel                                   levelValue;
    private XRLabel                                   frequencyLabel;
    private XRLabel                                   frequencyValue;
    private XRLabel                                   resultLabel;
    private XRLabel                                   resultValue;
    private XRLabel                                   reversalsLabel;
    private XRLabel                                   reversalsValue;
    private XRLabel                                   trialsLabel;
    private XRLabel                                   trialsValue;
    /// <summary>
    /// Hosts the Windows Forms chart below so it can be rendered inside the report; the chart's
    /// series are filled at print time, not here.
    /// </summary>
    private WinControlContainer                       winControlContainer1;
    private System.Windows.Forms.DataVisualization.Charting.Chart progrChart;
    private GroupHeaderBand                           GroupHeader1;
    private GroupFooterBand                           GroupFooter1;
    private ReportFooterBand                          ReportFooter;
    /// <summary>
    /// Creates BASD subreport.
    /// </summary>
    public BasdDetailSubReport()
    {
      // Besides building the layout, this wires OnBasdDetailSubSubReportBeforePrint to
      // BeforePrint, so nothing is filled until the report prints.
      InitializeComponent();
    }
    
    /// <summary>
    /// Prints the BASD results detail.
    /// </summary>
    private void OnBasdDetailSubSubReportBeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
    {
      // Any other information type, or null, makes the handler return early. The subreport then
      // keeps its bare layout with empty labels and no extra bands.
      var basdTestInformation = TestDetailInformation as BasdTestInformation;
      if(basdTestInformation==null)
      {
        return;
      }
      
      // Common information top of the report
      var aReport = CommonTestInformationSubReport.CreateCommonTestInformationSubReport(AudiologyTestInformation, TestDetailInformation);
      ReportHelper.AddGroupHeaderBand(this, aReport);
      
      FillFields(basdTestInformation);
      
      // Generate progress chart
      BasdTestViewer.GenerateProgressChart(basdTestInformation, progrChart);

      // Comments section if there are any comments
      if (basdTestInformation.HasComments)
      {
        //get Print Parameter "Hide Demographics"
        bool hideDemographics = GetPrintParameter(QuareVel.Signatures.PrintParameterHidePatientDemographics)?.Value as bool? ?? false;
        // The demographics flag falls back to false when the print parameter is absent or its
        // value is not a bool.
        XtraReport testCommentReport = TestCommentSubReport.CreateTestCommentReport(basdTestInformation, hideDemographics);
        ReportHelper.AddGroupFooterBand(this, testCommentReport);
      }
      //add ReferenceTable to the end
      var report = new BasdReferenceTableReport();
      // Added on every print that reaches this point, whether or not comments were added.
      ReportHelper.AddReportFooterBand(this, report);
    }
    
    /// <summary>
    /// Fills the fields.
    /// </summary>
    private void FillFields(BasdTestInformation testInformation)
    {
      if (testInformation == null)
      {
        return;
      }
      // Every displayed string comes from this prepared result; this method only copies the
      // strings onto labels.
      BasdHelper.BasdResult basdResult = BasdHelper.PrepareResult(testInformation);

      //Test Mode Value
      SetTextOrHide(testModeValue, basdResult.TestMode);

      //Presentation Value
      SetTextOrHide(presentationValue, basdResult.Presentation);

      //level Value
      SetTextOrHide(this.levelValue, basdResult.Level);

      //result Value
      SetTextOrHide(this.resultValue, basdResult.Result);

      //Frequency Value
      SetTextOrHide(this.frequencyValue, basdResult.Frequency, this.frequencyLabel);
      
      //trials Value
      SetTextOrHide(this.trialsValue, basdResult.Trials, this.trialsLabel);
      
      //reversals Value
      SetTextOrHide(this.reversalsValue, basdResult.Reversals, this.reversalsLabel);
    }

    /// <summary>
    /// Only the frequency, trials and reversals calls pass a companion label, so only those three
    /// show a dash when their value is missing. The other four receive null text. The companion
    /// label is never modified, only tested for null.
    /// </summary>
    public static void SetTextOrHide(XRLabel valueLabel, string value,XRLabel labelLabel = null)
    {
      // For example, a null value with a companion label gives "--". A null value without one sets
      // Text to null, and "1000" is written unchanged.
      valueLabel.Text = (value == null && labelLabel != null) ? "--" : value;
    }
    
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Designer components are released only on an explicit dispose; the base class is disposed
      // in both cases.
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
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BasdDetailSubReport));
            this.testDetailOverviewDetails = new DevExpress.XtraReports.UI.DetailBand();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
            this.progrChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.resultLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.resultValue = new DevExpress.XtraReports.UI.XRLabel();
            this.reversalsLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.reversalsValue = new DevExpress.XtraReports.UI.XRLabel();
            this.trialsLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.trialsValue = new DevExpress.XtraReports.UI.XRLabel();
            this.frequencyLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.frequencyValue = new DevExpress.XtraReports.UI.XRLabel();
            this.levelLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.levelValue = new DevExpress.XtraReports.UI.XRLabel();
            this.presentationLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.presentationValue = new DevExpress.XtraReports.UI.XRLabel();
            this.testModeValue = new DevExpress.XtraReports.UI.XRLabel();
            this.testModeLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.ReportFooter = new DevExpress.XtraReports.UI.ReportFooterBand();
            ((System.ComponentModel.ISupportInitialize)(this.progrChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // DetailBand
            // 
            this.DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.testModeLabel,
            this.testModeValue,
            this.presentationLabel,
            this.presentationValue,
            this.levelLabel,
            this.levelValue,
            this.frequencyLabel,
            this.frequencyValue,
            this.trialsValue,
            this.trialsLabel,
            this.reversalsLabel,
            this.reversalsValue,
            this.resultLabel,
            this.resultValue,
            this.winControlContainer1});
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
            // testDetailOverviewDetails
            // 
            resources.ApplyResources(this.testDetailOverviewDetails, "testDetailOverviewDetails");
            this.testDetailOverviewDetails.Name = "testDetailOverviewDetails";
            this.testDetailOverviewDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.testDetailOverviewDetails.StylePriority.UseFont = false;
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
            this.xrLabel1.Multiline = true;
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel1.StylePriority.UseFont = false;
            // 
            // winControlContainer1
            // 
            resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
            this.winControlContainer1.Name = "winControlContainer1";
            this.winControlContainer1.WinControl = this.progrChart;
            // 
            // progrChart
            // 
            resources.ApplyResources(this.progrChart, "progrChart");
            chartArea1.Name = "ChartArea1";
            this.progrChart.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.progrChart.Legends.Add(legend1);
            this.progrChart.Name = "progrChart";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.progrChart.Series.Add(series1);
            // 
            // resultLabel
            // 
            resources.ApplyResources(this.resultLabel, "resultLabel");
            this.resultLabel.Name = "resultLabel";
            this.resultLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.resultLabel.StylePriority.UseFont = false;
            // 
            // resultValue
            // 
            resources.ApplyResources(this.resultValue, "resultValue");
            this.resultValue.Name = "resultValue";
            this.resultValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.resultValue.StylePriority.UseFont = false;
            // 
            // reversalsLabel
            // 
            resources.ApplyResources(this.reversalsLabel, "reversalsLabel");
            this.reversalsLabel.Name = "reversalsLabel";
            this.reversalsLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.reversalsLabel.StylePriority.UseFont = false;
            // 
            // reversalsValue
            // 
            resources.ApplyResources(this.reversalsValue, "reversalsValue");
            this.reversalsValue.Name = "reversalsValue";
            this.reversalsValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.reversalsValue.StylePriority.UseFont = false;
            // 
            // trialsLabel
            // 
            resources.ApplyResources(this.trialsLabel, "trialsLabel");
            this.trialsLabel.Name = "trialsLabel";
            this.trialsLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.trialsLabel.StylePriority.UseFont = false;
            // 
            // trialsValue
            // 
            resources.ApplyResources(this.trialsValue, "trialsValue");
            this.trialsValue.Name = "trialsValue";
            this.trialsValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.trialsValue.StylePriority.UseFont = false;
            // 
            // frequencyLabel
            // 
            resources.ApplyResources(this.frequencyLabel, "frequencyLabel");
            this.frequencyLabel.Name = "frequencyLabel";
            this.frequencyLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.frequencyLabel.StylePriority.UseFont = false;
            // 
            // frequencyValue
            // 
            resources.ApplyResources(this.frequencyValue, "frequencyValue");
            this.frequencyValue.Name = "frequencyValue";
            this.frequencyValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.frequencyValue.StylePriority.UseFont = false;
            // 
            // levelLabel
            // 
            resources.ApplyResources(this.levelLabel, "levelLabel");
            this.levelLabel.Name = "levelLabel";
            this.levelLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.levelLabel.StylePriority.UseFont = false;
            // 
            // levelValue
            // 
            resources.ApplyResources(this.levelValue, "levelValue");
            this.levelValue.Name = "levelValue";
            this.levelValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.levelValue.StylePriority.UseFont = false;
            // 
            // presentationLabel
            // 
            resources.ApplyResources(this.presentationLabel, "presentationLabel");
            this.presentationLabel.Name = "presentationLabel";
            this.presentationLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.presentationLabel.StylePriority.UseFont = false;
            // 
            // presentationValue
            // 
            resources.ApplyResources(this.presentationValue, "presentationValue");
            this.presentationValue.Name = "presentationValue";
            this.presentationValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.presentationValue.StylePriority.UseFont = false;
            // 
            // testModeValue
            // 
            resources.ApplyResources(this.testModeValue, "testModeValue");
            this.testModeValue.Name = "testModeValue";
            this.testModeValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.testModeValue.StylePriority.UseFont = false;
            // 
            // testModeLabel
            // 
            resources.ApplyResources(this.testModeLabel, "testModeLabel");
            this.testModeLabel.Name = "testModeLabel";
            this.testModeLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.testModeLabel.StylePriority.UseFont = false;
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
            // ReportFooter
            // 
            resources.ApplyResources(this.ReportFooter, "ReportFooter");
            this.ReportFooter.Name = "ReportFooter";
            // 
            // BasdDetailSubReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailBand,
            this.TopMargin,
            this.BottomMargin,
            this.PageHeader,
            this.GroupHeader1,
            this.GroupFooter1,
            this.ReportFooter});
            resources.ApplyResources(this, "$this");
            this.Version = "13.2";
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.OnBasdDetailSubSubReportBeforePrint);
            this.Controls.SetChildIndex(this.ReportFooter, 0);
            this.Controls.SetChildIndex(this.GroupFooter1, 0);
            this.Controls.SetChildIndex(this.GroupHeader1, 0);
            this.Controls.SetChildIndex(this.PageHeader, 0);
            this.Controls.SetChildIndex(this.BottomMargin, 0);
            this.Controls.SetChildIndex(this.TopMargin, 0);
            this.Controls.SetChildIndex(this.DetailBand, 0);
            ((System.ComponentModel.ISupportInitialize)(this.progrChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

    }
    
    #endregion
  }
}
