/*
 * Builds an ABR sub-report table with one header row that repeats on every page and one detail row
 * per trace, bound to AbrDetailsUiData. InitializeComponent builds the layout in code and takes
 * the cells' layout properties from the resources. Just before printing,
 * OnInterAuralSubReportBeforePrint reads the test information and the detail data from the print
 * parameters, adjusts the level header and the side colors, and binds the rows to that data.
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
using QuareVel.PatientManagement;
using QuareVel.UserInterface.WindowsForms.Reports;
using Resources = QuareVel.Properties.PriroVel;

namespace QuareVel.ABR.Quick.Viewer.WindowsForms.Report
{
    /// <summary>
    /// Inter-aural table of one ear's ABR traces: per trace the level, the inter-aural latency
    /// differences of the waves I, III and V and of the interpeaks, and the trace label. It is no
    /// wider than <see cref="ReportHelper.SideBySideReportWidth"/>, so both ears print side by side.
    /// </summary>
    public class AbrInterAuralInformationCondensedReport : XtraTestSubReportBase
    {
        #region Construction and Destruction

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="AbrInterAuralInformationCondensedReport"/>
        /// class.
        /// </summary>
        public AbrInterAuralInformationCondensedReport()
        {
            // Builds the bands, cells and styles and hooks the BeforePrint handler.
            this.InitializeComponent();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Runs before the report prints. It applies the level header text and side colors, then
        /// binds the rows for this test (as <see cref="AbrDetailInformationCondensedReport"/> does).
        /// </summary>
        private void OnInterAuralSubReportBeforePrint(object sender, PrintEventArgs e)
        {
            var detailInformation = this.TestDetailInformation as AbrQuickTestInformation;
            var abrDetailData =
                this.PrintParameters.Get(
                    AbrDetailInformationSubReport.PrintParameterUiAbrDetailData)
                    as IEnumerable<AbrDetailsUiData>;

            // Without quick test information or detail data nothing is changed or bound, and the
            // table prints with its resource texts and no rows.
            if (detailInformation == null || abrDetailData == null)
            {
                return;
            }

            // Rate mode takes precedence over eABR; in neither case the header keeps its resource
            // text.
            if (TestHelper.IsAbrOptionEnabled(detailInformation.Options, AbrOptions.RateMode))
            {
                this.xrHeaderLevelRate.Text = "Rate";
            }
            else if (detailInformation.IsEAbr)
            {
                this.xrHeaderLevelRate.Text = "No.";
            }

            // Right ear: MistyRose header with red borders; left ear: AliceBlue with blue; neither
            // side: transparent header with black borders.
            var sideColor = TestHelper.IsRightSide(detailInformation)
                ? Color.MistyRose
                : TestHelper.IsLeftSide(detailInformation) ? Color.AliceBlue : Color.Transparent;
            var sideStringColor = TestHelper.IsRightSide(detailInformation)
                ? Color.Red
                : TestHelper.IsLeftSide(detailInformation) ? Color.Blue : Color.Black;

            this.xrRowStyle.BorderColor = sideStringColor;
            this.xrHeaderStyle.BackColor = sideColor;
            this.xrHeaderStyle.BorderColor = sideStringColor;

            // Replaces the design-time type set in InitializeComponent with the rows to print.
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
            // Only the designer container is disposed here; the base class handles the rest.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates a header cell of the table.
        /// </summary>
        private static XRLabel CreateHeaderLabel(string name, BorderSide borders)
        {
            // Header cells share xrHeaderStyle, so BeforePrint colors them all through that one
            // style; the padding is 2 units left and right at 100 dpi.
            return new XRLabel
            {
                Name = name,
                Borders = borders,
                KeepTogether = true,
                Multiline = true,
                Padding = new PaddingInfo(2, 2, 0, 0, 100F),
                StyleName = "xrHeaderStyle",
            };
        }

        /// <summary>
        /// Creates a detail cell of the table, bound to <paramref name="dataMember"/> of
        /// <see cref="AbrDetailsUiData"/>.
        /// </summary>
        private static XRLabel CreateDetailLabel(string name, string dataMember, BorderSide borders)
        {
            var label = new XRLabel
            {
                Name = name,
                Borders = borders,
                KeepTogether = true,
                Multiline = true,
                Padding = new PaddingInfo(2, 2, 0, 0, 100F),
                StyleName = "xrRowStyle",
            };
            // Binds the label's Text to the named property of each row, e.g. "DbValue" for the
            // level column.
            label.DataBindings.Add(new XRBinding("Text", null, dataMember));
            return label;
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf mit dem Code-Editor nicht geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources =
                new ComponentResourceManager(typeof(AbrInterAuralInformationCondensedReport));

            this.GroupHeader1 = new GroupHeaderBand();
            this.xrHeaderStyle = new XRControlStyle();
            this.xrRowStyle = new XRControlStyle();
            this._reportBindingSource = new BindingSource();

            ((ISupportInitialize)this._reportBindingSource).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();

            // Header: level, "Interaural (ms)" over the six value columns, label.
            this.xrHeaderLevelRate = CreateHeaderLabel("xrHeaderLevelRate", BorderSide.Top | BorderSide.Left | BorderSide.Bottom);
            var headerLabels = new[]
            {
                this.xrHeaderLevelRate,
                CreateHeaderLabel("xrHeaderInterAural", BorderSide.Top | BorderSide.Left | BorderSide.Bottom),
                CreateHeaderLabel("xrHeaderInterAural1", BorderSide.Left | BorderSide.Bottom),
                CreateHeaderLabel("xrHeaderInterAural3", BorderSide.Left | BorderSide.Bottom),
                CreateHeaderLabel("xrHeaderInterAural5", BorderSide.Left | BorderSide.Bottom),
                CreateHeaderLabel("xrHeaderInterAural3To1", BorderSide.Left | BorderSide.Bottom),
                CreateHeaderLabel("xrHeaderInterAural5To1", BorderSide.Left | BorderSide.Bottom),
                CreateHeaderLabel("xrHeaderInterAural5To3", BorderSide.Left | BorderSide.Bottom),
                CreateHeaderLabel("xrHeaderLabel", BorderSide.All),
            };
            foreach (var label in headerLabels)
            {
                resources.ApplyResources(label, label.Name);
            }
            headerLabels[1].Text = Resources.AbrLatencyDetailsView_InterauralBand;

            // GroupHeader1
            this.GroupHeader1.Controls.AddRange(headerLabels);
            resources.ApplyResources(this.GroupHeader1, "GroupHeader1");
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.RepeatEveryPage = true;

            // DetailBand: one row per trace.
            var detailLabels = new[]
            {
                CreateDetailLabel("xrLevelRate", "DbValue", BorderSide.Left | BorderSide.Bottom),
                CreateDetailLabel("xrInterAural1", "InterAural1", BorderSide.Left | BorderSide.Bottom),
                CreateDetailLabel("xrInterAural3", "InterAural3", BorderSide.Left | BorderSide.Bottom),
                CreateDetailLabel("xrInterAural5", "InterAural5", BorderSide.Left | BorderSide.Bottom),
                CreateDetailLabel("xrInterAural3To1", "InterAuralJewett3ToJewet1Value", BorderSide.Left | BorderSide.Bottom),
                CreateDetailLabel("xrInterAural5To1", "InterAuralJewett5ToJewett1Value", BorderSide.Left | BorderSide.Bottom),
                CreateDetailLabel("xrInterAural5To3", "InterAuralJewett5ToJewet3Value", BorderSide.Left | BorderSide.Bottom),
                CreateDetailLabel("xrLabel", "TraceLabel", BorderSide.Left | BorderSide.Right | BorderSide.Bottom),
            };
            foreach (var label in detailLabels)
            {
                resources.ApplyResources(label, label.Name);
            }
            this.DetailBand.Controls.AddRange(detailLabels);
            resources.ApplyResources(this.DetailBand, "DetailBand");

            // xrHeaderStyle
            this.xrHeaderStyle.Name = "xrHeaderStyle";
            this.xrHeaderStyle.Padding = new PaddingInfo(0, 0, 0, 0, 100F);

            // xrRowStyle
            this.xrRowStyle.Name = "xrRowStyle";
            this.xrRowStyle.Padding = new PaddingInfo(0, 0, 0, 0, 100F);

            // _reportBindingSource
            this._reportBindingSource.DataSource = typeof(AbrDetailsUiData);

            // AbrInterAuralInformationCondensedReport
            this.Bands.AddRange(new Band[] {
                this.DetailBand,
                this.TopMargin,
                this.BottomMargin,
                this.GroupHeader1});
            this.DataSource = this._reportBindingSource;
            this.StyleSheet.AddRange(new XRControlStyle[] {
                this.xrHeaderStyle,
                this.xrRowStyle});
            this.Version = "13.2";
            this.BeforePrint += this.OnInterAuralSubReportBeforePrint;

            ((ISupportInitialize)this._reportBindingSource).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }
        #endregion

        #region Fields

        /// <summary>
        /// InitializeComponent never assigns it, so it stays null and Dispose skips it.
        /// </summary>
        private IContainer components = null;
        private GroupHeaderBand GroupHeader1;
        /// <summary>
        /// Kept as a field because BeforePrint changes its text to "Rate" or "No.".
        /// </summary>
        private XRLabel xrHeaderLevelRate;
        private BindingSource _reportBindingSource;
        /// <summary>
        /// Both styles are fields so BeforePrint can recolor every cell that uses them at once.
        /// </summary>
        private XRControlStyle xrHeaderStyle;
        private XRControlStyle xrRowStyle;

        #endregion
    }
}
