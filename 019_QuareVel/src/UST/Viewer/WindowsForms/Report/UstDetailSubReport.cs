/*
 * Prints the detail of one speech test inside a larger report. Before printing, the handler checks
 * that test data is present and adds a shared common-information sub-report as a group header. It
 * then fills the caption and value labels, the chart and the result grid from the test, and
 * appends a comments footer when the test has comments. Captions loaded from resources at
 * construction are kept, so each fill starts from them before any test-specific captions replace
 * them.
 */
namespace QuareVel.UST.Viewer.WindowsForms.Report
{
	using System;
	using System.ComponentModel;
	using System.Drawing.Printing;
	using DevExpress.Data;
	using DevExpress.XtraGrid.Views.Base;
	using DevExpress.XtraReports.UI;
	using QuareVel.PatientManagement;
	using QuareVel.SystemConfiguration;
	using QuareVel.UserInterface.WindowsForms.Reports;
	using System.Windows.Forms;
	using QuareVel.Ust;
	using System.Collections.Generic;

	using System.Windows.Forms.DataVisualization.Charting;

	/// <summary>
	/// Summary description for UstDetailSubReport.
	/// </summary>
	public class UstDetailSubReport : XtraTestSubReportBase
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;
		private DetailBand EmptyDetails;
		private TopMarginBand topMarginBand1;
		private BottomMarginBand bottomMarginBand1;
		private PageHeaderBand PageHeader;
		private XRLabel ustTestNameLabel;
		private XRLabel ustResultGraphLabel;
		private WinControlContainer winControlContainer1;
		private Chart ustResultChart;
		private WinControlContainer winControlContainer2;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private XRLabel speachThresholdValue;
		private XRLabel speechThresholdLabel;
		private XRLabel VoiceHearingValue;
		private XRLabel VoiceHearingLabel;
		private XRLabel WordUnderstandingValue;
		private XRLabel WordUnderstandingLabel;
		private GroupHeaderBand GroupHeader1;
		private GroupFooterBand GroupFooter1;
		/// <summary>
		/// Resource-loaded texts of the four caption labels, in the order graph title, threshold,
		/// voice hearing, word understanding; CreateGraph reads them by index 0 to 3 in this order.
		/// </summary>
		private string[] defaultCaptions;

