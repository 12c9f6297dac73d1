namespace QuareVel.Sun.Viewer.WindowsForms.Report
{
    partial class SideBySideSunDetailSubSubReport
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraReports.UI.DetailBand testDetailOverviewDetails;
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel xrLanguage;
        private DevExpress.XtraReports.UI.XRLabel resultValue;
        private DevExpress.XtraReports.UI.XRLabel xrLanguageValue;
        private DevExpress.XtraReports.UI.XRLabel charactersValue;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRLabel levelLabel;
        private DevExpress.XtraReports.UI.XRLabel scoreLabel;
        private DevExpress.XtraReports.UI.XRLabel scoreValue;
        private DevExpress.XtraReports.UI.XRLabel resultLabel;
        private DevExpress.XtraReports.UI.XRLabel levelText;
        private DevExpress.XtraReports.UI.XRLabel noiseLabel;
        private DevExpress.XtraReports.UI.XRLabel noiseValue;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SideBySideSunDetailSubSubReport));
            this.testDetailOverviewDetails = new DevExpress.XtraReports.UI.DetailBand();
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.noiseLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.noiseValue = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLanguage = new DevExpress.XtraReports.UI.XRLabel();
            this.resultValue = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLanguageValue = new DevExpress.XtraReports.UI.XRLabel();
            this.charactersValue = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.levelLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.scoreLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.scoreValue = new DevExpress.XtraReports.UI.XRLabel();
            this.resultLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.levelText = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // DetailBand
            // 
            this.DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel2,
            this.scoreLabel,
            this.resultValue,
            this.resultLabel,
            this.scoreValue,
            this.levelLabel,
            this.levelText,
            this.noiseValue,
            this.noiseLabel,
            this.xrLanguage,
            this.xrLanguageValue,
            this.charactersValue,
            this.xrLabel1});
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
            // noiseLabel
            // 
            resources.ApplyResources(this.noiseLabel, "noiseLabel");
            this.noiseLabel.Name = "noiseLabel";
            this.noiseLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.noiseLabel.StylePriority.UseFont = false;
            this.noiseLabel.StylePriority.UsePadding = false;
            this.noiseLabel.StylePriority.UseTextAlignment = false;
            // 
            // noiseValue
            // 
            resources.ApplyResources(this.noiseValue, "noiseValue");
            this.noiseValue.Name = "noiseValue";
            this.noiseValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.noiseValue.StylePriority.UseFont = false;
            this.noiseValue.StylePriority.UsePadding = false;
            this.noiseValue.StylePriority.UseTextAlignment = false;
            // 
            // xrLanguage
            // 
            resources.ApplyResources(this.xrLanguage, "xrLanguage");
            this.xrLanguage.Name = "xrLanguage";
            this.xrLanguage.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.xrLanguage.StylePriority.UseFont = false;
            this.xrLanguage.StylePriority.UsePadding = false;
            this.xrLanguage.StylePriority.UseTextAlignment = false;
            // 
            // resultValue
            // 
            resources.ApplyResources(this.resultValue, "resultValue");
            this.resultValue.Name = "resultValue";
            this.resultValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.resultValue.StylePriority.UseFont = false;
            this.resultValue.StylePriority.UsePadding = false;
            this.resultValue.StylePriority.UseTextAlignment = false;
            // 
            // xrLanguageValue
            // 
            resources.ApplyResources(this.xrLanguageValue, "xrLanguageValue");
            this.xrLanguageValue.Name = "xrLanguageValue";
            this.xrLanguageValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.xrLanguageValue.StylePriority.UseFont = false;
            this.xrLanguageValue.StylePriority.UsePadding = false;
            this.xrLanguageValue.StylePriority.UseTextAlignment = false;
            // 
            // charactersValue
            // 
            resources.ApplyResources(this.charactersValue, "charactersValue");
            this.charactersValue.Name = "charactersValue";
            this.charactersValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.charactersValue.StylePriority.UseFont = false;
            this.charactersValue.StylePriority.UsePadding = false;
            this.charactersValue.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel1
            // 
            resources.ApplyResources(this.xrLabel1, "xrLabel1");
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UsePadding = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            // 
            // levelLabel
            // 
            resources.ApplyResources(this.levelLabel, "levelLabel");
            this.levelLabel.Name = "levelLabel";
            this.levelLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.levelLabel.StylePriority.UseFont = false;
            this.levelLabel.StylePriority.UsePadding = false;
            this.levelLabel.StylePriority.UseTextAlignment = false;
            // 
            // scoreLabel
            // 
            resources.ApplyResources(this.scoreLabel, "scoreLabel");
            this.scoreLabel.Name = "scoreLabel";
            this.scoreLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.scoreLabel.StylePriority.UseFont = false;
            this.scoreLabel.StylePriority.UsePadding = false;
            this.scoreLabel.StylePriority.UseTextAlignment = false;
            // 
            // scoreValue
            // 
            resources.ApplyResources(this.scoreValue, "scoreValue");
            this.scoreValue.Name = "scoreValue";
            this.scoreValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.scoreValue.StylePriority.UseFont = false;
            this.scoreValue.StylePriority.UsePadding = false;
            this.scoreValue.StylePriority.UseTextAlignment = false;
            // 
            // resultLabel
            // 
            resources.ApplyResources(this.resultLabel, "resultLabel");
            this.resultLabel.Name = "resultLabel";
            this.resultLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.resultLabel.StylePriority.UseFont = false;
            this.resultLabel.StylePriority.UsePadding = false;
            this.resultLabel.StylePriority.UseTextAlignment = false;
            // 
            // levelText
            // 
            resources.ApplyResources(this.levelText, "levelText");
            this.levelText.Name = "levelText";
            this.levelText.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.levelText.StylePriority.UseFont = false;
            this.levelText.StylePriority.UsePadding = false;
            this.levelText.StylePriority.UseTextAlignment = false;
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
            // SideBySideSunDetailSubSubReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailBand,
            this.TopMargin,
            this.BottomMargin});
            resources.ApplyResources(this, "$this");
            this.Version = "13.2";
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.OnSunDetailSubSubReportBeforePrint);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion
    }
}
