namespace QuareVel.DpoaeDiagnostic.Viewer.WindowsForms.Report
{
    partial class SideBySideDpoaeDiagnosticDetailSubSubReport
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraReports.UI.DetailBand EmptyDetails;
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        private DevExpress.XtraReports.UI.XRControlStyle xrControlStyle1;
        private DevExpress.XtraReports.UI.XRLabel xrResultGraphLabel;
        private DevExpress.XtraReports.UI.WinControlContainer winControlContainer3;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
        private DevExpress.XtraReports.UI.XRTable _xrTableOaeData;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SideBySideDpoaeDiagnosticDetailSubSubReport));
            EmptyDetails = new DevExpress.XtraReports.UI.DetailBand();
            topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            xrControlStyle1 = new DevExpress.XtraReports.UI.XRControlStyle();
            winControlContainer3 = new DevExpress.XtraReports.UI.WinControlContainer();
            chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            xrResultGraphLabel = new DevExpress.XtraReports.UI.XRLabel();
            _xrTableOaeData = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow8 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell = new DevExpress.XtraReports.UI.XRTableCell();
            ((System.ComponentModel.ISupportInitialize)(chart1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_xrTableOaeData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // DetailBand
            // 
            DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrResultGraphLabel, winControlContainer3, _xrTableOaeData });
            resources.ApplyResources(DetailBand, "DetailBand");
            DetailBand.KeepTogether = true;
            DetailBand.StylePriority.UseFont = false;
            // 
            // TopMargin
            // 
            resources.ApplyResources(TopMargin, "TopMargin");
            // 
            // BottomMargin
            // 
            resources.ApplyResources(BottomMargin, "BottomMargin");
            // 
            // EmptyDetails
            // 
            resources.ApplyResources(EmptyDetails, "EmptyDetails");
            EmptyDetails.Name = "EmptyDetails";
            EmptyDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            EmptyDetails.StylePriority.UseFont = false;
            // 
            // topMarginBand1
            // 
            resources.ApplyResources(topMarginBand1, "topMarginBand1");
            topMarginBand1.Name = "topMarginBand1";
            // 
            // bottomMarginBand1
            // 
            resources.ApplyResources(bottomMarginBand1, "bottomMarginBand1");
            bottomMarginBand1.Name = "bottomMarginBand1";
            // 
            // xrControlStyle1
            // 
            xrControlStyle1.Name = "xrControlStyle1";
            xrControlStyle1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // winControlContainer3
            // 
            resources.ApplyResources(winControlContainer3, "winControlContainer3");
            winControlContainer3.Name = "winControlContainer3";
            winControlContainer3.WinControl = chart1;
            // 
            // chart1
            // 
            resources.ApplyResources(chart1, "chart1");
            chart1.Name = "chart1";
            // 
            // xrResultGraphLabel
            // 
            resources.ApplyResources(xrResultGraphLabel, "xrResultGraphLabel");
            xrResultGraphLabel.KeepTogether = true;
            xrResultGraphLabel.Multiline = true;
            xrResultGraphLabel.Name = "xrResultGraphLabel";
            xrResultGraphLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrResultGraphLabel.StylePriority.UseBackColor = false;
            xrResultGraphLabel.StylePriority.UseFont = false;
            xrResultGraphLabel.StylePriority.UseTextAlignment = false;
            // 
            // _xrTableOaeData
            // 
            _xrTableOaeData.KeepTogether = true;
            resources.ApplyResources(_xrTableOaeData, "_xrTableOaeData");
            _xrTableOaeData.Name = "_xrTableOaeData";
            _xrTableOaeData.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow8 });
            // 
            // xrTableRow8
            // 
            xrTableRow8.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell });
            xrTableRow8.Name = "xrTableRow8";
            resources.ApplyResources(xrTableRow8, "xrTableRow8");
            // 
            // xrTableCell
            // 
            xrTableCell.Name = "xrTableCell";
            xrTableCell.StylePriority.UseFont = false;
            resources.ApplyResources(xrTableCell, "xrTableCell");
            // 
            // SideBySideDpoaeDiagnosticDetailSubSubReport
            // 
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { DetailBand, TopMargin, BottomMargin });
            resources.ApplyResources(this, "$this");
            StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] { xrControlStyle1 });
            Version = "13.2";
            BeforePrint += OnDetailSubSubReportBeforePrint;
            ((System.ComponentModel.ISupportInitialize)(chart1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_xrTableOaeData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
