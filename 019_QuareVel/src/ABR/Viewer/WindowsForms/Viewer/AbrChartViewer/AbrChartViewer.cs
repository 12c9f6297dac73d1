/*
 * A Windows Forms user control that draws the traces of an ABR view model on a DataVisualization
 * chart and lets the user edit them with the mouse. OnViewModelPropertyChanged routes each
 * view-model property change to an update, and the updates rebuild the chart area, axes, norm-area
 * series, trace series and y-axis labels. The mouse handlers are attached only when the test
 * allows marker movement and the user has the ModifyTests permission. They support two drags:
 * dragging a trace's y-axis label shifts that trace vertically, and dragging a Jewett marker point
 * moves markers, pushing neighbours in Abr mode or giving every trace the same marker indices in
 * ECochG mode. Drag state lives in fields that mouse down sets, mouse move updates and mouse up
 * clears, and mouse up sends the result to view-model commands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using QuareVel.Abr.Model;
using QuareVel.Abr.Viewer.WindowsForms.Services;
using QuareVel.AbrQuick;
using QuareVel.AbrQuick.Viewer.WindowsForms.Viewer;
using QuareVel.Logging;
using QuareVel.PatientManagement;
using QuareVel.Permission;
using QuareVel.UserInterface.WindowsForms;
using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;

using QuareVel.Properties;

using System.Diagnostics.Contracts;

namespace QuareVel.Abr.Viewer.WindowsForms.Viewer.AbrChartViewer
{
    /// <summary>
    /// Only the public constructor subscribes to a view model, and every chart, label and handler
    /// update in this class starts from that subscription.
    /// </summary>
    [SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity")]
    [SuppressMessage("Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class AbrChartViewer
        : UserControl
    {
        /// <summary>
        /// Used by the catch blocks below to record failures while starting a marker drag, toggling
        /// a marker or building the chart series.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.TestPlugin);
        
        /// <summary>
        /// Set once by the public constructor; the internal constructor leaves it null, and the
        /// property-change handler checks for that before doing anything.
        /// </summary>
        private readonly AbrViewModel _viewModel;
        /// <summary>
        /// True only while OnViewModelPropertyChanged runs its switch; the finally block resets it
        /// even when an update throws.
        /// </summary>
        private bool _processViewModelChanges;
        
        /// <summary>
        /// Trace-relocation drag state. _isAbrTraceRelocating and _relocatingUiAbrTrace are set
        /// together on a left press over a trace's y-axis label and cleared on release, and mouse
        /// move shifts the trace only while both are set.
        /// </summary>
        private bool _isAbrTraceRelocating;
        private UiAbrTrace _relocatingUiAbrTrace;
        /// <summary>
        /// The label currently shown for the dragged trace. Each move replaces the label object in
        /// the axis collection, so this field is switched to the new instance or the next move
        /// would not find it.
        /// </summary>
        private CustomLabel _relocatingAbrTraceLabel;
        /// <summary>
        /// _relocatingStartY is the y-axis value under the cursor at press time;
        /// _relocatingStartDifference is the total offset already applied since then, so each move
        /// applies only the change since the previous accepted move.
        /// </summary>
        private double _relocatingStartY;
        private double _relocatingStartDifference;

        /// <summary>
        /// In x-value units after ConvertXValueToXValueWithJewett. Enforced only in Abr mode.
        /// </summary>
        private const double MinimalJewettDistance = 4.0;
        /// <summary>
        /// Non-null from a left press on a movable Jewett marker until the next left release. While
        /// it is set, a left press starts neither a new marker drag nor a relocation, and mouse
        /// move routes to marker movement.
        /// </summary>
        private JewettMoveInformation _jewettMoveInfo;

        /// <summary>
        /// Designer-created container and child controls; _abrChart hosts all series, annotations
        /// and axis labels that this class builds.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl _layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.LabelControl _labelHeader;
        private DevExpress.XtraLayout.LayoutControlItem _layoutHeaderText;
        private DevExpress.XtraEditors.PictureEdit _picutureEditRightEar;
        private DevExpress.XtraLayout.LayoutControlItem _layoutPicutreEditRightEar;
        private DevExpress.XtraEditors.PictureEdit _pictureEditLeftEar;
        private DevExpress.XtraLayout.LayoutControlItem _layoutPictureEditLeftEar;
        private DevExpress.XtraEditors.LabelControl _labelStatusLine;
        private DevExpress.XtraLayout.LayoutControlItem _layoutNormAreaInfo;
        private System.Windows.Forms.DataVisualization.Charting.Chart _abrChart;
        private DevExpress.XtraLayout.LayoutControlItem _layoutAbrChart;

        /// <summary>
        /// Snapshot and working state of one Jewett marker drag. OnAbrChartMouseDown builds it from
        /// the clicked trace, each accepted mouse move changes it, and mouse up turns it into the
        /// SetJewettsCommand parameter.
        /// </summary>
        private class JewettMoveInformation
        {
            // for all:
            public Int32 SelectedMarker
            {
                get;
                set;
            }

            /// <summary>
            /// CurrentJewettIndices, CurrentJewettPositions and CurrentJewettFlags are parallel
            /// arrays with one entry per marker. Abr mode treats them as ascending in x.
            /// </summary>
            public Int32[] CurrentJewettIndices
            {
                get;
                set;
            }

            /// <summary>
            /// X values of the markers, kept in step with CurrentJewettIndices; TryToMoveJewett
            /// works on a clone of this array, and the array is replaced only when a move is
            /// accepted.
            /// </summary>
            public Double[] CurrentJewettPositions
            {
                get;
                set;
            }

            /// <summary>
            /// Cloned from the trace at press time, so the Inactive flags written for the dragged
            /// trace during the drag change only this copy until SetJewettsCommand runs.
            /// </summary>
            public JewettMarkerState[] CurrentJewettFlags
            {
                get;
                set;
            }

            /// <summary>
            /// Both bounds are in the converted x units produced by
            /// ConvertXValueToXValueWithJewett; mouse positions and target x values are clamped
            /// between them.
            /// </summary>
            public Double LeftBoundForMoves
            {
                get;
                set;
            }


            public Double RightBoundForMoves
            {
                get;
                set;
            }

            /// <summary>
            /// Stays false when the button is released without any accepted move, and in that case
            /// mouse up sends nothing to the view model.
            /// </summary>
            public Boolean HasMouseMoved
            {
                get;
                set;
            }

            // for waveMove:
            public UiAbrTrace UiTrace
            {
                get;
                set;
            }

            /// <summary>
            /// Series of the dragged trace. The marker indices refer to its points, and its points
            /// supply the x value for a target index.
            /// </summary>
            public Series SelectedSeries
            {
                get;
                set;
            }

            // for stackMove:
            public JewettMarkerMode MarkerMode
            {
                get;
                set;
            }

            /// <summary>
            /// ECochG only: the series of every other trace, keyed by measured trace number, which
            /// receive the same marker indices as the dragged trace on each move.
            /// </summary>
            public Dictionary<Int32, Series> OtherSeries
            {
                get;
                set;
            }

            /// <summary>
            /// ECochG only: the other traces' own flag arrays, not copies, keyed like OtherSeries
            /// and passed to SetJewettsCommand on release.
            /// </summary>
            public Dictionary<Int32, JewettMarkerState[]> OtherValidities
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Name of the single chart area; InitializeChart recreates the area under this name and
        /// AddChartSeries looks it up by it.
        /// </summary>
        private readonly String _abrChartAreaName = "ChartArea1";

        /// <summary>
        /// Pairs of (norm-area key, wave number). AddChartSeries looks up each trace's
        /// NormAreaSeries by Item1 and checks visibility and selection for wave Item2, so key 1 is
        /// shown under the rules for wave 3.
        /// </summary>
        private readonly List<Tuple<Int32, Int32>> _waveNumbers = new List<Tuple<Int32, Int32>>
        {
            new Tuple<Int32, Int32>(0, 1),
            new Tuple<Int32, Int32>(1, 3),
            new Tuple<Int32, Int32>(2, 5)
        };

        /// <summary>
        /// Builds the designer layout, registers chart images through AbrChartImageProviderService
        /// and sets the ear icons. Used on its own, it leaves _viewModel null and subscribes to
        /// nothing.
        /// </summary>
        internal AbrChartViewer()
        {
            InitializeComponent();

            AbrChartImageProviderService abrChartImageProviderService = new AbrChartImageProviderService();
            abrChartImageProviderService.AddResourceImages(_abrChart);

            _picutureEditRightEar.Image = AppResources.Right_Ear;
            _pictureEditLeftEar.Image = AppResources.Left_Ear;

            ContextMenu contextMenu = new ContextMenu();

            _picutureEditRightEar.Properties.ContextMenu = contextMenu;
            _pictureEditLeftEar.Properties.ContextMenu = contextMenu;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the layout and chart exist before the first
        /// view-model notification can reach them.
        /// </summary>
        public AbrChartViewer(AbrViewModel viewModel)
            : this()
        {
            // Rejects a null view model with ArgumentNullException where contract checking is
            // active.
            Contract.Requires<ArgumentNullException>(viewModel != null);

            _viewModel = viewModel;

            // This subscription is the only path that starts any chart, label or mouse-handler
            // update.
            _viewModel.PropertyChanged += OnViewModelPropertyChanged;
        }
        
        /// <summary>
        /// Maps each changed view-model property to one update method; any other property name
        /// falls through the switch and does nothing.
        /// </summary>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e == null || _viewModel == null)
            {
                return;
            }

            try
            {
                _processViewModelChanges = true;
               
                // TestEntity refreshes the header, the ear icons and the mouse-handler wiring.
                // Traces, sort option and scaling factor rebuild the whole chart, a norm-area set
                // change updates the status text and rebuilds, and highlighting changes only line
                // widths.
                switch (e.PropertyName)
                {
                    case nameof(AbrViewModel.TestEntity):
                        this.InvokeIfRequired(() =>
                        {
                            UpdateAbrTestInformation();
                        });
                        break;
                    case nameof(AbrViewModel.UiAbrTraces):
                    case nameof(AbrViewModel.AbrTraceSortOption):
                    case nameof(AbrViewModel.ScalingFactor):
                        this.InvokeIfRequired(() =>
                        {
                            UpdateAbrTraces();
                        });
                        break;
                    case nameof(AbrViewModel.SelectedNormAreaSet):
                        this.InvokeIfRequired(() =>
                        {
                            UpdateNormAreaSetInformation();
                        });
                        break;
                    case nameof(AbrViewModel.HighlightedAbrTraceNumber):
                        this.InvokeIfRequired(()=>
                        {
                            HighlightAbrTraceSeries();
                        });
                        break;
                    case nameof(AbrViewModel.IsNormAreaWave1Selected):
                    case nameof(AbrViewModel.IsNormAreaWave3Selected):
                    case nameof(AbrViewModel.IsNormAreaWave5Selected):
                        // Wave selection changes only repaint the existing chart without
                        // rebuilding its series.
                        this.InvokeIfRequired(() =>
                        {
                            _abrChart?.Refresh();
                        });
                        break;
                }
            }
            finally
            {
                _processViewModelChanges = false;
            }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1139:UseLiteralSuffixNotationInsteadOfCasting", Justification = "Reviewed.")]
        private void OnAbrChartMouseDown(object sender, MouseEventArgs e)
        {
            // HitTest with a DataPoint filter reports ChartElementType.Nothing when no point is
            // under the cursor, and the code below relies on that to tell label presses from point
            // presses.
            HitTestResult hitPointResult = _abrChart.HitTest(e.X, e.Y, ChartElementType.DataPoint);
            if (hitPointResult == null)
            {
                return;
            }

            if (e.Button.IsLeft())
            {
                //Jewett has more priority than wave moving
                if (_jewettMoveInfo != null)
                {
                    return;
                }

                if (hitPointResult.ChartElementType == ChartElementType.Nothing)
                {
                    // Relocation state is reset before any check, so a start that fails leaves no
                    // stale trace or label behind.
                    _isAbrTraceRelocating = false;
                    _relocatingUiAbrTrace = null;
                    _relocatingAbrTraceLabel = null;
                    // A second hit test looks for axis labels. Only labels whose Tag is a
                    // UiAbrTrace, as on trace labels, can start relocation.
                    HitTestResult yLabelHit = _abrChart.HitTest(e.X, e.Y, ChartElementType.AxisLabels);
                    if (yLabelHit == null)
                    {
                        return;
                    }

                    CustomLabel hitAbrTraceCustomLabel = yLabelHit.Object as CustomLabel;
                    UiAbrTrace uiAbrTrace = hitAbrTraceCustomLabel?.Tag as UiAbrTrace;
                    if (uiAbrTrace == null)
                    {
                        return;
                    }

                    // One-element array passed as the command parameter so that the command can
                    // write back. If the command sets the element to true, relocation is
                    // abandoned; if the command cannot execute, relocation does not start either.
                    bool[] wasNotForResetMode = { false };

                    if (_viewModel?.CreateNewCustomViewCommand?.CanExecute(wasNotForResetMode) == true)
                    {
                        _viewModel.CreateNewCustomViewCommand.Execute(wasNotForResetMode);
                        if (wasNotForResetMode[0])
                        {
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }

                    // Positions are tracked as y-axis values, not pixels, so the deltas can be
                    // added directly to series y values and label positions.
                    _relocatingStartY = _abrChart.ChartAreas[0].AxisY.PixelPositionToValue(e.Y);
                    _relocatingStartDifference = 0.0;
                    _relocatingUiAbrTrace = uiAbrTrace;
                    _relocatingAbrTraceLabel = hitAbrTraceCustomLabel;
                    _isAbrTraceRelocating = true;
                }
                else
                {
                    try
                    {
                        UiAbrTrace uiAbrTrace;
                        // FindJewett returns the marker's position within the trace's
                        // JewettMarkerIndices, or -1 when the hit point is not a marker.
                        Int32 selectedMarker = FindJewett(hitPointResult, out uiAbrTrace);

                        if (selectedMarker < 0)
                        {
                            return;
                        }

                        if (!IsJewettChangingAllowed(uiAbrTrace))
                        {
                            return;
                        }

                        Series selectedSeries = uiAbrTrace.AbrTraceSeries;

                        Int32[] jewettMarkerIndices = uiAbrTrace.JewettMarkerIndices;
                        // Captures each marker's x value from the series at its point index.
                        // Example: indices {40, 80} on a series whose points 40 and 80 have x 2.5
                        // and 5.0 give positions {2.5, 5.0}.
                        Double[] jewettPositions = new Double[jewettMarkerIndices.Length];

                        for (Int32 i = 0; i < jewettMarkerIndices.Length; i++)
                        {
                            jewettPositions[i] = selectedSeries.Points[jewettMarkerIndices[i]].XValue;
                        }

                        JewettMarkerMode markerMode = uiAbrTrace.MarkerMode;

                        // The left bound is the first point's x in ECochG mode and 0.0 otherwise,
                        // both passed through ConvertXValueToXValueWithJewett.
                        Double leftBoundForMoves = AbrQuickTestHelper.ConvertXValueToXValueWithJewett(markerMode == JewettMarkerMode.ECochG ? selectedSeries.Points[0].XValue : 0.0);

                        // Indices and flags are cloned so that the drag does not alter the trace's
                        // own arrays before the view model accepts the result. The right bound is
                        // the smaller of the x-axis maximum and the last point's x, converted in
                        // the same way as the left bound.
                        JewettMoveInformation jewettMoveInformation = new JewettMoveInformation
                        {
                            SelectedMarker = selectedMarker,
                            UiTrace = uiAbrTrace,
                            SelectedSeries = selectedSeries,
                            CurrentJewettIndices = (Int32[])jewettMarkerIndices.Clone(),
                            CurrentJewettPositions = jewettPositions,
                            CurrentJewettFlags = (JewettMarkerState[])uiAbrTrace.AbrTraceJewettValidFlags.Clone(),
                            LeftBoundForMoves = leftBoundForMoves,
                            RightBoundForMoves = AbrQuickTestHelper.ConvertXValueToXValueWithJewett(Math.Min(_abrChart.ChartAreas[0].AxisX.Maximum, selectedSeries.Points[selectedSeries.Points.Count - 1].XValue)),
                            MarkerMode = markerMode,
                            HasMouseMoved = false
                        };

                        if (markerMode == JewettMarkerMode.ECochG)
                        {
                            // Other traces are keyed by measured trace number. The dragged trace
                            // is left out by TraceNumber, and null entries are skipped. In
                            // Abr mode both dictionaries stay null.
                            Dictionary<Int32, Series> otherSeries = new Dictionary<int, Series>();
                            Dictionary<Int32, JewettMarkerState[]> otherValidities = new Dictionary<int, JewettMarkerState[]>();

                            Dictionary<Int32, UiAbrTrace> uiAbrTraces = _viewModel.UiAbrTraces;

                            if (uiAbrTraces != null)
                            {
                                foreach (KeyValuePair<Int32, UiAbrTrace> kv in uiAbrTraces)
                                {
                                    Int32 measuredTraceNumber = kv.Key;
                                    UiAbrTrace uiTrace = kv.Value;

                                    if (uiTrace == null || uiTrace.TraceNumber == uiAbrTrace.TraceNumber)
                                    {
                                        continue;
                                    }

                                    otherSeries[measuredTraceNumber] = uiTrace.AbrTraceSeries;
                                    otherValidities[measuredTraceNumber] = uiTrace.AbrTraceJewettValidFlags;
                                }
                            }

                            jewettMoveInformation.OtherSeries = otherSeries;
                            jewettMoveInformation.OtherValidities = otherValidities;
                        }

                        _jewettMoveInfo = jewettMoveInformation;

                        // The hand cursor marks an active marker drag; mouse up restores the
                        // default.
                        Cursor = Cursors.Hand;
                    }
                    catch (System.Exception ex)
                    {
                        // Any failure while reading the trace leaves _jewettMoveInfo unset, so no
                        // drag begins, and the error is only logged.
                        Logger.Error(ex, "Error while getting DataPoint to Move");
                    }
                }
            }
            else if (e.Button.IsRight())
            {
                // A right press on empty plot space over a trace label asks the view model to
                // highlight that trace, passing its TraceNumber.
                if (hitPointResult.ChartElementType == ChartElementType.Nothing)
                {
                    HitTestResult yLabelHit = _abrChart.HitTest(e.X, e.Y, ChartElementType.AxisLabels);
                    if (yLabelHit == null)
                    {
                        return;
                    }

                    CustomLabel customLabel = yLabelHit.Object as CustomLabel;
                    var uiAbrTrace = customLabel?.Tag as UiAbrTrace;
                    if (uiAbrTrace == null)
                    {
                        return;
                    }

                    if (_viewModel.ChangeHighlightedAbrTraceNumberCommand.CanExecute(uiAbrTrace.TraceNumber))
                    {
                        _viewModel.ChangeHighlightedAbrTraceNumberCommand.Execute(uiAbrTrace.TraceNumber);
                    }
                }
            }
        }

        /// <summary>
        /// Markers can be changed unless the mode is NoMarkers. In ECochG mode they can be changed
        /// only when StimulusLevel is 2.
        /// </summary>
        private static Boolean IsJewettChangingAllowed(UiAbrTrace trace)
        {
            JewettMarkerMode jewettMarkerMode = trace.MarkerMode;
            Int32 stimulusLevel = trace.StimulusLevel;

            if (jewettMarkerMode == JewettMarkerMode.NoMarkers)
            {
                return false;
            }

            if (jewettMarkerMode == JewettMarkerMode.ECochG && stimulusLevel != 2)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Resolves a chart hit to a Jewett marker. The trace is the first UiAbrTrace whose
        /// AbrTraceSeries equals the clicked series, and the result is the position of the hit
        /// point index within that trace's marker indices. Example: indices {40, 80, 120} and a hit
        /// on point 80 give 1; a hit on point 81, a trace without markers or no matching trace give
        /// -1, and uiAbrTrace can still be set in those cases.
        /// </summary>
        private Int32 FindJewett(HitTestResult hitPointResult, out UiAbrTrace uiAbrTrace)
        {
            Int32 selectedMarker = -1;
            uiAbrTrace = null;
            if (hitPointResult != null)
            {
                if (hitPointResult.PointIndex >= 0)
                {
                    //is it a jewett?
                    Series clickedSeries = hitPointResult.Series;

                    if (clickedSeries?.Points != null && clickedSeries.Points.Any())
                    {
                        uiAbrTrace = _viewModel?.UiAbrTraces.Values.FirstOrDefault(
                            uat => uat.AbrTraceSeries.Equals(clickedSeries));

                        Int32[] jewettIndices = uiAbrTrace?.JewettMarkerIndices;
                        if (jewettIndices != null && jewettIndices.Length > 0)
                        {
                            selectedMarker = Array.IndexOf(jewettIndices, hitPointResult.PointIndex);
                        }
                    }
                }
            }

            return selectedMarker;
        }

        /// <summary>
        /// Finishes whichever drag is active. Relocation is checked first: its state is cleared and
        /// MoveAbrTraceCommand runs with no parameter. Otherwise a marker drag sends its final
        /// indices and flags.
        /// </summary>
        private void OnAbrChartMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button.IsLeft())
            {
                if (_isAbrTraceRelocating && _relocatingUiAbrTrace != null)
                {
                    _isAbrTraceRelocating = false;
                    _relocatingAbrTraceLabel = null;
                    _relocatingUiAbrTrace = null;
                    _viewModel?.MoveAbrTraceCommand.Execute(null);
                    return;
                }

                // The field is copied to a local and cleared before the HasMouseMoved check, so a
                // click without movement still ends the drag and restores the cursor.
                JewettMoveInformation jewettMoveInfo = _jewettMoveInfo;

                // ReSharper disable once PossibleNullReferenceException
                if (jewettMoveInfo == null)
                {
                    return;
                }

                Cursor = Cursors.Default;

                _jewettMoveInfo = null;

                if (!jewettMoveInfo.HasMouseMoved)
                {
                    return;
                }

                //info we want to set
                Tuple<Int32, Int32[], JewettMarkerState[], Dictionary<Int32, JewettMarkerState[]>> parameterTuple = new Tuple<int, int[], JewettMarkerState[], Dictionary<int, JewettMarkerState[]>>(
                    jewettMoveInfo.UiTrace.TraceNumber,
                    jewettMoveInfo.CurrentJewettIndices,
                    jewettMoveInfo.CurrentJewettFlags,
                    jewettMoveInfo.OtherValidities);

                // Tuple of trace number, new indices, new flags and the other traces' flags, which
                // are null in Abr mode.
                _viewModel?.SetJewettsCommand.Execute(parameterTuple);
            }
        }

        /// <summary>
        /// Handles both drags and moves the chart's crosshair. During relocation the crosshair is
        /// not updated. Otherwise the crosshair follows the mouse and, if a marker drag is active,
        /// the mouse x becomes a target point index and the markers are moved.
        /// </summary>
        private void OnAbrChartMouseMove(object sender, MouseEventArgs e)
        {
            ChartArea chartArea = _abrChart.ChartAreas[0];
            Axis yAxis = chartArea.AxisY;
            if (_isAbrTraceRelocating && _relocatingUiAbrTrace != null)
            {
                // The pixel values of the axis ends are compared through Min and Max because on a
                // y axis the pixel order can run opposite to the value order; moves outside the
                // plot height are ignored.
                double minimumPixelPosition = yAxis.ValueToPixelPosition(yAxis.Minimum);
                double maximumPixelPosition = yAxis.ValueToPixelPosition(yAxis.Maximum);
                if (e.Y < Math.Min(minimumPixelPosition, maximumPixelPosition)
                    || e.Y > Math.Max(minimumPixelPosition, maximumPixelPosition))
                {
                    return;
                }

                double relocatingMouseYValue;
                // PixelPositionToValue can throw ArgumentException, and such a move is skipped.
                try
                {
                    relocatingMouseYValue = yAxis.PixelPositionToValue(e.Y);
                }
                catch (ArgumentException)
                {
                    return;
                }

                double previousDifference = _relocatingStartDifference;
                // relocatingFirstDifference is the total offset since the press, and the delta is
                // the part not yet applied. Example: start 50 and cursor now at 52 give a
                // difference of -2 and a delta of 0 - (-2) = 2, shifting up by 2; a later cursor
                // at 53 gives -3 and a delta of -2 - (-3) = 1.
                double relocatingFirstDifference = _relocatingStartY - relocatingMouseYValue;

                double relocatingDeltaValue = previousDifference - relocatingFirstDifference;

                // Other limit are to small and data series are not visible any more
                if (yAxis.Minimum + (double)1.75 < relocatingMouseYValue && relocatingMouseYValue < yAxis.Maximum - (double)1.75)
                {
                    // The trace points, its norm areas and its axis label are shifted by the same
                    // delta so that they stay aligned.
                    TryMoveSeriesList(_relocatingUiAbrTrace.AbrTraceSeries, relocatingDeltaValue);

                    TryMoveNormAreas(_relocatingUiAbrTrace.NormAreaSeries, relocatingDeltaValue);

                    if (TryMoveYAxisLabel(_relocatingAbrTraceLabel, relocatingDeltaValue, out CustomLabel movedLabel))
                    {
                        _relocatingAbrTraceLabel = movedLabel;
                    }

                    _relocatingStartDifference = relocatingFirstDifference;

                    _abrChart.Refresh();
                }

                return; 
            }

            //can the Cursor be moved freely, or must you hit a point
            chartArea.CursorX.SetCursorPixelPosition(new Point(e.X, e.Y), false);
            chartArea.CursorY.SetCursorPixelPosition(new Point(e.X, e.Y), false);

            //check for valid situation
            JewettMoveInformation jewettMoveInfo = _jewettMoveInfo;

            if (jewettMoveInfo == null)
            {
                return;
            }

            // The mouse x is clamped to the axis extent and to the move bounds and then converted;
            // a position that is still outside the bounds after conversion ends the move.
            double value = GetValueFromPixelPosition(chartArea.AxisX, e.X);
            value = RestrictToBounds(value, jewettMoveInfo.LeftBoundForMoves, jewettMoveInfo.RightBoundForMoves);
            value = AbrQuickTestHelper.ConvertXValueToXValueWithJewett(value);
            if (value < jewettMoveInfo.LeftBoundForMoves || value > jewettMoveInfo.RightBoundForMoves)
            {
                return;
            }

            // targetIndex is a point index: the converted x value minus PlotStart, with a missing
            // PlotStart treated as 0. Example: a value of 120 with PlotStart 20 gives index 100.
            Int32 plotStart = _viewModel.TestEntity.PlotStart ?? 0;
            Double targetIndex = value - plotStart;

            //try to move
            Double[] newJewettPosition;
            // A rejected move, or one that lands on the marker's current position, leaves the
            // series and the cached state unchanged.
            if (!TryToMoveJewett(jewettMoveInfo, targetIndex, out newJewettPosition) || newJewettPosition == null)
            {
                return;
            }

            Int32[] newJewettIndices = TransferPositionsToIndices(newJewettPosition, plotStart);

            Int32[] currentIndices = jewettMoveInfo.CurrentJewettIndices;
            JewettMarkerState[] currentFlags = jewettMoveInfo.CurrentJewettFlags;
            JewettMarkerMode jewettMarkerMode = jewettMoveInfo.MarkerMode;

            // Markers whose index changes get the Inactive flag before they are redrawn. Example:
            // current {40, 80, 120} and new {40, 84, 124} set flags 1 and 2 to Inactive.
            InactivateMovingFlags(currentFlags, currentIndices, newJewettIndices);

            // Redraws the dragged trace's markers, passing the previous indices as the last
            // argument together with the new ones.
            AbrChartDataProviderService.SetJewettMarkers(
                jewettMoveInfo.SelectedSeries,
                newJewettIndices,
                currentFlags,
                jewettMarkerMode,
                true,
                currentIndices);

            // In ECochG mode the same new indices go to every other trace, so the markers move
            // together across the stack. The flag arrays in OtherValidities were not cloned at
            // mouse down, so the Inactive flags are written into those traces' own arrays.
            if (jewettMarkerMode == JewettMarkerMode.ECochG)
            {
                //first: set new Data
                foreach (Int32 measuredTraceNumber in jewettMoveInfo.OtherSeries.Keys)
                {
                    Series otherSeries = jewettMoveInfo.OtherSeries[measuredTraceNumber];

                    // Each other trace gets its own flags inactivated against the same index
                    // change before being redrawn with the new indices.
                    currentFlags = jewettMoveInfo.OtherValidities[measuredTraceNumber];
                    InactivateMovingFlags(currentFlags, currentIndices, newJewettIndices);

                    AbrChartDataProviderService.SetJewettMarkers(
                        otherSeries,
                        newJewettIndices,
                        currentFlags,
                        jewettMarkerMode,
                        true,
                        currentIndices);
                }
            }

            //cache
            jewettMoveInfo.CurrentJewettIndices = newJewettIndices;
            jewettMoveInfo.CurrentJewettPositions = newJewettPosition;
            jewettMoveInfo.HasMouseMoved = true;
        }

        /// <summary>
        /// Turns a pixel x into an axis value after clamping the pixel to the axis's pixel extent.
        /// Example: an axis drawn from pixel 50 to 450 and a mouse at 500 give the value at 450,
        /// which is the axis maximum. The clamp expects the minimum's pixel to be the smaller one,
        /// as on this non-reversed x axis.
        /// </summary>
        private static Double GetValueFromPixelPosition(Axis axis, Int32 pixelPosition)
        {
            Double minimumPixelPosition = axis.ValueToPixelPosition(axis.Minimum);
            Double maximumPixelPosition = axis.ValueToPixelPosition(axis.Maximum);

            Double movingPixelPosition = Math.Max(minimumPixelPosition, Math.Min(pixelPosition, maximumPixelPosition));
            Double movingAxisValue = axis.PixelPositionToValue(movingPixelPosition);

            return movingAxisValue;
        }

        /// <summary>
        /// Each x position is converted to Jewett milliseconds and then to a series index relative
        /// to pStart, keeping the order of the input.
        /// </summary>
        private static Int32[] TransferPositionsToIndices(Double[] jewettPositions, Int32 pStart)
        {
            Int32[] result = new Int32[jewettPositions.Length];

            for (Int32 i = 0; i < jewettPositions.Length; i++)
            {
                Int32 jewettMs = AbrQuickTestHelper.ConvertXValueToJewettMs(jewettPositions[i]);

                result[i] = AbrQuickTestHelper.ConvertJewettMsToSeriesIndex(jewettMs, pStart);
            }

            return result;
        }

        /// <summary>
        /// Sets the flag to Inactive for each marker whose index differs between the two arrays;
        /// unchanged markers keep their state. currentFlags is written in place, and currentIndices
        /// and currentFlags must be at least as long as newIndices.
        /// </summary>
        private static void InactivateMovingFlags(JewettMarkerState[] currentFlags, Int32[] currentIndices, Int32[] newIndices)
        {
            for (Int32 idx = 0; idx < newIndices.Length; idx++)
            {
                if (newIndices[idx] == currentIndices[idx])
                {
                    continue;
                }

                currentFlags[idx] = JewettMarkerState.Inactive;
            }
        }

        /// <summary>
        /// A right-click on a movable Jewett marker toggles it through ToggleJewettCommand with
        /// (trace number, marker position). This runs on MouseClick, apart from the right-button
        /// branch of mouse down, which reacts only to label hits.
        /// </summary>
        private void OnJewettMarkerClicked(object sender, MouseEventArgs e)
        {
            if (!e.Button.IsRight())
            {
                return;
            }

            HitTestResult hitPointResult = _abrChart.HitTest(e.X, e.Y, ChartElementType.DataPoint);

            try
            {
                UiAbrTrace uiAbrTrace;
                Int32 selectedMarker = FindJewett(hitPointResult, out uiAbrTrace);

                if (selectedMarker < 0)
                {
                    return;
                }

                if (!IsJewettChangingAllowed(uiAbrTrace))
                {
                    return;
                }

                Tuple<int, int> parameter = new Tuple<int, int>(uiAbrTrace.TraceNumber, selectedMarker);

                if (_viewModel.ToggleJewettCommand.CanExecute(parameter))
                {
                    _viewModel.ToggleJewettCommand.Execute(parameter);
                }
            }
            catch (SystemException ex)
            {
                Logger.Error(ex, "Error while toggling jewett");
            }
        }
        
        /// <summary>
        /// Moves a y-axis label by replacing it: a copy shifted by the delta, with the same text
        /// and tag, is added once the old label is removed, and the trace's CustomLabel is pointed
        /// at the copy. Returns false and adds nothing when no label with a matching tag is found.
        /// </summary>
        private Boolean TryMoveYAxisLabel(CustomLabel relocatingLabel, double relocatingDelta, out CustomLabel newLabel)
        {
            double fromPositon = relocatingLabel.FromPosition + relocatingDelta;
            double toPosition = relocatingLabel.ToPosition + relocatingDelta;
            newLabel = new CustomLabel(fromPositon, toPosition, relocatingLabel.Text, 0, LabelMarkStyle.LineSideMark, GridTickTypes.All)
            {
                Tag = relocatingLabel.Tag
            };

            if (TryRemoveCustomLabelByTag(_abrChart.ChartAreas[0].AxisY.CustomLabels, relocatingLabel))
            {
                _abrChart.ChartAreas[0].AxisY.CustomLabels.Add(newLabel);

                UiAbrTrace uiTrace = newLabel.Tag as UiAbrTrace;
                if (uiTrace != null)
                {
                    uiTrace.CustomLabel = newLabel;
                }

                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Removes the first label whose Tag hash code equals the given label's Tag hash code.
        /// Returns false for a null collection, for a label without a tag, or when nothing matches.
        /// </summary>
        private Boolean TryRemoveCustomLabelByTag(IList<CustomLabel> customLabels, CustomLabel customLabel)
        {
            if (customLabels == null || customLabel?.Tag == null)
            {
                return false;
            }

            for (int i = 0; i < customLabels.Count; i++)
            {
                var hash1 = customLabels[i].Tag?.GetHashCode();
                var hash2 = customLabel.Tag.GetHashCode();
                if (hash1 == hash2)
                {
                    customLabels.RemoveAt(i);
                    return true;
                }
            }

            return false;
        }
        
        /// <summary>
        /// Adds the delta to every point's first y value, then records the trace's new vertical
        /// position in YPositionTemporary. The base is the first non-null of the temporary, saved
        /// and automatic positions, and the result is clamped to the y-axis range. Example: base
        /// 40, delta 2.5 and axis 0..100 store 42.5.
        /// </summary>
        private void TryMoveSeriesList(Series relocatingSeries, Double relativeMovementY)
        {
            if (relocatingSeries == null)
            {
                return;
            }

            foreach (DataPoint relocatingPoint in relocatingSeries.Points)
            {
                double movedYValue = relocatingPoint.YValues[0] + relativeMovementY;
                relocatingPoint.SetValueY(movedYValue);
            }

            Double minValue = _abrChart.ChartAreas[0].AxisY.Minimum;
            Double maxValue = _abrChart.ChartAreas[0].AxisY.Maximum;

            // If all three positions are null, the sum is null, both comparisons are false and
            // null is stored.
            Double? finalMovement = (_relocatingUiAbrTrace.YPositionTemporary ??
                                    _relocatingUiAbrTrace.YPositionSaved ??
                                    _relocatingUiAbrTrace.YPositionAutomaticCalculation) +
                                    relativeMovementY;
            if (finalMovement > maxValue)
            {
                finalMovement = maxValue;
            }
            else if (finalMovement <= minValue)
            {
                finalMovement = minValue;
            }
            _relocatingUiAbrTrace.YPositionTemporary = finalMovement;
        }
        
        /// <summary>
        /// Shifts both y values of each norm-area point by the delta, writing into the YValues
        /// array directly; the write happens only for points with exactly two y values.
        /// </summary>
        private void TryMoveNormAreas(Dictionary<Int32, Series> normAreaSeries, Double relativeMovementY)
        {
            // ReSharper disable once PossibleNullReferenceException
            if (normAreaSeries == null || !normAreaSeries.Any())
            {
                return;
            }

            foreach (Series currentNormAreaSeries in normAreaSeries.Values)
            {
                foreach (DataPoint point in currentNormAreaSeries.Points)
                {
                    Double movedYValue0 = point.YValues[0] + relativeMovementY;
                    Double movedYValue1 = point.YValues[1] + relativeMovementY;

                    try
                    {
                        if (point.YValues.Length == 2)
                        {
                            point.YValues[0] = movedYValue0;
                            point.YValues[1] = movedYValue1;
                        }
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                    }
                }
            }
        }
        
        /// <summary>
        /// Computes new marker x values for a drag to targetIndex without touching the series. The
        /// target x is the x of the point at that index, clamped to the bounds, and the copy in
        /// newJewettXValues is then changed according to the mode. Returns false when the marker is
        /// already at the target, when the mode is neither Abr nor ECochG, or when the move is
        /// refused.
        /// </summary>
        private Boolean TryToMoveJewett(JewettMoveInformation moveInfo, Double targetIndex, out Double[] newJewettXValues)
        {
            Int32 jewettMarkerNumber = moveInfo.SelectedMarker;

            newJewettXValues = (Double[])moveInfo.CurrentJewettPositions.Clone();
            Double jewettMarkerPosition = newJewettXValues[jewettMarkerNumber];

            Double leftMovementBound = moveInfo.LeftBoundForMoves;
            Double rightMovementBound = moveInfo.RightBoundForMoves;

            // The cast truncates the index; example: 100.7 selects point 100.
            Double targetXValue = moveInfo.SelectedSeries.Points[(Int32)targetIndex].XValue;

            //is the new index in the allowed range for movement?
            //should not be needed due to prior checking, but it is safer
            targetXValue = RestrictToBounds(targetXValue, leftMovementBound, rightMovementBound);

            Int32 moveCompare = jewettMarkerPosition.CompareTo(targetXValue);

            //do nothing, the new index is the same as the old one
            if (moveCompare == 0)
            {
                return false;
            }

            // Abr mode keeps at least MinimalJewettDistance between neighbours by pushing them.
            // ECochG mode places the marker freely but refuses an x already held by another marker
            // of the trace.
            if (moveInfo.MarkerMode == JewettMarkerMode.Abr)
            {
                //move right: new value of the point nr x is bigger than the old one
                if (moveCompare < 0)
                {
                    return TryToMoveJewettRight(jewettMarkerNumber, targetXValue, newJewettXValues, leftMovementBound, rightMovementBound);
                }

                //move left: new value of the point nr x is smaller than the old one
                return TryToMoveJewettLeft(jewettMarkerNumber, targetXValue, newJewettXValues, leftMovementBound, rightMovementBound);
            }
            else if (moveInfo.MarkerMode == JewettMarkerMode.ECochG)
            {
                // ECochG refuses an x equal to any current marker x. The moved marker's own x has
                // already been ruled out by the comparison above.
                if (Array.IndexOf(newJewettXValues, targetXValue) >= 0)
                {
                    return false;
                }

                newJewettXValues[jewettMarkerNumber] = targetXValue;
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Moves marker jewettMarkerNumber right to targetXValue, pushing the right neighbours so
        /// that each stays at least MinimalJewettDistance away. Example with distance 4: for
        /// positions {10, 16, 30} and marker 0 moving to 14, the neighbour is needed at 18; since
        /// 18 + 4 &lt;= 30, marker 1 goes to 18 and marker 0 to 18 - 4 = 14, giving {14, 18, 30}.
        /// When the move fails, neighbours already pushed in the array may keep their new values.
        /// </summary>
        private Boolean TryToMoveJewettRight(Int32 jewettMarkerNumber, Double targetXValue, Double[] jewettXValues, Double leftBound, Double rightBound)
        {
            targetXValue = RestrictToBounds(targetXValue, leftBound, rightBound);

            Double jewettMarkerPosition = jewettXValues[jewettMarkerNumber];

            //the right end of the range has been reached?
            //should not be needed due to prior checking, but it is safer
            if (jewettMarkerNumber == jewettXValues.Length - 1)
            {
                //if there is still a possible free place left
                if (targetXValue >= jewettMarkerPosition)
                {
                    jewettXValues[jewettMarkerNumber] = targetXValue;
                    return true;
                }
                else
                {
                    return false;
                }
            }

            //it is not the right end of the range, the right neighbouring jewett marker has such influence in movement

            //the position of the right neighbouring jewett marker
            Double rightJewettMarkerPosition = jewettXValues[jewettMarkerNumber + 1];

            Double nextJewettMarkerTargetXValue = targetXValue + MinimalJewettDistance;

            //the point is far enough from the right neighbouring jewett marker, the movement is allowed
            if (nextJewettMarkerTargetXValue <= rightJewettMarkerPosition)
            {
                jewettXValues[jewettMarkerNumber] = targetXValue;
                return true;
            }

            //the point is too close to the right jewett marker --> the movement will be only allowed
            //and executed if the right jewett marker shift is succesful
            if (TryToMoveJewettRight(jewettMarkerNumber + 1, nextJewettMarkerTargetXValue, jewettXValues, leftBound, rightBound))
            {
                // The marker is placed relative to where the neighbour actually landed, which can
                // be short of its target after clamping. Example: right bound 32, positions {10,
                // 16, 30}, marker 1 moving to 29: marker 2 is clamped from 33 to 32, so marker 1
                // ends at 28.
                Double jewettMarkerTargetPosition = jewettXValues[jewettMarkerNumber + 1] - MinimalJewettDistance;

                //we must check this last time again because there could have been some moves from right to the selected one
                if (jewettMarkerPosition < jewettMarkerTargetPosition)
                {
                    jewettXValues[jewettMarkerNumber] = jewettMarkerTargetPosition;
                    return true;
                }
            }

            return false;
        }
        
        /// <summary>
        /// Mirror of TryToMoveJewettRight for leftward moves: left neighbours are pushed so that
        /// each stays at least MinimalJewettDistance to the left, and marker 0 is limited only by
        /// the left bound. Example: for positions {10, 16, 30} and marker 2 moving to 18, marker 1
        /// is needed at 14; since 14 - 4 &gt;= 10, the result is {10, 14, 18}.
        /// </summary>
        private Boolean TryToMoveJewettLeft(Int32 jewettMarkerNumber, Double targetXValue, Double[] jewettXValues, Double leftBound, Double rightBound)
        {
            targetXValue = RestrictToBounds(targetXValue, leftBound, rightBound);

            Double jewettMarkerPosition = jewettXValues[jewettMarkerNumber];

            //the left end of the range has been reached?
            //should not be needed due to prior checking, but it is safer
            if (jewettMarkerNumber == 0)
            {
                //if there is still a possible free place left
                if (targetXValue <= jewettMarkerPosition)
                {
                    jewettXValues[jewettMarkerNumber] = targetXValue;
                    return true;
                }
                else
                {
                    return false;
                }
            }

            //it is not the left end of the range, the left neighbouring jewett marker has such influence in movement

            //the position of the left neighbouring jewett marker
            Double leftJewettMarkerPosition = jewettXValues[jewettMarkerNumber - 1];

            Double previousJewettMarkerTargetXValue = targetXValue - MinimalJewettDistance;

            //the point is far enough from the left neighbouring jewett marker, the movement is allowed
            if (previousJewettMarkerTargetXValue >= leftJewettMarkerPosition)
            {
                jewettXValues[jewettMarkerNumber] = targetXValue;
                return true;
            }

            //the point is too close to the left jewett marker --> the movement will be only allowed
            //and executed if the left jewett marker shift is succesful
            if (TryToMoveJewettLeft(jewettMarkerNumber - 1, previousJewettMarkerTargetXValue, jewettXValues, leftBound, rightBound))
            {
                // Uses the neighbour's actual new x, because clamping to the left bound can stop
                // the neighbour short of its target.
                Double jewettMarkerTargetPosition = jewettXValues[jewettMarkerNumber - 1] + MinimalJewettDistance;

                //we must check this last time again because there could have been some moves from left to the selected one
                if (jewettMarkerPosition > jewettMarkerTargetPosition)
                {
                    jewettXValues[jewettMarkerNumber] = jewettMarkerTargetPosition;
                    return true;
                }
            }

            return false;
        }
        
        /// <summary>
        /// Clamps the position into [leftBound, rightBound]. The right bound is applied last, so it
        /// wins when the bounds are crossed.
        /// </summary>
        private Double RestrictToBounds(Double position, Double leftBound, Double rightBound)
        {
            Double boundPosition = position;

            if (boundPosition < leftBound)
            {
                boundPosition = leftBound;
            }

            if (boundPosition > rightBound)
            {
                boundPosition = rightBound;
            }

            return boundPosition;
        }
        
        /// <summary>
        /// Refreshes the header text and ear icons from the test and rewires the chart's mouse
        /// handlers.
        /// </summary>
        private void UpdateAbrTestInformation()
        {
            if (_viewModel == null)
            {
                return;
            }


            // The header keeps its previous text when the test has no audiology information.
            if (_viewModel.TestEntity?.AudiologyTestInformation != null)
              _labelHeader.Text = _viewModel.TestEntity?.AudiologyTestInformation.TestDetailName;
            
            DevExpressLayoutHelper.Instance.SetVisible(_picutureEditRightEar,
                TestHelper.IsRightSide(_viewModel.TestEntity));
            DevExpressLayoutHelper.Instance.SetVisible(_pictureEditLeftEar,
                TestHelper.IsLeftSide(_viewModel.TestEntity));


            // Handlers are removed first so that repeated calls never attach them twice; removing
            // a handler that is not attached does nothing.
            _abrChart.MouseClick -= OnJewettMarkerClicked;
            _abrChart.MouseDown -= OnAbrChartMouseDown;
            _abrChart.MouseUp -= OnAbrChartMouseUp;
            _abrChart.MouseMove -= OnAbrChartMouseMove;

            // Editing is enabled only when the test allows Jewett movement and the user has the
            // ModifyTests permission; otherwise no mouse handlers are attached and the chart is
            // view-only.
            if (AbrQuickTestHelper.IsJewettMovementAllowed(_viewModel.TestEntity) &&
                PermissionManager.Instance.HasPermission(PatientManagementPermissions.ModifyTests))
            {
                _abrChart.MouseClick += OnJewettMarkerClicked;
                _abrChart.MouseDown += OnAbrChartMouseDown;
                _abrChart.MouseUp += OnAbrChartMouseUp;
                _abrChart.MouseMove += OnAbrChartMouseMove;
            }
        }

        /// <summary>
        /// Tests that are not ECochG show the selected norm-area set name in the status line, and
        /// the chart is rebuilt in every case.
        /// </summary>
        private void UpdateNormAreaSetInformation()
        {
            if (!_viewModel.TestEntity.IsECochG)
            {
                _labelStatusLine.Text = _viewModel.SelectedNormAreaSet.Name;
            }

            UpdateAbrTraces();
        }

        /// <summary>
        /// Widens the line of one trace to 3 and sets all other traces to 1. The highlighted number
        /// is compared with each trace's position in the dictionary's enumeration order, not with
        /// its key. The weighted dictionary is used for the two weighted-average sort options, as
        /// in AddChartSeries.
        /// </summary>
        private void HighlightAbrTraceSeries()
        {

            Int32? highlighted = _viewModel.HighlightedAbrTraceNumber;
            // With no highlighted trace, the widths are left as they are and the chart is not
            // repainted.
            if (highlighted == null)
            {
                return;
            }

            if (_viewModel.AbrTraceSortOption == AbrTraceSortOption.WeightedAverage || _viewModel.AbrTraceSortOption == AbrTraceSortOption.CustomizedWeightedAverageTraces)
            {
                for (int i = 0; i < _viewModel.UiWeightedAbrTraces.Count; i++)
                {
                    KeyValuePair<int, UiAbrTrace> kv = _viewModel.UiWeightedAbrTraces.ElementAt(i);
                    Series series = kv.Value.AbrTraceSeries;
                    if (series == null)
                    {
                        continue;
                    }

                    if (i == highlighted)
                    {
                        series.BorderWidth = 3;
                    }
                    else
                    {
                        series.BorderWidth = 1;
                    }
                }
            }
            else
            { 
                for (int i= 0;i < _viewModel.UiAbrTraces.Count;i++)
                {
                    KeyValuePair<int,UiAbrTrace>kv=_viewModel.UiAbrTraces.ElementAt(i);
                    Series series = kv.Value.AbrTraceSeries;
                    if(series == null)
                    {
                        continue;
                    }

                    if (i == highlighted)
                    {
                        series.BorderWidth = 3;
                    }
                    else
                    {
                        series.BorderWidth = 1;
                    }
                }
            }
           
            _abrChart.Refresh();

        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1139:UseLiteralSuffixNotationInsteadOfCasting", Justification = "Reviewed.")]
        private void UpdateAbrTraces()
        {
            InitializeChart(_abrChart);

            if (_viewModel.UiAbrTraces == null || !_viewModel.UiAbrTraces.Any())
            {
                DisplayNoDataMessage(_abrChart);
                return;
            }

            // For ECochG tests, the status line shows the view model's EcgInfo in place of a
            // norm-area set name.
            if (_viewModel.TestEntity?.IsECochG == true)
            {
                _labelStatusLine.Text = _viewModel.EcgInfo;
            }

            bool isAbr = _viewModel.TestEntity?.IsQuickAbr == true;
            // The norm-area status row is hidden for quick ABR tests and shown for all other
            // tests.
            _layoutNormAreaInfo.Visibility = isAbr ? LayoutVisibility.Never : LayoutVisibility.Always;

            AddChartSeries(_abrChart);
        }

        /// <summary>
        /// Clears annotations and series and replaces the chart area, which discards all axis
        /// settings and custom labels from the previous build.
        /// </summary>
        private void InitializeChart(Chart chart)
        {
            chart.Annotations.Clear();
            chart.Series.Clear();

            chart.ChartAreas.Clear();
            chart.ChartAreas.Add(CreateStandardChartArea(_abrChartAreaName));
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1139:UseLiteralSuffixNotationInsteadOfCasting", Justification = "Reviewed.")]
        private static ChartArea CreateStandardChartArea(String name)
        {
            return new ChartArea
            {
                Name = name,
                Position = { Auto = true },
                AxisY =
                {
                    ScaleView =
                    {
                        Zoomable = false
                    }
                },
                AxisX =
                {
                    ScaleView =
                    {
                        Zoomable = false
                    }
                },
                CursorX =
                {
                    IsUserSelectionEnabled = false,
                    LineColor = Color.LightGray
                },
                CursorY =
                {
                    IsUserSelectionEnabled = false,
                    LineColor = Color.LightGray
                },
            };
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1139:UseLiteralSuffixNotationInsteadOfCasting", Justification = "Reviewed.")]
        private void ConfigureAxis(ChartArea chartArea)
        {
            if (chartArea == null || _viewModel == null)
            {
                return;
            }

            bool isQuickAbr = _viewModel.TestEntity?.IsQuickAbr == true;
            bool isEabr = _viewModel.TestEntity?.IsEAbr == true;
            bool isECochG = _viewModel.TestEntity?.IsECochG == true;
            var options = _viewModel.TestEntity?.Options;
            bool rate = _viewModel.TestEntity?.IsRateModeEnabled == true;
            // isEhl holds for quick ABR tests whose EhlOffset is missing or equal to 10.
            bool isEhl = isQuickAbr && (_viewModel.TestEntity?.EhlOffset == null || _viewModel.TestEntity?.EhlOffset == 10);

            Axis xAxis = chartArea.AxisX;

            xAxis.Minimum = _viewModel.AxisXMin;
            xAxis.Maximum = _viewModel.AxisXMax;

            xAxis.MajorGrid.Enabled = true;
            xAxis.MajorGrid.LineColor = Color.LightGray;

            xAxis.CustomLabels.Add(new CustomLabel(0, 2, string.Empty, 0, LabelMarkStyle.None));

            xAxis.Title = PriroVel.AbrQuickViewer_AxisXTitle;

            // Each label value is placed at 16 times itself, so the label "4" sits at 64 and,
            // through CreateLabelForXAxis, spans 52 to 76.
            List<int> modValues = new List<int>()
            {
                0, 2,4, 6, 8, 10, 12, 14, 16
            };

            foreach (int mod in modValues)
            {
                xAxis.CustomLabels.Add(CreateLabelForXAxis(mod * 16, Convert.ToString(mod)));
            }

            xAxis.LabelStyle.Angle = 0;
            xAxis.LabelStyle.Font = new Font(new FontFamily("Microsoft Sans Serif"), 9);

            Axis yAxis = chartArea.AxisY;

            yAxis.Minimum = _viewModel.AxisYMin;
            yAxis.Maximum = _viewModel.AxisYMax;

            // Title precedence: no title for eABR or ECochG, then the rate title when rate mode is
            // on, then the EHL or NHL title.
            yAxis.Title =
                (isEabr || isECochG) ? string.Empty : rate ? PriroVel.AbrViewerRateHz : isEhl ? PriroVel.AbrQuickViewer_DbEhl : PriroVel.AbrQuickViewer_DbNhl;

            yAxis.TextOrientation = TextOrientation.Rotated270;
            yAxis.IsReversed = false;

            yAxis.MajorGrid.Enabled = false;
            yAxis.MajorTickMark.Enabled = true;
            yAxis.MajorGrid.LineColor = Color.LightGray;
            yAxis.CustomLabels.Add(new CustomLabel(0, 2, string.Empty, 0, LabelMarkStyle.None,
                GridTickTypes.Gridline));

            yAxis.LabelStyle.Font = new Font(new FontFamily("Microsoft Sans Serif"), 9);
        }
        
        /// <summary>
        /// Creates a label centred on value that spans 12 x units on either side, with the given
        /// text, or with an empty string when the text is null or empty.
        /// </summary>
        public static CustomLabel CreateLabelForXAxis(Double value, String labelText = null)
        {
            string text = String.IsNullOrEmpty(labelText) ? string.Empty : labelText;
            return new CustomLabel(value - 12, value + 12, text, 0, LabelMarkStyle.LineSideMark, GridTickTypes.All);
        }

        /// <summary>
        /// Fills the chart area that InitializeChart built. Series and y labels are cleared and the
        /// axes configured. Then the scaling series are added, followed for each trace by its
        /// norm-area series, its trace series and annotation, and its y-axis label. Any exception
        /// is logged, and the chart is still repainted.
        /// </summary>
        private void AddChartSeries(Chart chart)
        {
            ChartArea chartArea = chart?.ChartAreas?.FindByName(_abrChartAreaName);

            //chart is not configured for this kind of chart
            if (chartArea == null)
            {
                return;
            }

            try
            {
                chart?.Series?.Clear();

                // Removal runs from the end, so each RemoveAt leaves the earlier indices
                // unchanged.
                for (Int32 i = chartArea.AxisY.CustomLabels.Count - 1; i >= 0; i--)
                {
                    chartArea.AxisY.CustomLabels.RemoveAt(i);
                }

                Dictionary<Int32, UiAbrTrace> uiTraces = null;

                // The two weighted-average sort options draw the weighted traces; every other
                // option draws the measured traces.
                if (_viewModel.AbrTraceSortOption == AbrTraceSortOption.WeightedAverage || _viewModel.AbrTraceSortOption == AbrTraceSortOption.CustomizedWeightedAverageTraces)
                {
                    uiTraces = _viewModel?.UiWeightedAbrTraces;
                }
                else
                {
                    uiTraces = _viewModel?.UiAbrTraces;
                }

                ConfigureAxis(chartArea);
                
                IEnumerable<Series> scalingData = _viewModel.ScalingDataSeries;
                if (scalingData != null && scalingData.Any())
                {
                    foreach (Series s in scalingData)
                    {
                        chart?.Series?.Add(s);
                    }
                }


                if (uiTraces != null)
                {
                    foreach (UiAbrTrace uiTrace in uiTraces.Values)
                    {
                        //add norm areas to chart:
                        foreach (Tuple<Int32, Int32> wave in _waveNumbers)
                        {
                            //HINT: In case of changing the keys for UiTrace.NormAreaSeries, the following needs to be modified
                            Int32 normAreaNumber = wave.Item1;
                            Int32 waveNumber = wave.Item2;

                            Series normSeries = null;
                            // A trace without norm areas, or without this key, adds nothing for
                            // that wave. An added area is enabled only if the trace shows that
                            // wave and the view model has it selected.
                            if (uiTrace.NormAreaSeries?.TryGetValue(normAreaNumber, out normSeries)
                                ?? false)
                            {
                                chart.Series?.Add(normSeries);
                                normSeries.Enabled = uiTrace.IsNormAreaVisible(waveNumber) &&
                                                     _viewModel.IsNormAreaWaveSelected(waveNumber);
                            }
                        }

                        //add the ABR series:
                        if (uiTrace.AbrTraceSeries != null)
                        {
                            // The annotation is added only for traces that have a series, and its
                            // visibility follows IsVisible.
                            chart.Series?.Add(uiTrace.AbrTraceSeries);

                            if (uiTrace.LabelAnnotation != null)
                            {
                                chart.Annotations?.Add(uiTrace.LabelAnnotation);
                                uiTrace.LabelAnnotation.Visible = uiTrace.IsVisible;
                            }
                        }

                        // The label is added and then removed again for invisible traces, so only
                        // visible traces keep a y-axis label, and only those labels can start a
                        // relocation drag.
                        if(uiTrace.CustomLabel != null)
                        {
                            chartArea.AxisY.CustomLabels.Add(uiTrace.CustomLabel);
                            if (!uiTrace.IsVisible)
                            {
                                chartArea.AxisY.CustomLabels.Remove(uiTrace.CustomLabel);
                            }
                        }
                    }
                }


            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while adding ABR chart series");
            }
            finally
            {
                // Repaints even after a logged failure, so whatever was added before the exception
                // is shown.
                chart.Refresh();
            }
        }

        /// <summary>
        /// Shows a centred no-data callout on a fixed 0..10 grid on both axes. Because
        /// IsSizeAlwaysRelative is false, the callout is placed at (4, 3) with width 3 and height 4
        /// in axis units.
        /// </summary>
        private static void DisplayNoDataMessage(Chart chart)
        {
            if (chart == null)
            {
                return;
            }

            Axis xAxis = chart.ChartAreas[0].AxisX;
            Axis yAxis = chart.ChartAreas[0].AxisY;

            xAxis.IsLogarithmic = false;

            xAxis.Minimum = 0;
            xAxis.Maximum = 10;
            yAxis.Minimum = 0;
            yAxis.Maximum = 10;

            CalloutAnnotation callout = new CalloutAnnotation
            {
                AxisX = xAxis,
                AxisY = yAxis,
                IsSizeAlwaysRelative = false,
                CalloutStyle = CalloutStyle.Rectangle,
                BackColor = Color.WhiteSmoke,
                Y = 3.0,
                X = 4.0,
                Height = 4.0,
                Width = 3.0,
                Text = PriroVel.AbrQuickViewer_NoDataForChart,
                Alignment = ContentAlignment.MiddleCenter
            };

            chart.Annotations.Add(callout);
        }

        [SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1201:ElementsMustAppearInTheCorrectOrder", Justification = "Reviewed. Suppression is OK here.")]
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AbrChartViewer));
            this._layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this._abrChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this._labelStatusLine = new DevExpress.XtraEditors.LabelControl();
            this._pictureEditLeftEar = new DevExpress.XtraEditors.PictureEdit();
            this._picutureEditRightEar = new DevExpress.XtraEditors.PictureEdit();
            this._labelHeader = new DevExpress.XtraEditors.LabelControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this._layoutHeaderText = new DevExpress.XtraLayout.LayoutControlItem();
            this._layoutPicutreEditRightEar = new DevExpress.XtraLayout.LayoutControlItem();
            this._layoutPictureEditLeftEar = new DevExpress.XtraLayout.LayoutControlItem();
            this._layoutNormAreaInfo = new DevExpress.XtraLayout.LayoutControlItem();
            this._layoutAbrChart = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this._layoutControl1)).BeginInit();
            this._layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._abrChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._pictureEditLeftEar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._picutureEditRightEar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutHeaderText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutPicutreEditRightEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutPictureEditLeftEar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutNormAreaInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutAbrChart)).BeginInit();
            this.SuspendLayout();
            // 
            // _layoutControl1
            // 
            this._layoutControl1.Controls.Add(this._abrChart);
            this._layoutControl1.Controls.Add(this._labelStatusLine);
            this._layoutControl1.Controls.Add(this._pictureEditLeftEar);
            this._layoutControl1.Controls.Add(this._picutureEditRightEar);
            this._layoutControl1.Controls.Add(this._labelHeader);
            resources.ApplyResources(this._layoutControl1, "_layoutControl1");
            this._layoutControl1.Name = "_layoutControl1";
            this._layoutControl1.OptionsView.UseDefaultDragAndDropRendering = false;
            this._layoutControl1.Root = this.layoutControlGroup1;
            // 
            // _abrChart
            // 
            resources.ApplyResources(this._abrChart, "_abrChart");
            this._abrChart.Name = "_abrChart";
            // 
            // _labelStatusLine
            // 
            this._labelStatusLine.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("_labelStatusLine.Appearance.Font")));
            resources.ApplyResources(this._labelStatusLine, "_labelStatusLine");
            this._labelStatusLine.Name = "_labelStatusLine";
            this._labelStatusLine.StyleController = this._layoutControl1;
            // 
            // _pictureEditLeftEar
            // 
            resources.ApplyResources(this._pictureEditLeftEar, "_pictureEditLeftEar");
            this._pictureEditLeftEar.Name = "_pictureEditLeftEar";
            this._pictureEditLeftEar.Properties.AllowFocused = false;
            this._pictureEditLeftEar.Properties.AllowScrollViaMouseDrag = false;
            this._pictureEditLeftEar.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_pictureEditLeftEar.Properties.Appearance.BackColor")));
            this._pictureEditLeftEar.Properties.Appearance.Options.UseBackColor = true;
            this._pictureEditLeftEar.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._pictureEditLeftEar.Properties.ReadOnly = true;
            this._pictureEditLeftEar.StyleController = this._layoutControl1;
            // 
            // _picutureEditRightEar
            // 
            resources.ApplyResources(this._picutureEditRightEar, "_picutureEditRightEar");
            this._picutureEditRightEar.Name = "_picutureEditRightEar";
            this._picutureEditRightEar.Properties.AllowFocused = false;
            this._picutureEditRightEar.Properties.AllowScrollViaMouseDrag = false;
            this._picutureEditRightEar.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_picutureEditRightEar.Properties.Appearance.BackColor")));
            this._picutureEditRightEar.Properties.Appearance.Options.UseBackColor = true;
            this._picutureEditRightEar.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._picutureEditRightEar.Properties.ReadOnly = true;
            this._picutureEditRightEar.StyleController = this._layoutControl1;
            // 
            // _labelHeader
            // 
            this._labelHeader.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("_labelHeader.Appearance.Font")));
            this._labelHeader.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this._labelHeader.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this._labelHeader, "_labelHeader");
            this._labelHeader.Name = "_labelHeader";
            this._labelHeader.StyleController = this._layoutControl1;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this._layoutHeaderText,
            this._layoutPicutreEditRightEar,
            this._layoutPictureEditLeftEar,
            this._layoutNormAreaInfo,
            this._layoutAbrChart});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(380, 390);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // _layoutHeaderText
            // 
            this._layoutHeaderText.Control = this._labelHeader;
            resources.ApplyResources(this._layoutHeaderText, "_layoutHeaderText");
            this._layoutHeaderText.Location = new System.Drawing.Point(32, 0);
            this._layoutHeaderText.Name = "_layoutHeaderText";
            this._layoutHeaderText.ShowInCustomizationForm = false;
            this._layoutHeaderText.Size = new System.Drawing.Size(296, 30);
            this._layoutHeaderText.TextSize = new System.Drawing.Size(0, 0);
            this._layoutHeaderText.TextToControlDistance = 0;
            this._layoutHeaderText.TextVisible = false;
            // 
            // _layoutPicutreEditRightEar
            // 
            this._layoutPicutreEditRightEar.Control = this._picutureEditRightEar;
            resources.ApplyResources(this._layoutPicutreEditRightEar, "_layoutPicutreEditRightEar");
            this._layoutPicutreEditRightEar.Location = new System.Drawing.Point(0, 0);
            this._layoutPicutreEditRightEar.Name = "_layoutPicutreEditRightEar";
            this._layoutPicutreEditRightEar.Size = new System.Drawing.Size(32, 30);
            this._layoutPicutreEditRightEar.TextSize = new System.Drawing.Size(0, 0);
            this._layoutPicutreEditRightEar.TextToControlDistance = 0;
            this._layoutPicutreEditRightEar.TextVisible = false;
            // 
            // _layoutPictureEditLeftEar
            // 
            this._layoutPictureEditLeftEar.Control = this._pictureEditLeftEar;
            resources.ApplyResources(this._layoutPictureEditLeftEar, "_layoutPictureEditLeftEar");
            this._layoutPictureEditLeftEar.Location = new System.Drawing.Point(328, 0);
            this._layoutPictureEditLeftEar.Name = "_layoutPictureEditLeftEar";
            this._layoutPictureEditLeftEar.Size = new System.Drawing.Size(32, 30);
            this._layoutPictureEditLeftEar.TextSize = new System.Drawing.Size(0, 0);
            this._layoutPictureEditLeftEar.TextToControlDistance = 0;
            this._layoutPictureEditLeftEar.TextVisible = false;
            // 
            // _layoutNormAreaInfo
            // 
            this._layoutNormAreaInfo.Control = this._labelStatusLine;
            resources.ApplyResources(this._layoutNormAreaInfo, "_layoutNormAreaInfo");
            this._layoutNormAreaInfo.Image = ((System.Drawing.Image)(resources.GetObject("_layoutNormAreaInfo.Image")));
            this._layoutNormAreaInfo.Location = new System.Drawing.Point(0, 350);
            this._layoutNormAreaInfo.Name = "_layoutNormAreaInfo";
            this._layoutNormAreaInfo.Size = new System.Drawing.Size(360, 20);
            this._layoutNormAreaInfo.TextSize = new System.Drawing.Size(0, 0);
            this._layoutNormAreaInfo.TextToControlDistance = 0;
            this._layoutNormAreaInfo.TextVisible = false;
            // 
            // _layoutAbrChart
            // 
            this._layoutAbrChart.Control = this._abrChart;
            resources.ApplyResources(this._layoutAbrChart, "_layoutAbrChart");
            this._layoutAbrChart.Location = new System.Drawing.Point(0, 30);
            this._layoutAbrChart.Name = "_layoutAbrChart";
            this._layoutAbrChart.Size = new System.Drawing.Size(360, 320);
            this._layoutAbrChart.TextSize = new System.Drawing.Size(0, 0);
            this._layoutAbrChart.TextToControlDistance = 0;
            this._layoutAbrChart.TextVisible = false;
            // 
            // AbrChartViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._layoutControl1);
            this.Name = "AbrChartViewer";
            ((System.ComponentModel.ISupportInitialize)(this._layoutControl1)).EndInit();
            this._layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._abrChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._pictureEditLeftEar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._picutureEditRightEar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutHeaderText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutPicutreEditRightEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutPictureEditLeftEar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutNormAreaInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._layoutAbrChart)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
