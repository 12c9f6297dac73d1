namespace QuareVel.Vemp.Viewer.WindowsForms.Report
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using QuareVel.Logging;
    using QuareVel.PatientManagement;
    using QuareVel.Vemp.Viewer.WindowsForms.Viewer;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraReports.UI;

    public class VempDetailInformationCondensedReport : QuareVel.UserInterface.WindowsForms.Reports.XtraTestSubReportBase
    {
        protected static readonly ILogger Logger  = LogFactory.Instance.Create(QuareVel.Logging.Log.TestPlugin);

        private System.ComponentModel.IContainer components;
        private DetailBand EmptyDetails;
        private TopMarginBand topMarginBand1;
        private BottomMarginBand bottomMarginBand1;
        private XRControlStyle xrControlStyle1;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrHeaderLevelRate;
        private XRLabel xrLabel3;
        private XRLabel xrLabel27;
        private XRLabel xrLabel28;
        private XRLabel xrLevelRate;
        private XRLabel xrLabel4;
        private XRLabel xrLabel5;
        private XRLabel xrLabel16;
        private XRLabel xrLabel2;
        private XRPictureBox xrPictureBox1;
        private BindingSource _reportBindingSource;
        private FormattingRule formattingRule1;
        private FormattingRule formattingRule2;
        private XRLabel xrLabel7;
        private XRLabel xrLabel13;
        private XRLabel xrLabel8;
        private XRLabel xrLabel1;
        private XRControlStyle xrHeaderStyle;
        private XRControlStyle xrEvenRowStyle;
        private XRControlStyle xrOddRowStyle;

        public VempDetailInformationCondensedReport()
        {
            InitializeComponent();
            this.BeforePrint += OnDetailSubSubReportBeforePrint;
        }

        private void OnDetailSubSubReportBeforePrint(object sender, PrintEventArgs e)
        {
            var testInformation = this.TestDetailInformation as VempTestInformation;
            var detailData = this.PrintParameters.Get(VempDetailInformationSubReport.PrintParameterUiVempDetailData) as IEnumerable<Viewer.VempDetailsViewer.VempDetailsUiData>;

            if (testInformation == null || detailData == null)
            {
                return;
            }

            Color headerBackColor = TestHelper.IsRightSide(testInformation)
                                        ? Color.MistyRose
                                        : TestHelper.IsLeftSide(testInformation) ? Color.AliceBlue : Color.Transparent;
            Color borderColor = TestHelper.IsRightSide(testInformation)
                                    ? Color.Red
                                    : TestHelper.IsLeftSide(testInformation) ? Color.Blue : Color.Black;

            this.xrOddRowStyle.BorderColor = borderColor;
            this.xrEvenRowStyle.BorderColor = borderColor;
            this.xrHeaderStyle.BackColor = headerBackColor;
            this.xrHeaderStyle.BorderColor = borderColor;

            this._reportBindingSource.DataSource = detailData;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VempDetailInformationCondensedReport));
            this.EmptyDetails = new DetailBand();
            this.topMarginBand1 = new TopMarginBand();
            this.bottomMarginBand1 = new BottomMarginBand();
            this.xrControlStyle1 = new XRControlStyle();
            this.GroupHeader1 = new GroupHeaderBand();
            this.xrLabel8 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.xrHeaderLevelRate = new XRLabel();
            this.xrLabel27 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.xrLabel7 = new XRLabel();
            this.xrLabel13 = new XRLabel();
            this.xrLabel28 = new XRLabel();
            this.xrLevelRate = new XRLabel();
            this.xrLabel4 = new XRLabel();
            this.xrLabel5 = new XRLabel();
            this.xrLabel16 = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.xrPictureBox1 = new XRPictureBox();
            this.formattingRule1 = new FormattingRule();
            this.formattingRule2 = new FormattingRule();
            this.xrHeaderStyle = new XRControlStyle();
            this.xrEvenRowStyle = new XRControlStyle();
            this.xrOddRowStyle = new XRControlStyle();
            this._reportBindingSource = new BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._reportBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // DetailBand
            // 
            this.DetailBand.Controls.AddRange(new XRControl[] {
            this.xrLevelRate,
            this.xrLabel2,
            this.xrLabel16,
            this.xrLabel5,
            this.xrLabel4,
            this.xrPictureBox1});
            this.DetailBand.EvenStyleName = "xrEvenRowStyle";
            this.DetailBand.FormattingRules.Add(this.formattingRule1);
            this.DetailBand.FormattingRules.Add(this.formattingRule2);
            resources.ApplyResources(this.DetailBand, "DetailBand");
            this.DetailBand.OddStyleName = "xrOddRowStyle";
            this.DetailBand.StyleName = "xrHeaderStyle";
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
            this.EmptyDetails.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.EmptyDetails.StylePriority.UseFont = false;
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
            // xrControlStyle1
            // 
            this.xrControlStyle1.Name = "xrControlStyle1";
            this.xrControlStyle1.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new XRControl[] {
            this.xrLabel8,
            this.xrLabel1,
            this.xrHeaderLevelRate,
            this.xrLabel27,
            this.xrLabel3,
            this.xrLabel7,
            this.xrLabel13,
            this.xrLabel28});
            resources.ApplyResources(this.GroupHeader1, "GroupHeader1");
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.RepeatEveryPage = true;
            // 
            // xrLabel8
            // 
            resources.ApplyResources(this.xrLabel8, "xrLabel8");
            this.xrLabel8.Borders = BorderSide.Left;
            this.xrLabel8.KeepTogether = true;
            this.xrLabel8.Multiline = true;
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel8.StyleName = "xrHeaderStyle";
            this.xrLabel8.StylePriority.UseFont = false;
            // 
            // xrLabel1
            // 
            resources.ApplyResources(this.xrLabel1, "xrLabel1");
            this.xrLabel1.Borders = BorderSide.Left;
            this.xrLabel1.KeepTogether = true;
            this.xrLabel1.Multiline = true;
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel1.StyleName = "xrHeaderStyle";
            this.xrLabel1.StylePriority.UseFont = false;
            // 
            // xrHeaderLevelRate
            // 
            resources.ApplyResources(this.xrHeaderLevelRate, "xrHeaderLevelRate");
            this.xrHeaderLevelRate.Borders = BorderSide.Left | BorderSide.Top;
            this.xrHeaderLevelRate.KeepTogether = true;
            this.xrHeaderLevelRate.Multiline = true;
            this.xrHeaderLevelRate.Name = "xrHeaderLevelRate";
            this.xrHeaderLevelRate.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrHeaderLevelRate.StyleName = "xrHeaderStyle";
            this.xrHeaderLevelRate.StylePriority.UseBorders = false;
            this.xrHeaderLevelRate.StylePriority.UseFont = false;
            this.xrHeaderLevelRate.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel27
            // 
            resources.ApplyResources(this.xrLabel27, "xrLabel27");
            this.xrLabel27.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            this.xrLabel27.KeepTogether = true;
            this.xrLabel27.Multiline = true;
            this.xrLabel27.Name = "xrLabel27";
            this.xrLabel27.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel27.StyleName = "xrHeaderStyle";
            this.xrLabel27.StylePriority.UseBorders = false;
            this.xrLabel27.StylePriority.UseFont = false;
            this.xrLabel27.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel3
            // 
            resources.ApplyResources(this.xrLabel3, "xrLabel3");
            this.xrLabel3.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            this.xrLabel3.KeepTogether = true;
            this.xrLabel3.Multiline = true;
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel3.StyleName = "xrHeaderStyle";
            this.xrLabel3.StylePriority.UseBorders = false;
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel7
            // 
            resources.ApplyResources(this.xrLabel7, "xrLabel7");
            this.xrLabel7.Borders = BorderSide.All;
            this.xrLabel7.KeepTogether = true;
            this.xrLabel7.Multiline = true;
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel7.StyleName = "xrHeaderStyle";
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.StylePriority.UseFont = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel13
            // 
            resources.ApplyResources(this.xrLabel13, "xrLabel13");
            this.xrLabel13.Borders = BorderSide.Left;
            this.xrLabel13.KeepTogether = true;
            this.xrLabel13.Multiline = true;
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel13.StyleName = "xrHeaderStyle";
            this.xrLabel13.StylePriority.UseFont = false;
            // 
            // xrLabel28
            // 
            resources.ApplyResources(this.xrLabel28, "xrLabel28");
            this.xrLabel28.Borders = BorderSide.All;
            this.xrLabel28.KeepTogether = true;
            this.xrLabel28.Multiline = true;
            this.xrLabel28.Name = "xrLabel28";
            this.xrLabel28.Padding = new PaddingInfo(5, 2, 0, 0, 100F);
            this.xrLabel28.StyleName = "xrHeaderStyle";
            this.xrLabel28.StylePriority.UseBorders = false;
            this.xrLabel28.StylePriority.UseFont = false;
            this.xrLabel28.StylePriority.UsePadding = false;
            this.xrLabel28.StylePriority.UseTextAlignment = false;
            // 
            // xrLevelRate
            // 
            resources.ApplyResources(this.xrLevelRate, "xrLevelRate");
            this.xrLevelRate.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLevelRate.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "DbValue")});
            this.xrLevelRate.EvenStyleName = "xrEvenRowStyle";
            this.xrLevelRate.KeepTogether = true;
            this.xrLevelRate.Multiline = true;
            this.xrLevelRate.Name = "xrLevelRate";
            this.xrLevelRate.OddStyleName = "xrOddRowStyle";
            this.xrLevelRate.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLevelRate.StyleName = "xrHeaderStyle";
            this.xrLevelRate.StylePriority.UseFont = false;
            this.xrLevelRate.StylePriority.UsePadding = false;
            this.xrLevelRate.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel4
            // 
            resources.ApplyResources(this.xrLabel4, "xrLabel4");
            this.xrLabel4.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel4.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Peak1Value")});
            this.xrLabel4.EvenStyleName = "xrEvenRowStyle";
            this.xrLabel4.KeepTogether = true;
            this.xrLabel4.Multiline = true;
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.OddStyleName = "xrOddRowStyle";
            this.xrLabel4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel4.StyleName = "xrHeaderStyle";
            this.xrLabel4.StylePriority.UseFont = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel5
            // 
            resources.ApplyResources(this.xrLabel5, "xrLabel5");
            this.xrLabel5.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel5.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Peak2Value")});
            this.xrLabel5.EvenStyleName = "xrEvenRowStyle";
            this.xrLabel5.KeepTogether = true;
            this.xrLabel5.Multiline = true;
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.OddStyleName = "xrOddRowStyle";
            this.xrLabel5.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel5.StyleName = "xrHeaderStyle";
            this.xrLabel5.StylePriority.UseFont = false;
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel16
            // 
            resources.ApplyResources(this.xrLabel16, "xrLabel16");
            this.xrLabel16.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel16.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "PeakToPeakAmplitudeValue")});
            this.xrLabel16.EvenStyleName = "xrEvenRowStyle";
            this.xrLabel16.KeepTogether = true;
            this.xrLabel16.Multiline = true;
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.OddStyleName = "xrOddRowStyle";
            this.xrLabel16.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel16.StyleName = "xrHeaderStyle";
            this.xrLabel16.StylePriority.UseFont = false;
            this.xrLabel16.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel2
            // 
            resources.ApplyResources(this.xrLabel2, "xrLabel2");
            this.xrLabel2.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel2.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "TraceLabel")});
            this.xrLabel2.EvenStyleName = "xrEvenRowStyle";
            this.xrLabel2.KeepTogether = true;
            this.xrLabel2.Multiline = true;
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.OddStyleName = "xrOddRowStyle";
            this.xrLabel2.Padding = new PaddingInfo(5, 2, 0, 0, 100F);
            this.xrLabel2.StyleName = "xrHeaderStyle";
            this.xrLabel2.StylePriority.UseBorders = false;
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UsePadding = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            // 
            // xrPictureBox1
            // 
            resources.ApplyResources(this.xrPictureBox1, "xrPictureBox1");
            this.xrPictureBox1.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrPictureBox1.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Image", null, "TraceStyleImage")});
            this.xrPictureBox1.EvenStyleName = "xrEvenRowStyle";
            this.xrPictureBox1.Name = "xrPictureBox1";
            this.xrPictureBox1.OddStyleName = "xrOddRowStyle";
            this.xrPictureBox1.Sizing = ImageSizeMode.Squeeze;
            this.xrPictureBox1.StyleName = "xrHeaderStyle";
            this.xrPictureBox1.StylePriority.UseBorders = false;
            // 
            // formattingRule1
            // 
            this.formattingRule1.Formatting.BackColor = Color.Transparent;
            this.formattingRule1.Name = "formattingRule1";
            // 
            // formattingRule2
            // 
            this.formattingRule2.Formatting.BackColor = Color.Silver;
            this.formattingRule2.Name = "formattingRule2";
            // 
            // xrHeaderStyle
            // 
            this.xrHeaderStyle.Name = "xrHeaderStyle";
            this.xrHeaderStyle.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrEvenRowStyle
            // 
            this.xrEvenRowStyle.Name = "xrEvenRowStyle";
            this.xrEvenRowStyle.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrOddRowStyle
            // 
            this.xrOddRowStyle.Name = "xrOddRowStyle";
            this.xrOddRowStyle.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // _reportBindingSource
            // 
            this._reportBindingSource.DataSource = typeof(Viewer.VempDetailsViewer.VempDetailsUiData);
            // 
            // VempDetailInformationCondensedReport
            // 
            this.Bands.AddRange(new Band[] {
            this.DetailBand,
            this.TopMargin,
            this.BottomMargin,
            this.GroupHeader1});
            this.DataSource = this._reportBindingSource;
            resources.ApplyResources(this, "$this");
            this.FormattingRuleSheet.AddRange(new FormattingRule[] {
            this.formattingRule1,
            this.formattingRule2});
            this.StyleSheet.AddRange(new XRControlStyle[] {
            this.xrControlStyle1,
            this.xrHeaderStyle,
            this.xrEvenRowStyle,
            this.xrOddRowStyle});
            this.Version = "13.2";
            this.BeforePrint += new PrintEventHandler(this.OnDetailSubSubReportBeforePrint);
            this.Controls.SetChildIndex(this.GroupHeader1, 0);
            this.Controls.SetChildIndex(this.BottomMargin, 0);
            this.Controls.SetChildIndex(this.TopMargin, 0);
            this.Controls.SetChildIndex(this.DetailBand, 0);
            ((System.ComponentModel.ISupportInitialize)(this._reportBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
