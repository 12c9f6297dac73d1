/*
 * Displays one SOAE test result. The view-model constructor subscribes to PropertyChanged, and
 * each TestEntity change reaches UpdateTestDetails, through BeginInvoke when raised off the UI
 * thread. UpdateTestDetails then fills the ear icons, the three value labels, the spectrum chart,
 * the peak candidate table and the settings tab. The chart and table builders are public static
 * and receive their target control, so they depend on no instance state. UpdateSpectrumChart draws
 * the level spectrum on a logarithmic kHz axis with a 0 dB reference line and bracket marks per
 * candidate. UpdatePeakCandidateTable rebuilds one row per candidate.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using AudiologyTest.Viewer.WindowsForms;
using TestCommentViewer = AudiologyTest.Viewer.WindowsForms.TestCommentViewer;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using QuareVel.AudiologyTest;
using QuareVel.Exception;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.Soae.PersistenceLayer;
using QuareVel.Properties;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;
using DataPoint = System.Windows.Forms.DataVisualization.Charting.DataPoint;
using Label = System.Windows.Forms.Label;
using Point = System.Drawing.Point;

namespace QuareVel.Soae.Viewer.WindowsForms
{
    /// <summary>
    /// SOAE level vs. frequency chart information viewer.
    /// </summary>
    [ToolboxItem(false)]
    public sealed partial class SoaeTestViewer : TestDetailViewerBase
    {
        /// <summary>
        /// Handles the data update inside the GUI thread.
        /// </summary>
        /// <param name="testInformation">The new test information.</param>
        private delegate void OnUpdateDataCallBack(SoaeTestInformation testInformation);

        /// <summary>
        /// The referenced view model.
        /// </summary>
        private readonly TestViewModel<SoaeTestInformation, ISoaeContext> _viewModel;

        /// <summary>
        /// Created in the parameterless constructor and placed in the additional-information tab;
        /// UpdateTestDetails passes every new test to it.
        /// </summary>
        private readonly TestSettingViewer _testSettingViewer;

        /// <summary>
        /// Only the view-model constructor creates this, so it stays null when the parameterless
        /// constructor is used on its own.
        /// </summary>
        private readonly TestCommentViewer.TestCommentViewer _testCommentViewer;

        /// <summary>
        /// Initializes a new instance of the <see cref="SoaeTestViewer"/> class.
        /// </summary>
        public SoaeTestViewer()
        {
            // Must run first, because every following line uses designer-created controls such as
            // the tab pages and the ear images.
            InitializeComponent();

            _testSettingViewer = new TestSettingViewer {Dock = DockStyle.Fill};
            tabAdditionalTestInformation.Controls.Add(_testSettingViewer);


            Dock = DockStyle.Fill;
            AutoScroll = true;
            // Scroll bars appear once the control is shrunk below its minimum size.
            AutoScrollMinSize = MinimumSize;
            
            _rightEarImage.Image = QuareVel.Properties.AppResources.Right_Ear;
            _leftEarImage.Image = QuareVel.Properties.AppResources.Left_Ear;

            // Both ear images share this single ContextMenu, which has no items added.
            var contextMenu = new ContextMenu();
            _rightEarImage.Properties.ContextMenu = contextMenu;
            _leftEarImage.Properties.ContextMenu = contextMenu;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the controls already exist when the comment
        /// viewer is added below.
        /// </summary>
        public SoaeTestViewer(ITestViewModel viewModel)
            :this()
        {
            Contract.Requires<ArgumentNullException>(viewModel != null);
            Contract.Requires<InvalidOperationException>(viewModel is TestViewModel<SoaeTestInformation, ISoaeContext>);

            _viewModel = viewModel as TestViewModel<SoaeTestInformation, ISoaeContext>;
            // If the cast yields null, the constructor stops here, so no change subscription and
            // no comment viewer are set up.
            if (_viewModel == null) return;

            _viewModel.PropertyChanged += OnTestViewModelPropertyChanged;

            _testCommentViewer = new TestCommentViewer.TestCommentViewer(_viewModel) {Dock = DockStyle.Fill};
            tabComments.Controls.Add(_testCommentViewer);
        }
        
        /// <summary>
        /// Called when [testview model property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnTestViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of TestEntity triggers a refresh; other property names and a missing
            // view model are ignored.
            if (e == null || e.PropertyName != "TestEntity" || _viewModel == null) return;

            // The event can arrive on a non-UI thread. BeginInvoke queues the update on the
            // control's thread without waiting, and passes the entity read at the moment of the
            // event.
            if (InvokeRequired)
            {
                var callback = new OnUpdateDataCallBack(UpdateTestDetails);
                BeginInvoke(callback, _viewModel.TestEntity);
            }
            else
            {
                UpdateTestDetails(_viewModel.TestEntity);
            }
        }

        /// <summary>
        /// Updates the test details for the view.
        /// </summary>
        /// <param name="testDetail">The test details.</param>
        private void UpdateTestDetails(SoaeTestInformation testDetail)
        {
            // Each ear icon's visibility is set separately, from IsRightSide and IsLeftSide.
            DevExpressLayoutHelper.Instance.SetVisible(_rightEarImage, testDetail.IsRightSide());
            DevExpressLayoutHelper.Instance.SetVisible(_leftEarImage, testDetail.IsLeftSide());

           
            //update sampling rate label
            sampRateLabel.Text = string.Format(PriroVel.SoaeViewer_SamplingRateValueHz, testDetail.SamplingFrequency);

            //update datapoints label
            dataPointLabel.Text = string.Format("{0}", testDetail.DataPoints);
           
            // Redraws the chart into this viewer's own spectrumChart, which carries the
            // "soaeSpectrum" area.
            UpdateSpectrumChart(testDetail, spectrumChart);

            //update dbA label
            dbALabel.Text = string.Format(PriroVel.SoaeViewer_DbAValue, testDetail.DbA);

            // The table is rebuilt on each update, and UpdatePeakCandidateTable removes the
            // previous labels first.
            UpdatePeakCandidateTable(testDetail, peakCandidateTable);

            // The settings tab receives the same test object last, after the result tab is filled.
            _testSettingViewer.ApplyTestInformation(testDetail);
        }

        #region chart creation

        /// <summary>
        /// Prepares the wave form chart.
        /// </summary>
        /// <param name="testDetail">The test detail.</param>
        /// <param name="chart">The chart.</param>
        public static void UpdateWaveChart(SoaeTestInformation testDetail, Chart chart)
        {
            // Legends and annotations are cleared but series are not, so earlier series stay on
            // this chart.
            chart.Legends.Clear();
            chart.Annotations.Clear();
            chart.AntiAliasing = AntiAliasingStyles.All;
            // The method does nothing more when the chart has no area with this name.
            var area = chart.ChartAreas.FindByName("waveFormChartArea");
            if (area == null) return;


            // With no data, both axes span 0 to 10, so the callout at X 4, Y 3, sized in axis
            // units because IsSizeAlwaysRelative is false, covers x 4 to 7 and y 3 to 7.
            if (testDetail == null || testDetail.SpectrumList.Length == 0)
            {
                area.AxisX.IsLogarithmic = false;
                area.AxisX.Minimum = 0;
                area.AxisX.Maximum = 10;
                area.AxisY.Minimum = 0;
                area.AxisY.Maximum = 10;

                chart.Annotations.Add(new CalloutAnnotation
                {
                    AxisX = area.AxisX,
                    AxisY = area.AxisY,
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

            var length = testDetail.Spectrum.Length;

            // For data present, the area is stripped of borders, labels, grids and axes, and Y is
            // fixed at -5 to 5.
            area.BorderWidth = 0;
            area.AxisX.LabelStyle.Enabled = false;
            area.AxisX.Minimum = 0;
            area.AxisX.IsLogarithmic = false;
            area.AxisX.MajorGrid.Enabled = false;
            area.AxisX.Enabled = AxisEnabled.False;

            area.AxisY.LabelStyle.Enabled = false;
            area.AxisY.IsLogarithmic = false;
            area.AxisY.MajorGrid.Enabled = false;
            area.AxisY.Minimum = -5;
            area.AxisY.Maximum = 5;
            area.AxisY.Enabled = AxisEnabled.False;
        }

        
        /// <summary>
        /// Draws the SOAE level vs. frequency chart.
        /// This is a convenience method for easier embedding the SOAE results into the XtraReports documents.
        /// </summary>
        /// <param name="testDetail">The test detail.</param>
        /// <param name="chart">The chart.</param>
        /// <exception cref="System.ArgumentNullException">When <paramref name="chart"></paramref> is null.</exception>
        public static void UpdateSpectrumChart(SoaeTestInformation testDetail, Chart chart)
        {
            // A null chart throws, while a null test or an empty spectrum only yields the "no
            // data" callout below.
            if (chart == null)
            {
                throw ExceptionFactory.Instance.CreateException<ArgumentNullException>("chart");
            }
            // Clearing series and annotations first makes repeated calls replace the previous
            // drawing instead of stacking on it.
            chart.Series.Clear();
            chart.Annotations.Clear();
            chart.AntiAliasing = AntiAliasingStyles.All;
            // The name has to match the chart area created in InitializeComponent.
            var area = chart.ChartAreas.FindByName("soaeSpectrum");
            if (area == null)
            {
                return;
            }

            // Uses the same 0 to 10 axes and callout placement as UpdateWaveChart when there is
            // nothing to plot.
            if (testDetail == null || testDetail.SpectrumList == null || testDetail.SpectrumList.Length == 0)
            {
                area.AxisX.IsLogarithmic = false;
                area.AxisX.Minimum = 0;
                area.AxisX.Maximum = 10;
                area.AxisY.Minimum = 0;
                area.AxisY.Maximum = 10;

                chart.Annotations.Add(new CalloutAnnotation
                {
                    AxisX = area.AxisX,
                    AxisY = area.AxisY,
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

            area.AxisX.LabelStyle.Enabled = true;
            area.AxisX.LabelStyle.Format = "{0:0.#}";
            // Range bounds are in Hz and the axis is in kHz; for example a start of 500 Hz gives a
            // minimum of 0.5. A null quotient falls back to 0.4 or 10.
            area.AxisX.Minimum = (double?) testDetail.FrequencyRange[0] /1000 ?? 0.4;
            area.AxisX.Maximum = (double?) testDetail.FrequencyRange[1] /1000 ?? 10;


            area.AxisX.Interval = 1;
            // On this base-10 logarithmic axis, custom label positions are given as log10 of the
            // kHz value, which AddLogarithmicLabel supplies.
            area.AxisX.IsLogarithmic = true;
            area.AxisX.LogarithmBase = 10;
            area.AxisX.MinorGrid.Enabled = true;
            area.AxisX.MinorGrid.LineColor = Color.LightGray;
            
            // Earlier custom X labels are removed so repeated calls do not duplicate them.
            area.AxisX.CustomLabels.Clear();
            
            // Ticks are placed at every listed kHz value, but only 0.5, 1, 2, 4 and 8 carry text.
            area.AxisX.CustomLabels.Add(AddLogarithmicLabel(0.5));
            area.AxisX.CustomLabels.Add(AddLogarithmicLabel(0.6, false));
            area.AxisX.CustomLabels.Add(AddLogarithmicLabel(0.7, false));
            area.AxisX.CustomLabels.Add(AddLogarithmicLabel(0.8, false));
            area.AxisX.CustomLabels.Add(AddLogarithmicLabel(0.9, false));

            area.AxisX.CustomLabels.Add(AddLogarithmicLabel(1));
            area.AxisX.CustomLabels.Add(AddLogarithmicLabel(1.5, false));

            area.AxisX.CustomLabels.Add(AddLogarithmicLabel(2));

            area.AxisX.CustomLabels.Add(AddLogarithmicLabel(3, false));

            area.AxisX.CustomLabels.Add(AddLogarithmicLabel(4));

            area.AxisX.CustomLabels.Add(AddLogarithmicLabel(5, false));

            area.AxisX.CustomLabels.Add(AddLogarithmicLabel(6, false));

            area.AxisX.CustomLabels.Add(AddLogarithmicLabel(7, false));

            area.AxisX.CustomLabels.Add(AddLogarithmicLabel(8));

            area.AxisX.CustomLabels.Add(AddLogarithmicLabel(9, false));


            area.AxisY.MinorGrid.Enabled = true;
            area.AxisY.MinorGrid.LineColor = Color.LightGray;

            // Rounds the lowest level down to a multiple of 10, but never above -50. For example,
            // -63.2 gives -70, and -12 gives -20, which becomes -50.
            var minY = Math.Min(-50, (int)(Math.Floor(testDetail.SpectrumList.Min() / 10.0) * 10));
            area.AxisY.Minimum = minY;

            // Rounds the highest level up to a multiple of 10, with a floor of 50. For example, 57
            // gives 60, and 12 gives 50.
            var maxY = Math.Max(50, (int)(Math.Ceiling(testDetail.SpectrumList.Max() / 10.0) * 10));
            area.AxisY.Maximum = maxY;

            area.AxisY.LabelStyle.Enabled = true;
            // Adds a label every 10 dB, with text only on multiples of 20. For -50 to 50, text
            // appears at -40, -20, 0, 20 and 40; -50 % 20 is -10 in C#.
            for (var i = minY; i <= maxY; i += 10)
            {
                area.AxisY.CustomLabels.Add(AddLinearLabel(i, i%20==0));
            }

            // draw the 0 dB reference line
            var noise = new Series
            {
                Color = Color.DarkGray,
                ChartArea = "soaeSpectrum",
                ChartType = SeriesChartType.Line,
                BorderWidth = 2
            };
            // The line spans the axis range, which already applies the fallbacks for a missing
            // frequency bound.
            noise.Points.Add(new DataPoint(area.AxisX.Minimum, 0));
            // The reference line is drawn first, so the spectrum and candidate series are drawn
            // over it.
            noise.Points.Add(new DataPoint(area.AxisX.Maximum, 0));
            chart.Series.Add(noise);

            // Hz per spectrum bin. The double? cast applies before dividing, so the division is
            // floating-point; for example, 44100 / 4096 is about 10.77. A null result falls back
            // to 5.
            var frequencyResolution = (double?) testDetail.SamplingFrequency/testDetail.DataPoints ?? 5;

            var spectrumStart = new Series();
            var freq = 0.0;
            // Steps from 0 to the first bin frequency at or above the range start. For example,
            // with 10 Hz bins and a 505 Hz start, freq ends at 510, so the first spectrum value is
            // plotted there.
            while (freq < testDetail.FrequencyRange[0])
            {
                freq += frequencyResolution;
            }

            foreach (var s in testDetail.SpectrumList)
            {
                // X is in kHz, and levels above 50 dB are drawn at 50.
                spectrumStart.Points.Add(new DataPoint(freq/1000, Math.Min(s, 50)));
                freq += frequencyResolution;
            }

            spectrumStart.ChartArea = "soaeSpectrum";
            spectrumStart.ChartType = SeriesChartType.Line;

            
            // Red marks the right ear; every other ear code, including left, is drawn blue.
            if (testDetail.EEar== AudiologyTest.DeviceEarCode.RightEar)
            {
                spectrumStart.Color = Color.Red;
            }
            else
            {
                spectrumStart.Color = Color.Blue;
            }
            chart.Series.Add(spectrumStart);


            // Each candidate gets two vertical strokes, from 10 to 20 dB above and 10 to 20 dB
            // below its level. This leaves a 20 dB gap centered on the peak, at the candidate
            // frequency divided by 1000 on the kHz axis.
            for (var candidateIndex = 0; candidateIndex < testDetail.NumberCandidates; candidateIndex++)
            {
                var cand1 = new Series();
                var cand2 = new Series();

                var cf = testDetail.SoaeCandidates.Frequency[candidateIndex];
                var sl = testDetail.SoaeCandidates.Level[candidateIndex];
                cand1.Points.Add(new DataPoint(cf/1000, sl + 10));
                cand1.Points.Add(new DataPoint(cf/1000, sl + 20));
                cand2.Points.Add(new DataPoint(cf/1000, sl - 10));
                cand2.Points.Add(new DataPoint(cf/1000, sl - 20));


                cand1.ChartArea = "soaeSpectrum";
                cand2.ChartArea = "soaeSpectrum";
                cand1.ChartType = SeriesChartType.Line;
                cand2.ChartType = SeriesChartType.Line;

                // Candidate marks use the same ear color as the spectrum line.
                if (testDetail.EEar == AudiologyTest.DeviceEarCode.RightEar)
                {
                    cand1.Color = Color.Red;
                    cand2.Color = Color.Red;
                }
                else
                {
                    cand1.Color = Color.Blue;
                    cand2.Color = Color.Blue;
                }
                chart.Series.Add(cand1);
                chart.Series.Add(cand2);
            }

        }

        #endregion

        #region table creation

        /// <summary>
        /// Updates the peak candidate table.
        /// </summary>
        /// <param name="testDetail">The test detail.</param>
        /// <param name="table">The table.</param>
        public static void UpdatePeakCandidateTable(SoaeTestInformation testDetail, TableLayoutPanel table)
        {
            // Three column styles in percent (36, 34, 30) and ten fixed 20-pixel row styles are
            // set below. Existing style entries are reused, so repeated calls do not grow the
            // style collections.
            table.RowCount = 3;
            table.ColumnCount = 10;
            var widths = new[] {36, 34, 30};
            for (var i = 0; i < 3; i++)
            {
                if (table.ColumnStyles.Count <= i)
                {
                    var columnStyle = new ColumnStyle(SizeType.Percent, widths[i]);
                    table.ColumnStyles.Add(columnStyle);
                }
                else
                {
                    table.ColumnStyles[i].SizeType = SizeType.Percent;
                    table.ColumnStyles[i].Width = widths[i];
                }
            }
            for (var i = 0; i < 10; i++)
            {
                if (table.RowStyles.Count <= i)
                {
                    var rowStyle = new RowStyle(SizeType.Absolute, 20);
                    table.RowStyles.Add(rowStyle);
                }
                else
                {
                    table.RowStyles[i].SizeType = SizeType.Absolute;
                    table.RowStyles[i].Height = 20;
                }

            }

            // Existing controls are removed first, so labels from a previous call do not remain in
            // the table.
            table.Controls.Clear();
            table.Controls.Add(new Label { Text = PriroVel.SoaeViewer_PeaksLabel }, 0, 0);
            // With zero candidates, only the peaks heading and a message in row 1 are shown, and
            // the column headings are skipped.
            if (testDetail.NumberCandidates == 0)
            {
                var noCandidates = new Label {Text = PriroVel.SoaeViewer_NoCandidate};
                table.Controls.Add(noCandidates, 0,1);
                return;
            }
            table.Controls.Add(new Label { Text = PriroVel.SoaeViewer_PeakFrequencyHz}, 0, 1);
            table.Controls.Add(new Label{Text = PriroVel.SoaeViewer_Criterion}, 1, 1);
            table.Controls.Add(new Label{Text = PriroVel.SoaeViewer_PeakLeveldB}, 2, 1);
            
            // Candidate rows start at row 2, below the peaks heading in row 0 and the column
            // headings in row 1.
            for (var i = 0; i < testDetail.NumberCandidates; i++)
            {
                var lf = new Label {Text = string.Format("{0:F1}", testDetail.SoaeCandidates.Frequency[i])};
                table.Controls.Add(lf, 0, i + 2);

                // The bar shows the candidate statistic as a percentage of CriterionMax. For
                // example, 3 against a maximum of 6 gives 50. The double? cast makes the division
                // floating-point.
                var prog = new ProgressBarControl
                {
                    EditValue = testDetail.SoaeCandidates.StatValue[i] / ((double?) testDetail.CriterionMax) * 100
                };
                prog.Height = 12;
                table.Controls.Add(prog, 1, i + 2);
                var li = new Label { Text = string.Format("{0}", testDetail.SoaeCandidates.Level[i]) };
                table.Controls.Add(li, 2, i + 2);
            }
        }

        #endregion

        #region creation helpers


        /// <summary>
        /// Adds the custom logarithmic label.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="isText">if set to <c>true</c> [is text].</param>
        /// <returns></returns>
        private static CustomLabel AddLogarithmicLabel(double value, bool isText = true)
        {
            // The label spans value/2 to value*2 in log10 space, so it is centred on log10(value).
            // For example, 1 gives -0.301 to 0.301. An empty text still draws the tick and grid
            // line.
            var text = isText ? value.ToString() : "";
            return new CustomLabel(Math.Log10(value/2), Math.Log10(value*2), text, 0,
                LabelMarkStyle.LineSideMark, GridTickTypes.All);
        }

        private static CustomLabel AddLinearLabel(double value, bool isText = true)
        {
            // Spans 5 below to 5 above the value, so labels spaced 10 apart meet without
            // overlapping.
            var text = isText ? value.ToString() : "";
            return new CustomLabel(value - 5, value + 5, text, 0, LabelMarkStyle.LineSideMark, GridTickTypes.All);
        }

        #endregion
    }
}
