/*
 * Fills a DevExpress side-by-side report section for one ABR quick test detail just before it
 * prints. The BeforePrint handler reads the test from the base class and repairs old Jewett
 * markers. It then chooses viewer settings and draws the header, the waveform chart and, for plain
 * ABR only, a level-latency chart. The trace dictionary and norm area set produced by the waveform
 * plot feed the latency plot, so the waveform must be plotted first. UpdateValueFields then fills
 * the stimulus and averaging labels. InitializeComponent builds the designer layout from resources
 * and hooks the handler.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using DevExpress.XtraReports.UI;
using QuareVel.Abr.Model;
using QuareVel.Abr.Model.NormArea;
using QuareVel.Abr.Viewer.WindowsForms.Services;
using QuareVel.Abr.Viewer.WindowsForms.Viewer;
using QuareVel.AbrQuick;
using QuareVel.AbrQuick.Viewer.WindowsForms.Viewer;
using QuareVel.AudiologyTest;
using QuareVel.Logging;
using QuareVel.PatientManagement;
using QuareVel.Properties;
using QuareVel.UserInterface.WindowsForms.Reports;
using AbrHelper = QuareVel.AbrQuick.AbrQuickTestHelper;

#endregion

namespace QuareVel.ABR.Quick.Viewer.WindowsForms.Report
{
	public class SideBySideAbrQuickDetailSubSubReport : XtraSideBySideTestReportBase
	{
		#region Variables and Properties

		/// <summary>
		/// Static, so one logger is shared by every instance of this report.
		/// </summary>
		protected static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);

		/// <summary>
		/// Can store settings for a test, and can build settings from the test when none were
		/// passed in.
		/// </summary>
		private readonly AbrViewerSettingsProviderService _abrSettingsService;
		private readonly LevelLatencyDiagramPlotService _levelLatencyDiagramPlotService;
		private readonly AbrDiagramPlotService _abrDiagramPlotService;

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraReports.UI.DetailBand testDetailOverviewDetails;
		private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
		private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
		private DevExpress.XtraReports.UI.XRLabel xrLabel2;
		private DevExpress.XtraReports.UI.WinControlContainer winControlContainer1;
		private System.Windows.Forms.DataVisualization.Charting.Chart abrChart;
		private DevExpress.XtraReports.UI.WinControlContainer winControlContainer2;
		private System.Windows.Forms.DataVisualization.Charting.Chart abrLatency;
		private DevExpress.XtraReports.UI.XRLabel labelAveragesValue;
		private DevExpress.XtraReports.UI.XRLabel labelAverages;
		private DevExpress.XtraReports.UI.XRLabel labelStimulusRateValue;
		private DevExpress.XtraReports.UI.XRLabel labelStimulusRate;
		private DevExpress.XtraReports.UI.XRLabel labelStimulusPolarity;
		private DevExpress.XtraReports.UI.XRLabel labelStimulusPolarityValue;
		private DevExpress.XtraReports.UI.XRLabel labelStimulusTypeValue;
		private DevExpress.XtraReports.UI.XRLabel labelStimulusType;

		#endregion

		#region Constructor

		public SideBySideAbrQuickDetailSubSubReport()
		{
			InitializeComponent();
			
			_abrSettingsService = new AbrViewerSettingsProviderService();
			_abrDiagramPlotService = new AbrDiagramPlotService();
			_levelLatencyDiagramPlotService = new LevelLatencyDiagramPlotService();
		}

		#endregion

		#region Methods

		private void OnDetailSubSubReportBeforePrint(object sender, PrintEventArgs e)
		{
			try
			{
				// Layout stays suspended for the whole handler; the finally resumes it even after
				// the early return below.
				SuspendLayout();

				var testDetail = TestDetailInformation as AbrQuickTestInformation;
				// When either base property is missing or the detail is not an
				// AbrQuickTestInformation, nothing is drawn and the designer layout prints as is.
				if (AudiologyTestInformation == null || TestDetailInformation == null || testDetail == null) return;

				// Read before FixJewetts runs, so the warning logs the id and firmware of the
				// marker as it was found. Zero is logged when there is no marker.
				var abrQuickJewettMarker = AbrHelper.GetLatestAbrQuickJewettMarker(testDetail);

				// Fix Markers for old recordings
				if (AbrHelper.FixJewetts(testDetail))
				{
					Logger.Warning("Fixed jewett markers {0}, firmware {1}.", abrQuickJewettMarker?.Id, abrQuickJewettMarker?.FirmwareVersion ?? 0);
				}

				AbrViewerSettings settings = null;

				bool sameGuid = false;
				// Carries the id of the test open in the viewer. The viewer's own settings apply
				// only when that id equals this test's id.
				var obj = GetPrintParameter(Signatures.PrintParameterCurrentTestDetailIdInCurrentTestViewer)?.Value;
				if (obj != null)
				{
					try
					{
						// An unboxing cast throws when the value is not a Guid; the catch treats
						// that as a different test.
						sameGuid = (Guid)obj == testDetail.Id;
					}
					catch (System.Exception)
					{
						sameGuid = false;
					}
				}

				if (sameGuid)
				{
					settings = GetPrintParameter(Signatures.PrintParameterTestViewerSettings)?.Value as AbrViewerSettings;

					// Stores the viewer's settings against this test in the settings service
					// before they are used for plotting.
					if (settings != null) _abrSettingsService.Set(testDetail, settings);
				}

				// Used when the ids differ or no settings parameter was given.
				if (settings == null) settings = _abrSettingsService.CreateSettingsFromTestInformation(testDetail);

				ReportHelper.ApplySideBySideHeader(
					xrLabel2,
					AudiologyTestInformation.TestDetailName,
					testDetail.TestTimeStamp,
					testDetail.Ear,
					testDetail.TestResult,
					testDetail.TransducerTypeList,
					testDetail.TransducerSerialNumberList
				);

				// Quick ABR tests get a 300-unit-high waveform chart; all other tests get 360.
				int heightOfChart = testDetail.IsQuickAbr ? 300 : 360;
				abrChart.Size = new Size(abrChart.Size.Width, heightOfChart);

				Dictionary<int, UiAbrTrace> traceManager;
				NormAreaSet normAreaSet;
				// The out values are the traces keyed by number and the norm areas, both reused by
				// the latency plot below.
				_abrDiagramPlotService.Plot(abrChart, testDetail, abrQuickJewettMarker, settings, out traceManager, out normAreaSet);

				// Only the trace with key 2 supplies the SP and AP amplitudes for the title.
				if (testDetail.IsECochG && traceManager != null && traceManager.TryGetValue(2, out UiAbrTrace uiAbrTrace) && uiAbrTrace != null)
				{
					int? apMarkerAmplitude = uiAbrTrace.EcochgApMarkerAmplitude;
					int? spMarkerAmplitude = uiAbrTrace.EcochgSpMarkerAmplitude;
					var apAmplitudeText = AbrHelper.ApMarkerText(apMarkerAmplitude);
					var spAmplitudeText = AbrHelper.SpMarkerText(spMarkerAmplitude);
					var ratioText = AbrHelper.SpApMarkerText(spMarkerAmplitude, apMarkerAmplitude);
					// The two double-space separators are always present, so three empty parts
					// give four spaces; the whitespace check below then adds no title.
					string amplitudeText = string.Format("{0}  {1}  {2}", spAmplitudeText, apAmplitudeText, ratioText);

					if (!string.IsNullOrWhiteSpace(amplitudeText))
						abrChart.Titles.Add(new System.Windows.Forms.DataVisualization.Charting.Title(amplitudeText));
				}

				//not show latency if quick abr test or ecochg test or eabr test
				if (!testDetail.IsECochG && !testDetail.IsQuickAbr && !testDetail.IsEAbr)
				{
					// Moves the latency chart's container so it starts at the bottom edge of the
					// waveform chart's container.
					winControlContainer2.Location = new Point(winControlContainer2.Location.X, winControlContainer1.Bottom);
					_levelLatencyDiagramPlotService.Plot(traceManager, testDetail, normAreaSet, abrLatency, true);
				}
				else
				{
					// For ECochG, quick ABR and EABR, the latency container is removed and the
					// band shrinks by the chart height, so no blank gap is printed.
					ReportHelper.RemoveControlFromBand(DetailBand, winControlContainer2);
					DetailBand.HeightF = DetailBand.HeightF - abrLatency.Size.Height;
				}

				UpdateValueFields(testDetail);
			}
			finally
			{
				ResumeLayout();
			}
		}

		private void UpdateValueFields(AbrQuickTestInformation testDetail)
		{
			string notAvailableText = PriroVel.AbrQuickInformationViewer_NotAvailableText;

			labelStimulusTypeValue.Text = testDetail.StimulusType == null
				? notAvailableText
				: TestHelper.GetStimulusTypeName(testDetail.StimulusType);

			labelStimulusPolarityValue.Text = testDetail.StimulusPolarity == null
				? notAvailableText
				: TestHelper.GetStimulusPolarityName(testDetail.StimulusPolarity);

			// In rate mode, the rate row is relabelled as a level and shows RateModeLevel in the
			// dB nHL format.
			if (TestHelper.IsAbrOptionEnabled(testDetail.Options, AbrOptions.RateMode))
			{
				labelStimulusRate.Text = PathTestResources.Common_Level;
				labelStimulusRateValue.Text = testDetail.InterStimulusInterval == null
					? notAvailableText
					: string.Format(PriroVel.AbrQuickViewer_DbValueNhl, testDetail.RateModeLevel);
			}
			else
			{
				labelStimulusRateValue.Text = testDetail.InterStimulusInterval == null
					? notAvailableText
					: string.Format("{0} Hz", 16000 / testDetail.InterStimulusInterval);
			}

			// Quick ABR records hide the averages caption and stop here, before the averages value
			// is set.
			if (testDetail.TestTypeCode == (int)Type1077.DataExchange.Column.RecordIdentifiers.QuickAbrRecord)
			{
				labelAverages.Visible = false;
				return;
			}

			string text = PriroVel.AbrQuickInformationViewer_NotAvailableText;
			try
			{
				// MaxFramesPerTrace is shown only when NumberOfFrames is set. The per-trace list
				// below can override it.
				if (testDetail.NumberOfFrames != null)
				{
					text = string.Format("{0}", testDetail.MaxFramesPerTrace);
				}

				// A null list gives null for both bounds. This leaves the text unchanged because
				// the two nulls compare equal.
				int? minLevel = testDetail.NumberOfFramesList?.Min();
				int? maxLevel = testDetail.NumberOfFramesList?.Max();
				// Differing per-trace counts print as a range such as "64-256"; equal counts print
				// one number, and a null list keeps the text set above.
				if (minLevel != maxLevel)
				{
					text = string.Format("{0}-{1}", testDetail.NumberOfFramesList.Min(), testDetail.NumberOfFramesList.Max());
				}
				else if (minLevel != null)
				{
					text = string.Format("{0}", testDetail.NumberOfFramesList?.Min());
				}
			}
			catch
			{
			}

			labelAveragesValue.Text = text;
		}

		/// <summary>
		/// Disposes the designer container, if one was created, before the base report is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Sizes, positions and captions come from the resource file. The two charts are hosted in
		/// WinControlContainers, and BeforePrint is wired last.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
			System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SideBySideAbrQuickDetailSubSubReport));
			this.testDetailOverviewDetails = new DevExpress.XtraReports.UI.DetailBand();
			this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
			this.winControlContainer1 = new DevExpress.XtraReports.UI.WinControlContainer();
			this.abrChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
			this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
			this.abrLatency = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.winControlContainer2 = new DevExpress.XtraReports.UI.WinControlContainer();
			this.labelStimulusType = new DevExpress.XtraReports.UI.XRLabel();
			this.labelStimulusTypeValue = new DevExpress.XtraReports.UI.XRLabel();
			this.labelStimulusPolarity = new DevExpress.XtraReports.UI.XRLabel();
			this.labelStimulusPolarityValue = new DevExpress.XtraReports.UI.XRLabel();
			this.labelStimulusRateValue = new DevExpress.XtraReports.UI.XRLabel();
			this.labelStimulusRate = new DevExpress.XtraReports.UI.XRLabel();
			this.labelAveragesValue = new DevExpress.XtraReports.UI.XRLabel();
			this.labelAverages = new DevExpress.XtraReports.UI.XRLabel();
			((System.ComponentModel.ISupportInitialize)(this.abrChart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.abrLatency)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			// 
			// DetailBand
			// 
			this.DetailBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
				this.labelAveragesValue,
				this.labelAverages,
				this.labelStimulusRateValue,
				this.labelStimulusRate,
				this.labelStimulusPolarity,
				this.labelStimulusPolarityValue,
				this.labelStimulusTypeValue,
				this.labelStimulusType,
				this.winControlContainer2,
				this.xrLabel2,
				this.winControlContainer1});
			resources.ApplyResources(this.DetailBand, "DetailBand");
			this.DetailBand.KeepTogether = true;
			this.DetailBand.KeepTogetherWithDetailReports = true;
			this.DetailBand.StylePriority.UseFont = false;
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
			// xrLabel2
			// 
			resources.ApplyResources(this.xrLabel2, "xrLabel2");
			this.xrLabel2.Borders = DevExpress.XtraPrinting.BorderSide.None;
			this.xrLabel2.Multiline = true;
			this.xrLabel2.Name = "xrLabel2";
			this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.xrLabel2.StylePriority.UseBackColor = false;
			this.xrLabel2.StylePriority.UseBorders = false;
			this.xrLabel2.StylePriority.UseFont = false;
			this.xrLabel2.StylePriority.UseTextAlignment = false;
			// 
			// winControlContainer1
			// 
			resources.ApplyResources(this.winControlContainer1, "winControlContainer1");
			this.winControlContainer1.Name = "winControlContainer1";
			this.winControlContainer1.WinControl = this.abrChart;
			// 
			// abrChart
			// 
			resources.ApplyResources(this.abrChart, "abrChart");
			this.abrChart.BackColor = System.Drawing.Color.Empty;
			this.abrChart.BorderlineColor = System.Drawing.Color.Empty;
			this.abrChart.BorderlineWidth = 0;
			this.abrChart.BorderSkin.BackColor = System.Drawing.Color.LightGray;
			this.abrChart.BorderSkin.BorderWidth = 2;
			chartArea1.Name = "abrChartArea";
			this.abrChart.ChartAreas.Add(chartArea1);
			this.abrChart.Name = "abrChart";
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
			// abrLatency
			// 
			resources.ApplyResources(this.abrLatency, "abrLatency");
			chartArea2.Name = "ChartArea1";
			this.abrLatency.ChartAreas.Add(chartArea2);
			this.abrLatency.Name = "abrLatency";
			// 
			// winControlContainer2
			// 
			resources.ApplyResources(this.winControlContainer2, "winControlContainer2");
			this.winControlContainer2.Name = "winControlContainer2";
			this.winControlContainer2.WinControl = this.abrLatency;
			// 
			// labelStimulusType
			// 
			resources.ApplyResources(this.labelStimulusType, "labelStimulusType");
			this.labelStimulusType.Name = "labelStimulusType";
			this.labelStimulusType.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.labelStimulusType.StylePriority.UseFont = false;
			// 
			// labelStimulusTypeValue
			// 
			resources.ApplyResources(this.labelStimulusTypeValue, "labelStimulusTypeValue");
			this.labelStimulusTypeValue.Name = "labelStimulusTypeValue";
			this.labelStimulusTypeValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.labelStimulusTypeValue.StylePriority.UseFont = false;
			// 
			// labelStimulusPolarity
			// 
			resources.ApplyResources(this.labelStimulusPolarity, "labelStimulusPolarity");
			this.labelStimulusPolarity.Name = "labelStimulusPolarity";
			this.labelStimulusPolarity.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.labelStimulusPolarity.StylePriority.UseFont = false;
			// 
			// labelStimulusPolarityValue
			// 
			resources.ApplyResources(this.labelStimulusPolarityValue, "labelStimulusPolarityValue");
			this.labelStimulusPolarityValue.Name = "labelStimulusPolarityValue";
			this.labelStimulusPolarityValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.labelStimulusPolarityValue.StylePriority.UseFont = false;
			// 
			// labelStimulusRateValue
			// 
			resources.ApplyResources(this.labelStimulusRateValue, "labelStimulusRateValue");
			this.labelStimulusRateValue.Name = "labelStimulusRateValue";
			this.labelStimulusRateValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.labelStimulusRateValue.StylePriority.UseFont = false;
			// 
			// labelStimulusRate
			// 
			resources.ApplyResources(this.labelStimulusRate, "labelStimulusRate");
			this.labelStimulusRate.Name = "labelStimulusRate";
			this.labelStimulusRate.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.labelStimulusRate.StylePriority.UseFont = false;
			// 
			// labelAveragesValue
			// 
			resources.ApplyResources(this.labelAveragesValue, "labelAveragesValue");
			this.labelAveragesValue.Name = "labelAveragesValue";
			this.labelAveragesValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.labelAveragesValue.StylePriority.UseFont = false;
			// 
			// labelAverages
			// 
			resources.ApplyResources(this.labelAverages, "labelAverages");
			this.labelAverages.Name = "labelAverages";
			this.labelAverages.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
			this.labelAverages.StylePriority.UseFont = false;
			// 
			// SideBySideAbrQuickDetailSubSubReport
			// 
			this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
				this.DetailBand,
				this.TopMargin,
				this.BottomMargin});
			resources.ApplyResources(this, "$this");
			this.Version = "13.2";
			this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.OnDetailSubSubReportBeforePrint);
			((System.ComponentModel.ISupportInitialize)(this.abrChart)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.abrLatency)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		}

		#endregion
	}
}
