/*
 * Defines a report section that lists tinnitus result rows. A header band repeated on every page
 * shows the ear, and each detail row binds frequency, air-conduction value and signal type through
 * a binding source. Before printing, it reads TestDetailInformation and converts it into table
 * rows with the viewer helper. It then replaces the binding source's design-time row type with
 * that list.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;

using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

using QuareVel.UserInterface.WindowsForms.Reports;

namespace QuareVel.Tinnitus.Viewer.WindowsForms.Report
{
    public class TinnitusShortDetailDataReport : XtraTestSubReportBase
    {
        #region Private Constants

        /// <summary>
        /// The common logger.
        /// </summary>
        protected static readonly Logging.ILogger Logger = Logging.LogFactory.Instance.Create(Logging.Log.TestPlugin);

        #endregion

        private System.ComponentModel.IContainer components;
        private DetailBand EmptyDetails;
        private TopMarginBand topMarginBand1;
        private BottomMarginBand bottomMarginBand1;
        private XRControlStyle xrControlStyle1;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrHeaderFrequency;
        private XRLabel xrHeaderEar;
        private XRLabel xrLabel19;
        private XRLabel xrFrequency;
        private XRLabel xrLevelStimType;
        private BindingSource _reportBindingSource;
        private XRLabel xrLabel1;
        private XRLabel xrLabel2;

        public TinnitusShortDetailDataReport()
        {
            InitializeComponent();
        }

        private void OnDetailSubSubReportBeforePrint(object sender, PrintEventArgs e)
        {
            // When the information is missing or is not tinnitus information, the binding source
            // keeps its design-time row type and the header keeps its designed text.
            var detailInformation = TestDetailInformation as TinnitusTestInformation;

            if (detailInformation == null)
            {
                return;
            }

            var audiometricData = TinnitusViewerHelper.GetAudioResultTableData(detailInformation);
            // The ear header shows only the first row's ear, and an empty list leaves both the
            // header and the data source untouched.
            if (audiometricData.Count > 0)
            {
                xrHeaderEar.Text = audiometricData[0].Ear;
                this._reportBindingSource.DataSource = audiometricData;
            }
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
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(TinnitusShortDetailDataReport));
            this.EmptyDetails = new DetailBand();
            this.topMarginBand1 = new TopMarginBand();
            this.bottomMarginBand1 = new BottomMarginBand();
            this.xrControlStyle1 = new XRControlStyle();
            this.GroupHeader1 = new GroupHeaderBand();
            this.xrLabel2 = new XRLabel();
            this.xrHeaderFrequency = new XRLabel();
            this.xrLabel19 = new XRLabel();
            this.xrHeaderEar = new XRLabel();
            this.xrFrequency = new XRLabel();
            this.xrLevelStimType = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this._reportBindingSource = new BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)this._reportBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // DetailBand
            // 
            this.DetailBand.Controls.AddRange(new XRControl[] { this.xrLabel1, this.xrFrequency, this.xrLevelStimType });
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
            this.GroupHeader1.Controls.AddRange(new XRControl[] { this.xrLabel2, this.xrHeaderFrequency, this.xrLabel19, this.xrHeaderEar });
            resources.ApplyResources(this.GroupHeader1, "GroupHeader1");
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.RepeatEveryPage = true;
            // 
            // xrLabel2
            // 
            resources.ApplyResources(this.xrLabel2, "xrLabel2");
            this.xrLabel2.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right;
            this.xrLabel2.Multiline = true;
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.StylePriority.UseBackColor = false;
            this.xrLabel2.StylePriority.UseBorderColor = false;
            this.xrLabel2.StylePriority.UseBorders = false;
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            // 
            // xrHeaderFrequency
            // 
            resources.ApplyResources(this.xrHeaderFrequency, "xrHeaderFrequency");
            this.xrHeaderFrequency.Borders = BorderSide.Left | BorderSide.Top;
            this.xrHeaderFrequency.Multiline = true;
            this.xrHeaderFrequency.Name = "xrHeaderFrequency";
            this.xrHeaderFrequency.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrHeaderFrequency.StylePriority.UseBackColor = false;
            this.xrHeaderFrequency.StylePriority.UseBorderColor = false;
            this.xrHeaderFrequency.StylePriority.UseBorders = false;
            this.xrHeaderFrequency.StylePriority.UseFont = false;
            this.xrHeaderFrequency.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel19
            // 
            resources.ApplyResources(this.xrLabel19, "xrLabel19");
            this.xrLabel19.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            this.xrLabel19.Multiline = true;
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel19.StylePriority.UseBackColor = false;
            this.xrLabel19.StylePriority.UseBorderColor = false;
            this.xrLabel19.StylePriority.UseBorders = false;
            this.xrLabel19.StylePriority.UseFont = false;
            this.xrLabel19.StylePriority.UseTextAlignment = false;
            // 
            // xrHeaderEar
            // 
            resources.ApplyResources(this.xrHeaderEar, "xrHeaderEar");
            this.xrHeaderEar.Borders = BorderSide.Left;
            this.xrHeaderEar.Multiline = true;
            this.xrHeaderEar.Name = "xrHeaderEar";
            this.xrHeaderEar.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrHeaderEar.StylePriority.UseBackColor = false;
            this.xrHeaderEar.StylePriority.UseBorderColor = false;
            this.xrHeaderEar.StylePriority.UseBorders = false;
            this.xrHeaderEar.StylePriority.UseFont = false;
            this.xrHeaderEar.StylePriority.UseTextAlignment = false;
            // 
            // xrFrequency
            // 
            resources.ApplyResources(this.xrFrequency, "xrFrequency");
            this.xrFrequency.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrFrequency.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Frequency") });
            this.xrFrequency.Multiline = true;
            this.xrFrequency.Name = "xrFrequency";
            this.xrFrequency.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrFrequency.StylePriority.UseBorderColor = false;
            this.xrFrequency.StylePriority.UseBorders = false;
            this.xrFrequency.StylePriority.UseFont = false;
            this.xrFrequency.StylePriority.UseTextAlignment = false;
            // 
            // xrLevelStimType
            // 
            resources.ApplyResources(this.xrLevelStimType, "xrLevelStimType");
            this.xrLevelStimType.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLevelStimType.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "AirConductionValue") });
            this.xrLevelStimType.Multiline = true;
            this.xrLevelStimType.Name = "xrLevelStimType";
            this.xrLevelStimType.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLevelStimType.StylePriority.UseBorderColor = false;
            this.xrLevelStimType.StylePriority.UseBorders = false;
            this.xrLevelStimType.StylePriority.UseFont = false;
            this.xrLevelStimType.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel1
            // 
            resources.ApplyResources(this.xrLabel1, "xrLabel1");
            this.xrLabel1.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel1.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "SignalType") });
            this.xrLabel1.Multiline = true;
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel1.StylePriority.UseBorderColor = false;
            this.xrLabel1.StylePriority.UseBorders = false;
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            // 
            // _reportBindingSource
            // 
            this._reportBindingSource.DataSource = typeof(TinnitusResultTableRow);
            // 
            // TinnitusShortDetailDataReport
            // 
            this.Bands.AddRange(new Band[] { this.DetailBand, this.TopMargin, this.BottomMargin, this.GroupHeader1 });
            this.DataSource = this._reportBindingSource;
            resources.ApplyResources(this, "$this");
            this.StyleSheet.AddRange(new XRControlStyle[] { this.xrControlStyle1 });
            this.Version = "13.2";
            this.BeforePrint += new PrintEventHandler(this.OnDetailSubSubReportBeforePrint);
            this.Controls.SetChildIndex(this.GroupHeader1, 0);
            this.Controls.SetChildIndex(this.BottomMargin, 0);
            this.Controls.SetChildIndex(this.TopMargin, 0);
            this.Controls.SetChildIndex(this.DetailBand, 0);
            ((System.ComponentModel.ISupportInitialize)this._reportBindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }
    }
}
