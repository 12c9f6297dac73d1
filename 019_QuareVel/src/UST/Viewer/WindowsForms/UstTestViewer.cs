/*
 * Shows one speech test result in a tabbed control: a chart, a result table, labelled detail
 * values, a device settings viewer and a comments viewer. The view model raises PropertyChanged
 * for "TestEntity". The handler passes the current entity to UpdateTestDetails, using BeginInvoke
 * when the event arrives off the UI thread. UpdateTestDetails feeds the entity to the static
 * DrawUstChart and PopulateResultGrid, which also work on any chart and grid passed in. It then
 * sets the labels, starting from the captions the constructor saved in _defaultCaptions. The NVA
 * category and Freiburger test names switch the chart scale, reference curves, marker scheme and
 * label captions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using AudiologyTest.Viewer.WindowsForms;
using TestCommentViewer = AudiologyTest.Viewer.WindowsForms.TestCommentViewer;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using QuareVel.Properties;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement.Presentation.DevExpress;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using QuareVel.UST;
using QuareVel.Ust;
using QuareVel.AudiologyTest;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.UST.PersistenceLayer;

namespace QuareVel.UST.Viewer.WindowsForms
{
    [SuppressMessage( "Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable" )]
    [ToolboxItem( false )]
    public class UstTestViewer : TestDetailViewerBase
    {
        /// <summary>
        /// One row of the result table. The property names must match the FieldName strings in
        /// PopulateResultGrid, because the grid columns bind by name, so renaming a property here
        /// empties its column.
        /// </summary>
        internal class UstResultTableRow
        {
            public int Level { get; set; }

            public int PercentCorrect { get; set; }

            public string Items { get; set; }

            public string NoiseLevel { get; set; }
        }

        /// <summary>
        /// Builds the designer controls, makes the grid read-only and puts a settings viewer on the
        /// device tab. The captions are read after InitializeComponent, so they hold the designer
        /// and resource texts that UpdateTestDetails restores on every update.
        /// </summary>
        [SuppressMessage( "Microsoft.Maintainability", "CA1502" )]
        public UstTestViewer()
        {
            InitializeComponent();
            DevExpressGridViewHelper.InitializeGridView( gridView1 );
            DevExpressGridViewHelper.SetReadOnly( gridView1 );

            // Created here so both constructors have it; UpdateTestDetails calls
            // ApplyTestInformation on it at the end of every update.
            _testSettingViewer = new TestSettingViewer { Dock = DockStyle.Fill }; 
            tabDeviceInformation.Controls.Add( _testSettingViewer );

            Dock = DockStyle.Fill;
            AutoScroll = true;
            // Uses the minimum size as the scroll extent, so scroll bars appear once the control
            // is made smaller than its minimum.
            AutoScrollMinSize = MinimumSize;

            // The order is fixed: index 0 is the header, 1 the threshold caption, 2 the voice
            // hearing caption and 3 the word understanding caption, as UpdateTestDetails reads
            // them.
            _defaultCaptions = new[] { TestResultHeader.Text, layoutLevel.Text, layoutVoiceHearingLevel.Text, layoutWordUnderstandingLevel.Text };

            _rightEarImage.Image = AppResources.Right_Ear;
            _leftEarImage.Image = AppResources.Left_Ear;

            // One empty menu is shared by both ear pictures, so right-clicking either image shows
            // no items.
            var menu = new ContextMenu();
            _rightEarImage.Properties.ContextMenu = menu;
            _leftEarImage.Properties.ContextMenu = menu;
        }

        /// <summary>
        /// The contracts reject a null model and any other model type. The as-cast and null check
        /// below still guard the body, so a wrong type leaves _viewModel null: nothing is
        /// subscribed and no comment viewer is added.
        /// </summary>
        [SuppressMessage( "Microsoft.Maintainability", "CA1502" )]
        public UstTestViewer( ITestViewModel viewModel ) : this()
        {
            Contract.Requires<ArgumentException>( viewModel != null, "viewModel != null" );
            Contract.Requires<InvalidOperationException>( viewModel is TestViewModel<UstTestInformation, IUstTestInformationContext>, "viewModel is TestViewModel<UstTestInformation, IUstTestInformationContext>" );

            _viewModel = viewModel as TestViewModel<UstTestInformation, IUstTestInformationContext>;
            if( _viewModel != null )
            {
                _viewModel.PropertyChanged += OnTestViewModelPropertyChanged;

                // The comments tab is filled only when a typed view model exists; the
                // parameterless constructor leaves it empty.
                _testCommentViewer = new TestCommentViewer.TestCommentViewer( _viewModel ) { Dock = DockStyle.Fill };
                tabComments.Controls.Add( _testCommentViewer );
            }
        }

        /// <summary>
        /// Reacts only to the "TestEntity" property. The entity is read when the event fires and
        /// passed as an argument, so the marshalled call draws that entity even if the property
        /// changes again before the call runs.
        /// </summary>
        private void OnTestViewModelPropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            if(e != null && e.PropertyName == "TestEntity")
            {
                if( _viewModel != null )
                {
                    if( InvokeRequired )
                    {
                        // BeginInvoke takes a Delegate, so the method group is first bound to the
                        // matching private delegate type. The call is queued on the UI thread and
                        // this handler returns without waiting.
                        OnUpdateDataCallBack OnUpdateCallBack = UpdateTestDetails;
                        BeginInvoke( OnUpdateCallBack, _viewModel.TestEntity );
                    }
                    else
                        UpdateTestDetails(_viewModel.TestEntity);
                }

            }
        }

        /// <summary>
        /// Rebuilds the whole chart for one test. pcViewer selects 10 pt text and unshifted scale
        /// labels. Otherwise sideBySide selects 8 pt, and 9 pt is used when it is false.
        /// UpdateTestDetails passes sideBySide false and pcViewer true. Series are added in the
        /// order: reference curve p, second reference pp, Freiburger-only ss, then the measured
        /// series s.
        /// </summary>
        public static void DrawUstChart(Chart chart, UstTestInformation testInformation, bool sideBySide, bool pcViewer = false)
        {
            Contract.Requires<ArgumentNullException>( chart != null, "chart != null" );
            Contract.Requires<ArgumentNullException>( testInformation != null, "testInformation != null" );

            // Series and annotations are cleared on every call. Annotations are added back when
            // the chart area is built below.
            chart.Series.Clear();
            chart.Annotations.Clear();

            // The chart area is rebuilt on every call. That includes the axes, fonts, titles and
            // the Freiburger scale annotations, so they follow the current pcViewer, sideBySide,
            // masking mode and category.
            var ca = chart.ChartAreas.FindByName("ustResultChart");
            if (ca != null)
            {
                chart.ChartAreas.Remove(ca);
                // With ca null, the block below is entered and builds a fresh area on every call,
                // so no setting from an earlier test carries over.
                ca = null;
            }
            // ToList takes a snapshot before removal, because removing from Titles while
            // enumerating it would break the loop. Only the NVA and Freiburger header titles are
            // removed; any other title stays.
            foreach (var title in chart.Titles.Where(ti => ti.Text == UstViewerHelper.ustNvaHeader || ti.Text == UstViewerHelper.ustFbgHeader).ToList())
            {
                chart.Titles.Remove(title);
            }
            if (ca == null)
            {
                ca = new ChartArea("ustResultChart")
                {
                    AxisX = {Enabled = AxisEnabled.True},
                    AxisY = { IsMarginVisible = true}
                };

                // Configure X axis
                ca.AxisX.IsLogarithmic = false;
                ca.AxisX.IsLabelAutoFit = true;
                ca.AxisX.LabelAutoFitStyle = LabelAutoFitStyles.None;
                ca.AxisX.MajorGrid.Enabled = true;
                ca.AxisX.MajorGrid.Interval = 10;
                ca.AxisX.Maximum = 100;
                ca.AxisX.Minimum = 0;
                ca.AxisX.Title = PathTestResources.Common_db;
                ca.AxisX.TitleAlignment = StringAlignment.Center;
                ca.AxisX.MajorTickMark.Enabled = true;
                ca.AxisX.MajorTickMark.Interval = 10;
                ca.AxisX.MinorTickMark.Enabled = false;
                ca.AxisX.LabelStyle.Enabled = true;
                // Labels use the tick interval, so changing the tick spacing moves labels and
                // ticks together.
                ca.AxisX.LabelStyle.Interval = ca.AxisX.MajorTickMark.Interval;

                // Configure Y axis
                ca.AxisY.Enabled = AxisEnabled.True;
                ca.AxisY.IsLabelAutoFit = true;
                ca.AxisY.LabelAutoFitStyle = LabelAutoFitStyles.None;
                ca.AxisY.IsLogarithmic = false;
                ca.AxisY.IsMarginVisible = true;
                ca.AxisY.MajorGrid.Enabled = true;
                ca.AxisY.MajorGrid.Interval = 10;
                ca.AxisY.Maximum = 100;
                ca.AxisY.Minimum = 0;
                ca.AxisY.Title = "%";
                ca.AxisY.TitleAlignment = StringAlignment.Center;
                ca.AxisY.MajorTickMark.Enabled = true;
                ca.AxisY.MajorTickMark.Interval = 10;
                ca.AxisY.MinorTickMark.Enabled = false;
                ca.AxisY.LabelStyle.Enabled = true;
                ca.AxisY.LabelStyle.Interval = ca.AxisY.MajorTickMark.Interval;

                // The same font rule is repeated for the Freiburger annotations: pcViewer gives 10
                // pt, then sideBySide gives 8 pt, else 9 pt.
                Font f;
                if (pcViewer)
                {
                    f = new Font("Microsoft Sans Serif", 10);
                }
                else
                {
                    if (sideBySide)
                    {
                        f = new Font("Microsoft Sans Serif", 8);
                    }
                    else
                    {
                        f = new Font("Microsoft Sans Serif", 9);
                    }
                }

                ca.AxisY.LabelStyle.Font = f;
                ca.AxisX.TitleFont = f;
                ca.AxisY.TitleFont = f;
                ca.AxisX.LabelStyle.Font = f;

                // With ipsilateral masking the X values become speech level minus noise level (see
                // below), so the axis spans -30 to 30 with grid lines every 5. Ticks and labels
                // stay at 10.
                if (testInformation.MaskingMode == (int)UstTestInformation.MaskingModeEnum.maskIpsi)
                {
                    ca.AxisX.MajorGrid.Interval = 5;
                    ca.AxisX.Maximum = 30;
                    ca.AxisX.Minimum = -30;
                }

                /******** NVA *******/
                if (testInformation.TestCategory == (int)UstTestInformation.SpeechTestCategories.ust_dutch_nva_test)
                {
                    chart.Titles.Add(UstViewerHelper.ustNvaHeader);
                    chart.Titles.Last().Font = new Font("Microsoft Sans Serif", 10);
                    ca.AxisY.TitleAlignment = StringAlignment.Center;
                    ca.AxisX.TitleAlignment = StringAlignment.Center;
                    ca.AxisY.Title = UstViewerHelper.ustNvaScore;

                    if (testInformation.MaskingMode == (int)UstTestInformation.MaskingModeEnum.maskIpsi)
                    {
                        ca.AxisX.Title = UstViewerHelper.ustNvaSnr;
                    }
                    else
                    {
                        ca.AxisX.Title = UstViewerHelper.ustNvaLevel;
                    }
                }
                else if (UstViewerHelper.isFreiburger(testInformation.TestName))  /******* Freiburger *******/
                {
                    chart.Titles.Add(UstViewerHelper.ustFbgHeader);
                    chart.Titles.Last().Font = new Font("Microsoft Sans Serif", 10);
                    ca.AxisY.TitleAlignment = StringAlignment.Center;
                    ca.AxisX.TitleAlignment = StringAlignment.Center;
                    ca.AxisY.Title = UstViewerHelper.ustFbgScore;

                    if (testInformation.MaskingMode == (int)UstTestInformation.MaskingModeEnum.maskIpsi)
                    {
                        ca.AxisX.Title = UstViewerHelper.ustFbgSnr;
                    }
                    else
                    {
                        ca.AxisX.Title = UstViewerHelper.ustFbgLevel;
                    }
                    // Nine tick-and-label pairs. Labels read 0 to 70 for i = 0..7, and i = 8 shows
                    // "dB". A label's value 10i sits at X 18.4 + 10i, e.g. 0 at 18.4 and 70 at
                    // 88.4, so this scale is offset by 18.4 from the chart's own X axis.
                    for (var i = 0; i < 9; ++i)
                    {
                        var t = new TextAnnotation();
                        var l = new LineAnnotation();
                        if (pcViewer)
                        {
                            t.Font = new Font("Microsoft Sans Serif", 10);
                        }
                        else
                        {
                            if (sideBySide)
                            {
                                t.Font = new Font("Microsoft Sans Serif", 8);
                            }
                            else
                            {
                                t.Font = new Font("Microsoft Sans Serif", 9);
                            }
                        }
                        t.Text = string.Format("{0}", 10 * i);
                        if (i == 8)
                        {
                            t.Text = "dB";
                        }
                        // X and Y are axis values because the annotations are anchored to ca's
                        // axes below. The text starts 1 left of its tick.
                        l.X = 18.4 + 10 * i;
                        t.X = l.X - 1;
                        t.Y = 49;

                        // Outside pcViewer the label text is shifted further left and down to sit
                        // under its tick. For example, i = 1 gives 28.4 - 1 - 5.5 = 21.9, and i =
                        // 8 gives 98.4 - 1 - 3.7 = 93.7.
                        if (!pcViewer)
                        {
                            if (i == 0)
                            {
                                t.X = t.X - 3.1;
                            }
                            else if (i == 1)
                            {
                                t.X = t.X - 5.5;
                            }
                            else if (i == 8)
                            {
                                t.X = t.X - 3.7;
                            }
                            else
                            {
                                t.X = t.X - 3.5;
                            }
                            t.Y = 49.8;
                        }
                        // Width 0 with height 1.2 makes each line a vertical tick mark, centred so
                        // it spans Y 50 to 50.6 plus its height.
                        l.Height = 1.2;
                        l.LineWidth = 1;
                        l.Width = 0;
                        l.Y = 50 + l.Height / 2;

                        t.AxisX = ca.AxisX;
                        t.AxisY = ca.AxisY;
                        l.AxisX = t.AxisX;
                        l.AxisY = t.AxisY;

                        t.Alignment = ContentAlignment.TopLeft;
                        t.Width = 10;
                        t.Height = 1;

                        chart.Annotations.Add(l);
                        chart.Annotations.Add(t);
                    }

                    var tb = new TextAnnotation();
                    if (pcViewer)
                    {
                        tb.Font = new Font("Microsoft Sans Serif", 10);
                    }
                    else
                    {
                        if (sideBySide)
                        {
                            tb.Font = new Font("Microsoft Sans Serif", 8);
                        }
                        else
                        {
                            tb.Font = new Font("Microsoft Sans Serif", 9);
                        }
                    }
                    // The caption's width is derived from its text length with integer division.
                    // The nine characters give 9 / 2 = 4, so the width is 100 - 79.2 - 4 = 16.8.
                    // Side by side it becomes 20.8 and left aligned.
                    tb.Text = "HV Zahlen";
                    tb.X = 79.2;
                    tb.Y = 52;
                    tb.AxisX = ca.AxisX;
                    tb.AxisY = ca.AxisY;
                    tb.Alignment = ContentAlignment.BottomRight;
                    tb.Width = 100 - tb.X - tb.Text.Length / 2;
                    tb.Height = 1;
                    if (sideBySide)
                    {
                        tb.Width = 100 - tb.X;
                        tb.Alignment = ContentAlignment.BottomLeft;
                    }
                    chart.Annotations.Add(tb);
                }

                // The area is added after the titles and annotations are set up; the annotations
                // already reference its axes.
                chart.ChartAreas.Add(ca);
            }

            // Only the left ear gives blue; the BothLoudspeakers and BothEars cases below override the colour to black.
            var lineColor = (testInformation.Ear == (int)DeviceEarCode.LeftEar ? Color.Blue : Color.Red);
            var le_dot = MarkerStyle.Circle;
            var le_dot_color = Color.Transparent;

            // Each case lists the loudspeaker and the ear code of one side.
            switch (testInformation.Ear)
            {
                case (int)DeviceEarCode.LeftLoudspeaker:
                case (int)DeviceEarCode.LeftEar:
                    le_dot = testInformation.MaskingMode == (int)UstTestInformation.MaskingModeEnum.maskContra ? MarkerStyle.Square : MarkerStyle.Cross;
                    le_dot_color = le_dot == MarkerStyle.Cross ? lineColor : le_dot_color;
                    break;
                case (int)DeviceEarCode.RightLoudspeaker:
                case (int)DeviceEarCode.RightEar:
                    le_dot = testInformation.MaskingMode == (int)UstTestInformation.MaskingModeEnum.maskContra ? MarkerStyle.Triangle : MarkerStyle.Circle;
                    break;
                case (int)DeviceEarCode.BothLoudspeakers:
                case (int)DeviceEarCode.BothEars:
                    lineColor = Color.Black;
                    break;
            }
            // p and pp are black reference splines without markers. p holds the main curve and pp
            // a second curve, which is only drawn when it gets points.
            var p = new Series
            {
                ChartType = SeriesChartType.Spline,
                BorderWidth = 2,
                Color = Color.Black,
                MarkerStyle = MarkerStyle.None
            };

            var pp = new Series
            {
                ChartType = SeriesChartType.Spline,
                BorderWidth = 2,
                Color = Color.Black,
                MarkerStyle = MarkerStyle.None
            };

            // Picks the reference data: the quiet lists by default, the noise lists under
            // ipsilateral masking, and for Freiburger tests the Zahlen levels with FreiburgerPc.
            // FreiburgerPc is also indexed by FreiburgerWorteDb for pp, so it must be at least as
            // long as both dB arrays.
            var nvaListQuietDb = UstViewerHelper.NvaListQuietDb;
            var nvaListQuietPc = UstViewerHelper.NvaListQuietPc;

            if (testInformation.MaskingMode == (int)UstTestInformation.MaskingModeEnum.maskIpsi)
            {
                nvaListQuietDb = UstViewerHelper.NvaListNoiseDb;
                nvaListQuietPc = UstViewerHelper.NvaListNoisePc;
            }
            if (UstViewerHelper.isFreiburger(testInformation.TestName))
            {
                nvaListQuietDb = UstViewerHelper.FreiburgerZahlenDb;
                nvaListQuietPc = UstViewerHelper.FreiburgerPc;
                for (var j = 0; j < UstViewerHelper.FreiburgerWorteDb.Length; j++)
                {
                    pp.Points.Add(new DataPoint(UstViewerHelper.FreiburgerWorteDb[j], nvaListQuietPc[j]));
                }
            }
            // Built-in reference curves exist only for Freiburger and NVA tests.
            if (UstViewerHelper.isFreiburger(testInformation.TestName) || testInformation.TestCategory == (int)UstTestInformation.SpeechTestCategories.ust_dutch_nva_test)
            {
                for (var i = 0; i < nvaListQuietDb.Length; i++)
                {
                    p.Points.Add(new DataPoint(nvaListQuietDb[i], nvaListQuietPc[i]));
                }
            }
            // When no built-in curve applies, the test's own parsed reference traces are drawn
            // instead. The first goes to p and the second to pp, each as length points from its x
            // and y arrays.
            if (p.Points.Count == 0)
            {
                var nvaListQuiet = testInformation.ReferenceTrace1Parsed;
                var nvaListNoise = testInformation.ReferenceTrace2Parsed;

                for (var i = 0; i < nvaListQuiet.length; i++)
                {
                    p.Points.Add(new DataPoint(nvaListQuiet.x[i], nvaListQuiet.y[i]));
                }
                for (var i = 0; i < nvaListNoise.length; i++)
                {
                    pp.Points.Add(new DataPoint(nvaListNoise.x[i], nvaListNoise.y[i]));
                }    
            }

            // s carries the measured scores in the ear colour. ss is used only for Freiburger
            // tests and holds the points whose symbol codes are 0 to 3 or 8.
            var s = new Series
            {
                ChartType = SeriesChartType.Line,
                BorderWidth = 2,
                Color = lineColor,
                MarkerStyle = le_dot,
                MarkerColor = le_dot_color,
                MarkerBorderColor = lineColor,
                MarkerSize = 12,
                MarkerBorderWidth = 2
            };

            var ss = new Series
            {
                ChartType = SeriesChartType.Line,
                BorderWidth = 2,
                Color = lineColor,
                MarkerStyle = MarkerStyle.Diamond,
                MarkerColor = lineColor,
                MarkerBorderColor = lineColor,
                MarkerSize = 12,
                MarkerBorderWidth = 2
            };

            var nvaListSpeechLevel = testInformation.FixedLevelModeSpeechLevelList;
            var nvaListTotalItems = testInformation.FixedLevelModeNrTotalItemsList;
            var nvaListItemsCorrect = testInformation.FixedLevelModeNrCorrectItemsList;
            var nvaListNoiseLevel = testInformation.FixedLevelModeNoiseLevelList;
            // Without stored symbols, a zero-filled array sized by the noise list is used. Every
            // symbol is then 0 (a cross), so for Freiburger tests all points go to ss.
            var ustsymbols = testInformation.UstSymbols ?? new byte[nvaListNoiseLevel.Length];

            var localnvaListSpeechLevel = nvaListSpeechLevel;
            // Under ipsilateral masking each X value becomes speech level minus noise level, e.g.
            // speech 65 and noise 60 plot at 5. This matches the -30..30 axis set above.
            if (testInformation.MaskingMode == (int)UstTestInformation.MaskingModeEnum.maskIpsi)
            {
                for (var j = 0; j < localnvaListSpeechLevel.Length; ++j)
                {
                    localnvaListSpeechLevel[j] -= nvaListNoiseLevel[j];
                }
            }

            // An entry is plotted only when it has items (which also avoids a division by zero)
            // and a level above -100. The score is 100.0 * correct / total, e.g. 17 of 20 gives
            // 85.0.
            for (var i = 0; i < nvaListSpeechLevel.Length; i++)
            {
                if (nvaListTotalItems[i] > 0 &&
                    nvaListSpeechLevel[i] > -100)
                {
                    // Non-Freiburger tests put every valid entry into s. Freiburger tests put only
                    // symbols 4 to 7 into s, with markers from freiburgerSymbols: 4 and 5 give a
                    // circle, 6 and 7 a square, both drawn hollow. A symbol code not in the
                    // dictionary makes the lookup throw.
                    if (!UstViewerHelper.isFreiburger(testInformation.TestName) ||
                        (ustsymbols[i] != 8 && ustsymbols[i] >= 4))
                    {
                        s.Points.Add(new DataPoint(localnvaListSpeechLevel[i], 100.0 * nvaListItemsCorrect[i] / nvaListTotalItems[i]));
                        if (UstViewerHelper.isFreiburger(testInformation.TestName))
                        {
                            s.Points.Last().MarkerStyle = freiburgerSymbols[ustsymbols[i]];
                            if (s.Points.Last().MarkerStyle != MarkerStyle.Cross)
                            {
                                s.Points.Last().MarkerColor = Color.Transparent;
                            }
                        }
                    }

                }
            }

            if (UstViewerHelper.isFreiburger(testInformation.TestName))
            {
                for (var i = 0; i < nvaListSpeechLevel.Length; i++)
                {
                    if (nvaListTotalItems[i] > 0 &&
                        nvaListSpeechLevel[i] > -100)
                    {
                        // Symbol codes 0 to 3 and 8 go to ss. Code 0 gives a borderless filled
                        // cross of size 14. Codes 2 and 3 give a hollow diamond of size 14. Code 1
                        // keeps a filled triangle. Code 8 has no marker, so the point only bends
                        // the line.
                        if (ustsymbols[i] == 8 || ustsymbols[i] < 4)
                        {
                            ss.Points.Add(new DataPoint(localnvaListSpeechLevel[i], 100.0 * nvaListItemsCorrect[i] / nvaListTotalItems[i]));
                            ss.Points.Last().MarkerStyle = freiburgerSymbols[ustsymbols[i]];
                            if (ss.Points.Last().MarkerStyle == MarkerStyle.Cross)
                            {
                                ss.Points.Last().MarkerBorderColor = Color.Transparent;
                                ss.Points.Last().MarkerSize = 14;
                            }
                            else if (ss.Points.Last().MarkerStyle == MarkerStyle.Diamond)
                            {
                                ss.Points.Last().MarkerColor = Color.Transparent;
                                ss.Points.Last().MarkerSize = 14;
                                ss.Points.Last().MarkerBorderWidth = 2;
                            }
                        }
                    }
                }
            }

            // Reference curves are added only when they have points. ss is added for every
            // Freiburger test, even when empty, and the measured series s is always added last.
            chart.Series.Clear();
            if (p.Points.Count > 0)
            {
                chart.Series.Add(p);
            }
            if (pp.Points.Count > 0)
            {
                chart.Series.Add(pp);
            }
            if (UstViewerHelper.isFreiburger(testInformation.TestName))
            {
                chart.Series.Add(ss);
            }
            chart.Series.Add(s);
        }

        /// <summary>
        /// Maps a stored Freiburger symbol code (0 to 8) to the marker shape DrawUstChart uses.
        /// Codes 0 to 3 and 8 are drawn in ss, and codes 4 to 7 in s.
        /// </summary>
        private static Dictionary<byte, MarkerStyle> freiburgerSymbols = new Dictionary<byte, MarkerStyle>()
        {
            {0, MarkerStyle.Cross},
            {1, MarkerStyle.Triangle},
            {2, MarkerStyle.Diamond},
            {3, MarkerStyle.Diamond},
            {4, MarkerStyle.Circle},
            {5, MarkerStyle.Circle},
            {6, MarkerStyle.Square},
            {7, MarkerStyle.Square},
            {8, MarkerStyle.None},
        };

        /// <summary>
        /// Rebuilds the four result columns on every call: level, items as correct/total, percent
        /// and masking level. The cells and headers are centred, and each column binds by FieldName
        /// to a UstResultTableRow property. Rows use the same filter as the chart. The percent is
        /// integer arithmetic, so 2 of 3 shows 66, not 67.
        /// </summary>
        public static void PopulateResultGrid(GridView gridView, GridControl gridControl, UstTestInformation testDetail)
        {
            var gridViewDataSource = new List<UstResultTableRow>();
            gridView.Columns.Clear();
            GridColumn column = new GridColumn {
                FieldName = "Level",
                Caption = PathTestResources.Common_LevelDb_Brackets, 
                Visible = true
            };
            column.AppearanceCell.Options.UseTextOptions = true;
            column.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            column.AppearanceHeader.Options.UseTextOptions = true;
            column.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            gridView.Columns.Add(column);

            column = new GridColumn
            {
                FieldName = "Items",
                Caption = PathTestResources.UstScore,
                Visible = true
            };
            column.AppearanceCell.Options.UseTextOptions = true;
            column.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            column.AppearanceHeader.Options.UseTextOptions = true;
            column.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            gridView.Columns.Add(column);

            column = new GridColumn
            {
                FieldName = "PercentCorrect",
                Caption = PathTestResources.Ust_Score_Percent,
                Visible = true
            };
            column.AppearanceCell.Options.UseTextOptions = true;
            column.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            column.AppearanceHeader.Options.UseTextOptions = true;
            column.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            gridView.Columns.Add(column);

            column = new GridColumn
            {
                FieldName = "NoiseLevel",
                Caption = PathTestResources.Ust_MaskingLevel,
                Visible = true
            };
            column.AppearanceCell.Options.UseTextOptions = true;
            column.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            column.AppearanceHeader.Options.UseTextOptions = true;
            column.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            // The masking column is made 20 wider than its default width.
            column.Width = column.Width + 20;
            gridView.Columns.Add(column);
            
            var voiceLevelList = testDetail.FixedLevelModeSpeechLevelList;
            var totalItems = testDetail.FixedLevelModeNrTotalItemsList;
            var itemsCorrect = testDetail.FixedLevelModeNrCorrectItemsList;
            var noiseLevel = testDetail.FixedLevelModeNoiseLevelList;

            for( var i = 0; i < voiceLevelList.Length; i++ )
            {
                if(totalItems[i] > 0 &&
                    voiceLevelList[i] > -100)
                {
                    var row = new UstResultTableRow
                              {
                                  Level = voiceLevelList[i],
                                  PercentCorrect = 100*itemsCorrect[i]/totalItems[i],
                                  Items = String.Format("{0}/{1}", itemsCorrect[i], totalItems[i]),
                                  NoiseLevel = UstViewerHelper.GetLevelText(noiseLevel[i])
                              };
                    gridViewDataSource.Add(row);
                }
            }

            // A new list replaces the data source each call, so rows from a previous test never
            // remain.
            gridControl.DataSource = gridViewDataSource;
        }

        /// <summary>
        /// displays values from the ust object in corresponding controls
        /// </summary>
        private void UpdateTestDetails( UstTestInformation testInformation )
        {
            if( testInformation == null )
                return;

            // Each ear picture is shown only when the helper reports that side, so a test on both
            // sides shows both.
            DevExpressLayoutHelper.Instance.SetVisible( _rightEarImage, TestHelper.IsRightSide( testInformation ) );
            DevExpressLayoutHelper.Instance.SetVisible( _leftEarImage, TestHelper.IsLeftSide( testInformation ) );

            DrawUstChart(ustResultChart, testInformation, false, true);  
            PopulateResultGrid(gridView1, gridControl1, testInformation);

            // These texts are replaced below for NVA and Freiburger tests by the
            // two values from GetMaxScore.
            voiceHearingLevel.Text = UstViewerHelper.GetLevelTextWithDb(testInformation.VoiceHearingLevel);
            wordUnderstandingLevel.Text = UstViewerHelper.GetLevelTextWithDb(testInformation.WordUnderstandingLevel);
            threshold.Text = UstViewerHelper.SetThresholdText(testInformation);
            // Restoring the saved captions first keeps NVA or Freiburger captions from a
            // previously shown test from sticking to a test of another kind.
            TestResultHeader.Text = _defaultCaptions[0];
            layoutLevel.Text = _defaultCaptions[1];
            layoutVoiceHearingLevel.Text = _defaultCaptions[2];
            layoutWordUnderstandingLevel.Text = _defaultCaptions[3];

            if ( testInformation.TestCategory == (int)UstTestInformation.SpeechTestCategories.ust_dutch_nva_test)
            {
                TestResultHeader.Text = UstViewerHelper.ustNvaTestName;
                string a, b;
                // GetMaxScore returns two texts that replace the level values in the voice hearing
                // and word understanding labels.
                UstViewerHelper.GetMaxScore(testInformation, out a, out b);
                voiceHearingLevel.Text = a;
                wordUnderstandingLevel.Text = b;
                layoutLevel.Text = UstViewerHelper.ustNvaThresh;
                layoutVoiceHearingLevel.Text = UstViewerHelper.ustNvaMaxScore;
                layoutWordUnderstandingLevel.Text = UstViewerHelper.ustNvaDbOpt;
            }
            // This is not an else branch, so a NVA test whose name is also
            // Freiburger ends with the Freiburger texts.
            if (UstViewerHelper.isFreiburger(testInformation.TestName))
            {
                TestResultHeader.Text = UstViewerHelper.ustFbgTestName;
                string a, b;
                UstViewerHelper.GetMaxScore(testInformation, out a, out b);
                voiceHearingLevel.Text = a;
                wordUnderstandingLevel.Text = b;
                layoutLevel.Text = UstViewerHelper.ustFbgThresh;
                layoutVoiceHearingLevel.Text = UstViewerHelper.ustFbgMaxScore;
                layoutWordUnderstandingLevel.Text = UstViewerHelper.ustFbgDbOpt;
            }

            _testSettingViewer.ApplyTestInformation(testInformation);
        }

        /// <summary>
        /// Disposes the designer component container when disposing, then lets the base class
        /// dispose the rest.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
                components.Dispose();

            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        [SuppressMessage( "Microsoft.Maintainability", "CA1502" )]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UstTestViewer));
            DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState1 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
            DevExpress.XtraGauges.Core.Model.IndicatorState indicatorState2 = new DevExpress.XtraGauges.Core.Model.IndicatorState();
            this.TestLayout = new DevExpress.XtraLayout.LayoutControl();
            this.voiceHearingLevel = new DevExpress.XtraEditors.LabelControl();
            this.wordUnderstandingLevel = new DevExpress.XtraEditors.LabelControl();
            this.ustResultChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this._leftEarImage = new DevExpress.XtraEditors.PictureEdit();
            this._rightEarImage = new DevExpress.XtraEditors.PictureEdit();
            this.threshold = new DevExpress.XtraEditors.LabelControl();
            this.TestResultHeader = new DevExpress.XtraEditors.LabelControl();
            this.layoutGroupTestResultViewer = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemLeftEar = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemTestResultHeader = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemRightEar = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupTestDetails = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutLevel = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutWordUnderstandingLevel = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutVoiceHearingLevel = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.TestInformation = new DevExpress.XtraTab.XtraTabControl();
            this.tabTestResult = new DevExpress.XtraTab.XtraTabPage();
            this.tabResultTable = new DevExpress.XtraTab.XtraTabPage();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tabDeviceInformation = new DevExpress.XtraTab.XtraTabPage();
            this.tabComments = new DevExpress.XtraTab.XtraTabPage();
            this.layoutDeviceSerial = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutFirmwareBuild = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutTestFacility = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutLocation = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutProbeSerial = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutProbeCalibrationDate = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.stateIndicatorComponent2 = new DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent();
            ((System.ComponentModel.ISupportInitialize)(this.TestLayout)).BeginInit();
            this.TestLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ustResultChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestResultViewer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemLeftEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTestResultHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRightEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutWordUnderstandingLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutVoiceHearingLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TestInformation)).BeginInit();
            this.TestInformation.SuspendLayout();
            this.tabTestResult.SuspendLayout();
            this.tabResultTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDeviceSerial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutFirmwareBuild)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTestFacility)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeSerial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeCalibrationDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateIndicatorComponent2)).BeginInit();
            this.SuspendLayout();
            // 
            // TestLayout
            // 
            this.TestLayout.AllowCustomizationMenu = false;
            this.TestLayout.Controls.Add(this.voiceHearingLevel);
            this.TestLayout.Controls.Add(this.wordUnderstandingLevel);
            this.TestLayout.Controls.Add(this.ustResultChart);
            this.TestLayout.Controls.Add(this._leftEarImage);
            this.TestLayout.Controls.Add(this._rightEarImage);
            this.TestLayout.Controls.Add(this.threshold);
            this.TestLayout.Controls.Add(this.TestResultHeader);
            resources.ApplyResources(this.TestLayout, "TestLayout");
            this.TestLayout.Name = "TestLayout";
            this.TestLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(392, 101, 490, 565);
            this.TestLayout.Root = this.layoutGroupTestResultViewer;
            // 
            // voiceHearingLevel
            // 
            resources.ApplyResources(this.voiceHearingLevel, "voiceHearingLevel");
            this.voiceHearingLevel.Name = "voiceHearingLevel";
            this.voiceHearingLevel.StyleController = this.TestLayout;
            // 
            // wordUnderstandingLevel
            // 
            resources.ApplyResources(this.wordUnderstandingLevel, "wordUnderstandingLevel");
            this.wordUnderstandingLevel.Name = "wordUnderstandingLevel";
            this.wordUnderstandingLevel.StyleController = this.TestLayout;
            // 
            // ustResultChart
            // 
            resources.ApplyResources(this.ustResultChart, "ustResultChart");
            this.ustResultChart.Name = "ustResultChart";
            // 
            // _leftEarImage
            // 
            resources.ApplyResources(this._leftEarImage, "_leftEarImage");
            this._leftEarImage.Name = "_leftEarImage";
            this._leftEarImage.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_leftEarImage.Properties.Appearance.BackColor")));
            this._leftEarImage.Properties.Appearance.Options.UseBackColor = true;
            this._leftEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._leftEarImage.StyleController = this.TestLayout;
            // 
            // _rightEarImage
            // 
            resources.ApplyResources(this._rightEarImage, "_rightEarImage");
            this._rightEarImage.Name = "_rightEarImage";
            this._rightEarImage.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_rightEarImage.Properties.Appearance.BackColor")));
            this._rightEarImage.Properties.Appearance.Options.UseBackColor = true;
            this._rightEarImage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._rightEarImage.StyleController = this.TestLayout;
            // 
            // threshold
            // 
            resources.ApplyResources(this.threshold, "threshold");
            this.threshold.Name = "threshold";
            this.threshold.StyleController = this.TestLayout;
            // 
            // TestResultHeader
            // 
            this.TestResultHeader.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("TestResultHeader.Appearance.Font")));
            this.TestResultHeader.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.TestResultHeader.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.TestResultHeader, "TestResultHeader");
            this.TestResultHeader.Name = "TestResultHeader";
            this.TestResultHeader.StyleController = this.TestLayout;
            // 
            // layoutGroupTestResultViewer
            // 
            this.layoutGroupTestResultViewer.AppearanceGroup.BackColor = ((System.Drawing.Color)(resources.GetObject("layoutGroupTestResultViewer.AppearanceGroup.BackColor")));
            this.layoutGroupTestResultViewer.AppearanceGroup.BackColor2 = ((System.Drawing.Color)(resources.GetObject("layoutGroupTestResultViewer.AppearanceGroup.BackColor2")));
            this.layoutGroupTestResultViewer.AppearanceGroup.Options.UseBackColor = true;
            resources.ApplyResources(this.layoutGroupTestResultViewer, "layoutGroupTestResultViewer");
            this.layoutGroupTestResultViewer.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutGroupTestResultViewer.GroupBordersVisible = false;
            this.layoutGroupTestResultViewer.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemLeftEar,
            this.layoutItemTestResultHeader,
            this.layoutItemRightEar,
            this.layoutGroupTestDetails,
            this.layoutControlItem4});
            this.layoutGroupTestResultViewer.Location = new System.Drawing.Point(0, 0);
            this.layoutGroupTestResultViewer.Name = "Root";
            this.layoutGroupTestResultViewer.Size = new System.Drawing.Size(349, 313);
            this.layoutGroupTestResultViewer.TextVisible = false;
            // 
            // layoutItemLeftEar
            // 
            this.layoutItemLeftEar.Control = this._rightEarImage;
            resources.ApplyResources(this.layoutItemLeftEar, "layoutItemLeftEar");
            this.layoutItemLeftEar.Location = new System.Drawing.Point(0, 0);
            this.layoutItemLeftEar.Name = "layoutControlItem1";
            this.layoutItemLeftEar.Size = new System.Drawing.Size(32, 30);
            this.layoutItemLeftEar.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemLeftEar.TextToControlDistance = 0;
            this.layoutItemLeftEar.TextVisible = false;
            // 
            // layoutItemTestResultHeader
            // 
            this.layoutItemTestResultHeader.Control = this.TestResultHeader;
            resources.ApplyResources(this.layoutItemTestResultHeader, "layoutItemTestResultHeader");
            this.layoutItemTestResultHeader.Location = new System.Drawing.Point(32, 0);
            this.layoutItemTestResultHeader.MaxSize = new System.Drawing.Size(0, 30);
            this.layoutItemTestResultHeader.MinSize = new System.Drawing.Size(14, 30);
            this.layoutItemTestResultHeader.Name = "layoutControlItem2";
            this.layoutItemTestResultHeader.Size = new System.Drawing.Size(265, 30);
            this.layoutItemTestResultHeader.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemTestResultHeader.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemTestResultHeader.TextToControlDistance = 0;
            this.layoutItemTestResultHeader.TextVisible = false;
            // 
            // layoutItemRightEar
            // 
            this.layoutItemRightEar.Control = this._leftEarImage;
            resources.ApplyResources(this.layoutItemRightEar, "layoutItemRightEar");
            this.layoutItemRightEar.Location = new System.Drawing.Point(297, 0);
            this.layoutItemRightEar.Name = "layoutControlItem3";
            this.layoutItemRightEar.Size = new System.Drawing.Size(32, 30);
            this.layoutItemRightEar.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemRightEar.TextToControlDistance = 0;
            this.layoutItemRightEar.TextVisible = false;
            // 
            // layoutGroupTestDetails
            // 
            resources.ApplyResources(this.layoutGroupTestDetails, "layoutGroupTestDetails");
            this.layoutGroupTestDetails.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutLevel,
            this.layoutWordUnderstandingLevel,
            this.layoutVoiceHearingLevel});
            this.layoutGroupTestDetails.Location = new System.Drawing.Point(0, 199);
            this.layoutGroupTestDetails.Name = "layoutGroupTestDetails";
            this.layoutGroupTestDetails.Size = new System.Drawing.Size(329, 94);
            // 
            // layoutLevel
            // 
            this.layoutLevel.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutLevel.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutLevel.Control = this.threshold;
            resources.ApplyResources(this.layoutLevel, "layoutLevel");
            this.layoutLevel.Location = new System.Drawing.Point(0, 0);
            this.layoutLevel.Name = "layoutLevel";
            this.layoutLevel.Size = new System.Drawing.Size(305, 17);
            this.layoutLevel.TextSize = new System.Drawing.Size(131, 13);
            // 
            // layoutWordUnderstandingLevel
            // 
            this.layoutWordUnderstandingLevel.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutWordUnderstandingLevel.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutWordUnderstandingLevel.Control = this.wordUnderstandingLevel;
            resources.ApplyResources(this.layoutWordUnderstandingLevel, "layoutWordUnderstandingLevel");
            this.layoutWordUnderstandingLevel.Location = new System.Drawing.Point(0, 34);
            this.layoutWordUnderstandingLevel.Name = "layoutWordUnderstandingLevel";
            this.layoutWordUnderstandingLevel.Size = new System.Drawing.Size(305, 17);
            this.layoutWordUnderstandingLevel.TextSize = new System.Drawing.Size(131, 13);
            // 
            // layoutVoiceHearingLevel
            // 
            this.layoutVoiceHearingLevel.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutVoiceHearingLevel.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutVoiceHearingLevel.Control = this.voiceHearingLevel;
            resources.ApplyResources(this.layoutVoiceHearingLevel, "layoutVoiceHearingLevel");
            this.layoutVoiceHearingLevel.Location = new System.Drawing.Point(0, 17);
            this.layoutVoiceHearingLevel.Name = "layoutVoiceHearingLevel";
            this.layoutVoiceHearingLevel.Size = new System.Drawing.Size(305, 17);
            this.layoutVoiceHearingLevel.TextSize = new System.Drawing.Size(131, 13);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.ustResultChart;
            resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 30);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(329, 169);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextToControlDistance = 0;
            this.layoutControlItem4.TextVisible = false;
            // 
            // TestInformation
            // 
            resources.ApplyResources(this.TestInformation, "TestInformation");
            this.TestInformation.Name = "TestInformation";
            this.TestInformation.SelectedTabPage = this.tabTestResult;
            this.TestInformation.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabTestResult,
            this.tabResultTable,
            this.tabDeviceInformation,
            this.tabComments});
            // 
            // tabTestResult
            // 
            this.tabTestResult.Controls.Add(this.TestLayout);
            this.tabTestResult.Name = "tabTestResult";
            resources.ApplyResources(this.tabTestResult, "tabTestResult");
            // 
            // tabResultTable
            // 
            this.tabResultTable.Controls.Add(this.gridControl1);
            this.tabResultTable.Name = "tabResultTable";
            resources.ApplyResources(this.tabResultTable, "tabResultTable");
            // 
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            // 
            // tabDeviceInformation
            // 
            this.tabDeviceInformation.Name = "tabDeviceInformation";
            resources.ApplyResources(this.tabDeviceInformation, "tabDeviceInformation");
            // 
            // tabComments
            // 
            this.tabComments.Name = "tabComments";
            resources.ApplyResources(this.tabComments, "tabComments");
            // 
            // layoutDeviceSerial
            // 
            resources.ApplyResources(this.layoutDeviceSerial, "layoutDeviceSerial");
            this.layoutDeviceSerial.Location = new System.Drawing.Point(0, 30);
            this.layoutDeviceSerial.Name = "layoutDeviceSerial";
            this.layoutDeviceSerial.Size = new System.Drawing.Size(328, 17);
            this.layoutDeviceSerial.TextSize = new System.Drawing.Size(112, 13);
            this.layoutDeviceSerial.TextToControlDistance = 5;
            // 
            // layoutFirmwareBuild
            // 
            resources.ApplyResources(this.layoutFirmwareBuild, "layoutFirmwareBuild");
            this.layoutFirmwareBuild.Location = new System.Drawing.Point(0, 47);
            this.layoutFirmwareBuild.Name = "layoutFirmwareBuild";
            this.layoutFirmwareBuild.Size = new System.Drawing.Size(328, 17);
            this.layoutFirmwareBuild.TextSize = new System.Drawing.Size(112, 13);
            this.layoutFirmwareBuild.TextToControlDistance = 5;
            // 
            // layoutTestFacility
            // 
            resources.ApplyResources(this.layoutTestFacility, "layoutTestFacility");
            this.layoutTestFacility.Location = new System.Drawing.Point(0, 64);
            this.layoutTestFacility.Name = "layoutTestFacility";
            this.layoutTestFacility.Size = new System.Drawing.Size(328, 17);
            this.layoutTestFacility.TextSize = new System.Drawing.Size(112, 13);
            this.layoutTestFacility.TextToControlDistance = 5;
            // 
            // layoutLocation
            // 
            resources.ApplyResources(this.layoutLocation, "layoutLocation");
            this.layoutLocation.Location = new System.Drawing.Point(0, 81);
            this.layoutLocation.Name = "layoutLocation";
            this.layoutLocation.Size = new System.Drawing.Size(328, 17);
            this.layoutLocation.TextSize = new System.Drawing.Size(112, 13);
            this.layoutLocation.TextToControlDistance = 5;
            // 
            // layoutProbeSerial
            // 
            resources.ApplyResources(this.layoutProbeSerial, "layoutProbeSerial");
            this.layoutProbeSerial.Location = new System.Drawing.Point(0, 98);
            this.layoutProbeSerial.Name = "layoutProbeSerial";
            this.layoutProbeSerial.Size = new System.Drawing.Size(328, 17);
            this.layoutProbeSerial.TextSize = new System.Drawing.Size(112, 13);
            this.layoutProbeSerial.TextToControlDistance = 5;
            // 
            // layoutProbeCalibrationDate
            // 
            resources.ApplyResources(this.layoutProbeCalibrationDate, "layoutProbeCalibrationDate");
            this.layoutProbeCalibrationDate.Location = new System.Drawing.Point(0, 115);
            this.layoutProbeCalibrationDate.Name = "layoutProbeCalibrationDate";
            this.layoutProbeCalibrationDate.Size = new System.Drawing.Size(328, 17);
            this.layoutProbeCalibrationDate.TextSize = new System.Drawing.Size(112, 13);
            this.layoutProbeCalibrationDate.TextToControlDistance = 5;
            // 
            // layoutControlItem1
            // 
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 30);
            this.layoutControlItem1.Name = "layoutDeviceSerial";
            this.layoutControlItem1.Size = new System.Drawing.Size(328, 17);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(112, 13);
            this.layoutControlItem1.TextToControlDistance = 5;
            // 
            // layoutControlItem2
            // 
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 30);
            this.layoutControlItem2.Name = "layoutDeviceSerial";
            this.layoutControlItem2.Size = new System.Drawing.Size(328, 17);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(112, 13);
            this.layoutControlItem2.TextToControlDistance = 5;
            // 
            // stateIndicatorComponent2
            // 
            this.stateIndicatorComponent2.Center = new DevExpress.XtraGauges.Core.Base.PointF2D(125F, 40F);
            this.stateIndicatorComponent2.Name = "responseIndicator_Indicator1";
            this.stateIndicatorComponent2.Size = new System.Drawing.SizeF(75F, 75F);
            this.stateIndicatorComponent2.StateIndex = 0;
            indicatorState1.Name = "Off";
            indicatorState1.ShapeType = DevExpress.XtraGauges.Core.Model.StateIndicatorShapeType.ElectricLight1;
            indicatorState2.Name = "On";
            indicatorState2.ShapeType = DevExpress.XtraGauges.Core.Model.StateIndicatorShapeType.ElectricLight4;
            this.stateIndicatorComponent2.States.AddRange(new DevExpress.XtraGauges.Core.Model.IIndicatorState[] {
            indicatorState1,
            indicatorState2});
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TestInformation);
            this.DoubleBuffered = true;
            this.Name = "UstTestViewer";
            ((System.ComponentModel.ISupportInitialize)(this.TestLayout)).EndInit();
            this.TestLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ustResultChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._leftEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rightEarImage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestResultViewer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemLeftEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTestResultHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRightEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupTestDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutWordUnderstandingLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutVoiceHearingLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TestInformation)).EndInit();
            this.TestInformation.ResumeLayout(false);
            this.tabTestResult.ResumeLayout(false);
            this.tabResultTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDeviceSerial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutFirmwareBuild)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutTestFacility)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeSerial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProbeCalibrationDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateIndicatorComponent2)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Matches UpdateTestDetails, so the event handler can marshal the update with BeginInvoke.
        /// </summary>
        private delegate void OnUpdateDataCallBack( UstTestInformation testInformation );

        /// <summary>
        /// Null when built with the parameterless constructor or given another model type; in that
        /// case the control never updates itself.
        /// </summary>
        private readonly TestViewModel<UstTestInformation, IUstTestInformationContext> _viewModel;

        private readonly TestSettingViewer _testSettingViewer;
        private readonly TestCommentViewer.TestCommentViewer _testCommentViewer;
        /// <summary>
        /// Captions read right after InitializeComponent, in the order header, threshold, voice
        /// hearing, word understanding.
        /// </summary>
        private readonly string[] _defaultCaptions;

        private System.ComponentModel.IContainer components;

        private DevExpress.XtraLayout.LayoutControl TestLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupTestResultViewer;
        private DevExpress.XtraTab.XtraTabPage tabTestResult;
        /// <summary>
        /// This picture is placed by layoutItemLeftEar at the left of the header row;
        /// UpdateTestDetails shows it only for right-side tests.
        /// </summary>
        private DevExpress.XtraEditors.PictureEdit _rightEarImage;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemLeftEar;
        private LabelControl TestResultHeader;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemTestResultHeader;
        /// <summary>
        /// This picture is placed by layoutItemRightEar at X 297, right of the header; it is shown
        /// only for left-side tests.
        /// </summary>
        private DevExpress.XtraEditors.PictureEdit _leftEarImage;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemRightEar;
        private DevExpress.XtraTab.XtraTabControl TestInformation;
        private DevExpress.XtraTab.XtraTabPage tabDeviceInformation;
        private DevExpress.XtraLayout.LayoutControlItem layoutDeviceSerial;
        private DevExpress.XtraLayout.LayoutControlItem layoutFirmwareBuild;
        private DevExpress.XtraLayout.LayoutControlItem layoutTestFacility;
        private DevExpress.XtraLayout.LayoutControlItem layoutLocation;
        private DevExpress.XtraLayout.LayoutControlItem layoutProbeSerial;
        private DevExpress.XtraLayout.LayoutControlItem layoutProbeCalibrationDate;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private LabelControl threshold;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupTestDetails;
        /// <summary>
        /// A gauge state indicator with "Off" and "On" states, configured in InitializeComponent.
        /// </summary>
        private DevExpress.XtraGauges.Win.Gauges.State.StateIndicatorComponent stateIndicatorComponent2;
        private DevExpress.XtraTab.XtraTabPage tabComments;
        /// <summary>
        /// DrawUstChart removes and re-adds the chart area named "ustResultChart" on this chart
        /// each time a test is shown.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart ustResultChart;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraTab.XtraTabPage tabResultTable;
        private DevExpress.XtraLayout.LayoutControlItem layoutLevel;
        private GridControl gridControl1;
        /// <summary>
        /// Made read-only by the constructor; PopulateResultGrid clears and recreates its columns
        /// on every update.
        /// </summary>
        private GridView gridView1;
        /// <summary>
        /// Shows the voice hearing level with dB, or the first GetMaxScore text for NVA and
        /// Freiburger tests.
        /// </summary>
        private LabelControl voiceHearingLevel;
        /// <summary>
        /// Shows the word understanding level with dB, or the second GetMaxScore text for NVA and
        /// Freiburger tests.
        /// </summary>
        private LabelControl wordUnderstandingLevel;
        private DevExpress.XtraLayout.LayoutControlItem layoutWordUnderstandingLevel;
        private DevExpress.XtraLayout.LayoutControlItem layoutVoiceHearingLevel;
    }
}
