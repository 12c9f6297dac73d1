/*
 * Prints a condensed table of ABR detail rows as a sub-report, with a group header that repeats on
 * every page and a detail band whose cells bind to AbrDetailsUiData properties such as DbValue,
 * the Jewett values and their ratios, the trace label and a trace style image. InitializeComponent
 * builds the layout. Before printing, the handler reads the test information and the row list from
 * the print parameters, relabels the level/rate column, and colours the shared styles by ear side.
 * It then hands the rows to the binding source.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.Abr.Viewer.WindowsForms.Viewer.AbrDetailsViewer;
using QuareVel.AbrQuick;
using QuareVel.AudiologyTest;
using QuareVel.Logging;
using QuareVel.PatientManagement;
using QuareVel.UserInterface.WindowsForms.Reports;

namespace QuareVel.ABR.Quick.Viewer.WindowsForms.Report
{
    /// <summary>
    /// Fasst Seitenkopf und Detailbereich vom Report zusammen.
    /// </summary>
    public class AbrDetailInformationCondensedReport : XtraTestSubReportBase
    {
        #region Properties

        /// <summary>
        /// Logger.
        /// </summary>
        protected new static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="AbrDetailInformationCondensedReport"/>
        /// class.
        /// </summary>
        public AbrDetailInformationCondensedReport()
        {
            this.InitializeComponent();
            // InitializeComponent must run first, so that the controls, styles and binding source
            // this handler touches exist.
            this.BeforePrint += this.OnDetailSubSubReportBeforePrint;
        }
        #endregion

        #region Methods

        private void OnDetailSubSubReportBeforePrint(object sender, PrintEventArgs e)
        {
            // `as` yields null for any other test information type, which ends the handler at the
            // check below.
            var detailInformation = this.TestDetailInformation as AbrQuickTestInformation;
            var abrDetailData =
                this.PrintParameters.Get(
                    AbrDetailInformationSubReport.PrintParameterUiAbrDetailData)
                    as IEnumerable<AbrDetailsUiData>;

            // If either input is missing, the header keeps its resource text, the styles keep
            // their default colours, and the binding source keeps the type set in
            // InitializeComponent, so no data rows are bound.
            if (detailInformation == null || abrDetailData == null)
            {
                return;
            }

            var isEAbr = detailInformation.IsEAbr;
            // Rate mode takes precedence, so an eABR test with rate mode enabled still gets
            // "Rate". If neither case applies, the header keeps the text loaded from resources.
            if (TestHelper.IsAbrOptionEnabled(detailInformation?.Options, AbrOptions.RateMode))
            {
                this.xrHeaderLevelRate.Text = "Rate";
            }
            else if (isEAbr)
            {
                this.xrHeaderLevelRate.Text = "No.";
            }

            // The right side is checked first, so it wins if both checks are true. If the side is
            // not known, the fill stays transparent and the text is black.
            var rightSidedColor = TestHelper.IsRightSide(detailInformation)
                ? Color.MistyRose
                : TestHelper.IsLeftSide(detailInformation)
                    ? Color.AliceBlue
                    : Color.Transparent;
            var rightSidedStringColor = TestHelper.IsRightSide(detailInformation)
                ? Color.Red
                : TestHelper.IsLeftSide(detailInformation) ? Color.Blue : Color.Black;

            // Odd and even row styles get only the border colour, while the fill is set only on
            // xrHeaderStyle. For example, a right-side test gives a MistyRose fill with red
            // borders.
            this.xrOddRowStyle.BorderColor = rightSidedStringColor;
            this.xrEvenRowStyle.BorderColor = rightSidedStringColor;
            this.xrHeaderStyle.BackColor = rightSidedColor;
            this.xrHeaderStyle.BorderColor = rightSidedStringColor;

            // Replaces the design-time type with the actual rows, which the detail band prints one
            // per item.
            this._reportBindingSource.DataSource = abrDetailData;
        }

        /// <summary>
        /// Entsorgt im Designer verwendete Ressourcen.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> wenn verwaltete Ressourcen entsorgt
        /// werden sollen, andernfalls <c>false</c>.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on explicit disposal and when it is not null, but
            // base.Dispose runs in every case.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf mit dem Code-Editor nicht geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources =
                new ComponentResourceManager(typeof(AbrDetailInformationCondensedReport));

            this.EmptyDetails = new DetailBand();
            this.topMarginBand1 = new TopMarginBand();
            this.bottomMarginBand1 = new BottomMarginBand();
            this.xrControlStyle1 = new XRControlStyle();
            this.GroupHeader1 = new GroupHeaderBand();
            this.xrLabel9 = new XRLabel();
            this.xrLabel8 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.xrHeaderLevelRate = new XRLabel();
            this.xrLabel27 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.xrLabel7 = new XRLabel();
            this.xrLabel13 = new XRLabel();
            this.xrLabel14 = new XRLabel();
            this.xrLabel15 = new XRLabel();
            this.xrLabel28 = new XRLabel();
            this.xrLevelRate = new XRLabel();
            this.xrLabel4 = new XRLabel();
            this.xrLabel5 = new XRLabel();
            this.xrLabel6 = new XRLabel();
            this.xrLabel16 = new XRLabel();
            this.xrLabel17 = new XRLabel();
            this.xrLabel18 = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.xrPictureBox1 = new XRPictureBox();
            this.formattingRule1 = new FormattingRule();
            this.formattingRule2 = new FormattingRule();
            this.xrHeaderStyle = new XRControlStyle();
            this.xrEvenRowStyle = new XRControlStyle();
            this.xrOddRowStyle = new XRControlStyle();
            this._reportBindingSource = new BindingSource();

            ((ISupportInitialize)this._reportBindingSource).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();

            // DetailBand
            this.DetailBand.Controls.AddRange(new XRControl[] {
                this.xrLevelRate,
                this.xrLabel2,
                this.xrLabel18,
                this.xrLabel17,
                this.xrLabel16,
                this.xrLabel6,
                this.xrLabel5,
                this.xrLabel4,
                this.xrPictureBox1});
            resources.ApplyResources(this.DetailBand, "DetailBand");
            this.DetailBand.EvenStyleName = "xrEvenRowStyle";
            this.DetailBand.FormattingRules.Add(this.formattingRule1);
            this.DetailBand.FormattingRules.Add(this.formattingRule2);
            this.DetailBand.OddStyleName = "xrOddRowStyle";
            this.DetailBand.StyleName = "xrHeaderStyle";
            // TopMargin
            resources.ApplyResources(this.TopMargin, "TopMargin");

            // BottomMargin
            resources.ApplyResources(this.BottomMargin, "BottomMargin");

            // EmptyDetails
            resources.ApplyResources(this.EmptyDetails, "EmptyDetails");
            this.EmptyDetails.Name = "EmptyDetails";
            this.EmptyDetails.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.EmptyDetails.StylePriority.UseFont = false;

            // topMarginBand1
            resources.ApplyResources(this.topMarginBand1, "topMarginBand1");
            this.topMarginBand1.Name = "topMarginBand1";

            // bottomMarginBand1
            resources.ApplyResources(this.bottomMarginBand1, "bottomMarginBand1");
            this.bottomMarginBand1.Name = "bottomMarginBand1";

            // xrControlStyle1
            this.xrControlStyle1.Name = "xrControlStyle1";
            this.xrControlStyle1.Padding = new PaddingInfo(0, 0, 0, 0, 100F);

            // GroupHeader1
            this.GroupHeader1.Controls.AddRange(new XRControl[] {
                this.xrLabel9,
                this.xrLabel8,
                this.xrLabel1,
                this.xrHeaderLevelRate,
                this.xrLabel27,
                this.xrLabel3,
                this.xrLabel7,
                this.xrLabel13,
                this.xrLabel14,
                this.xrLabel15,
                this.xrLabel28});
            resources.ApplyResources(this.GroupHeader1, "GroupHeader1");
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.RepeatEveryPage = true;

            // xrLabel9
            resources.ApplyResources(this.xrLabel9, "xrLabel9");
            this.xrLabel9.Borders = BorderSide.Left;
            this.xrLabel9.KeepTogether = true;
            this.xrLabel9.Multiline = true;
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel9.StyleName = "xrHeaderStyle";
            this.xrLabel9.StylePriority.UseFont = false;

            // xrLabel8
            resources.ApplyResources(this.xrLabel8, "xrLabel8");
            this.xrLabel8.Borders = BorderSide.Left;
            this.xrLabel8.KeepTogether = true;
            this.xrLabel8.Multiline = true;
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel8.StyleName = "xrHeaderStyle";
            this.xrLabel8.StylePriority.UseFont = false;

            // xrLabel1
            resources.ApplyResources(this.xrLabel1, "xrLabel1");
            this.xrLabel1.Borders = BorderSide.Left;
            this.xrLabel1.KeepTogether = true;
            this.xrLabel1.Multiline = true;
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel1.StyleName = "xrHeaderStyle";
            this.xrLabel1.StylePriority.UseFont = false;

            // xrHeaderLevelRate
            resources.ApplyResources(this.xrHeaderLevelRate, "xrHeaderLevelRate");
            this.xrHeaderLevelRate.Borders = BorderSide.Top | BorderSide.Left;
            this.xrHeaderLevelRate.KeepTogether = true;
            this.xrHeaderLevelRate.Multiline = true;
            this.xrHeaderLevelRate.Name = "xrHeaderLevelRate";
            this.xrHeaderLevelRate.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrHeaderLevelRate.StyleName = "xrHeaderStyle";
            this.xrHeaderLevelRate.StylePriority.UseBorders = false;
            this.xrHeaderLevelRate.StylePriority.UseFont = false;
            this.xrHeaderLevelRate.StylePriority.UseTextAlignment = false;

            // xrLabel27
            resources.ApplyResources(this.xrLabel27, "xrLabel27");
            this.xrLabel27.Borders = BorderSide.Top
                        | BorderSide.Bottom
                        | BorderSide.Left;
            this.xrLabel27.KeepTogether = true;
            this.xrLabel27.Multiline = true;
            this.xrLabel27.Name = "xrLabel27";
            this.xrLabel27.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel27.StyleName = "xrHeaderStyle";
            this.xrLabel27.StylePriority.UseBorders = false;
            this.xrLabel27.StylePriority.UseFont = false;
            this.xrLabel27.StylePriority.UseTextAlignment = false;

            // xrLabel3
            resources.ApplyResources(this.xrLabel3, "xrLabel3");
            this.xrLabel3.Borders = BorderSide.Top
                        | BorderSide.Bottom
                        | BorderSide.Left;
            this.xrLabel3.KeepTogether = true;
            this.xrLabel3.Multiline = true;
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel3.StyleName = "xrHeaderStyle";
            this.xrLabel3.StylePriority.UseBorders = false;
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;

            // xrLabel7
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

            // xrLabel13
            resources.ApplyResources(this.xrLabel13, "xrLabel13");
            this.xrLabel13.Borders = BorderSide.Left;
            this.xrLabel13.KeepTogether = true;
            this.xrLabel13.Multiline = true;
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel13.StyleName = "xrHeaderStyle";
            this.xrLabel13.StylePriority.UseFont = false;

            // xrLabel14
            resources.ApplyResources(this.xrLabel14, "xrLabel14");
            this.xrLabel14.Borders = BorderSide.Left;
            this.xrLabel14.KeepTogether = true;
            this.xrLabel14.Multiline = true;
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel14.StyleName = "xrHeaderStyle";
            this.xrLabel14.StylePriority.UseBorders = false;
            this.xrLabel14.StylePriority.UseFont = false;
            this.xrLabel14.StylePriority.UseTextAlignment = false;

            // xrLabel15
            resources.ApplyResources(this.xrLabel15, "xrLabel15");
            this.xrLabel15.Borders = BorderSide.Left | BorderSide.Right;
            this.xrLabel15.KeepTogether = true;
            this.xrLabel15.Multiline = true;
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel15.StyleName = "xrHeaderStyle";
            this.xrLabel15.StylePriority.UseBorders = false;
            this.xrLabel15.StylePriority.UseFont = false;
            this.xrLabel15.StylePriority.UseTextAlignment = false;

            // xrLabel28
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

            // xrLevelRate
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

            // xrLabel4
            resources.ApplyResources(this.xrLabel4, "xrLabel4");
            this.xrLabel4.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel4.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Jewett1Value")});
            this.xrLabel4.EvenStyleName = "xrEvenRowStyle";
            this.xrLabel4.KeepTogether = true;
            this.xrLabel4.Multiline = true;
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.OddStyleName = "xrOddRowStyle";
            this.xrLabel4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel4.StyleName = "xrHeaderStyle";
            this.xrLabel4.StylePriority.UseFont = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;

            // xrLabel5
            resources.ApplyResources(this.xrLabel5, "xrLabel5");
            this.xrLabel5.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel5.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Jewett3Value")});
            this.xrLabel5.EvenStyleName = "xrEvenRowStyle";
            this.xrLabel5.KeepTogether = true;
            this.xrLabel5.Multiline = true;
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.OddStyleName = "xrOddRowStyle";
            this.xrLabel5.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel5.StyleName = "xrHeaderStyle";
            this.xrLabel5.StylePriority.UseFont = false;
            this.xrLabel5.StylePriority.UseTextAlignment = false;

            // xrLabel6
            resources.ApplyResources(this.xrLabel6, "xrLabel6");
            this.xrLabel6.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel6.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Jewett5Value")});
            this.xrLabel6.EvenStyleName = "xrEvenRowStyle";
            this.xrLabel6.KeepTogether = true;
            this.xrLabel6.Multiline = true;
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.OddStyleName = "xrOddRowStyle";
            this.xrLabel6.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel6.StyleName = "xrHeaderStyle";
            this.xrLabel6.StylePriority.UseFont = false;
            this.xrLabel6.StylePriority.UseTextAlignment = false;

            // xrLabel16
            resources.ApplyResources(this.xrLabel16, "xrLabel16");
            this.xrLabel16.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel16.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Jewett3ToJewett1Value")});
            this.xrLabel16.EvenStyleName = "xrEvenRowStyle";
            this.xrLabel16.KeepTogether = true;
            this.xrLabel16.Multiline = true;
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.OddStyleName = "xrOddRowStyle";
            this.xrLabel16.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel16.StyleName = "xrHeaderStyle";
            this.xrLabel16.StylePriority.UseFont = false;
            this.xrLabel16.StylePriority.UseTextAlignment = false;

            // xrLabel17
            resources.ApplyResources(this.xrLabel17, "xrLabel17");
            this.xrLabel17.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel17.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Jewett5ToJewett1Value")});
            this.xrLabel17.EvenStyleName = "xrEvenRowStyle";
            this.xrLabel17.KeepTogether = true;
            this.xrLabel17.Multiline = true;
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.OddStyleName = "xrOddRowStyle";
            this.xrLabel17.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel17.StyleName = "xrHeaderStyle";
            this.xrLabel17.StylePriority.UseFont = false;
            this.xrLabel17.StylePriority.UseTextAlignment = false;

            // xrLabel18
            resources.ApplyResources(this.xrLabel18, "xrLabel18");
            this.xrLabel18.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel18.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "Jewett5ToJewett3Value")});
            this.xrLabel18.EvenStyleName = "xrEvenRowStyle";
            this.xrLabel18.KeepTogether = true;
            this.xrLabel18.Multiline = true;
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.OddStyleName = "xrOddRowStyle";
            this.xrLabel18.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel18.StyleName = "xrHeaderStyle";
            this.xrLabel18.StylePriority.UseFont = false;
            this.xrLabel18.StylePriority.UseTextAlignment = false;

            // xrLabel2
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

            // xrPictureBox1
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

            // formattingRule1
            this.formattingRule1.Formatting.BackColor = Color.Transparent;
            this.formattingRule1.Name = "formattingRule1";

            // formattingRule2
            this.formattingRule2.Formatting.BackColor = Color.Silver;
            this.formattingRule2.Name = "formattingRule2";

            // xrHeaderStyle
            this.xrHeaderStyle.Name = "xrHeaderStyle";
            this.xrHeaderStyle.Padding = new PaddingInfo(0, 0, 0, 0, 100F);

            // xrEvenRowStyle
            this.xrEvenRowStyle.Name = "xrEvenRowStyle";
            this.xrEvenRowStyle.Padding = new PaddingInfo(0, 0, 0, 0, 100F);

            // xrOddRowStyle
            this.xrOddRowStyle.Name = "xrOddRowStyle";
            this.xrOddRowStyle.Padding = new PaddingInfo(0, 0, 0, 0, 100F);

            // _reportBindingSource
            this._reportBindingSource.DataSource = typeof(AbrDetailsUiData);

            // AbrDetailInformationCondensedReport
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
            this.BeforePrint += this.OnDetailSubSubReportBeforePrint;
            this.Controls.SetChildIndex(this.GroupHeader1, 0);
            this.Controls.SetChildIndex(this.BottomMargin, 0);
            this.Controls.SetChildIndex(this.TopMargin, 0);
            this.Controls.SetChildIndex(this.DetailBand, 0);

            ((ISupportInitialize)this._reportBindingSource).EndInit();
            ((ISupportInitialize)(this)).EndInit();

        }
        #endregion

        #region Fields

        private IContainer components = null;
        private DetailBand EmptyDetails;
        private TopMarginBand topMarginBand1;
        private BottomMarginBand bottomMarginBand1;
        private XRControlStyle xrControlStyle1;
        private GroupHeaderBand GroupHeader1;
        /// <summary>
        /// Header of the column bound to DbValue; its text is replaced at print time for rate mode
        /// or eABR tests.
        /// </summary>
        private XRLabel xrHeaderLevelRate;
        private XRLabel xrLabel3;
        private XRLabel xrLabel27;
        private XRLabel xrLabel28;
        private XRLabel xrLevelRate;
        private XRLabel xrLabel4;
        private XRLabel xrLabel5;
        private XRLabel xrLabel6;
        private XRLabel xrLabel16;
        private XRLabel xrLabel17;
        private XRLabel xrLabel18;
        private XRLabel xrLabel2;
        private XRPictureBox xrPictureBox1;
        /// <summary>
        /// Starts out typed to AbrDetailsUiData for the designer and receives the real row list
        /// before printing.
        /// </summary>
        private BindingSource _reportBindingSource;
        private FormattingRule formattingRule1;
        private FormattingRule formattingRule2;
        private XRLabel xrLabel7;
        private XRLabel xrLabel13;
        private XRLabel xrLabel14;
        private XRLabel xrLabel15;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private XRLabel xrLabel1;
        /// <summary>
        /// Base style of every header and detail cell, so one colour change here reaches the whole
        /// table.
        /// </summary>
        private XRControlStyle xrHeaderStyle;
        private XRControlStyle xrEvenRowStyle;
        private XRControlStyle xrOddRowStyle;

        #endregion
    }
}
