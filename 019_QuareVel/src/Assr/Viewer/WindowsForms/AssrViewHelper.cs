/*
 * Builds and refreshes the WinForms views of ASSR results: a DevExpress grid grouped by ear with
 * one image column per frequency, a DevExpress vertical grid of per-point details, a threshold
 * chart and a per-point critical-curve chart on the DataVisualization chart control, and
 * DevExpress report tables for printing. Setup and update methods come in pairs that are linked
 * only by names. UpdateTestResultsGrid finds its result editor by the name
 * InitializeAssrFixedModeGrid registered, and UpdateAssrThresholdChart finds marker images by the
 * names InitializeAssrAdaptiveChart added, so each initializer has to run first on the same
 * control. The print table arranges points by level and frequency, and the rate summary chains
 * GetTestParameterSummary, GetTestParameters, GetSingleAssrTestSettings and TryGetAssrFrequency.
 * The class keeps no mutable state; everything it sets up lives on the controls passed in.
 */
namespace QuareVel.Assr.Viewer.WindowsForms
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;
	using AudiologyTest;
	using DevExpress.Charts.Native;
	using DevExpress.Utils;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.Repository;
	using DevExpress.XtraGrid;
	using DevExpress.XtraGrid.Columns;
	using DevExpress.XtraGrid.Views.Grid;
	using DevExpress.XtraPrinting;
	using DevExpress.XtraReports.UI;
	using DevExpress.XtraVerticalGrid.Rows;
	using Properties;
	using ResourceManager;
	using UserInterface.WindowsForms.UserInterfaceManagement.Presentation.DevExpress;
	using PathTestResources = Properties.PathTestResources;

	public static class AssrViewHelper
	{
		#region fields

		/// <summary>
		/// Column names identify columns inside the view, while field names must match properties
		/// of the bound row objects, or the cells stay empty.
		/// </summary>
		private const string GridColumnEarName = "_gridColumnEar";
		/// <summary>
		/// The ear column shows the text field EarName, but groups are sorted by the numeric field
		/// Ear set below as FieldNameSortGroup.
		/// </summary>
		private const string GridColumnFieldNameEar = "EarName";
		private const string GridColumnFieldNameEarNumber = "Ear";

		private const string GridColumnAssrLevelName = "_gridColumnAssrLevel";
		private const string GridColumnAssrLevelFieldName = "Level";

		/// <summary>
		/// UpdateTestResultsGrid looks the editor up by this exact name in the grid control's
		/// RepositoryItems, so the two must stay equal.
		/// </summary>
		private const string RepositoryItemTestResultName = "_repositoryTestResult";

		/// <summary>
		/// A frequency of 1000 gives the column name "_gridColumnFrequency1000" and the field name
		/// "AssrTestResult1000Hz". UpdateTestResultsGrid removes old frequency columns by matching
		/// this prefix.
		/// </summary>
		private const string GridColumnFrequencyNamePrefix = "_gridColumnFrequency";
		private const string GridColumnFrequencyFieldNamePrefix = "AssrTestResult";
		private const string GridColumnFrequencyFieldNameSuffix = "Hz";

		#endregion

		#region InitializeAssrFixedModeGrid

		/// <summary>
		/// Makes the view read-only, adds the fixed ear and level columns, and registers the
		/// pass/refer/skipped image editor. The per-frequency columns are added later by
		/// UpdateTestResultsGrid, which relies on the editor registered here.
		/// </summary>
		public static void InitializeAssrFixedModeGrid(GridControl assrFixedModeGridControl, GridView assrFixedModeGridView, AssrTestInformation testDetail = null)
		{
			System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(assrFixedModeGridControl != null);
			System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(assrFixedModeGridView != null);
			
			DevExpressGridViewHelper.InitializeGridView(assrFixedModeGridView);
			DevExpressGridViewHelper.SetReadOnly(assrFixedModeGridView);
			assrFixedModeGridView.OptionsSelection.EnableAppearanceFocusedCell = true;
			assrFixedModeGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			assrFixedModeGridView.OptionsView.ColumnAutoWidth = true;

			// GroupIndex 0 groups the rows by ear. With Descending order on the numeric Ear field,
			// the higher ear code's group comes first.
			var gridColumnEar = new GridColumn
			{
				Name = GridColumnEarName,
				FieldName = GridColumnFieldNameEar,
				Caption = PathTestResources.Common_Ear,
				GroupIndex = 0,
				FieldNameSortGroup = GridColumnFieldNameEarNumber,
				SortOrder = DevExpress.Data.ColumnSortOrder.Descending,
			};

			

			var isQuickAssr = false;
			if (testDetail != null)
			{
				// The eHL caption is used only for a quick ASSR whose EhlOffset is absent or
				// exactly 10. For example, IsQuickAssr true with EhlOffset 5 falls back to the nHL
				// caption, and a null testDetail always gives nHL.
				isQuickAssr = testDetail.IsQuickAssr && (!testDetail.EhlOffset.HasValue || testDetail.EhlOffset == 10);
			}

			var localized = isQuickAssr ? PathTestResources.Common_DbEhl : PathTestResources.Common_DbNhl;


			var gridColumnAssrLevel = new GridColumn
			{
				Name = GridColumnAssrLevelName,
				FieldName = GridColumnAssrLevelFieldName,
				Caption = localized,
				Visible = true,
				VisibleIndex = 0,
			};

			gridColumnAssrLevel.AppearanceCell.Options.UseTextOptions = true;
			gridColumnAssrLevel.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
			gridColumnAssrLevel.AppearanceHeader.Options.UseTextOptions = true;
			gridColumnAssrLevel.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;

			assrFixedModeGridView.Columns.AddRange(new[] { gridColumnEar, gridColumnAssrLevel });

			// Images are added in the order that the ImageIndex values 0, 1 and 2 in the editor
			// items below refer to, so the order of these three calls must match those indexes.
			var imageCollection = new ImageCollection();

			imageCollection.AddImage(AppResources.TestResultPass);
			imageCollection.AddImage(AppResources.TestResultRefer);
			imageCollection.AddImage(AppResources.TestResultSkipped);

			var repositoryItemImageComboBox = new RepositoryItemImageComboBox();
			repositoryItemImageComboBox.Appearance.Options.UseTextOptions = true;
			repositoryItemImageComboBox.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
			repositoryItemImageComboBox.AutoHeight = false;
			repositoryItemImageComboBox.Buttons.Add(new EditorButton(ButtonPredefines.Combo));
			repositoryItemImageComboBox.GlyphAlignment = HorzAlignment.Center;
			repositoryItemImageComboBox.Name = RepositoryItemTestResultName;
			// Cell values are ints compared against the cast result codes. A Fail code is shown
			// with the Refer image and an Untested code with the Skipped image.
			repositoryItemImageComboBox.Items.Add(new ImageComboBoxItem { ImageIndex = 0, Value = (int)DeviceTestResultCode.Pass });
			repositoryItemImageComboBox.Items.Add(new ImageComboBoxItem { ImageIndex = 1, Value = (int)DeviceTestResultCode.Fail });
			repositoryItemImageComboBox.Items.Add(new ImageComboBoxItem { ImageIndex = 2, Value = (int)DeviceTestResultCode.Untested });
			repositoryItemImageComboBox.SmallImages = imageCollection;
			// Registering the editor on the grid control, under its Name, is what lets
			// UpdateTestResultsGrid fetch it later.
			assrFixedModeGridControl.RepositoryItems.Add(repositoryItemImageComboBox);
		}

		#endregion

		#region UpdateTestResultsGrid

		/// <summary>
		/// Replaces the frequency columns with one column per distinct frequency in the test and
		/// rebinds the grid to row objects built from the same test.
		/// </summary>
		public static void UpdateTestResultsGrid(GridControl gridControlAssrTestResults, GridView gridViewAssrTestResults, AssrTestInformation assrTestInformation)
		{
			System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(gridControlAssrTestResults != null);
			System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(gridViewAssrTestResults != null);
			System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(assrTestInformation != null);

			// With no points the method returns before touching the grid, so any columns and data
			// source from an earlier call stay as they were.
			if (assrTestInformation.AssrPointList == null || !assrTestInformation.AssrPointList.Any())
			{
				return;
			}

			// The lookup only succeeds if InitializeAssrFixedModeGrid ran on this control; the
			// check below is a Debug assertion, so it has no effect in release builds.
			var repositoryItemAssrResult = gridControlAssrTestResults.RepositoryItems[RepositoryItemTestResultName];
			Debug.Assert(repositoryItemAssrResult != null, "Missing repository editor for ASSR test detail");

			// Gives the distinct frequencies in ascending order, for example 1000, 500, 1000
			// becomes 500, 1000. Distinct keeps the first-seen order of the already sorted
			// sequence.
			var frequencyColumns = assrTestInformation.AssrPointList
				.Select(ap => ap.Frequency)
				.OrderBy(f => f)
				.Distinct()
				.ToList();
			if (frequencyColumns != null && frequencyColumns.Any())
			{
				// ToList takes a snapshot of the matching columns first, because removing items
				// from Columns while enumerating that same collection would change it mid-loop.
				foreach (var oldColumn in gridViewAssrTestResults.Columns.Cast<GridColumn>().Where(c => c.Name != null && c.Name.StartsWith(GridColumnFrequencyNamePrefix)).ToList())
				{
					gridViewAssrTestResults.Columns.Remove(oldColumn);
				}

				foreach (var frequency in frequencyColumns)
				{
					// Frequency columns from an earlier call are removed above, so calling this
					// twice does not repeat them.
					var gridColumnFrequency = gridViewAssrTestResults.Columns.Add();
					gridColumnFrequency.Name = string.Format("{0}{1}", GridColumnFrequencyNamePrefix, frequency);
					// The caption is formatted separately from the field name: 500 shows "500 Hz"
					// while 1500 shows "1.5 kHz".
					gridColumnFrequency.Caption = GetFrequencyColumnHeader(frequency);
					gridColumnFrequency.Visible = true;
					gridColumnFrequency.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
					gridColumnFrequency.FieldName = string.Format("{0}{1}{2}", GridColumnFrequencyFieldNamePrefix, frequency, GridColumnFrequencyFieldNameSuffix);
					// Every frequency column shares the single image editor, so cell values are
					// shown as the pass, refer or skipped image.
					gridColumnFrequency.ColumnEdit = repositoryItemAssrResult;
					gridColumnFrequency.OptionsColumn.AllowSort = DefaultBoolean.True;
				}

				var inputRowObject = AssrScreenTestResultRow.GetList(assrTestInformation);
				// A new BindingContext gives this grid its own currency management instead of
				// sharing the form's. The data source is set only after all columns exist, so
				// every field name is bound at once.
				gridControlAssrTestResults.BindingContext = new BindingContext();
				gridControlAssrTestResults.DataSource = inputRowObject;
				// Groups exist only after rows are bound, so the ear groups are expanded after the
				// data source is set.
				gridViewAssrTestResults.ExpandAllGroups();
			}
		}

		#endregion


		#region InitializeAssrAdaptiveChart

		/// <summary>
		/// Initializes ASSR adaptive chart. Loads adaptive resource.
		/// </summary>
		/// <param name="adaptiveChart"></param>
		public static void InitializeAssrAdaptiveChart(System.Windows.Forms.DataVisualization.Charting.Chart adaptiveChart)
		{
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(adaptiveChart != null);

            // Each NamedImage takes its resource key as its name, and UpdateAssrThresholdChart
            // later picks markers from adaptiveChart.Images by these same six strings.
            adaptiveChart.Images.Add(AddingImagesToChart("AssrRedSquare"));
            adaptiveChart.Images.Add(AddingImagesToChart("AssrBlueSquare"));
            adaptiveChart.Images.Add(AddingImagesToChart("AssrRedSquareArr"));
            adaptiveChart.Images.Add(AddingImagesToChart("AssrBlueSquareArr"));
            adaptiveChart.Images.Add(AddingImagesToChart("Threshold_v_blue"));
            adaptiveChart.Images.Add(AddingImagesToChart("Threshold_v_red"));
		}

		#endregion

        /// <summary>
        /// Updates the ASSR threshold chart.
        /// </summary>
        /// <param name="testInformation"></param>
        /// <param name="adaptiveChart"></param>
		public static void UpdateAssrThresholdChart(AssrTestInformation testInformation, System.Windows.Forms.DataVisualization.Charting.Chart adaptiveChart, AudiologyTest.DeviceEarCode earToShow = AudiologyTest.DeviceEarCode.BothEars)
		{
			System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(testInformation != null);
			System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(adaptiveChart != null);
			
			// Series and annotations are cleared on every call, so repeated calls do not stack
			// callouts.
			adaptiveChart.Series.Clear();
			adaptiveChart.Annotations.Clear();
			
			// Only the first chart area is used. If the chart has none, the method returns with
			// series and annotations already cleared, leaving the chart empty.
			var chartArea = adaptiveChart.ChartAreas.FirstOrDefault();
			if (chartArea == null)
			{
				return;
			}
			
			// For a non-adaptive test both axes are set to 0–10 and a callout is placed in axis
			// units, because IsSizeAlwaysRelative is false: it spans X 4 to 7 and Y 3 to 7.
			if (!testInformation.IsAssrAdaptiveTest)
			{
				chartArea.AxisX.IsLogarithmic = false;
				chartArea.AxisX.Minimum = 0;
				chartArea.AxisX.Maximum = 10;
				chartArea.AxisY.Minimum = 0;
				chartArea.AxisY.Maximum = 10;

				adaptiveChart.Annotations.Add(new System.Windows.Forms.DataVisualization.Charting.CalloutAnnotation
				{
					AxisX = chartArea.AxisX,
					AxisY = chartArea.AxisY,
					IsSizeAlwaysRelative = false,
					CalloutStyle = System.Windows.Forms.DataVisualization.Charting.CalloutStyle.Rectangle,
					BackColor = Color.WhiteSmoke,
					Y = 3,
					X = 4,
					Height = 4,
					Width = 3,
					Text = "No ASSR Threshold data available",
					Alignment = ContentAlignment.MiddleCenter,
				});
			}
			else
			{
				var seriesLeft = new System.Windows.Forms.DataVisualization.Charting.Series
				{
					Color = Color.Blue,
					ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line,
					BorderWidth = 2,
				};
				var seriesRight = new System.Windows.Forms.DataVisualization.Charting.Series
				{
					Color = Color.Red,
					ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line,
					BorderWidth = 2,
				};
				// With a base-10 logarithmic axis, custom label positions are given in log10
				// space, which is why AddLogarithmicLabel takes logarithms of its bounds.
				chartArea.AxisX.IsLogarithmic = true;
				chartArea.AxisX.LogarithmBase = 10;
				chartArea.AxisX.CustomLabels.Add(AddLogarithmicLabel(250));
				chartArea.AxisX.CustomLabels.Add(AddLogarithmicLabel(500));
				chartArea.AxisX.CustomLabels.Add(AddLogarithmicLabel(1000));
				chartArea.AxisX.CustomLabels.Add(AddLogarithmicLabel(1500));
				chartArea.AxisX.CustomLabels.Add(AddLogarithmicLabel(2000));
				chartArea.AxisX.CustomLabels.Add(AddLogarithmicLabel(3000));
				chartArea.AxisX.CustomLabels.Add(AddLogarithmicLabel(4000));
				chartArea.AxisX.CustomLabels.Add(AddLogarithmicLabel(6000));
				chartArea.AxisX.CustomLabels.Add(AddLogarithmicLabel(8000));

				// The axis runs from 250 to 8001 Hz, so a point at 8000 lies inside the range. The
				// title reads kHz because the custom labels show the frequency divided by 1000.
				chartArea.AxisX.Minimum = 250;
				chartArea.AxisX.Maximum = 8001;
				chartArea.AxisX.Title = "kHz";
				chartArea.AxisX.TitleAlignment = StringAlignment.Far;
				// The Y axis is reversed, as on an audiogram: -10 dB is drawn at the top and 100
				// dB at the bottom, with a grid line every 10 dB.
				chartArea.AxisY.IsReversed = true;
				chartArea.AxisY.Minimum = -10;
				chartArea.AxisY.Maximum = 100;
                chartArea.AxisY.Title = "dB/HL";
				chartArea.AxisY.Interval = 10;
				// Each strip starts at IntervalOffset and spans StripWidth dB. The three bands are
				// pale green from -10 to 20, peach from 20 to 40, and grey from 40 to 100.
				chartArea.AxisY.StripLines.Add(new System.Windows.Forms.DataVisualization.Charting.StripLine
				{
					StripWidth = 30,
					IntervalOffset = -10,
					BackColor = Color.PaleGreen,
				});
				chartArea.AxisY.StripLines.Add(new System.Windows.Forms.DataVisualization.Charting.StripLine
				{
					StripWidth = 20,
					IntervalOffset = 20,
					BackColor = Color.PeachPuff,
				});
				chartArea.AxisY.StripLines.Add(new System.Windows.Forms.DataVisualization.Charting.StripLine
				{
					StripWidth = 60,
					IntervalOffset = 40,
					BackColor = Color.Gainsboro,
				});

                foreach (var ap in testInformation.ThresholdFrequencyPointList)
				{
					var uniqueImage = string.Empty;

					System.Windows.Forms.DataVisualization.Charting.Series targetSeries;
					// Every ear code other than LeftEar, including BothEars or an unknown one, goes to the
					// right-ear series.
					if (ap.EarCode == DeviceEarCode.LeftEar)
					{
						switch (ap.ThresholdTypes)
						{
							case AssrThresholdTypes.Worsethan:
								uniqueImage = "Threshold_v_blue";
								break;
							case AssrThresholdTypes.BetterEqual:
								uniqueImage = "AssrBlueSquareArr";
								break;
							default:
								uniqueImage = "AssrBlueSquare";
								break;
						}
						targetSeries = seriesLeft;
					}
					else
					{
						switch (ap.ThresholdTypes)
						{
							case AssrThresholdTypes.Worsethan:
								uniqueImage = "Threshold_v_red";
								break;
							case AssrThresholdTypes.BetterEqual:
								uniqueImage = "AssrRedSquareArr";
								break;
							default:
								uniqueImage = "AssrRedSquare";
								break;
						}
						targetSeries = seriesRight;
					}

                    // X is the frequency in Hz and Y the level. The marker is found by name in the
                    // chart's image collection, so InitializeAssrAdaptiveChart must have added
                    // that name first.
                    var dataPoint = new System.Windows.Forms.DataVisualization.Charting.DataPoint(ap.Frequency, ap.Level)
					{
						MarkerImage = adaptiveChart.Images[uniqueImage].Name,
					};

					targetSeries.Points.Add(dataPoint);
				}

				// Both series are always filled, but earToShow decides which ones reach the chart,
				// and only the points of added series are counted. An earToShow other than
				// LeftEar, RightEar or BothEars adds no series.
				var pointsCount = 0;
				if (earToShow == AudiologyTest.DeviceEarCode.LeftEar || earToShow == AudiologyTest.DeviceEarCode.BothEars)
				{
					adaptiveChart.Series.Add(seriesLeft);
					pointsCount += seriesLeft.Points.Count;
				}
				if (earToShow == AudiologyTest.DeviceEarCode.RightEar || earToShow == AudiologyTest.DeviceEarCode.BothEars)
				{
					adaptiveChart.Series.Add(seriesRight);
					pointsCount += seriesRight.Points.Count;
				}

				// When no shown series has points, an unstyled single-point series at 1500 Hz, -10
				// dB is added instead, so the chart still has one series with data.
				if (pointsCount == 0)
				{
					var series = new System.Windows.Forms.DataVisualization.Charting.Series
					{
						ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line,
					};
					series.Points.AddXY(1500, -10);
					adaptiveChart.Series.Add(series);
				}
			}
		}

        /// <summary>
        /// Adding images to chart images collection.
        /// </summary>
        /// <param name="name">Image name.</param>
        public static System.Windows.Forms.DataVisualization.Charting.NamedImage AddingImagesToChart(string name)
        {
            // GetObject returns an object, and the `as` cast yields a null Image when the key is
            // missing or names something that is not an Image. The name is still set to the key
            // either way.
            var result = new System.Windows.Forms.DataVisualization.Charting.NamedImage()
            {
                Image = ComponentResourceManagementBase<AppResources>.Instance.ResourceManager.GetObject(name) as Image,
                Name = name
            };
            return result;
        }

	    #region AssrDetailGrid

		/// <summary>
		/// Adds one editor row per detail value, each bound by FieldName to a property of whatever
		/// record the grid is given. Number formats and units are applied through custom format
		/// strings rather than editors.
		/// </summary>
		internal static void InitializeAssrDetailGrid(DevExpress.XtraVerticalGrid.VGridControl gridControl, AssrTestInformation testDetail = null)
		{
			System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(gridControl != null);

			// Editable false blocks editing, while Enabled true without the disabled-state painter
			// keeps the rows drawn normally and still scrollable.
			gridControl.UseDisabledStatePainter = false;
			gridControl.OptionsBehavior.Editable = false;
			gridControl.Enabled = true;

			var rowEar = new EditorRow();
			rowEar.Properties.Caption = PathTestResources.Common_Ear;
			rowEar.Properties.FieldName = GridColumnFieldNameEar;
			rowEar.Appearance.Options.UseTextOptions = true;
			rowEar.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
			gridControl.Rows.Add(rowEar);

			var rowFrequency = new EditorRow();
			rowFrequency.Properties.Caption = PathTestResources.Common_Frequency;
            rowFrequency.Properties.FieldName = "Frequency";
            rowFrequency.Properties.Format.FormatType = FormatType.Custom;
			// A custom format inserts the raw value, so a frequency of 1000 reads "1000 Hz".
			rowFrequency.Properties.Format.FormatString = "{0} Hz";
			gridControl.Rows.Add(rowFrequency);

			var isQuickAssr = false;
			if (testDetail != null)
			{
				isQuickAssr = testDetail.IsQuickAssr && (!testDetail.EhlOffset.HasValue || testDetail.EhlOffset == 10);
			}

            // The same eHL-or-nHL rule as the fixed-mode grid applies here, but with literal
            // format strings, so a level of 40 reads "40 dB eHL" or "40 dB nHL".
            var localized = isQuickAssr ? "{0} dB eHL" : "{0} dB nHL";

			var rowAssrLevel = new EditorRow();
			rowAssrLevel.Properties.Caption = PathTestResources.Common_Level;
			rowAssrLevel.Properties.FieldName = GridColumnAssrLevelFieldName;
			rowAssrLevel.Properties.Format.FormatType = FormatType.Custom;
			rowAssrLevel.Properties.Format.FormatString = localized;
			gridControl.Rows.Add(rowAssrLevel);

			var rowThresholdDeviceTestResult = new EditorRow();
			rowThresholdDeviceTestResult.Properties.Caption = PathTestResources.Common_Result;
			rowThresholdDeviceTestResult.Properties.FieldName = "DeviceTestResultName";
			rowThresholdDeviceTestResult.Appearance.Options.UseTextOptions = true;
			rowThresholdDeviceTestResult.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
			gridControl.Rows.Add(rowThresholdDeviceTestResult);

            var rowFinishedAtTimeStamp = new EditorRow();
            rowFinishedAtTimeStamp.Properties.Caption = QuareVel.Properties.PathTestResources.Assr_FinishedAtTimeStamp;
            rowFinishedAtTimeStamp.Properties.FieldName = "FinishedAt";
            rowFinishedAtTimeStamp.Properties.Format.FormatType = FormatType.Custom;
			// "{0:0.0}" rounds to one decimal, so a value of 12.345 reads "12.3 s"; the amplitude
			// and impedance rows below use the same pattern.
			rowFinishedAtTimeStamp.Properties.Format.FormatString = "{0:0.0} s";
            gridControl.Rows.Add(rowFinishedAtTimeStamp);

			var rowResponse = new EditorRow();
			rowResponse.Properties.Caption = PathTestResources.Common_Response;
			rowResponse.Properties.FieldName = "SignalAmplitude";
            rowResponse.Properties.Format.FormatType = FormatType.Custom;
			rowResponse.Properties.Format.FormatString = "{0:0.0} nV";
			gridControl.Rows.Add(rowResponse);

			var rowNoise = new EditorRow();
			rowNoise.Properties.Caption = PathTestResources.Common_Noise;
			rowNoise.Properties.FieldName = "NoiseAmplitude";
            rowNoise.Properties.Format.FormatType = FormatType.Custom;
			rowNoise.Properties.Format.FormatString = "{0:0.0} nV";
			gridControl.Rows.Add(rowNoise);

			var rowImpedance1 = new EditorRow();
			rowImpedance1.Properties.Caption = PathTestResources.Common_Impedance1;
			// The first impedance row is bound to Impedance0EndInKOhm and the second to
			// Impedance1EndInKOhm, so the captions count from 1 while the fields count from 0.
			rowImpedance1.Properties.FieldName = "Impedance0EndInKOhm";
            rowImpedance1.Properties.Format.FormatType = FormatType.Custom;
			rowImpedance1.Properties.Format.FormatString = "{0:0.0} kΩ";
			gridControl.Rows.Add(rowImpedance1);

			var rowImpedance2 = new EditorRow();
			rowImpedance2.Properties.Caption = PathTestResources.Common_Impedance2;
			rowImpedance2.Properties.FieldName = "Impedance1EndInKOhm";
            rowImpedance2.Properties.Format.FormatType = FormatType.Custom;
			rowImpedance2.Properties.Format.FormatString = "{0:0.0} kΩ";
			gridControl.Rows.Add(rowImpedance2);

			// Only the horizontal scroll bar is allowed on the vertical grid.
			gridControl.ScrollVisibility = DevExpress.XtraVerticalGrid.ScrollVisibility.Horizontal;
		}

		#endregion

		#region Compliance screen


		/// <summary>
		/// Updates the ASSR detail chart.
		/// </summary>
		/// <param name="assrDetailChart"></param>
		/// <param name="assrSetting"></param>
		/// <param name="assrPoint"></param>
		public static void UpdateAssrDetailChart(System.Windows.Forms.DataVisualization.Charting.Chart assrDetailChart, AssrSetting assrSetting, AssrPoint assrPoint)
		{
			System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(assrDetailChart != null);

			// A missing point, a missing setting or a zero Timeout hides the chart and returns
			// before any clearing, so the hidden chart keeps its old series.
			if (assrPoint == null || assrSetting == null || assrSetting.Timeout == 0)
			{
				assrDetailChart.Visible = false;
				return;
			}

			assrDetailChart.Visible = true;
			assrDetailChart.Series.Clear();
			assrDetailChart.Annotations.Clear();

			// The chart area is looked up by a fixed name. If it is absent the chart stays visible
			// but empty, since series and annotations were cleared above.
			var chartArea = assrDetailChart.ChartAreas.FindByName("_assrDetailChartArea");
			if (chartArea == null)
			{
				return;
			}

			// An empty or missing critical curve switches to the same 0–10 callout placeholder
			// used by the threshold chart.
			if (assrPoint == null || assrPoint.CriticalCurve == null || !assrPoint.CriticalCurve.Any())
			{
				chartArea.AxisX.IsLogarithmic = false;
				chartArea.AxisX.Minimum = 0;
				chartArea.AxisX.Maximum = 10;
				chartArea.AxisY.Minimum = 0;
				chartArea.AxisY.Maximum = 10;
				assrDetailChart.Annotations.Add(new System.Windows.Forms.DataVisualization.Charting.CalloutAnnotation
				{
					AxisX = chartArea.AxisX,
					AxisY = chartArea.AxisY,
					IsSizeAlwaysRelative = false,
					CalloutStyle = System.Windows.Forms.DataVisualization.Charting.CalloutStyle.Rectangle,
					BackColor = Color.WhiteSmoke,
					Y = 3,
					X = 4,
					Height = 4,
					Width = 3,
					Text = "No ASSR details available",
					Alignment = ContentAlignment.MiddleCenter,
				});
				return;
			}

			// Initialize series
			var seriesCriticalCurve = new System.Windows.Forms.DataVisualization.Charting.Series
			{
				Color = assrPoint.EarCode == DeviceEarCode.LeftEar ? Color.Blue : Color.Red,
				ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line,
				BorderWidth = 1,
			};

			// The time span is MaxTime truncated to whole seconds when it exceeds 1, otherwise the
			// configured Timeout. For example, a MaxTime of 45.7 gives 45, and a MaxTime of 0.5
			// falls back to the Timeout.
			var seconds = assrPoint.MaxTime > 1 ? (int)assrPoint.MaxTime : assrSetting.Timeout;

			// Determine chart range
			chartArea.AxisX.Minimum = 0;
			chartArea.AxisX.Maximum = seconds;
			chartArea.AxisX.Title = "s";
			chartArea.AxisX.TitleAlignment = StringAlignment.Far;
			chartArea.AxisX.MajorGrid.Enabled = false;
			chartArea.AxisX.MinorGrid.Enabled = false;

			chartArea.AxisY.Minimum = 0;
			chartArea.AxisY.Maximum = 100;
			chartArea.AxisY.MajorGrid.Enabled = false;
			chartArea.AxisY.MinorGrid.Enabled = false;
			// The Y range is fixed at 0–100 with its labels hidden, so only the shape of the curve
			// is shown.
			chartArea.AxisY.LabelStyle.Enabled = false;
			
			// Add points to critical curve series
			for (var i = 0; i < assrPoint.CriticalCurve.Length; i++)
			{
				// A value of 255 ends the curve, and any samples after it are ignored.
				if (assrPoint.CriticalCurve[i] == 255)
				{
					break;
				}

				// Sample i is placed at (i + 1)/120 of the time span. With 60 s, i = 0 lands at
				// 0.5 s and i = 119 at 60 s; samples past index 119 fall beyond AxisX.Maximum.
				var x = ((i + 1) / Convert.ToDouble(120)) * seconds;
				seriesCriticalCurve.Points.AddXY(x, assrPoint.CriticalCurve[i]);
			}

			// When the first sample is already 255, the series gets a single point at (0, 0) so
			// that it still has data.
			if (seriesCriticalCurve.Points.Count == 0)
			{
				seriesCriticalCurve.Points.AddXY(0, 0);
			}

			// Add series to the chart.
			if (seriesCriticalCurve.Points.Count > 0)
			{
				assrDetailChart.Series.Add(seriesCriticalCurve);
			}
		}

		#endregion

		#region Helpers

		/// <summary>
		/// The label spans from half to double the frequency in log10 space, so it is centred on
		/// the value. For 1000 it spans log10(500) ≈ 2.70 to log10(2000) ≈ 3.30 and reads "1".
		/// GridTickTypes.All draws a tick mark and a grid line at the label.
		/// </summary>
		private static System.Windows.Forms.DataVisualization.Charting.CustomLabel AddLogarithmicLabel(double value)
		{
			return new System.Windows.Forms.DataVisualization.Charting.CustomLabel(Math.Log10(value/2), Math.Log10(value*2), (value/1000).ToString(), 0, System.Windows.Forms.DataVisualization.Charting.LabelMarkStyle.LineSideMark, System.Windows.Forms.DataVisualization.Charting.GridTickTypes.All);
		}

		private static string GetFrequencyColumnHeader(int frequency)
		{
			// Below 1000 the whole number is kept with the Hz suffix; otherwise it is divided by
			// 1000 as a double. For example, 500 gives "500 Hz", 1500 gives "1.5 kHz" and 2000
			// gives "2 kHz", formatted with the current culture.
			var frequencyUnit = frequency < 1000 ? frequency : frequency / 1000d;
            var suffix = (frequency < 1000) ? GridColumnFrequencyFieldNameSuffix : "kHz";
            return string.Format("{0} {1}", frequencyUnit, suffix);
		}

		#endregion

		#region DetailTable

		/// <summary>
		/// Creates a XrDetail table for printing.
		/// </summary>
		/// <param name="ear"></param>
		/// <param name="testDetail"></param>
		/// <param name="font"></param>
		/// <returns></returns>
		public static XRTable CreateDetailXrTable(DeviceEarCode? ear, AssrTestInformation testDetail, Font font)
		{
          // Any missing argument, or a test with no points, gives null rather than a table, so
          // callers have to handle a null result.
          if (!ear.HasValue
            || testDetail == null
            || testDetail.AssrPointList == null
            || !testDetail.AssrPointList.Any()
            || font == null)
          {
              return null;
          }
          // Only a single ear is accepted. BothEars and codes that name no ear throw, while a missing argument
          // earlier returns null.
          if (ear == AudiologyTest.DeviceEarCode.BothEars || !Enum.IsDefined(typeof(AudiologyTest.DeviceEarCode), ear.Value))
          {
              throw QuareVel.Exception.ExceptionFactory.Instance.CreateException<ArgumentOutOfRangeException>();
          }

			// Points of one ear are matched by comparing the int Ear to the cast ear code, then
			// sorted by level and then by frequency. GroupBy below keeps this order, so levels
			// come out ascending.
			var assrPoints =
					testDetail.AssrPointList.Where(ap => ap.Ear == (int)ear.Value)
					.OrderBy(ap => ap.Level)
					.ThenBy(ap => ap.Frequency)
					.ToList();
			if (assrPoints == null || !assrPoints.Any())
			{
				return null;
			}

			// This query is deferred, so it is recomputed each time it is counted or looped over
			// below, always giving the distinct frequencies in ascending order.
			var columns = assrPoints
				.Select(ap => ap.Frequency)
				.OrderBy(ap => ap)
				.Distinct();

			var columnWidthFormatX = 40f;
			var columnWidthLevel = 15f;
			var fontSizeHeader = 7f;
			var fontsizeCell = 8f;

			var shareTextColor = Color.Black;

			// With more than three frequencies the first column widens from 40 to 50 and the
			// header font shrinks from 7 to 5. Only the unit cell uses the header font, since the
			// frequency headers use the cell font.
			if (columns.Count() > 3)
			{
				fontSizeHeader = 5f;
				columnWidthFormatX = 50f;
			}

			var fontTableHeader = new Font(font.FontFamily, fontSizeHeader, FontStyle.Regular);
			var fontTableCell = new Font(font.FontFamily, fontsizeCell, FontStyle.Regular);

			var resultTable = new XRTable();

			// Maps each level to a map from frequency to the response, noise and impedance cells
			// of that point.
			var dictionaryResults = new Dictionary<int, Dictionary<int, Tuple<XRTableCell, XRTableCell, XRTableCell>>>();
			var assrPointsGroupByFormatX = assrPoints
				.GroupBy(l => l.Level);
			

			foreach (var gLevel in assrPointsGroupByFormatX)
			{

				var dicXrTableCellsByFrequency = new Dictionary<int, Tuple<XRTableCell, XRTableCell, XRTableCell>>();
				foreach (var assrPoint in gLevel)
				{
					// Pass results are black on pale green; any other result code, Fail or
					// Untested alike, is white on light coral.
					var responseAmplitudeCell = new XRTableCell { Text = $"{assrPoint.SignalAmplitude}", TextAlignment = TextAlignment.MiddleCenter, Font = fontTableCell, ForeColor = assrPoint.DeviceTestResult == (int)DeviceTestResultCode.Pass ? Color.Black : Color.White, BackColor = assrPoint.DeviceTestResult == (int)DeviceTestResultCode.Pass ? Color.PaleGreen : Color.LightCoral};
					var noiseAmplitudeCell = new XRTableCell { Text = $"{assrPoint.NoiseAmplitude}", TextAlignment = TextAlignment.MiddleCenter, Font = fontTableCell, ForeColor = assrPoint.DeviceTestResult == (int)DeviceTestResultCode.Pass ? Color.Black : Color.White, BackColor = assrPoint.DeviceTestResult == (int)DeviceTestResultCode.Pass ? Color.PaleGreen : Color.LightCoral};
					// N0 rounds each impedance to a whole number, so 4.6 and 12.2 read "5 / 12".
					var impedanceCell = new XRTableCell { Text = $"{assrPoint.Impedance0EndInKOhm:N0} / {assrPoint.Impedance1EndInKOhm:N0}", TextAlignment = TextAlignment.MiddleCenter, Font = fontTableCell, ForeColor = assrPoint.DeviceTestResult == (int)DeviceTestResultCode.Pass ? Color.Black : Color.White, BackColor = assrPoint.DeviceTestResult == (int)DeviceTestResultCode.Pass ? Color.PaleGreen : Color.LightCoral};

					// Dictionary.Add throws an ArgumentException if two points of the same ear and
					// level share a frequency.
					dicXrTableCellsByFrequency.Add(assrPoint.Frequency, new Tuple<XRTableCell, XRTableCell, XRTableCell>(responseAmplitudeCell, noiseAmplitudeCell, impedanceCell));
				}

		var level = gLevel.Key;
				if (!dictionaryResults.ContainsKey(level))
				{
					dictionaryResults.Add(level, dicXrTableCellsByFrequency);
				}
			}



			var xrTableCellsDetailColumns = new List<XRTableCell>();

			// The same eHL-or-nHL rule as the grids picks the unit text for the header's first
			// cell.
			var dblocalized = testDetail.IsQuickAssr && (!testDetail.EhlOffset.HasValue || testDetail.EhlOffset == 10)
				? AppResources.Common_Abrevation_dBeHL_Hz
				: AppResources.Common_Abrevation_dBnHL_Hz;

			var cellDB = new XRTableCell { Text = dblocalized, Font = fontTableHeader, TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter, WidthF = columnWidthFormatX };
			xrTableCellsDetailColumns.Add(cellDB);

			// The header row is the unit cell, a 10-wide spacer, and then one cell per frequency
			// in the same ascending order used by the data rows.
			var spaceCellDB = new XRTableCell { WidthF = 10 };
			xrTableCellsDetailColumns.Add(spaceCellDB);
			foreach (var frequency in columns)
			{
				var headerCell = new XRTableCell { Text = GlobalTestHelper.GetFrequencyText(frequency, true), TextAlignment = TextAlignment.MiddleCenter, Font = fontTableCell };
				xrTableCellsDetailColumns.Add(headerCell);
			}

			var columnRow = new XRTableRow();
			resultTable.Rows.Add(columnRow);
			columnRow.Cells.AddRange(xrTableCellsDetailColumns.ToArray());

			columnRow.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
			columnRow.BorderColor = shareTextColor;

			// Each level produces three rows. The first holds the level, the response label and
			// the response cells; the second a blank cell, the noise label and the noise cells;
			// the third a blank cell, the impedance label and the impedance cells, closed by a
			// bottom border.
			foreach (var responsesByLevel in dictionaryResults)
			{
				var xrTableCellsLevelRow = new List<XRTableCell>();
				var xrTableCellsResponseRow = new List<XRTableCell>();
				var xrTableCellsNoiseRow = new List<XRTableCell>();

				var level = responsesByLevel.Key;
				var cellDBLevel = new XRTableCell { Text = $"{level}", TextAlignment = TextAlignment.MiddleCenter, Font = fontTableCell, WidthF = columnWidthFormatX };
				xrTableCellsLevelRow.Add(cellDBLevel);

				var cellResponse = new XRTableCell { Text = AppResources.Common_Abreviation_ResponseAmplitude, TextAlignment = TextAlignment.MiddleCenter, Font = fontTableCell, WidthF = columnWidthLevel };
				xrTableCellsLevelRow.Add(cellResponse);

				var spaceCellResponse = new XRTableCell { WidthF = columnWidthFormatX };
				xrTableCellsResponseRow.Add(spaceCellResponse);

				var cellNoise = new XRTableCell { Text = AppResources.Common_Abreviation_NoiseAmplitude, TextAlignment = TextAlignment.MiddleCenter, Font = fontTableCell, WidthF = columnWidthLevel };
				xrTableCellsResponseRow.Add(cellNoise);

				var spaceCellNoise = new XRTableCell { WidthF = columnWidthFormatX };
				xrTableCellsNoiseRow.Add(spaceCellNoise);

				var cellImpedance = new XRTableCell { Text = AppResources.Common_Abrevation_Impedance, TextAlignment = TextAlignment.MiddleCenter, Font = fontTableCell, WidthF = columnWidthLevel };
				xrTableCellsNoiseRow.Add(cellImpedance);

				foreach (var frequency in columns)
				{
					var responseAmplitudeTuple = new Tuple<XRTableCell, XRTableCell, XRTableCell>(null, null, null);
					// A frequency with no point at this level gets three empty cells, so later
					// columns stay aligned with their headers.
					var isResponseForFrequencyDefined = responsesByLevel.Value.TryGetValue(frequency, out responseAmplitudeTuple);

					if (isResponseForFrequencyDefined)
					{
						xrTableCellsLevelRow.Add(responseAmplitudeTuple.Item1);
						xrTableCellsResponseRow.Add(responseAmplitudeTuple.Item2);
						xrTableCellsNoiseRow.Add(responseAmplitudeTuple.Item3);
					}
					else
					{
						xrTableCellsLevelRow.Add(new XRTableCell());
						xrTableCellsResponseRow.Add(new XRTableCell());
						xrTableCellsNoiseRow.Add(new XRTableCell());
					}
				}

				var xrTableRow = new XRTableRow();
				xrTableRow.Cells.AddRange(xrTableCellsLevelRow.ToArray());
				resultTable.Rows.Add(xrTableRow);

				var xrTableRowResposne = new XRTableRow();
				xrTableRowResposne.Cells.AddRange(xrTableCellsResponseRow.ToArray());
				resultTable.Rows.Add(xrTableRowResposne);

				var xrTableRowNoise = new XRTableRow();
				xrTableRowNoise.Cells.AddRange(xrTableCellsNoiseRow.ToArray());

				xrTableRowNoise.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
				xrTableRowNoise.BorderColor = shareTextColor;

				resultTable.Rows.Add(xrTableRowNoise);
			}

			return resultTable;
		}

		/// <summary>
		/// Builds a three-row italic legend, one row each for response, residual noise and
		/// impedance, at 8 pt in the family of the given font.
		/// </summary>
		public static XRTable CreateDetailLegendTable(Font font)
		{
			var legendTable = new XRTable();
			legendTable.Font = new Font(font.FontFamily, 8f, FontStyle.Italic);

			var responseRow = new XRTableRow();
			responseRow.Cells.Add(new XRTableCell { Text = AppResources.Assr_Legend_ResponseAmplitude });

			var noiseRow = new XRTableRow();
			noiseRow.Cells.Add(new XRTableCell { Text = AppResources.Assr_Legend_ResidualNoise });

			var impedanceRow = new XRTableRow();
			impedanceRow.Cells.Add(new XRTableCell { Text = AppResources.Assr_Legend_Impedance_1_2 });

			legendTable.Rows.AddRange(new[] { responseRow, noiseRow, impedanceRow });
			return legendTable;
		}


		/// <summary>
		/// Puts the same three legend texts into one row, joined by ", ".
		/// </summary>
		public static XRTable CreateDetailLegendTableOneRow(Font font)
		{
			var legendTable = new XRTable();
			legendTable.Font = new Font(font.FontFamily, 8f, FontStyle.Italic);

			var responseRow = new XRTableRow();
			responseRow.Cells.Add(new XRTableCell { Text = $"{AppResources.Assr_Legend_ResponseAmplitude}, {AppResources.Assr_Legend_ResidualNoise}, {AppResources.Assr_Legend_Impedance_1_2}" });

			legendTable.Rows.AddRange(new[] { responseRow});
			return legendTable;
		}

		/// <summary>
		/// For two distinct rates the result reads like "Rate: Auto (80 - 90)" with the formatted
		/// texts. For a single rate its text is appended right after the colon with no added space.
		/// With no rates the result is an empty string.
		/// </summary>
		public static string GetTestParameterSummary(List<AssrPoint> assrPoints)
		{
			var testParameters = GetTestParameters(assrPoints);
			if (testParameters == null || !testParameters.Any())
			{
				return string.Empty;
			}

			// "Rate: Auto (xx – xx)"

			var sb = new System.Text.StringBuilder();
			var separator = string.Empty;

			sb.Append("Rate:");
			// GetTestParameters returns at most two entries, the minimum and the maximum, so this
			// branch writes exactly one separator.
			if (testParameters.Count() > 1)
			{
				sb.Append(" Auto (");
				foreach (var parameter in testParameters)
				{
					sb.AppendFormat("{0}{1}", separator, parameter);
					separator = " - ";
				}
				sb.Append(")");
			}
			else
			{
				sb.AppendFormat("{0}{1}", separator, testParameters.First());
			}

			return sb.ToString();
		}

		/// <summary>
		/// Projecting to an anonymous type lets Distinct compare by value, so repeated rates count
		/// once. For example, Fmod values 8000, 9000 and 8000 give rates 80 and 90, and the method
		/// returns the texts for 80 and 90.
		/// </summary>
		internal static IEnumerable<string> GetTestParameters(List<AssrPoint> assrPoints)
		{
			var parameters = new List<string>();

			var singleTestSettings = GetSingleAssrTestSettings(assrPoints).Select(ts => new { ts.Item2 });
			singleTestSettings = singleTestSettings.Distinct();
			// The sequence is never null here; it is empty when the list is null, empty or holds
			// only null points.
			if (singleTestSettings == null || !singleTestSettings.Any())
			{
				return parameters;
			}

			var minFrequency = singleTestSettings.Min(ts => ts.Item2);
			var maxFrequency = singleTestSettings.Max(ts => ts.Item2);

			if (singleTestSettings.Count() > 1)
			{
				parameters.Add(GlobalTestHelper.GetFrequencyText(minFrequency, false));
				parameters.Add(GlobalTestHelper.GetFrequencyText(maxFrequency, false));
			}
			else
			{
                parameters.Add(GlobalTestHelper.GetFrequencyText(minFrequency, false));
			}

			return parameters;
		}

		/// <summary>
		/// Returns the single test stimulus rate configurations of the ASSR response.
		/// </summary>
		/// <param name="assrPoints"></param>
		/// <returns>Level (dB) and Frequency (Hz).</returns>
		internal static IEnumerable<Tuple<int, int>> GetSingleAssrTestSettings(List<AssrPoint> assrPoints)
		{
			// Pairs each point's Level with its rate from TryGetAssrFrequency. Null entries in the
			// list are skipped because that method returns false for them.
			var testSettings = new List<Tuple<int, int>>();

			if (assrPoints == null || !assrPoints.Any())
			{
				return testSettings;
			}
			foreach (var assrPoint in assrPoints)
			{
				var frequency = 0;
				var isFrequencyDefined = TryGetAssrFrequency(assrPoint, out frequency);
				if (isFrequencyDefined)
				{
				  	testSettings.Add(new Tuple<int, int>(assrPoint.Level, frequency));
				}
			}

			return testSettings;
		}

		/// <summary>
		/// Tries to return an assr frequency value
		/// </summary>
		/// <param name="assrPoint"></param>
		/// <param name="assrFrequency"></param>
		/// <returns></returns>
		internal static bool TryGetAssrFrequency(AssrPoint assrPoint, out int assrFrequency)
		{
			assrFrequency = 0;

			if (assrPoint == null)
			{
				return false;
			}
			// Integer division truncates, so an Fmod of 9050 gives 90 and anything below 100 gives
			// 0.
			assrFrequency = assrPoint.Fmod / 100;
			return true;
		}
		#endregion

	}
}