		public UstDetailSubReport()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			this.InitializeComponent();
			// Must come after InitializeComponent, because the labels only exist and hold their
			// localized text once resources have been applied there.
			defaultCaptions = new[] { ustResultGraphLabel.Text, speechThresholdLabel.Text, VoiceHearingLabel.Text, WordUnderstandingLabel.Text };
		}
		
		/// <summary>
		/// Hooked to BeforePrint in InitializeComponent. Each guard returns quietly, leaving the
		/// designer layout unfilled, when the shared test information, the detail id or a UST-typed
		/// detail is missing.
		/// </summary>
		private void UstSubSubReportBeforePrint(object sender, PrintEventArgs e)
		{
			if (AudiologyTestInformation == null)
			{
				return;
			}
			if (TestDetailId == null)
			{
				return;
			}
		
			// A detail of any other test type casts to null here and stops the fill.
			var ustTestInformation = TestDetailInformation as UstTestInformation;
			if (ustTestInformation == null)
			{
				return;
			}
			
			if (AudiologyTestInformation == null)
			{
				return;
			}
		
			XtraReport commonTestInformationSubReport =
				global::AudiologyTest.Viewer.WindowsForms
				.CommonTestInformationReport.CommonTestInformationSubReport.CreateCommonTestInformationSubReport(AudiologyTestInformation,
			                                                                        TestDetailInformation);

			// The common information goes in as a group header band, so it prints ahead of the
			// detail band.
			ReportHelper.AddGroupHeaderBand(this, commonTestInformationSubReport);
			
			CreateGraph(ustTestInformation);

			//test comments are optional	
			if (ustTestInformation.HasComments)
			{
				// A missing parameter and a value that is not a bool both fall back to false, so
				// demographics are shown unless the parameter says otherwise.
				bool hidePatientDemographics  = GetPrintParameter(Signatures.PrintParameterHidePatientDemographics)?.Value as bool? ?? false;

				XtraReport commentSubReport =
					 global::AudiologyTest.Viewer.WindowsForms.TestCommentsReport.TestCommentSubReport.CreateTestCommentReport(
						ustTestInformation, hidePatientDemographics);
				ReportHelper.AddGroupFooterBand(this, commentSubReport);
			}
		
		}
		
		/// <summary>
		/// Does nothing for a null test. The four captions are first reset to their defaults, so
		/// special captions from an earlier fill don't carry over. Category 8 and Freiburger-named
		/// tests then each set their own captions and replace the voice and word level values with
		/// max score and optimum. Both checks run in turn, so a test matching both ends with the
		/// Freiburger captions.
		/// </summary>
		private void CreateGraph(UstTestInformation ustTestInformation)
		{
			if (ustTestInformation == null)
			{
				return;
			}

			ustResultGraphLabel.Text = defaultCaptions[0];
			speechThresholdLabel.Text = defaultCaptions[1];
			VoiceHearingLabel.Text = defaultCaptions[2];
			WordUnderstandingLabel.Text = defaultCaptions[3];
			this.speachThresholdValue.Text = UstViewerHelper.SetThresholdText(ustTestInformation);

			this.VoiceHearingValue.Text = UstViewerHelper.GetLevelTextWithDb(ustTestInformation.VoiceHearingLevel);

			this.WordUnderstandingValue.Text = UstViewerHelper.GetLevelTextWithDb(ustTestInformation.WordUnderstandingLevel);

			// The chart is drawn from the test before any caption changes; the two flags are
			// passed as false.
			UstTestViewer.DrawUstChart(ustResultChart, ustTestInformation, false, false);
			if (ustTestInformation.TestCategory == 8)
			{
				ustResultGraphLabel.Text = UstViewerHelper.ustNvaTestName;
				speechThresholdLabel.Text = UstViewerHelper.ustNvaThresh;
				VoiceHearingLabel.Text = UstViewerHelper.ustNvaMaxScore;
				WordUnderstandingLabel.Text = UstViewerHelper.ustNvaDbOpt;

				string maxScore = "";
				string optimum = "";
				// The max score and optimum from the test overwrite the level texts set a few
				// lines above.
				UstViewerHelper.GetMaxScore(ustTestInformation, out maxScore, out optimum);
				this.VoiceHearingValue.Text = maxScore;
				this.WordUnderstandingValue.Text = optimum;
			} 
			if (UstViewerHelper.isFreiburger(ustTestInformation.TestName))
			{
				ustResultGraphLabel.Text = UstViewerHelper.ustFbgTestName;
				speechThresholdLabel.Text = UstViewerHelper.ustFbgThresh;
				VoiceHearingLabel.Text = UstViewerHelper.ustFbgMaxScore;
				WordUnderstandingLabel.Text = UstViewerHelper.ustFbgDbOpt;

				string maxScore = "";
				string optimum = "";
				UstViewerHelper.GetMaxScore(ustTestInformation, out maxScore, out optimum);
				this.VoiceHearingValue.Text = maxScore;
				this.WordUnderstandingValue.Text = optimum;
			}


			//Populate the test result grid 
			UstTestViewer.PopulateResultGrid(gridView1, gridControl1, ustTestInformation);

			//Create a font override if in Japanese
			var ustLanguage = SystemConfigurationManager.Instance?.CurrentUserLanguage;
			// With a Japanese UI language, the printed header panel and the cells of plain columns
			// switch to MS Gothic at 8.25 pt; other languages keep the designer fonts.
			if (ustLanguage?.TwoLetterISOLanguageName == "ja")
			{
				gridView1.AppearancePrint.HeaderPanel.Font = new System.Drawing.Font(new System.Drawing.FontFamily("MS Gothic"), 8.25F);
				foreach (var columns in gridView1.Columns)
				{
					// This is an exact type comparison, so columns of any GridColumn subclass keep
					// their font.
					if (columns.GetType() != typeof(DevExpress.XtraGrid.Columns.GridColumn))
					{
						continue;
					}

					var columnsasGridColumn = columns as DevExpress.XtraGrid.Columns.GridColumn;
					if (columnsasGridColumn != null)
						columnsasGridColumn.AppearanceCell.Font =  new System.Drawing.Font(new System.Drawing.FontFamily("MS Gothic"), 8.25F);;
				}
			}
			
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is disposed only on the disposing path; base cleanup runs in
			// both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UstDetailSubReport));
			EmptyDetails = new DevExpress.XtraReports.UI.DetailBand();
			ustResultGraphLabel = new DevExpress.XtraReports.UI.XRLabel();
			winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
			ustResultChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
			topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
			bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
			PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
			ustTestNameLabel = new DevExpress.XtraReports.UI.XRLabel();
			WordUnderstandingValue = new DevExpress.XtraReports.UI.XRLabel();
			WordUnderstandingLabel = new DevExpress.XtraReports.UI.XRLabel();
			VoiceHearingValue = new DevExpress.XtraReports.UI.XRLabel();
			VoiceHearingLabel = new DevExpress.XtraReports.UI.XRLabel();
			speachThresholdValue = new DevExpress.XtraReports.UI.XRLabel();
			speechThresholdLabel = new DevExpress.XtraReports.UI.XRLabel();
			winControlContainer2 = new DevExpress.XtraReports.UI.WinControlContainer();
			gridControl1 = new DevExpress.XtraGrid.GridControl();
			gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
			GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
			((System.ComponentModel.ISupportInitialize)(ustResultChart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			// 
			// DetailBand
			// 
			DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            ustResultGraphLabel,
            winControlContainer1,
            speachThresholdValue,
            speechThresholdLabel,
            VoiceHearingLabel,
            VoiceHearingValue,
            WordUnderstandingLabel,
            WordUnderstandingValue,
            winControlContainer2});
			resources.ApplyResources(DetailBand, "DetailBand");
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
			this.EmptyDetails.Expanded = false;
			this.EmptyDetails.Name = "EmptyDetails";
			this.EmptyDetails.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
			this.EmptyDetails.StylePriority.UseFont = false;
			// 
			// ustResultGraphLabel
			// 
			resources.ApplyResources(ustResultGraphLabel, "ustResultGraphLabel");
			this.ustResultGraphLabel.Name = "ustResultGraphLabel";
			this.ustResultGraphLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.ustResultGraphLabel.StylePriority.UseBackColor = false;
			this.ustResultGraphLabel.StylePriority.UseFont = false;
			this.ustResultGraphLabel.StylePriority.UseTextAlignment = false;
			// 
			// winControlContainer1
			// 
			resources.ApplyResources(winControlContainer1, "winControlContainer1");
			this.winControlContainer1.Name = "winControlContainer1";
			this.winControlContainer1.WinControl = ustResultChart;
			// 
			// ustResultChart
			// 
			resources.ApplyResources(ustResultChart, "ustResultChart");
			this.ustResultChart.BorderlineColor = System.Drawing.Color.LightGray;
			this.ustResultChart.BorderlineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
			this.ustResultChart.BorderlineWidth = 2;
			this.ustResultChart.BorderSkin.BackColor = System.Drawing.Color.LightGray;
			this.ustResultChart.BorderSkin.BorderWidth = 2;
			this.ustResultChart.Name = "ustResultChart";
			// 
			// topMarginBand1
			// 
			resources.ApplyResources(topMarginBand1, "topMarginBand1");
			this.topMarginBand1.Name = "topMarginBand1";
			// 
			// bottomMarginBand1
			// 
			resources.ApplyResources(bottomMarginBand1, "bottomMarginBand1");
			this.bottomMarginBand1.Name = "bottomMarginBand1";
			// 
			// PageHeader
			// 
			this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            ustTestNameLabel});
			resources.ApplyResources(PageHeader, "PageHeader");
			this.PageHeader.Name = "PageHeader";
			// 
			// ustTestNameLabel
			// 
			resources.ApplyResources(ustTestNameLabel, "ustTestNameLabel");
			this.ustTestNameLabel.Name = "ustTestNameLabel";
			this.ustTestNameLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.ustTestNameLabel.StylePriority.UseFont = false;
			// 
			// WordUnderstandingValue
			// 
			resources.ApplyResources(WordUnderstandingValue, "WordUnderstandingValue");
			this.WordUnderstandingValue.Name = "WordUnderstandingValue";
			this.WordUnderstandingValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.WordUnderstandingValue.StylePriority.UseFont = false;
			this.WordUnderstandingValue.StylePriority.UseTextAlignment = false;
			// 
			// WordUnderstandingLabel
			// 
			resources.ApplyResources(WordUnderstandingLabel, "WordUnderstandingLabel");
			this.WordUnderstandingLabel.Name = "WordUnderstandingLabel";
			this.WordUnderstandingLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.WordUnderstandingLabel.StylePriority.UseFont = false;
			this.WordUnderstandingLabel.StylePriority.UseTextAlignment = false;
			// 
			// VoiceHearingValue
			// 
			resources.ApplyResources(VoiceHearingValue, "VoiceHearingValue");
			this.VoiceHearingValue.Name = "VoiceHearingValue";
			this.VoiceHearingValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.VoiceHearingValue.StylePriority.UseFont = false;
			this.VoiceHearingValue.StylePriority.UseTextAlignment = false;
			// 
			// VoiceHearingLabel
			// 
			resources.ApplyResources(VoiceHearingLabel, "VoiceHearingLabel");
			this.VoiceHearingLabel.Name = "VoiceHearingLabel";
			this.VoiceHearingLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.VoiceHearingLabel.StylePriority.UseFont = false;
			this.VoiceHearingLabel.StylePriority.UseTextAlignment = false;
			// 
			// speachThresholdValue
			// 
			resources.ApplyResources(speachThresholdValue, "speachThresholdValue");
			this.speachThresholdValue.Name = "speachThresholdValue";
			this.speachThresholdValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.speachThresholdValue.StylePriority.UseFont = false;
			this.speachThresholdValue.StylePriority.UseTextAlignment = false;
			// 
			// speechThresholdLabel
			// 
			resources.ApplyResources(speechThresholdLabel, "speechThresholdLabel");
			this.speechThresholdLabel.Name = "speechThresholdLabel";
			this.speechThresholdLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.speechThresholdLabel.StylePriority.UseFont = false;
			this.speechThresholdLabel.StylePriority.UseTextAlignment = false;
			// 
			// winControlContainer2
			// 
			resources.ApplyResources(winControlContainer2, "winControlContainer2");
			this.winControlContainer2.Name = "winControlContainer2";
			this.winControlContainer2.WinControl = gridControl1;
			// 
			// gridControl1
			// 
			resources.ApplyResources(gridControl1, "gridControl1");
			this.gridControl1.EmbeddedNavigator.AccessibleDescription = resources.GetString("gridControl1.EmbeddedNavigator.AccessibleDescription");
			this.gridControl1.EmbeddedNavigator.AccessibleName = resources.GetString("gridControl1.EmbeddedNavigator.AccessibleName");
			this.gridControl1.EmbeddedNavigator.AllowHtmlTextInToolTip = ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("gridControl1.EmbeddedNavigator.AllowHtmlTextInToolTip")));
			this.gridControl1.EmbeddedNavigator.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gridControl1.EmbeddedNavigator.Anchor")));
			this.gridControl1.EmbeddedNavigator.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridControl1.EmbeddedNavigator.BackgroundImage")));
			this.gridControl1.EmbeddedNavigator.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("gridControl1.EmbeddedNavigator.BackgroundImageLayout")));
			this.gridControl1.EmbeddedNavigator.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gridControl1.EmbeddedNavigator.ImeMode")));
			this.gridControl1.EmbeddedNavigator.MaximumSize = ((System.Drawing.Size)(resources.GetObject("gridControl1.EmbeddedNavigator.MaximumSize")));
			this.gridControl1.EmbeddedNavigator.TextLocation = ((DevExpress.XtraEditors.NavigatorButtonsTextLocation)(resources.GetObject("gridControl1.EmbeddedNavigator.TextLocation")));
			this.gridControl1.EmbeddedNavigator.ToolTip = resources.GetString("gridControl1.EmbeddedNavigator.ToolTip");
			this.gridControl1.EmbeddedNavigator.ToolTipIconType = ((DevExpress.Utils.ToolTipIconType)(resources.GetObject("gridControl1.EmbeddedNavigator.ToolTipIconType")));
			this.gridControl1.EmbeddedNavigator.ToolTipTitle = resources.GetString("gridControl1.EmbeddedNavigator.ToolTipTitle");
			this.gridControl1.MainView = gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            gridView1});
			// 
			// gridView1
			// 
			resources.ApplyResources(gridView1, "gridView1");
			this.gridView1.GridControl = gridControl1;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsPrint.AutoWidth = false;
			// 
			// GroupHeader1
			// 
			resources.ApplyResources(GroupHeader1, "GroupHeader1");
			this.GroupHeader1.Name = "GroupHeader1";
			// 
			// GroupFooter1
			// 
			resources.ApplyResources(GroupFooter1, "GroupFooter1");
			this.GroupFooter1.Name = "GroupFooter1";
			// 
			// UstDetailSubReport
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
			this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.UstSubSubReportBeforePrint);
			this.Controls.SetChildIndex(this.GroupFooter1, 0);
			this.Controls.SetChildIndex(this.GroupHeader1, 0);
			this.Controls.SetChildIndex(this.PageHeader, 0);
			this.Controls.SetChildIndex(this.BottomMargin, 0);
			this.Controls.SetChildIndex(this.TopMargin, 0);
			this.Controls.SetChildIndex(this.DetailBand, 0);
			((System.ComponentModel.ISupportInitialize)(ustResultChart)).EndInit();
			((System.ComponentModel.ISupportInitialize)(gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();

		}
		#endregion
	}
	
}
