/*
 * Builds the side-by-side print block for one Maus test. InitializeComponent adds the header,
 * score, age-caption and legend labels to DetailBand, takes their layout from the resource file
 * and subscribes the BeforePrint handler. When the report prints, the handler casts
 * TestDetailInformation to MausTestInformation. FillFields then writes the header, six
 * colour-coded result scores, the age-group caption and a five-colour legend. If
 * AudiologyTestInformation is null, or the detail is another type, the labels keep whatever text
 * and colours they already had.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using QuareVel.Properties;
using QuareVel.PatientManagement;
using QuareVel.UserInterface.WindowsForms.Reports;

namespace QuareVel.Maus.Viewer.WindowsForms.Report
{
    /// <summary>
    /// Side-by-side detail report part for a Maus test.
    /// </summary>
    public class SideBySideMausDetailSubSubReport : XtraSideBySideTestReportBase
                                 {
                                 private DevExpress.XtraReports.UI.DetailBand testDetailOverviewDetails;
                                 private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
                                 private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
                                 private DevExpress.XtraReports.UI.XRLabel xrLabel2;
                                 private DevExpress.XtraReports.UI.XRLabel scoreLabel;
                                 private DevExpress.XtraReports.UI.XRLabel resultLabel;
                                 private DevExpress.XtraReports.UI.XRLabel xrLabel1;
                                 private DevExpress.XtraReports.UI.XRLabel xrLabel4;
                                 private DevExpress.XtraReports.UI.XRLabel xrLabel6;
                                 private DevExpress.XtraReports.UI.XRLabel xrLabel8;
                                 private DevExpress.XtraReports.UI.XRLabel label_ageref;
                                 private DevExpress.XtraReports.UI.XRLabel label_age2;
                                 private DevExpress.XtraReports.UI.XRLabel label_age1;
                                 private DevExpress.XtraReports.UI.XRLabel label_age4;
                                 private DevExpress.XtraReports.UI.XRLabel label_age3;
                                 private DevExpress.XtraReports.UI.XRLabel label_age0;
                                 private DevExpress.XtraReports.UI.XRLabel label_result0;
                                 private DevExpress.XtraReports.UI.XRLabel label_result4;
                                 private DevExpress.XtraReports.UI.XRLabel label_result2;
                                 private DevExpress.XtraReports.UI.XRLabel label_result3;
                                 private DevExpress.XtraReports.UI.XRLabel label_result1;
                                 private DevExpress.XtraReports.UI.XRLabel label_result5;
                                 private DevExpress.XtraReports.UI.XRLabel xrLabel3;
                                 private DevExpress.XtraReports.UI.XRLabel xrLabel5;

                                 /// <summary>
                                 /// Set by the BeforePrint handler. It is null before the first
                                 /// print and after any print whose detail is not a
                                 /// MausTestInformation.
                                 /// </summary>
                                 public MausTestInformation MausTestInformation { get; private set; }
                                 
                                 /// <summary>
                                 /// InitializeComponent creates every label and subscribes
                                 /// OnMausDetailSubSubReportBeforePrint. Without it, FillFields
                                 /// would meet null labels and never be called.
                                 /// </summary>
                                 public SideBySideMausDetailSubSubReport()
                                     {
                                     //
                                     // Required for Windows Form Designer support
                                     //

                                     InitializeComponent();
                                     }

                                 /// <summary>
                                 /// Runs each time the report is about to print. The guard is
                                 /// needed because FillFields reads
                                 /// AudiologyTestInformation.TestName for the header and would fail
                                 /// if it were null.
                                 /// </summary>
                                 private void OnMausDetailSubSubReportBeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
                                     {
                                     if (AudiologyTestInformation == null)
                                         {
                                         return;
                                         }

                                     // The cast uses as, so a detail of another test type yields
                                     // null instead of throwing, and FillFields then returns at
                                     // once.
                                     MausTestInformation = TestDetailInformation as MausTestInformation;
                                     FillFields(MausTestInformation);
                                     }

                                 /// <summary>
                                 /// Does nothing for a null test. Otherwise it overwrites every
                                 /// dynamic label from that one test, so values from an earlier
                                 /// print do not carry over.
                                 /// </summary>
                                 private void FillFields(MausTestInformation testInformation)
                                     {
                                     if (null == testInformation)
                                         {
                                         return;
                                         }
                                 
                                     // The header in xrLabel2 combines the test name from
                                     // AudiologyTestInformation with the time stamp, ear, result
                                     // and transducer lists of this test.
                                     ReportHelper.ApplySideBySideHeader(xrLabel2, 
                                                                       AudiologyTestInformation.TestName, 
                                                                       testInformation.TestTimeStamp, 
                                                                       testInformation.Ear, 
                                                                       testInformation.TestResult, 
                                                                       testInformation.TransducerTypeList, 
                                                                       testInformation.TransducerSerialNumberList);

                                     // The loop below reads results[0] to results[5]. The returned
                                     // array must hold at least six scores, or the loop throws
                                     // IndexOutOfRangeException.
                                     int[] results = MausTestViewer.CalculateResultScores(testInformation);
                                     // This one value drives both the colour lookup for every
                                     // score and the caption chosen in the switch below.
                                     int ageGroup = testInformation.AgeRef.Value;

                                     var reportLabels = new[] 
                                         {
                                         label_result0, label_result1, label_result2, 
                                         label_result3, label_result4, label_result5
                                         };

                                     // idx picks the score, the label and the slot passed to
                                     // GetResultColor. For example, idx 2 writes results[2] into
                                     // label_result2 and colours it with
                                     // GetResultColor(results[2], ageGroup, 2).
                                     for (int idx = 0; idx < reportLabels.Length; idx++)
                                         {
                                         var label = reportLabels[idx];
                                         var value = results[idx];
                                         label.Text = string.Format("{0}", value);
                                         label.BackColor = MausTestViewer.GetResultColor(value, ageGroup, idx);
                                         // The text colour is derived from the background just
                                         // assigned, so this line must stay after the BackColor
                                         // assignment.
                                         label.ForeColor = MausTestViewer.GetForeColorFor(label.BackColor);
                                         }

                                     // Only groups 0, 1 and 2 have a caption. Any other value
                                     // leaves label_ageref with its designer text or the caption
                                     // from an earlier print.
                                     switch (ageGroup)
                                         {
                                         case 0:
                                             label_ageref.Text = PathTestResources.Maus_AgeGroup1;
                                             break;
                                         case 1:
                                             label_ageref.Text = PathTestResources.Maus_AgeGroup2;
                                             break;
                                         case 2:
                                             label_ageref.Text = PathTestResources.Maus_AgeGroup3;
                                             break;
                                         }

                                     // The legend takes Constants.ResultColors[0] to [4] in order,
                                     // whatever the test. That array therefore needs at least five
                                     // entries. Each text colour is again derived from its
                                     // background.
                                     label_age0.BackColor = Constants.ResultColors[0];
                                     label_age0.ForeColor = MausTestViewer.GetForeColorFor(label_age0.BackColor);
                                     label_age1.BackColor = Constants.ResultColors[1];
                                     label_age1.ForeColor = MausTestViewer.GetForeColorFor(label_age1.BackColor);
                                     label_age2.BackColor = Constants.ResultColors[2];
                                     label_age2.ForeColor = MausTestViewer.GetForeColorFor(label_age2.BackColor);
                                     label_age3.BackColor = Constants.ResultColors[3];
                                     label_age3.ForeColor = MausTestViewer.GetForeColorFor(label_age3.BackColor);
                                     label_age4.BackColor = Constants.ResultColors[4];
                                     label_age4.ForeColor = MausTestViewer.GetForeColorFor(label_age4.BackColor);
                                     }
                                 /// <summary> 
                                 /// Clean up any resources being used.
                                 /// </summary>
                                 protected override void Dispose( bool disposing )
                                     {
                                     // Only the designer components container is released here,
                                     // and only when disposing; base.Dispose runs in both cases.
                                     if( disposing )
                                         {
                                         if (components != null) 
                                             {
                                             components.Dispose();
                                             }
                                         }
                                     base.Dispose( disposing );
                                     }

                                 #region Designer generated code
                                 /// <summary> 
                                 /// Required designer variable.
                                 /// </summary>
                                 private System.ComponentModel.IContainer components;

                                 /// <summary> 
                                 /// Required method for Designer support - do not modify 
                                 /// the contents of this method with the code editor.
                                 /// </summary>
                                 private void InitializeComponent()
                                     {
                                     System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SideBySideMausDetailSubSubReport));
                                     this.testDetailOverviewDetails = new DevExpress.XtraReports.UI.DetailBand();
                                     this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
                                     this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
                                     this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
                                     this.scoreLabel = new DevExpress.XtraReports.UI.XRLabel();
                                     this.resultLabel = new DevExpress.XtraReports.UI.XRLabel();
                                     this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
                                     this.xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
                                     this.xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
                                     this.xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
                                     this.label_ageref = new DevExpress.XtraReports.UI.XRLabel();
                                     this.label_age2 = new DevExpress.XtraReports.UI.XRLabel();
                                     this.label_age1 = new DevExpress.XtraReports.UI.XRLabel();
                                     this.label_age4 = new DevExpress.XtraReports.UI.XRLabel();
                                     this.label_age3 = new DevExpress.XtraReports.UI.XRLabel();
                                     this.label_age0 = new DevExpress.XtraReports.UI.XRLabel();
                                     this.label_result0 = new DevExpress.XtraReports.UI.XRLabel();
                                     this.label_result4 = new DevExpress.XtraReports.UI.XRLabel();
                                     this.label_result2 = new DevExpress.XtraReports.UI.XRLabel();
                                     this.label_result3 = new DevExpress.XtraReports.UI.XRLabel();
                                     this.label_result1 = new DevExpress.XtraReports.UI.XRLabel();
                                     this.label_result5 = new DevExpress.XtraReports.UI.XRLabel();
                                     this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
                                     this.xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
                                     ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
                                     // 
                                     // DetailBand
                                     // 
                                     this.DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel5,
            this.xrLabel3,
            this.xrLabel2,
            this.scoreLabel,
            this.resultLabel,
            this.xrLabel1,
            this.xrLabel4,
            this.xrLabel6,
            this.xrLabel8,
            this.label_result0,
            this.label_result1,
            this.label_result2,
            this.label_result3,
            this.label_result4,
            this.label_result5,
            this.label_ageref,
            this.label_age0,
            this.label_age1,
            this.label_age2,
            this.label_age3,
            this.label_age4});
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
                                     // xrLabel2
                                     // 
                                     resources.ApplyResources(this.xrLabel2, "xrLabel2");
                                     this.xrLabel2.Multiline = true;
                                     this.xrLabel2.Name = "xrLabel2";
                                     this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
                                     this.xrLabel2.StylePriority.UseBackColor = false;
                                     this.xrLabel2.StylePriority.UseFont = false;
                                     this.xrLabel2.StylePriority.UseTextAlignment = false;
                                     // 
                                     // scoreLabel
                                     // 
                                     this.scoreLabel.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
                                     this.scoreLabel.Borders = DevExpress.XtraPrinting.BorderSide.None;
                                     resources.ApplyResources(this.scoreLabel, "scoreLabel");
                                     this.scoreLabel.Name = "scoreLabel";
                                     this.scoreLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
                                     this.scoreLabel.StylePriority.UseBorderDashStyle = false;
                                     this.scoreLabel.StylePriority.UseBorders = false;
                                     this.scoreLabel.StylePriority.UseFont = false;
                                     this.scoreLabel.StylePriority.UsePadding = false;
                                     this.scoreLabel.StylePriority.UseTextAlignment = false;
                                     // 
                                     // resultLabel
                                     // 
                                     this.resultLabel.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
                                     this.resultLabel.Borders = DevExpress.XtraPrinting.BorderSide.None;
                                     resources.ApplyResources(this.resultLabel, "resultLabel");
                                     this.resultLabel.Name = "resultLabel";
                                     this.resultLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
                                     this.resultLabel.StylePriority.UseBorderDashStyle = false;
                                     this.resultLabel.StylePriority.UseBorders = false;
                                     this.resultLabel.StylePriority.UseFont = false;
                                     this.resultLabel.StylePriority.UsePadding = false;
                                     this.resultLabel.StylePriority.UseTextAlignment = false;
                                     // 
                                     // xrLabel1
                                     // 
                                     this.xrLabel1.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
                                     this.xrLabel1.Borders = DevExpress.XtraPrinting.BorderSide.None;
                                     resources.ApplyResources(this.xrLabel1, "xrLabel1");
                                     this.xrLabel1.Name = "xrLabel1";
                                     this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
                                     this.xrLabel1.StylePriority.UseBorderDashStyle = false;
                                     this.xrLabel1.StylePriority.UseBorders = false;
                                     this.xrLabel1.StylePriority.UseFont = false;
                                     this.xrLabel1.StylePriority.UsePadding = false;
                                     this.xrLabel1.StylePriority.UseTextAlignment = false;
                                     // 
                                     // xrLabel4
                                     // 
                                     this.xrLabel4.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
                                     this.xrLabel4.Borders = DevExpress.XtraPrinting.BorderSide.None;
                                     resources.ApplyResources(this.xrLabel4, "xrLabel4");
                                     this.xrLabel4.Name = "xrLabel4";
                                     this.xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
                                     this.xrLabel4.StylePriority.UseBorderDashStyle = false;
                                     this.xrLabel4.StylePriority.UseBorders = false;
                                     this.xrLabel4.StylePriority.UseFont = false;
                                     this.xrLabel4.StylePriority.UsePadding = false;
                                     this.xrLabel4.StylePriority.UseTextAlignment = false;
                                     // 
                                     // xrLabel6
                                     // 
                                     this.xrLabel6.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
                                     this.xrLabel6.Borders = DevExpress.XtraPrinting.BorderSide.None;
                                     resources.ApplyResources(this.xrLabel6, "xrLabel6");
                                     this.xrLabel6.Name = "xrLabel6";
                                     this.xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
                                     this.xrLabel6.StylePriority.UseBorderDashStyle = false;
                                     this.xrLabel6.StylePriority.UseBorders = false;
                                     this.xrLabel6.StylePriority.UseFont = false;
                                     this.xrLabel6.StylePriority.UsePadding = false;
                                     this.xrLabel6.StylePriority.UseTextAlignment = false;
                                     // 
                                     // xrLabel8
                                     // 
                                     this.xrLabel8.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
                                     this.xrLabel8.Borders = DevExpress.XtraPrinting.BorderSide.None;
                                     resources.ApplyResources(this.xrLabel8, "xrLabel8");
                                     this.xrLabel8.Name = "xrLabel8";
                                     this.xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
                                     this.xrLabel8.StylePriority.UseBorderDashStyle = false;
                                     this.xrLabel8.StylePriority.UseBorders = false;
                                     this.xrLabel8.StylePriority.UseFont = false;
                                     this.xrLabel8.StylePriority.UsePadding = false;
                                     this.xrLabel8.StylePriority.UseTextAlignment = false;
                                     // 
                                     // label_ageref
                                     // 
                                     resources.ApplyResources(this.label_ageref, "label_ageref");
                                     this.label_ageref.Name = "label_ageref";
                                     this.label_ageref.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
                                     this.label_ageref.StylePriority.UseFont = false;
                                     this.label_ageref.StylePriority.UsePadding = false;
                                     this.label_ageref.StylePriority.UseTextAlignment = false;
                                     // 
                                     // label_age2
                                     // 
                                     resources.ApplyResources(this.label_age2, "label_age2");
                                     this.label_age2.Name = "label_age2";
                                     this.label_age2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
                                     this.label_age2.StylePriority.UsePadding = false;
                                     this.label_age2.StylePriority.UseTextAlignment = false;
                                     // 
                                     // label_age1
                                     // 
                                     resources.ApplyResources(this.label_age1, "label_age1");
                                     this.label_age1.Name = "label_age1";
                                     this.label_age1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
                                     this.label_age1.StylePriority.UsePadding = false;
                                     this.label_age1.StylePriority.UseTextAlignment = false;
                                     // 
                                     // label_age4
                                     // 
                                     resources.ApplyResources(this.label_age4, "label_age4");
                                     this.label_age4.Name = "label_age4";
                                     this.label_age4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
                                     this.label_age4.StylePriority.UsePadding = false;
                                     this.label_age4.StylePriority.UseTextAlignment = false;
                                     // 
                                     // label_age3
                                     // 
                                     resources.ApplyResources(this.label_age3, "label_age3");
                                     this.label_age3.Name = "label_age3";
                                     this.label_age3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
                                     this.label_age3.StylePriority.UsePadding = false;
                                     this.label_age3.StylePriority.UseTextAlignment = false;
                                     // 
                                     // label_age0
                                     // 
                                     resources.ApplyResources(this.label_age0, "label_age0");
                                     this.label_age0.Name = "label_age0";
                                     this.label_age0.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
                                     this.label_age0.StylePriority.UsePadding = false;
                                     this.label_age0.StylePriority.UseTextAlignment = false;
                                     // 
                                     // label_result0
                                     // 
                                     resources.ApplyResources(this.label_result0, "label_result0");
                                     this.label_result0.Name = "label_result0";
                                     this.label_result0.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
                                     this.label_result0.StylePriority.UseFont = false;
                                     this.label_result0.StylePriority.UsePadding = false;
                                     this.label_result0.StylePriority.UseTextAlignment = false;
                                     // 
                                     // label_result4
                                     // 
                                     resources.ApplyResources(this.label_result4, "label_result4");
                                     this.label_result4.Name = "label_result4";
                                     this.label_result4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
                                     this.label_result4.StylePriority.UseFont = false;
                                     this.label_result4.StylePriority.UsePadding = false;
                                     this.label_result4.StylePriority.UseTextAlignment = false;
                                     // 
                                     // label_result2
                                     // 
                                     resources.ApplyResources(this.label_result2, "label_result2");
                                     this.label_result2.Name = "label_result2";
                                     this.label_result2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
                                     this.label_result2.StylePriority.UseFont = false;
                                     this.label_result2.StylePriority.UsePadding = false;
                                     this.label_result2.StylePriority.UseTextAlignment = false;
                                     // 
                                     // label_result3
                                     // 
                                     resources.ApplyResources(this.label_result3, "label_result3");
                                     this.label_result3.Name = "label_result3";
                                     this.label_result3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
                                     this.label_result3.StylePriority.UseFont = false;
                                     this.label_result3.StylePriority.UsePadding = false;
                                     this.label_result3.StylePriority.UseTextAlignment = false;
                                     // 
                                     // label_result1
                                     // 
                                     resources.ApplyResources(this.label_result1, "label_result1");
                                     this.label_result1.Name = "label_result1";
                                     this.label_result1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
                                     this.label_result1.StylePriority.UseFont = false;
                                     this.label_result1.StylePriority.UsePadding = false;
                                     this.label_result1.StylePriority.UseTextAlignment = false;
                                     // 
                                     // label_result5
                                     // 
                                     resources.ApplyResources(this.label_result5, "label_result5");
                                     this.label_result5.Name = "label_result5";
                                     this.label_result5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
                                     this.label_result5.StylePriority.UseFont = false;
                                     this.label_result5.StylePriority.UsePadding = false;
                                     this.label_result5.StylePriority.UseTextAlignment = false;
                                     // 
                                     // xrLabel3
                                     // 
                                     this.xrLabel3.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
                                     this.xrLabel3.Borders = DevExpress.XtraPrinting.BorderSide.None;
                                     resources.ApplyResources(this.xrLabel3, "xrLabel3");
                                     this.xrLabel3.Name = "xrLabel3";
                                     this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
                                     this.xrLabel3.StylePriority.UseBorderDashStyle = false;
                                     this.xrLabel3.StylePriority.UseBorders = false;
                                     this.xrLabel3.StylePriority.UseFont = false;
                                     this.xrLabel3.StylePriority.UsePadding = false;
                                     this.xrLabel3.StylePriority.UseTextAlignment = false;
                                     // 
                                     // xrLabel5
                                     // 
                                     this.xrLabel5.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
                                     this.xrLabel5.Borders = DevExpress.XtraPrinting.BorderSide.None;
                                     resources.ApplyResources(this.xrLabel5, "xrLabel5");
                                     this.xrLabel5.Name = "xrLabel5";
                                     this.xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
                                     this.xrLabel5.StylePriority.UseBorderDashStyle = false;
                                     this.xrLabel5.StylePriority.UseBorders = false;
                                     this.xrLabel5.StylePriority.UseFont = false;
                                     this.xrLabel5.StylePriority.UsePadding = false;
                                     this.xrLabel5.StylePriority.UseTextAlignment = false;
                                     // 
                                     // SideBySideMausDetailSubSubReport
                                     // 
                                     this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailBand,
            this.TopMargin,
            this.BottomMargin});
                                     resources.ApplyResources(this, "$this");
                                     this.Version = "13.2";
                                     this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.OnMausDetailSubSubReportBeforePrint);
                                     ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
                                     }
                                 #endregion
                                 }
    }
