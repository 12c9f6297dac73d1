/*
 * Shows one TEOAE quick test result in a tabbed view that is filled from a view model. When the
 * model raises PropertyChanged for "TestEntity", the handler moves to the UI thread and calls
 * UpdateTestDetails with the new entity. That method sets the ear icons, the artefact and
 * stability labels, the score progress bar and the result text. It then hands the same entity to
 * the two static chart builders, the calibration viewer and the settings viewer. Both chart
 * builders clear and rebuild the chart's series and annotations on each call, so repeated calls
 * don't stack up old data.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using AudiologyTest.Viewer.WindowsForms;
using AudiologyTest.Viewer.WindowsForms.TestCommentViewer;

using QuareVel.AudiologyTest;
using QuareVel.Exception;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.Properties;
using QuareVel.TeoaeDiagnostic;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;

namespace QuareVel.TeoaeQuick.Viewer.WindowsForms {
    [ToolboxItem(false)]
    public sealed partial class TeoaeQuickTestViewer : global::AudiologyTest.Viewer.WindowsForms.TestDetailViewerBase {
        #region Fields
        /// <summary>
        /// Set only by the view-model constructor, and only when the passed model has exactly this
        /// generic type. It stays null with the parameterless constructor, and then the handler and
        /// the comments tab are never wired.
        /// </summary>
        private readonly TestViewModel<TeoaeQuickTestInformation, TeoaeQuick.PersistenceLayer.ITeoaeQuickContext> _viewModel;
        /// <summary>
        /// Created only next to a non-null _viewModel, because it is built from that model.
        /// </summary>
        private readonly global::AudiologyTest.Viewer.WindowsForms.TestCommentViewer.TestCommentViewer _testCommentViewer;
        /// <summary>
        /// Disposed in Dispose if set.
        /// </summary>
        private IContainer components;
        #endregion
        #region Initialization and Construction
        /// <summary>
        /// Builds the full control tree and the extra tab contents without any data, so the
        /// designer and the view-model constructor share it.
        /// </summary>
        public TeoaeQuickTestViewer() {
            InitializeComponent();

            // The settings and calibration viewers are added in code rather than in
            // InitializeComponent, and each fills its tab page.
            _testSettingViewer = new TestSettingViewer {Dock = DockStyle.Fill};
            tabAdditionalTestInformation.Controls.Add(_testSettingViewer);

            _calibrationViewer = new global::AudiologyTest.Viewer.WindowsForms.TeoaeCalibrationViewer.TeoaeCalibrationViewer {Dock = DockStyle.Fill};
            tabCalibration.Controls.Add(_calibrationViewer);

            Dock = DockStyle.Fill;

            // AutoScrollMinSize equal to MinimumSize makes scroll bars appear once the control is
            // sized below its minimum, instead of squeezing the layout.
            AutoScroll = true;
            AutoScrollMinSize = MinimumSize;

            _rightEarImage.Image = AppResources.Right_Ear;
            _leftEarImage.Image = AppResources.Left_Ear;

            // disable the context menus on the ear images (so the Lookandfeel menu doesn't show up)
            var testListingContextMenu = new ContextMenu();
            // One empty menu instance is shared by both ear images.
            _rightEarImage.Properties.ContextMenu = testListingContextMenu;
            _leftEarImage.Properties.ContextMenu = testListingContextMenu;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so every designer control already exists
        /// before the model is checked and the comments tab is filled.
        /// </summary>
        public TeoaeQuickTestViewer(ITestViewModel viewModel) : this() {
            Contract.Requires<ArgumentNullException>(viewModel != null, "viewModel != null");
            Contract.Requires<InvalidOperationException>(viewModel is TestViewModel<TeoaeQuickTestInformation, TeoaeQuick.PersistenceLayer.ITeoaeQuickContext>,
                "viewModel is TestViewModel<TeoaeQuickTestInformation, ITeoaeQuickContext>");
            // The as-cast yields null for any other model type, and the null check keeps the
            // handler and comment viewer from being created in that case.
            _viewModel = viewModel as TestViewModel<TeoaeQuickTestInformation, TeoaeQuick.PersistenceLayer.ITeoaeQuickContext>;
            if(_viewModel != null) {
                // From here on, each change of TestEntity in the model redraws this control.
                _viewModel.PropertyChanged += OnTestViewModelPropertyChanged;
                _testCommentViewer = new TestCommentViewer(_viewModel) {Dock = DockStyle.Fill};
                tabComments.Controls.Add(_testCommentViewer);
            }
        }
        #endregion
        #region Event Handler
        /// <summary>
        /// Reacts only to the "TestEntity" property, and only when a model is attached; every other
        /// property name is ignored.
        /// </summary>
        private void OnTestViewModelPropertyChanged(object sender, PropertyChangedEventArgs e) {
            if(e != null && e.PropertyName == "TestEntity" && _viewModel != null) {
                // make sure that we are on the right thread before updating the UI
                if (InvokeRequired) {
                    // BeginInvoke queues the update on the UI thread without waiting. The entity
                    // is read now and passed along, so the update uses the value present when the
                    // event fired.
                    var callback = new OnUpdateDataCallBack(UpdateTestDetails);
                    BeginInvoke(callback, new object[] { _viewModel.TestEntity });
                } else {
                    UpdateTestDetails(_viewModel.TestEntity);
                }
            }
        }
        #endregion
        #region Private Members
        /// <summary>
        /// Refreshes every part of the view from one test record; a null record only resets the two
        /// charts to their no-data state and leaves labels, icons and the progress bar as they
        /// were.
        /// </summary>
        private void UpdateTestDetails(TeoaeQuickTestInformation testDetail) {
            if(testDetail == null) {
                UpdateSpectrumChart(null, spectrumChart);
                UpdateWaveChart(null, waveForm);
                return;
            }

            // set left/right ear icon
            DevExpressLayoutHelper.Instance.SetVisible(_rightEarImage, TestHelper.IsRightSide(testDetail));
            // Each icon's visibility is set on its own, so a record can show one, both or neither,
            // depending on TestHelper.
            DevExpressLayoutHelper.Instance.SetVisible(_leftEarImage, TestHelper.IsLeftSide(testDetail));

            // set main diagnostic parameters
            artefactLabel.Text = string.Format("{0:##0} %", testDetail.Artefact);
            // The format gives a whole number with up to three digits and a percent sign. For
            // example, 42.6 shows as "43 %".
            stabilityLabel.Text = string.Format("{0:##0} %", testDetail.Stability);

            // totalscore and its progress display
            teoaeProgress.StyleController = null; // remove styler to be able to set some size properties
            // The vertical kind and the fixed Office2003 solid style are set on every update, so
            // styling stays independent of the application's default look and feel.
            teoaeProgress.Properties.ProgressKind = DevExpress.XtraEditors.Controls.ProgressKind.Vertical;
            // A width of 20 caps the bar's width, while a height of 0 leaves its height unlimited.
            teoaeProgress.MaximumSize = new Size(20, 0);
            // set to standard user lookandfeel
            teoaeProgress.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            teoaeProgress.Properties.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
            teoaeProgress.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Solid;
            teoaeProgress.Properties.Minimum = 0;
            teoaeProgress.Properties.Maximum = 100;
            // Scales the TEOAE score so that 8 fills the bar: a score of 4 gives 50, and a missing
            // score counts as 0.
            var tempProgressValue = 100 * (testDetail.Teoae ?? 0) / 8;
            // Values above 100 are capped. For example, a score of 10 gives 125, which is shown as
            // 100.
            teoaeProgress.EditValue = Math.Min(tempProgressValue, 100);

            // set main test result
            var testResult = default(TeoaeQuickTestResult);
            // The stored result is cast to the enum. If it is missing or the cast throws,
            // testResult keeps the enum's default value and falls through the switch below.
            try {
                if(testDetail.TestResult != null) {
                    testResult = (TeoaeQuickTestResult)testDetail.TestResult;
                }
            }
            catch(InvalidCastException) {
            }
            // Only a valid and an incomplete response have their own text and icon. Every other value is
            // shown as a refer.
            switch(testResult) {
                case TeoaeQuickTestResult.ValidResponse:
                    testResultLabel.Text = AppResources.QuareVel__AudiologyTest__AudiologyTestResult__DiagnosticValidResponse;
                    testResultLabel.Appearance.Image = AppResources.PATH_TestPass;
                    break;
                case TeoaeQuickTestResult.IncompleteResponse:
                    testResultLabel.Text = PathTestResources.QuareVel__TeoaeQuick__TeoaeQuickTestResult__IncompleteResponse;
                    testResultLabel.Appearance.Image = AppResources.PATH_TestUnknownResult;
                    break;
                default:
                    testResultLabel.Text = AppResources.QuareVel__AudiologyTest__AudiologyTestResult__DiagnosticInvalidResponse;
                    testResultLabel.Appearance.Image = AppResources.PATH_TestRefer;
                    break;
            }
            
            // update 3rd party controls
            UpdateSpectrumChart(testDetail, spectrumChart);
            UpdateWaveChart(testDetail, waveForm);
            if(_calibrationViewer != null) {
                // The calibration chart gets the record's graph, its scale as a double and the
                // sampling rate, with 16000 when the rate is missing.
                _calibrationViewer.UpdateProbeCalibrationChart(testDetail.CalibrationGraphList, System.Convert.ToDouble(testDetail.CalibrationGraphScale), testDetail.FrequencySamplingRate ?? 16000);
            }

            // The settings tab is updated last, after the charts.
            _testSettingViewer.ApplyTestInformation(testDetail);
        }

        /// <summary>
        /// Rebuilds the time-domain chart and works only if the chart has an area named
        /// "waveFormChartArea". Without that area the method leaves the chart with legends and
        /// annotations cleared but its series untouched.
        /// </summary>
        public static void UpdateWaveChart(TeoaeQuickTestInformation testDetail, Chart chart) {
            chart.Legends.Clear();
            chart.Annotations.Clear();
            chart.AntiAliasing = AntiAliasingStyles.All;

            var chartArea = chart.ChartAreas.FindByName("waveFormChartArea");
            if(chartArea != null) {
                // A null record, an empty graph list or a missing sampling rate all lead to the
                // placeholder view with 0 to 10 linear axes.
                if(testDetail == null || testDetail.GraphList.Length == 0 || testDetail.FrequencySamplingRate == null) {
                    chart.Series.Clear();
                    chartArea.AxisX.IsLogarithmic = false;
                    chartArea.AxisX.Minimum = 0;
                    chartArea.AxisX.Maximum = 10;
                    chartArea.AxisY.Minimum = 0;
                    chartArea.AxisY.Maximum = 10;

                    // The callout is placed in axis units on the 0 to 10 axes, with a 4 by 3 box
                    // anchored at X 4 and Y 3.
                    var noData = new CalloutAnnotation {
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
                    };
                    chart.Annotations.Add(noData);
                } else {
                    // GraphList holds two channels back to back: the first half is channel 1 and
                    // the second half is channel 2.
                    int nIndexHalf = testDetail.GraphList.Length / 2;
                    // Sampling rate in kHz, so sample index divided by this gives milliseconds.
                    // For example, 16000 Hz gives 16, and sample 80 lands at 5 ms.
                    double dbSamplingRateInkHz = (testDetail.FrequencySamplingRate ?? 16000) / 1000d;
                    chartArea.BorderWidth = 0;

                    chartArea.AxisX.LabelStyle.Enabled = false;
                    chartArea.AxisX.Minimum = 0;
                    chartArea.AxisX.IsLogarithmic = false;
                    chartArea.AxisX.MajorGrid.Enabled = false;
                    chartArea.AxisX.Enabled = AxisEnabled.False;
                    chartArea.AxisY.LabelStyle.Enabled = false;
                    chartArea.AxisY.IsLogarithmic = false;
                    chartArea.AxisY.MajorGrid.Enabled = false;
                    chartArea.AxisY.Minimum = -5;
                    chartArea.AxisY.Maximum = 5;
                    chartArea.AxisY.Enabled = AxisEnabled.False;

                    // Splits the length of one channel, in ms, into 13 steps. With 512 values at
                    // 16 kHz, nIndexHalf is 256, 256 / 16 = 16 ms and inc is about 1.23 ms.
                    double inc = (nIndexHalf / dbSamplingRateInkHz) / 13;
                    chart.Series.Clear();

                    var bandSeries = new Series();
                    // Adds a run of points at y = -3 from 5*inc to 13*inc, then the same x
                    // positions at y = +3, drawn as an area series with a "+/- 3 sigma" tooltip.
                    for(int x = 5; x <= 13; x++) {
                        bandSeries.Points.Add(new DataPoint(x * inc, -3));
                    }
                    for(int y = 5; y <= 13; y++) {
                        bandSeries.Points.Add(new DataPoint(y * inc, 3));
                    }

                    bandSeries.ChartArea = "waveFormChartArea";
                    bandSeries.ChartType = SeriesChartType.Area;
                    bandSeries.Color = Color.NavajoWhite;
                    bandSeries.ToolTip = "+/- 3 sigma band";
                    chart.Series.Add(bandSeries);

                    var timeseriesgraphS = new Series();
                    // A flat black zero line across the whole range from 0 to 13*inc.
                    timeseriesgraphS.Points.Add(new DataPoint(0, 0));
                    timeseriesgraphS.Points.Add(new DataPoint(13 * inc, 0));
                    timeseriesgraphS.ChartArea = "waveFormChartArea";
                    timeseriesgraphS.ChartType = SeriesChartType.Line;
                    timeseriesgraphS.Color = Color.Black;
                    chart.Series.Add(timeseriesgraphS);

                    // remove the part of TEOAE wave bleading over into the transient response
                    var timeSeriesGraphCh1 = new Series();
                    var timeSeriesGraphCh2 = new Series();
                    float fWaveScale = 0;
                    // Samples below index 40 are skipped. Each point is the sample times its
                    // channel scale (GraphScaleList[0] or [1]), with the sign flipped.
                    for(int i = 40; i < nIndexHalf; i++) {
                        float fCh1Point = Convert.ToSingle(testDetail.GraphScaleList[0] * testDetail.GraphList[i] * -1);
                        float fCh2Point = Convert.ToSingle(testDetail.GraphScaleList[1] * testDetail.GraphList[i + nIndexHalf] * -1);
                        // For indices 40 to 59, the factor fWaveScale/20 rises from 0 to 0.95, so
                        // the curve fades in from zero; from index 60 on, samples are drawn at
                        // full size.
                        if(i < 60) {
                            fCh1Point *= fWaveScale / 20;
                            fCh2Point *= fWaveScale / 20;
                            fWaveScale++;
                        }
                        // The x value is in ms, matching inc. At 16 kHz, index 40 sits at 2.5 ms.
                        timeSeriesGraphCh1.Points.Add(new DataPoint(i / dbSamplingRateInkHz, fCh1Point));
                        timeSeriesGraphCh2.Points.Add(new DataPoint(i / dbSamplingRateInkHz, fCh2Point));
                    }

                    timeSeriesGraphCh1.ChartArea = "waveFormChartArea";
                    timeSeriesGraphCh1.ChartType = SeriesChartType.Line;
                    timeSeriesGraphCh1.Color = Color.Blue;
                    chart.Series.Add(timeSeriesGraphCh1);
                    timeSeriesGraphCh2.ChartArea = "waveFormChartArea";
                    timeSeriesGraphCh2.ChartType = SeriesChartType.Line;
                    timeSeriesGraphCh2.Color = Color.Red;
                    chart.Series.Add(timeSeriesGraphCh2);

                    // The time labels are text annotations placed in axis units at y = -4, just
                    // below the band, since the axes themselves are hidden.
                    chart.Annotations.Add(new TextAnnotation {
                        AxisX = chartArea.AxisX,
                        AxisY = chartArea.AxisY,
                        IsSizeAlwaysRelative = false,
                        Y = -4,
                        X = 0 * inc,
                        Text = "0 ms",
                        Alignment = ContentAlignment.MiddleLeft
                    });
                    chart.Annotations.Add(new TextAnnotation {
                        AxisX = chartArea.AxisX,
                        AxisY = chartArea.AxisY,
                        IsSizeAlwaysRelative = false,
                        Y = -4,
                        X = 5 * inc,
                        Text = "5 ms",
                        Alignment = ContentAlignment.MiddleLeft
                    });
                    chart.Annotations.Add(new TextAnnotation {
                        AxisX = chartArea.AxisX,
                        AxisY = chartArea.AxisY,
                        IsSizeAlwaysRelative = false,
                        Y = -4,
                        X = 12 * inc,
                        Text = "13 ms",
                        Alignment = ContentAlignment.MiddleRight
                    });
                }
            }
        }

        /// <summary>
        /// Rebuilds the spectrum chart; a null chart throws ArgumentNullException. Data is drawn
        /// only if the chart has an area named "teoaeSpectrum".
        /// </summary>
        public static void UpdateSpectrumChart(TeoaeQuickTestInformation testDetail, Chart chart) {
            if(chart == null) {
                throw Exception.ExceptionFactory.Instance.CreateException<ArgumentNullException>("chart");
            }

            chart.Series.Clear();
            chart.Annotations.Clear();
            chart.AntiAliasing = AntiAliasingStyles.All;

            var chartArea = chart.ChartAreas.FindByName("teoaeSpectrum");
            // The two noise-canceller images are added to the chart's image list once and found by
            // name on later calls, which avoids adding duplicates.
            if(chart.Images.FindByName("NcEffective") == null) {
                chart.Images.Add(new NamedImage("NcEffective", AppResources.NC_on));
            }
            if(chart.Images.FindByName("NcNoEffect") == null) {
                chart.Images.Add(new NamedImage("NcNoEffect", AppResources.NC_off));
            }
            if(chartArea != null) {
                // Either list being null, empty or having no value above zero gives the
                // placeholder, so both curves are drawn together or not at all.
                if(testDetail == null || testDetail.FftBinsSignalList == null || testDetail.FftBinsSignalList.Length == 0 ||
                    testDetail.FftBinsSignalList.Max() <= 0 || testDetail.FftBinsNoiseList == null ||
                    testDetail.FftBinsNoiseList.Length == 0 || testDetail.FftBinsNoiseList.Max() <= 0) {
                    chartArea.AxisX.IsLogarithmic = false;
                    chartArea.AxisX.Minimum = 0;
                    chartArea.AxisX.Maximum = 10;
                    chartArea.AxisY.Minimum = 0;
                    chartArea.AxisY.Maximum = 10;

                    var noData = new CalloutAnnotation {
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
                    };
                    chart.Annotations.Add(noData);
                } else {
                    chartArea.AxisX.LabelStyle.Enabled = true;
                    chartArea.AxisX.LabelStyle.Format = "{0:0.#}";
                    // The x axis runs from 0.7 to 4.5 kHz on a base-10 log scale, with the labels
                    // below replacing the automatic ones.
                    chartArea.AxisX.Minimum = 0.7;
                    chartArea.AxisX.Maximum = 4.5;
                    chartArea.AxisX.Interval = 1;
                    chartArea.AxisX.IsLogarithmic = true;
                    chartArea.AxisX.LogarithmBase = 10;

                    chartArea.AxisX.CustomLabels.Clear();
                    chartArea.AxisX.CustomLabels.Add(AddLogarithmicLabel(0.7));
                    chartArea.AxisX.CustomLabels.Add(AddLogarithmicLabel(1));
                    chartArea.AxisX.CustomLabels.Add(AddLogarithmicLabel(1.5));
                    chartArea.AxisX.CustomLabels.Add(AddLogarithmicLabel(2));
                    chartArea.AxisX.CustomLabels.Add(AddLogarithmicLabel(3));
                    chartArea.AxisX.CustomLabels.Add(AddLogarithmicLabel(4));

                    chartArea.AxisY.Minimum = 0;

                    int nMaxSignal = testDetail.FftBinsSignalList.Max();
                    int nMaxNoise = testDetail.FftBinsNoiseList.Max();
                    // Both curves share one y range, from 0 to the larger of the two peaks.
                    chartArea.AxisY.Maximum = Math.Max(nMaxSignal, nMaxNoise);
                    var signalSeries = new Series();
                    int nIndex = 0;
                    // Each bin is 125 Hz wide and plotted in kHz. The first bin (0 Hz) is skipped
                    // because 0 can't be placed on a log axis. For example, the ninth bin is at
                    // 1000 Hz, which is x = 1.0.
                    foreach(int nSignal in testDetail.FftBinsSignalList) {
                        if(nIndex > 0) {
                            signalSeries.Points.Add(new DataPoint(nIndex / 1000d, nSignal));
                        }
                        nIndex += 125;
                    }

                    signalSeries.ChartArea = "teoaeSpectrum";
                    signalSeries.ChartType = SeriesChartType.Area;

                    // The signal is drawn red for the right ear and blue for every other ear code.
                    // The noise is drawn after it in light gray.
                    if(testDetail.EEar == DeviceEarCode.RightEar) {
                        signalSeries.Color = Color.Red;
                    } else {
                        signalSeries.Color = Color.Blue;
                    }
                    chart.Series.Add(signalSeries);

                    var noiseSeries = new Series();
                    nIndex = 0;
                    foreach(int nNoise in testDetail.FftBinsNoiseList) {
                        if(nIndex > 0) {
                            noiseSeries.Points.Add(new DataPoint(nIndex / 1000d, nNoise));
                        }
                        nIndex += 125;
                    }

                    noiseSeries.ChartArea = "teoaeSpectrum";
                    noiseSeries.ChartType = SeriesChartType.Area;
                    noiseSeries.Color = Color.LightGray;
                    chart.Series.Add(noiseSeries);

                    // The icon is shown only when the noise canceller flag is set. Its image is
                    // "NcEffective" when the canceller's dB value exceeds the record's threshold,
                    // and "NcNoEffect" otherwise.
                    if(testDetail.NoiseCancellerStatusBool) {
                        chart.Annotations.Add(new ImageAnnotation {
                            AxisX = chartArea.AxisX,
                            AxisY = chartArea.AxisY,
                            IsSizeAlwaysRelative = false,
                            Image = testDetail.NoiseCancellerDb > testDetail.NoiseCancellerIconThres ? "NcEffective" : "NcNoEffect",
                            Y = chartArea.AxisY.Maximum * 0.975,
                            X = chartArea.AxisX.Minimum * 1.02
                        });
                    }
                }
            }
        }

        /// <summary>
        /// On a log axis, custom label positions are given in log10 units. The label spans value/2
        /// to value*2, which centres it on log10(value). For example, 2 gives 0 to about 0.602,
        /// which is centred on 0.301.
        /// </summary>
        private static CustomLabel AddLogarithmicLabel(double value) {
            return new CustomLabel(Math.Log10(value / 2), Math.Log10(value * 2), value.ToString(), 0, LabelMarkStyle.LineSideMark, GridTickTypes.All);
        }
        #endregion
        #region Dispose

        /// <summary>
        /// Disposes the components container if one was created, then lets the base class release
        /// the rest of the control tree.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Delegate Definition
        /// <summary>
        /// Has the same signature as UpdateTestDetails, so the handler can pass it to BeginInvoke
        /// with the entity as its only argument.
        /// </summary>
        private delegate void OnUpdateDataCallBack(TeoaeQuickTestInformation testInformation);
        #endregion
    }
}
