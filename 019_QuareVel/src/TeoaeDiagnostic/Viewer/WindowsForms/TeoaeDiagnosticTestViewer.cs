/*
 * Shows one TEOAE diagnostic test record as a docked control with four tabs: the result page built
 * in the designer, plus calibration, settings and comment viewers that the constructors create and
 * dock into their pages. The view-model constructor subscribes to PropertyChanged, and each change
 * of TestEntity runs UpdateTestDetails, which fills the ear icons, the artefact and stability
 * percentages, the result text and icon, both charts, the calibration chart and the settings
 * viewer. The two static chart methods each clear their chart, look up the chart area by the name
 * given in the designer, and then either draw a no-data callout or rebuild all series and
 * annotations from the record. The stacked chart shows signal and noise for five bands, averaged
 * from FFT bins or taken from ready band values in records of version 14 or later. The wave chart
 * draws two scaled halves of GraphList over a fixed band and a baseline.
 */
namespace QuareVel.TeoaeDiagnostic.Viewer.WindowsForms
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.Contracts;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;

    using QuareVel;
    using QuareVel.AudiologyTest;
    using QuareVel.PatientManagement;
    using QuareVel.PatientManagement.ViewModel;
    using QuareVel.Properties;
    using QuareVel.TeoaeDiagnostic.PersistenceLayer;
    using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;

    using TeoaeCalibrationViewer = global::AudiologyTest.Viewer.WindowsForms.TeoaeCalibrationViewer.TeoaeCalibrationViewer;

    /// <summary>
    /// Viewer UI for <see cref="TeoaeDiagnosticTestInformation"/>.
    /// </summary>
    [ToolboxItem(false)]
    public sealed partial class TeoaeDiagnosticTestViewer : global::AudiologyTest.Viewer.WindowsForms.TestDetailViewerBase
    {
        #region Fields
        /// <summary>
        /// The view model of the test.
        /// </summary>
        private readonly TestViewModel<TeoaeDiagnosticTestInformation, ITeoaeDiagnosticTestInformationContext> _viewModel;

        /// <summary>
        /// Viewer for <see cref="TestSettingBase"/>
        /// </summary>
        private readonly global::AudiologyTest.Viewer.WindowsForms.TestSettingViewer _testSettingViewer;

        /// <summary>
        /// Viewer for calibration.
        /// </summary>
        private readonly TeoaeCalibrationViewer _calibrationViewer;

        /// <summary>
        /// Viewer for comments.
        /// </summary>
        private readonly global::AudiologyTest.Viewer.WindowsForms.TestCommentViewer.TestCommentViewer _testCommentViewer;
        #endregion

        #region Methods        
        /// <summary>
        /// Initializes a new instance of the <see cref="TeoaeDiagnosticTestViewer"/> class.
        /// </summary>
        public TeoaeDiagnosticTestViewer()
        {
            // InitializeComponent must run first, because the tab pages and image editors used
            // below are created there and the rest of the constructor adds to them.
            this.InitializeComponent();

            // init setting viewer
            _testSettingViewer = new global::AudiologyTest.Viewer.WindowsForms.TestSettingViewer();

            // add viewer into page.
            _testSettingViewer.Dock = DockStyle.Fill;
            // The settings viewer fills the additional-information tab; UpdateTestDetails fills it
            // later through ApplyTestInformation.
            this.tabAdditionalTestInformation.Controls.Add(_testSettingViewer);

            // calibration viewer
            _calibrationViewer = new TeoaeCalibrationViewer();
            _calibrationViewer.Dock = DockStyle.Fill;
            // The calibration viewer fills the calibration tab and is redrawn by
            // UpdateProbeCalibrationChart for each record.
            this.tabCalibration.Controls.Add(_calibrationViewer);

            this.Dock = DockStyle.Fill;
            this.AutoScroll = true;
            // With AutoScroll on and the scroll minimum set to the control's MinimumSize, scroll
            // bars appear instead of the layout shrinking once the host is smaller than that size.
            this.AutoScrollMinSize = MinimumSize;
            // The right-ear picture goes into _rightEarImage and the left one into _leftEarImage;
            // UpdateTestDetails later makes each one visible according to the record's side.
            this._rightEarImage.Image = global::QuareVel.Properties.AppResources.Right_Ear;
            this._leftEarImage.Image = global::QuareVel.Properties.AppResources.Left_Ear;

            // disable default context menu of ear-image.
            // because default context does'n have any item.
            var contextMenu = new ContextMenu();
            // Both editors share one empty ContextMenu, which takes the place of the editor's own
            // menu, so right-clicking an ear image shows no entries.
            _rightEarImage.Properties.ContextMenu = contextMenu;
            _leftEarImage.Properties.ContextMenu = contextMenu;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TeoaeDiagnosticTestViewer"/> class.
        /// </summary>
        /// <param name="viewModel"> 
        /// <see cref="TestViewModel{TTestInformation,TContext}"/> 
        /// of <see cref="TeoaeDiagnosticTestInformation"/>. </param>
        public TeoaeDiagnosticTestViewer(ITestViewModel viewModel)
            : this()
        {
            // Code contracts reject a null view model with ArgumentNullException, and a view model
            // of another test type with InvalidOperationException, before the field is set.
            Contract.Requires<ArgumentNullException>(viewModel != null, "viewModel != null");
            Contract.Requires<InvalidOperationException>(viewModel is TestViewModel<TeoaeDiagnosticTestInformation, ITeoaeDiagnosticTestInformationContext>, "viewModel is TestViewModel<TeoaeDiagnosticTestInformation, ITeoaeDiagnosticTestInformationContext>");

            // The as-cast gives null for any other type; the null check below then skips both the
            // subscription and the comment viewer.
            this._viewModel = viewModel as TestViewModel<TeoaeDiagnosticTestInformation, ITeoaeDiagnosticTestInformationContext>;
            if (this._viewModel != null)
            {
                // This subscription is the only route by which a record reaches UpdateTestDetails,
                // so an instance made by the parameterless constructor alone never displays data.
                this._viewModel.PropertyChanged += this.OnTestViewModelPropertyChanged;

                // viewer for comments
                _testCommentViewer = new global::AudiologyTest.Viewer.WindowsForms.TestCommentViewer.TestCommentViewer(_viewModel);

                // add viewer into tab-page
                _testCommentViewer.Dock = DockStyle.Fill;
                // The comment viewer needs the view model, so the comments tab stays empty for
                // instances made by the parameterless constructor.
                this.tabComments.Controls.Add(_testCommentViewer);
            }
        }

        /// <summary>
        /// On "TestEntity" peoperty changed
        /// </summary>
        /// <param name="sender"> The sender. </param>
        /// <param name="e"> The event arguments. </param>
        private void OnTestViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the TestEntity property triggers a redraw; any other property name, or null
            // event arguments, is ignored.
            if (e != null && e.PropertyName == "TestEntity")
            {
                // The record is read from the stored view model, not from sender, so the display
                // always follows _viewModel.TestEntity.
                this.UpdateTestDetails(_viewModel.TestEntity);
            }
        }

        /// <summary>
        /// Update the test details for displaying.
        /// </summary>
        /// <param name="testDetail"> <see cref="TeoaeDiagnosticTestInformation"/> to update. </param>
        private void UpdateTestDetails(TeoaeDiagnosticTestInformation testDetail)
        {
            // A null record only resets the two charts to their no-data message; labels, ear
            // icons, calibration and settings keep what the previous record put there.
            if (testDetail == null)
            {
                // not selected if null
                UpdateStackedChart(null, this.stackedChart);
                UpdateWaveChart(null, this.waveForm);
                return;
            }

            // display setting according to ear-side.
            DevExpressLayoutHelper.Instance.SetVisible(this._rightEarImage, testDetail.IsRightSide());
            // The two icons are toggled independently, so a record for which both IsRightSide and
            // IsLeftSide return true shows both icons, and one for which neither does shows none.
            DevExpressLayoutHelper.Instance.SetVisible(this._leftEarImage, testDetail.IsLeftSide());

            // artefact
            this.artefactLabel.Text = string.Format("{0:##0} %", testDetail.Artefact);

            // stability
            this.stabilityLabel.Text = string.Format("{0:##0} %", testDetail.Stability);

            // 테스트결과가 잘못된 저장돼었을경우 exception이 발생하나, 비지니스로직을 강제하지 않는다.
            var testResult = TeoaeDiagnosticTestResult.None;
            // A null stored result leaves testResult at None. If the stored value cannot be cast
            // to TeoaeDiagnosticTestResult, the InvalidCastException is swallowed and the result
            // also stays None, so the switch shows it as an invalid response.
            try
            {
                if (testDetail.TestResult != null)
                {
                    testResult = (TeoaeDiagnosticTestResult)testDetail.TestResult;
                }
            }
            catch (InvalidCastException)
            {
            }

            // ValidResponse pairs its text with the pass image, and IncompleteResponse takes its
            // text from PathTestResources with the unknown-result image.
            switch (testResult)
            {
                case TeoaeDiagnosticTestResult.ValidResponse:
                    this.testResultLabel.Text = AppResources.QuareVel__AudiologyTest__AudiologyTestResult__DiagnosticValidResponse;
                    this.testResultLabel.Appearance.Image = AppResources.PATH_TestPass;
                    break;
                case TeoaeDiagnosticTestResult.IncompleteResponse:
                    this.testResultLabel.Text = PathTestResources.QuareVel__TeoaeDiagnostic__TeoaeDiagnosticTestResult__IncompleteResponse;
                    this.testResultLabel.Appearance.Image = AppResources.PATH_TestUnknownResult;
                    break;
                // None and any other result value fall here and are shown as an invalid
                // response.
                default:
                    this.testResultLabel.Text = AppResources.QuareVel__AudiologyTest__AudiologyTestResult__DiagnosticInvalidResponse;
                    this.testResultLabel.Appearance.Image = AppResources.PATH_TestRefer;
                    break;
            }

            // update each chart
            UpdateStackedChart(testDetail, this.stackedChart);
            // Both charts are rebuilt from scratch through the same static methods used for the
            // null case. The calibration chart below falls back to a sampling rate of 16000 when
            // the record has none.
            UpdateWaveChart(testDetail, this.waveForm);

            // probe calibration
            this._calibrationViewer.UpdateProbeCalibrationChart(testDetail.CalibrationGraphList, Convert.ToDouble(testDetail.CalibrationGraphScale), testDetail.FrequencySamplingRate ?? 16000);

            // update setting viewer
            this._testSettingViewer.ApplyTestInformation(testDetail);
        }

        /// <summary>
        /// Updates the stacked chart of signal and noise per frequency band.
        /// </summary>
        /// <param name="testDetail"> Test information to display. </param>
        /// <param name="chart"> The chart-object to update. </param>
        public static void UpdateStackedChart(TeoaeDiagnosticTestInformation testDetail, Chart chart)
        {
            // 1.0, 1.5, 2.0, 3.0, 4.0kHz
            var frequencies = new[] { 1000, 1500, 2000, 3000, 4000 };

            // clear all annotations and series.
            chart.Series.Clear();
            // Series and annotations are cleared before anything else, so every call, including
            // one that ends in the no-data case, starts from an empty chart.
            chart.Annotations.Clear();
            chart.AntiAliasing = AntiAliasingStyles.All;

            // find chart-area in designer
            var chartArea = chart.ChartAreas.FindByName("teoaeStacked");
            // The area is looked up by the name "teoaeStacked" given to it in the designer; if it
            // is not found, the method returns with the chart already emptied.
            if (chartArea == null)
            {
                return;
            }

            // The no-data case is chosen when the record is null or has no signal FFT bins, even
            // for records whose band values would come from the ILO lists below.
            if ((testDetail == null) || (testDetail.FftBinsSignalList.Length == 0))
            {
                // logarithmic X-axis on designer.
                chartArea.AxisX.IsLogarithmic = false;
                // Both axes become 0 to 10, so the callout's axis coordinates (X 4, Y 3, width 3,
                // height 4) place it near the middle of the area.
                chartArea.AxisX.Minimum = 0;
                chartArea.AxisX.Maximum = 10;
                chartArea.AxisY.Minimum = 0;
                chartArea.AxisY.Maximum = 10;

                // display message of no-data.
                chart.Annotations.Add(
                    new CalloutAnnotation
                    {
                        AxisX = chartArea.AxisX,
                        AxisY = chartArea.AxisY,
                        IsSizeAlwaysRelative = false,
                        CalloutStyle = CalloutStyle.Rectangle,
                        BackColor = Color.WhiteSmoke,
                        Y = 3,
                        X = 4,
                        Height = 4,
                        Width = 3,
                        Text = AppResources.Common_NoDataToDisplay,
                        Alignment = ContentAlignment.MiddleCenter
                    }
                );

                return;
            }

            chartArea.AxisX.LabelStyle.Enabled = true;
            chartArea.AxisX.Minimum = 0;
            chartArea.AxisX.Maximum = 6;
            // The five bands sit at X 1 to 5 on a 0 to 6 axis, and one-unit intervals offset by
            // 0.5 put the ticks between the bands.
            chartArea.AxisX.Interval = 1.0;
            chartArea.AxisX.IntervalOffsetType = DateTimeIntervalType.Number;
            chartArea.AxisX.IntervalOffset = 0.5;
            chartArea.AxisX.IsLogarithmic = false;
            chartArea.AxisX.CustomLabels.Clear();
            // Each custom label spans value ± 0.5, so "1" covers 0.5 to 1.5 and sits centred under
            // the first band; the label texts are the band frequencies in kHz.
            chartArea.AxisX.CustomLabels.Add(CreateCustomLabelForXAxis(1, "1", Color.Black));
            chartArea.AxisX.CustomLabels.Add(CreateCustomLabelForXAxis(2, "1.5", Color.Black));
            chartArea.AxisX.CustomLabels.Add(CreateCustomLabelForXAxis(3, "2", Color.Black));
            chartArea.AxisX.CustomLabels.Add(CreateCustomLabelForXAxis(4, "3", Color.Black));
            chartArea.AxisX.CustomLabels.Add(CreateCustomLabelForXAxis(5, "4", Color.Black));

            chartArea.AxisY.Minimum = 0;
            // Y runs from 0 to 100, and the dB callouts below are pinned to this maximum.
            chartArea.AxisY.Maximum = 100;
            chartArea.AxisY.Title = "dB SNR";
            chartArea.AxisY.TitleAlignment = StringAlignment.Far;

            // add image.
            if (chart.Images.FindByName("NcEffective") == null)
            {
                // Images are added only if missing, because the Images collection is not cleared
                // with the series; each ImageAnnotation refers to one of them by name.
                chart.Images.Add(new NamedImage("NcEffective", AppResources.NC_on));
            }

            if (chart.Images.FindByName("NcNoEffect") == null)
            {
                chart.Images.Add(new NamedImage("NcNoEffect", AppResources.NC_off));
            }

            // signal and noise values
            var isLeft = testDetail.IsLeftSide();
            // The colours follow the ear: left-ear colours when IsLeftSide is true, right-ear
            // colours otherwise.
            var borderColor = isLeft ? DeviceEarColor.LeftEarColor1 : DeviceEarColor.RightEarColor1;
            var fillColor = isLeft ? DeviceEarColor.LeftEarColor2 : DeviceEarColor.RightEarColor2;

            // The signal bars use the ear colours as a left-to-right gradient, while the noise
            // series below uses fixed grey tones.
            var signalSeries = new Series
            {
                ChartArea = "teoaeStacked",
                ChartType = SeriesChartType.RangeColumn,
                BackGradientStyle = GradientStyle.LeftRight,
                BackSecondaryColor = borderColor,
                Color = fillColor
            };

            var noiseSeries = new Series
            {
                ChartArea = "teoaeStacked",
                ChartType = SeriesChartType.RangeColumn,
                BackGradientStyle = GradientStyle.LeftRight,
                BackSecondaryColor = Color.DimGray,
                Color = Color.DarkGray
            };

            // Each pass over a band adds a signal point, a noise point and a dB callout, and
            // possibly the noise-canceller icon.
            for (var i = 0; i < frequencies.Length; i++)
            {
                float noiseAverage;
                float signalAverage;

                // Records of version 14 or later whose ILO noise and signal lists both have an
                // entry for this band use those values; any other record averages FFT bins for the
                // band.
                if (testDetail.Version >= 14
                    && testDetail.IloNoiseList != null
                    && testDetail.IloNoiseList.Length > i
                    && testDetail.IloNoiseList.Any()
                    && testDetail.IloSignalList != null
                    && testDetail.IloSignalList.Length > i
                    && testDetail.IloSignalList.Any())
                {
                    // ILO values are stored in tenths, so 125 becomes 12.5.
                    noiseAverage = (float)(testDetail.IloNoiseList[i] * 0.1);
                    signalAverage = (float)(testDetail.IloSignalList[i] * 0.1);
                }
                else
                {
                    var frequency = frequencies[i];
                    // Each bin range is half-open [lowIdx, highIdx): 1 kHz averages bins 7–9, 1.5
                    // kHz bins 10–12, 2 kHz bins 13–18, 3 kHz bins 19–26 and 4 kHz bins 27–37.
                    int lowIdx = 0, highIdx = 38;
                    switch (frequency)
                    {
                        case 1000:
                            lowIdx = 7;
                            highIdx = 10;
                            break;
                        case 1500:
                            lowIdx = 10;
                            highIdx = 13;
                            break;
                        case 2000:
                            lowIdx = 13;
                            highIdx = 19;
                            break;
                        case 3000:
                            lowIdx = 19;
                            highIdx = 27;
                            break;
                        case 4000:
                            lowIdx = 27;
                            highIdx = 38;
                            break;
                        default:
                            // The frequency array holds only the five values listed above, so each
                            // pass takes one of the cases.
                            continue;
                    }

                    // Skip and Take accept short lists, so bins missing past the end are dropped,
                    // and an empty slice averages to 0 in GetAverage.
                    noiseAverage = GetAverage(testDetail.FftBinsNoiseList.Skip(lowIdx).Take(highIdx - lowIdx).ToArray());
                    signalAverage = GetAverage(testDetail.FftBinsSignalList.Skip(lowIdx).Take(highIdx - lowIdx).ToArray());
                }

                // dB is signal minus noise, so signal 12.5 and noise 4.0 give 8.5, shown as "8.5".
                var dB = signalAverage - noiseAverage;
                // Signal sits 0.1 to the right of the band centre i + 1 and noise 0.1 to the left,
                // at 2.1 and 1.9 for the second band.
                signalSeries.Points.Add(new DataPoint(i + 1.1f, signalAverage));
                noiseSeries.Points.Add(new DataPoint(i + 0.9f, noiseAverage));

                // display dB
                var dbValue = dB;
                // The callout is anchored at the top of the Y axis, 0.3 left of the band centre,
                // right-aligned, and shows one decimal.
                chart.Annotations.Add(
                    new CalloutAnnotation
                    {
                        AxisX = chartArea.AxisX,
                        AxisY = chartArea.AxisY,
                        Y = chartArea.AxisY.Maximum,
                        X = i + 0.7,
                        CalloutStyle = CalloutStyle.SimpleLine,
                        Text = string.Format("{0:#0.0}", dbValue),
                        IsSizeAlwaysRelative = true,
                        Alignment = ContentAlignment.TopRight
                    }
                );

                // display nc-icon if the afftect is existed.
                if (testDetail.NoiseCancellerStatusBool)
                {
                    // The icon goes near the top-right corner, at X max − 0.8 and Y max − 6.
                    // "NcEffective" is used when NoiseCancellerDb exceeds NoiseCancellerIconThres,
                    // otherwise "NcNoEffect". Because this sits inside the band loop, one
                    // annotation per band is placed at that same spot.
                    chart.Annotations.Add(
                        new ImageAnnotation
                        {
                            AxisX = chartArea.AxisX,
                            AxisY = chartArea.AxisY,
                            IsSizeAlwaysRelative = false,
                            Y = chartArea.AxisY.Maximum - 6,
                            X = chartArea.AxisX.Maximum - 0.8,
                            Image = testDetail.NoiseCancellerDb > testDetail.NoiseCancellerIconThres ? "NcEffective" : "NcNoEffect"
                        }
                    );
                }
            }

            chart.Series.Add(signalSeries);
            chart.Series.Add(noiseSeries);
        }

        /// <summary>
        /// Updates the chart for the wave form.
        /// </summary>
        /// <param name="testDetail"> Test information to display. </param>
        /// <param name="chart"> The chart-object to update. </param>
        public static void UpdateWaveChart(TeoaeDiagnosticTestInformation testDetail, Chart chart)
        {
            // Unlike the stacked chart, legends are cleared here as well.
            chart.Legends.Clear();
            chart.Series.Clear();
            chart.Annotations.Clear();
            chart.AntiAliasing = AntiAliasingStyles.All;

            // find chart-area in designer
            var chartArea = chart.ChartAreas.FindByName("waveFormChartArea");

            // If the area named "waveFormChartArea" in the designer is missing, the method stops
            // here and leaves the chart empty.
            if (chartArea != null)
            {
                // Drawing needs a record with a non-empty GraphList, a non-empty GraphScaleList
                // and a sampling rate; if any of these is missing, the same no-data callout as in
                // the stacked chart is shown.
                if ((testDetail == null)
                    || (testDetail.GraphList == null)
                    || (testDetail.GraphList.Length == 0)
                    || !testDetail.FrequencySamplingRate.HasValue
                    || (testDetail.GraphScaleList == null)
                    || (testDetail.GraphScaleList.Length == 0))
                {
                    chartArea.AxisX.IsLogarithmic = false;
                    chartArea.AxisX.Minimum = 0;
                    chartArea.AxisX.Maximum = 10;
                    chartArea.AxisY.Minimum = 0;
                    chartArea.AxisY.Maximum = 10;

                    // display message of no-data.
                    chart.Annotations.Add(
                        new CalloutAnnotation
                        {
                            AxisX = chartArea.AxisX,
                            AxisY = chartArea.AxisY,
                            IsSizeAlwaysRelative = false,
                            CalloutStyle = CalloutStyle.Rectangle,
                            BackColor = Color.WhiteSmoke,
                            Y = 3,
                            X = 4,
                            Height = 4,
                            Width = 3,
                            Text = AppResources.Common_NoDataToDisplay,
                            Alignment = ContentAlignment.MiddleCenter
                        });

                    return;
                }

                // GraphList holds two equal halves, the first read as the OP curve and the second
                // as the ON curve; integer division drops an odd last value.
                var recordingTime = testDetail.GraphList.Length / 2;

                // The rate is turned into samples per millisecond, so 16000 Hz gives 16 and a
                // sample index divided by it is a time in ms.
                double samplingRate = testDetail.FrequencySamplingRate.HasValue ? testDetail.FrequencySamplingRate.Value / 1000.0 : 16;

                chartArea.BorderWidth = 0;

                chartArea.AxisX.LabelStyle.Enabled = false;
                chartArea.AxisX.Minimum = 0;
                chartArea.AxisX.IsLogarithmic = false;
                chartArea.AxisX.MajorGrid.Enabled = false;
                // Both axes are hidden with their labels off, so time is marked only by the text
                // annotations at the end.
                chartArea.AxisX.Enabled = AxisEnabled.False;

                chartArea.AxisY.LabelStyle.Enabled = false;
                chartArea.AxisY.IsLogarithmic = false;
                chartArea.AxisY.MajorGrid.Enabled = false;
                chartArea.AxisY.Minimum = -5;
                // Y is fixed to −5 to 5, so the ±3 band takes most of the height and scaled values
                // beyond ±5 fall outside the visible range.
                chartArea.AxisY.Maximum = 5;
                chartArea.AxisY.Enabled = AxisEnabled.False;

                // scale is one thirteenth of the record length in ms: 416 values at 16 kHz give
                // 208 samples, 13 ms and a scale of 1. The band and the labels treat the span as 0
                // to 13 units of scale.
                var scale = ((recordingTime / samplingRate) / 13);

                chart.Series.Clear();

                var series = new Series();

                // The band covers 5·scale to 13·scale, first with points at Y −3 and then with
                // points at Y +3.
                for (int i = 5; i <= 13; i++)
                {
                    series.Points.Add(new DataPoint(i * scale, -3));
                }

                for (int i = 5; i <= 13; i++)
                {
                    series.Points.Add(new DataPoint(i * scale, 3));
                }

                series.ChartArea = "waveFormChartArea";
                series.ChartType = SeriesChartType.Area;
                series.Color = Color.NavajoWhite;
                series.ToolTip = "+/- 3 sigma band";

                chart.Series.Add(series);

                // A black zero line runs across the full width, from 0 to 13·scale.
                var baseline = new Series();

                baseline.Points.Add(new DataPoint(0, 0));
                baseline.Points.Add(new DataPoint(13 * scale, 0));

                baseline.ChartArea = "waveFormChartArea";
                baseline.ChartType = SeriesChartType.Line;
                baseline.Color = Color.Black;

                chart.Series.Add(baseline);

                var curveOP = new Series();
                var curveON = new Series();

                float top = 0;

                // Plotting starts at sample 40, which is 2.5 ms at 16 kHz. Each ON value is read
                // from the same position in the second half, at i + recordingTime.
                for (int i = 40; i < recordingTime; i++)
                {
                    // Each sample is multiplied by its scale and negated, so GraphScaleList needs
                    // at least two entries, index 0 for OP and index 1 for ON.
                    var valueOP = (float)(testDetail.GraphScaleList[0] * testDetail.GraphList[i] * -1);
                    var valueON = (float)(testDetail.GraphScaleList[1] * testDetail.GraphList[i + recordingTime] * -1);

                    // Samples 40 to 59 fade in linearly with a factor of top/20: 0 at sample 40,
                    // 0.5 at 50 and 0.95 at 59, with full strength from sample 60 on.
                    if (i < 60)
                    {
                        valueOP *= top / 20;
                        valueON *= top / 20;

                        top++;
                    }

                    // X is the sample index divided by samples per ms, so both curves share the
                    // time axis with the band.
                    curveOP.Points.Add(new DataPoint(i / samplingRate, valueOP));
                    curveON.Points.Add(new DataPoint(i / samplingRate, valueON));
                }

                curveOP.ChartArea = "waveFormChartArea";
                curveOP.ChartType = SeriesChartType.Line;
                curveOP.Color = Color.Blue;

                chart.Series.Add(curveOP);

                curveON.ChartArea = "waveFormChartArea";
                curveON.ChartType = SeriesChartType.Line;
                curveON.Color = Color.Red;

                chart.Series.Add(curveON);

                // The label texts "0 ms", "5 ms" and "13 ms" are fixed, while their positions (0,
                // 5·scale and 11.8·scale) scale with the record length.
                chart.Annotations.Add(
                    new TextAnnotation
                    {
                        AxisX = chartArea.AxisX,
                        AxisY = chartArea.AxisY,
                        IsSizeAlwaysRelative = false,
                        Y = -3,
                        X = 0 * scale,
                        Text = string.Format("{0} ms", 0),
                        Alignment = ContentAlignment.MiddleLeft
                    });

                chart.Annotations.Add(
                    new TextAnnotation
                    {
                        AxisX = chartArea.AxisX,
                        AxisY = chartArea.AxisY,
                        IsSizeAlwaysRelative = false,
                        Y = -3,
                        X = 5 * scale,
                        Text = string.Format("{0} ms", 5),
                        Alignment = ContentAlignment.MiddleLeft
                    });

                // The last label is placed at 11.8·scale and right-aligned so it ends near the
                // 13·scale edge; unlike the other two, it uses relative sizing.
                chart.Annotations.Add(
                    new TextAnnotation
                    {
                        AxisX = chartArea.AxisX,
                        AxisY = chartArea.AxisY,
                        IsSizeAlwaysRelative = true,
                        Y = -3,
                        X = 11.8 * scale,
                        Text = string.Format("{0} ms", 13),
                        Alignment = ContentAlignment.MiddleRight
                    });
            }
        }

        /// <summary>
        /// Create custom label on X-axis
        /// </summary>
        /// <param name="value">Value on X-axis.</param>
        /// <param name="labelText">Text of label.</param>
        /// <param name="color">Color of label.</param>
        /// <returns></returns>
        private static CustomLabel CreateCustomLabelForXAxis(double value, string labelText, Color color)
        {
            // The label spans value − 0.5 to value + 0.5 on row 0 with side tick marks, so value 3
            // covers 2.5 to 3.5.
            return new CustomLabel(value - 0.5, value + 0.5, labelText, 0, LabelMarkStyle.LineSideMark, GridTickTypes.All)
            {
                ForeColor = color
            };
        }

        /// <summary>
        /// Returns average of <paramref name="values"/>.
        /// </summary>
        /// <param name="values"> A signal or noise values of a frequency. </param>
        /// <returns> Average of arguments. </returns>
        private static float GetAverage(int[] values)
        {
            // The sum is kept in an int and the result is truncated to one decimal: for {5, 6, 8}
            // the sum 19 gives 190 / 3 = 63 by integer division, and 63 × 0.1 = 6.3.
            var result = 0;
            if ((values == null) || (values.Length == 0))
            {
                // A null or empty array yields 0.
                return result;
            }

            // calculate the sum
            foreach (var value in values)
            {
                result += value;
            }

            // convert the sum into average.
            return (float)(10 * result / values.Length * 0.1);
        }
        #endregion
    }
}
