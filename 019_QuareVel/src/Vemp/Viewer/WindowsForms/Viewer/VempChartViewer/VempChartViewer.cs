/*
 * Draws VEMP traces in a chart with two chart areas, index 0 and 1, and turns mouse gestures on
 * that chart into view-model commands. View-model property changes are dispatched to methods that
 * rebuild series, axes and norm areas through VempChartConfigurationService, or that only restyle
 * them. The mouse handlers share state: MouseMove sets _focusedChartAreaId, which the other
 * handlers then use. MouseDown starts either a vertical drag of a trace, by its Y-axis custom
 * label, or a horizontal drag of a peak marker, stored in _peakMoveInfo. MouseMove updates the
 * chart live, and MouseUp commits the change through MoveVempTraceCommand or SetPeaksCommand. The
 * mouse handlers are attached only in UpdateVempTestInformation, so without that call there is no
 * dragging and no tooltip.
 */
namespace QuareVel.Vemp.Viewer.WindowsForms.Viewer.VempChartViewer
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.Contracts;
    using System.Drawing;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;

    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraLayout.Utils;

    using QuareVel.AudiologyTest;
    using QuareVel.Events;
    using QuareVel.Logging;
    using QuareVel.Permission;
    using QuareVel.PatientManagement;
    using QuareVel.Properties;
    using QuareVel.UserInterface.WindowsForms;
    using QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress;
    using QuareVel.Vemp.Model;
    using QuareVel.Vemp.Viewer.WindowsForms.Services;

    public partial class VempChartViewer : UserControl
    {
        /// <summary>
        /// Used by the catch blocks of the peak handlers, so a failed hit lookup is logged instead
        /// of breaking the mouse event.
        /// </summary>
        private static readonly QuareVel.Logging.ILogger Logger = QuareVel.Logging.LogFactory.Instance.Create(QuareVel.Logging.Log.TestPlugin);

        /// <summary>
        /// Set only by the public constructor; the internal parameterless constructor leaves it
        /// null, which is why OnViewModelPropertyChanged checks it.
        /// </summary>
        private readonly VempViewModel _viewModel;

        private readonly string _vempChartAreaName = "ChartArea";

        /// <summary>
        /// Tooltip state cached by DisplayToolTip and read by OnVempChartGetToolTipText: the pixel
        /// X and Y relative to the chart and the text shown there.
        /// </summary>
        private int _toolTipX = 0;

        private int _toolTipY = 0;

        private string _toolTipText = "";

        /// <summary>
        /// True only while OnViewModelPropertyChanged dispatches an update; the finally block
        /// resets it even if the update throws.
        /// </summary>
        bool _processViewModelChanges = false;

        /// <summary>
        /// Trace relocation state. MouseDown sets it when the pointer hits a trace's Y-axis custom
        /// label, MouseMove consumes it, and MouseUp clears it.
        /// </summary>
        private bool _isVempTraceRelocating;

        private UiVempTrace _relocatingUiVempTrace;

        private CustomLabel _relocatingVempTraceLabel;

        /// <summary>
        /// Y-axis value under the pointer when the relocation started, in the focused chart area.
        /// </summary>
        private double _relocatingStartY;

        /// <summary>
        /// Value of (_relocatingStartY - currentY) at the last applied move, so that each move
        /// shifts the trace only by the increment since then.
        /// </summary>
        private double _relocatingStartDifference;

        /// <summary>
        /// Used by GetNearestTraceSeries to pick the baseline Y position of a trace for the tooltip
        /// amplitude.
        /// </summary>
        private VempChartDataProviderService _vempChartDataProviderService = new VempChartDataProviderService();

        private readonly List<Tuple<int, int>> _waveNumbers = new List<Tuple<int, int>>(){
            new Tuple<int, int>(0, 1),
            new Tuple<int, int>(1, 3),
            new Tuple<int, int>(2, 5)
        };

        /// <summary>
        /// Builds the chart areas, series, axes and norm areas each time UpdateVempTraces runs.
        /// </summary>
        private VempChartConfigurationService _vempChartConfigurationService;

        /// <summary>
        /// Non-null only during a peak-marker drag, from MouseDown to MouseUp. While set, a new
        /// left MouseDown is ignored, so a second drag or a trace relocation cannot start.
        /// </summary>
        private PeakMoveInformation _peakMoveInfo;

        /// <summary>
        /// Chart area index, 0 or 1, used by every handler and passed into the commands. Only
        /// OnVempChartMouseMove assigns it, so other handlers act on the area the pointer last
        /// moved over.
        /// </summary>
        private int _focusedChartAreaId;

        /// <summary>
        /// Builds the controls and services but no view-model link; the public constructor chains
        /// here first, so the chart exists before the view model is subscribed.
        /// </summary>
        internal VempChartViewer()
        {
            this.InitializeComponent();

            var chartImageProvider = new VempChartImageProviderService();

            this._vempChartConfigurationService = new VempChartConfigurationService();

            chartImageProvider.AddResourceImages(this._vempChart);

            this._picutureEditRightEar.Image = AppResources.Right_Ear;
            this._pictureEditLeftEar.Image = AppResources.Left_Ear;

            // One empty ContextMenu instance is shared by both ear pictures.
            var contextMenu = new ContextMenu();

            this._picutureEditRightEar.Properties.ContextMenu = contextMenu;
            this._pictureEditLeftEar.Properties.ContextMenu = contextMenu;

            // The chart raises GetToolTipText on its own; the handler ignores the event's text and
            // shows the cached tooltip instead.
            this._vempChart.GetToolTipText += OnVempChartGetToolTipText;
        }
        /// <summary>
        /// Shows _toolTipText at (_toolTipX, _toolTipY) relative to the chart. The delays are set
        /// again on each call, and the 1000 ms InitialDelay here differs from the 0 set in the
        /// designer.
        /// </summary>
        private void OnVempChartGetToolTipText(object sender, ToolTipEventArgs e)
        {
            _toolTip1.AutoPopDelay = 32766;
            _toolTip1.InitialDelay = 1000;
            _toolTip1.ReshowDelay = 0;

            _toolTip1.Show(_toolTipText, _vempChart, new Point(_toolTipX, _toolTipY));
        }

        /// <summary>
        /// Requires a non-null view model and subscribes to its PropertyChanged. Both ear pictures
        /// start hidden, and UpdateVempTestInformation shows one of them later.
        /// </summary>
        public VempChartViewer(VempViewModel viewModel)
            : this()
        {
            Contract.Requires<ArgumentNullException>(viewModel != null);

            this._viewModel = viewModel;

            this._viewModel.PropertyChanged += OnViewModelPropertyChanged;
            DevExpressLayoutHelper.Instance.SetVisible(this._picutureEditRightEar, false);
            DevExpressLayoutHelper.Instance.SetVisible(this._pictureEditLeftEar, false);
        }

        /// <summary>
        /// Maps each view-model property name to one update method. Trace data, sort option,
        /// scaling and EMG scaling all rebuild the traces, norm-area settings rebuild through
        /// UpdateNormAreaSetInformation, and the highlight number only changes border widths. Any
        /// other property name, and a null event or view model, does nothing.
        /// </summary>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e is null || this._viewModel is null)
            {
                return;
            }

            try
            {
                this._processViewModelChanges = true;

                switch (e.PropertyName)
                {
                    // These two cases match on string literals, while the others use nameof, so
                    // renaming those properties would silently stop these cases from matching.
                    case "TestEntities":
                        this.InvokeIfRequired(this.UpdateVempTestInformation);

                        break;

                    case "UiVempTraces":
                        this.InvokeIfRequired(this.UpdateVempTraces);

                        break;

                    case nameof(VempViewModel.VempTraceSortOption):
                        this.InvokeIfRequired(this.UpdateVempTraces);

                        break;

                    case nameof(VempViewModel.ScalingFactor):
                        this.InvokeIfRequired(this.UpdateVempTraces);

                        break;

                    case nameof(VempViewModel.IsEmgScalingSelected):
                        this.InvokeIfRequired(this.UpdateVempTraces);

                        break;

                    case nameof(VempViewModel.IsNormAreaP1):
                    case nameof(VempViewModel.IsNormAreaN1):
                    case nameof(VempViewModel.NormAreaP1Range):
                    case nameof(VempViewModel.NormAreaN1Range):
                        this.InvokeIfRequired(this.UpdateNormAreaSetInformation);

                        break;

                    case nameof(VempViewModel.HighlightedVempTraceNumber):
                        this.InvokeIfRequired(this.HighlightVempTraceSeries);

                        break;

                }
            }
            finally
            {
                this._processViewModelChanges = false;
            }
        }

        /// <summary>
        /// Left button: a hit on a data point may start a peak drag, and a hit on a trace's Y-axis
        /// label may start a trace relocation. Right button: a hit on a trace label changes the
        /// highlighted trace. Both kinds of hit are found by HitTest, first for data points and
        /// then, when none is found, for axis labels.
        /// </summary>
        private void OnVempChartMouseDown(object sender, MouseEventArgs e)
        {
            var hitPointResult = this._vempChart.HitTest(e.X, e.Y, ChartElementType.DataPoint);

            if (hitPointResult is null)
            {
                return;
            }

            if (e.Button.IsLeft())
            {
                if (this._peakMoveInfo != null)
                {
                    return;
                }

                // HitTest for DataPoint reports Nothing when no point lies under the cursor, so
                // this branch handles clicks on the axis labels instead.
                if (hitPointResult.ChartElementType == ChartElementType.Nothing)
                {
                    // A previous relocation state is dropped before a new one is considered.
                    this._isVempTraceRelocating = false;
                    this._relocatingUiVempTrace = null;
                    this._relocatingVempTraceLabel = null;

                    var hitLabelResult = this._vempChart.HitTest(e.X, e.Y, ChartElementType.AxisLabels);

                    if (hitLabelResult is null)
                    {
                        return;
                    }

                    var customLabel = hitLabelResult.Object as CustomLabel;

                    var uiVempTrace = customLabel?.Tag as UiVempTrace;

                    if (uiVempTrace is null)
                    {

                        return;
                    }

                    // The one-element array lets the command report back: if Execute sets element
                    // 0 to true, the relocation does not start. CanExecute and Execute get
                    // separate tuples that share this array.
                    var shouldBreakParam = new bool[1];

                    if (this._viewModel?.CreateNewCustomViewCommand?.CanExecute(new Tuple<bool[], int>(shouldBreakParam, this._focusedChartAreaId)) == true)
                    {
                        this._viewModel.CreateNewCustomViewCommand.Execute(new Tuple<bool[], int>(shouldBreakParam, this._focusedChartAreaId));

                        if (shouldBreakParam[0])
                        {
                            return;
                        }

                    }
                    else
                    {
                        return;
                    }

                    // The start value is read from the Y axis of the area focused by the last
                    // mouse move.
                    this._relocatingStartY = this._vempChart.ChartAreas[this._focusedChartAreaId].AxisY.PixelPositionToValue(e.Y);
                    this._relocatingStartDifference = 0;

                    this._relocatingUiVempTrace = uiVempTrace;
                    this._relocatingVempTraceLabel = customLabel;
                    this._isVempTraceRelocating = true;

                    return;
                }

                // A data point was hit: the drag starts only if that point is one of the trace's
                // peak markers and the trace's marker mode allows moving.
                try
                {
                    var peakMarkerNumber = this.FindPeak(hitPointResult, out var uiVempTrace);

                    if (peakMarkerNumber < 0)
                    {
                        return;
                    }

                    if (!IsPeakChangingAllowed(uiVempTrace))
                    {
                        return;
                    }

                    var series = uiVempTrace.VempTraceSeries;

                    var peakIndices = uiVempTrace.PeakMarkerIndices;

                    var currentPeakPositions = new double[peakIndices.Length];

                    for (var i = 0; i < peakIndices.Length; i++)
                    {
                        currentPeakPositions[i] = series.Points[peakIndices[i]].XValue;
                    }

                    var markerMode = uiVempTrace.MarkerMode;

                    // The drag range in converted X units, from 0 to the smaller of the axis
                    // maximum and the last point's X value.
                    var left = VempTestHelper.ConvertXValueToXValueWithPeak(0);

                    var right = VempTestHelper.ConvertXValueToXValueWithPeak(Math.Min((double)this._vempChart.ChartAreas[this._focusedChartAreaId].AxisX.Maximum, series.Points[series.Points.Count - 1].XValue));

                    // The index and flag arrays are cloned, so the drag edits copies and the
                    // trace's own arrays stay unchanged until SetPeaksCommand runs on MouseUp.
                    this._peakMoveInfo = new PeakMoveInformation
                        {
                            SelectedMarker = peakMarkerNumber,
                            UiTrace = uiVempTrace,
                            SelectedSeries = series,
                            CurrentPeakIndices = (int[])peakIndices.Clone(),
                            CurrentPeakPositions = currentPeakPositions,
                            CurrentPeakFlags = (PeakMarkerState[])uiVempTrace.VempTracePeakValidFlags.Clone(),
                            LeftBoundForMoves = left,
                            RightBoundForMoves = right,
                            MarkerMode = markerMode,
                            HasMouseMoved = false
                        };

                    // Shows that a drag is active; OnVempChartMouseUp sets it back to the default
                    // cursor.
                    this.Cursor = Cursors.Hand;
                }
                catch (Exception exception)
                {
                    Logger.Error(exception, "Error while getting DataPoint to Move");
                }

            }
            else if (e.Button.IsRight())
            {
                if (hitPointResult.ChartElementType == ChartElementType.Nothing)
                {
                    var hitLabelResult = this._vempChart.HitTest(e.X, e.Y, ChartElementType.AxisLabels);

                    if (hitLabelResult is null)
                    {
                        return;
                    }

                    var customLabel = hitLabelResult.Object as CustomLabel;

                    var uiVempTrace = customLabel?.Tag as UiVempTrace;

                    if (uiVempTrace is null)
                    {
                        return;
                    }

                    // Left-ear traces (ear index 1) are numbered with an offset of 20 and right-ear
                    // traces (index 0) with none. HighlightVempTraceSeries subtracts 20 * k to undo this.
                    var plus = uiVempTrace.Ear == TestObject.RightEar ? 0 : 20;

                    // The adjusted number is tested and then executed unchanged; for example,
                    // left-ear trace 3 is sent as 23.
                    if (this._viewModel.ChangeHighlightedVempTraceNumberCommand.CanExecute(uiVempTrace.TraceNumber + plus))
                    {
                        this._viewModel.ChangeHighlightedVempTraceNumberCommand.Execute(uiVempTrace.TraceNumber + plus);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false only for PeakMarkerMode.NoMarkers; every other mode lets a marker be
        /// toggled or dragged.
        /// </summary>
        private static bool IsPeakChangingAllowed(UiVempTrace trace)
        {
            var vempStimulusLevel = trace.StimulusLevel;

            var markerMode = trace.MarkerMode;

            if (markerMode == PeakMarkerMode.NoMarkers)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the position of the clicked point within the trace's PeakMarkerIndices, or -1 if
        /// the point is not a peak marker. For example, with PeakMarkerIndices {60, 92} and
        /// PointIndex 92, it returns 1. uiVempTrace is set to the trace whose series was clicked,
        /// or null.
        /// </summary>
        private int FindPeak(HitTestResult hitPointResult, out UiVempTrace uiVempTrace)
        {
            var index = -1;

            uiVempTrace = null;

            if (hitPointResult is object && hitPointResult.Series is object && hitPointResult.PointIndex >= 0)
            {
                var clickedSeries = hitPointResult.Series;

                // The area index is the last character of the series' chart-area name, so only
                // areas 0 to 9 can be read. If that character is not a digit, int.Parse throws,
                // and both callers catch and log the error.
                var blocknumber = int.Parse(clickedSeries.ChartArea.Last().ToString());


                if (clickedSeries?.Points != null && clickedSeries.Points.Any())
                {
                    uiVempTrace = this._viewModel?.UiVempTraces[blocknumber].Values.FirstOrDefault(uat => uat.VempTraceSeries.Equals(clickedSeries));

                    var peakIndices = (uiVempTrace)?.PeakMarkerIndices;

                    if (peakIndices is object && peakIndices.Length > 0)
                    {
                        index = Array.IndexOf(peakIndices, hitPointResult.PointIndex);
                    }
                }
            }

            return index;
        }

        /// <summary>
        /// Ends whichever drag MouseDown started. A relocation is handed to MoveVempTraceCommand,
        /// and a peak drag is committed only if the mouse actually moved.
        /// </summary>
        private void OnVempChartMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button.IsLeft())
            {
                if (this._isVempTraceRelocating && this._relocatingUiVempTrace != null)
                {
                    this._isVempTraceRelocating = false;
                    this._relocatingVempTraceLabel = null;
                    this._relocatingUiVempTrace = null;

                    // No argument is passed; the dragged offset is held in the trace's
                    // YPositionTemporary, which TryMoveSeriesList updated during the moves.
                    this._viewModel?.MoveVempTraceCommand.Execute(null);

                    return;
                }

                if (this._peakMoveInfo is null)
                {
                    return;
                }

                this.Cursor = Cursors.Default;

                var peakMoveInformation = this._peakMoveInfo;

                // Cleared before the moved check, so a plain click without movement ends the drag
                // without a command.
                this._peakMoveInfo = null;

                if (!peakMoveInformation.HasMouseMoved)
                {
                    return;
                }

                // Payload: focused area, trace number, new peak point indices and flags, where a
                // moved marker's flag was reset to 0.
                var data = new Tuple<int, int, int[], PeakMarkerState[]>(
                    this._focusedChartAreaId,
                    peakMoveInformation.UiTrace.TraceNumber,
                    peakMoveInformation.CurrentPeakIndices,
                    peakMoveInformation.CurrentPeakFlags
                );

                this._viewModel?.SetPeaksCommand.Execute(data);
            }
        }


        /// <summary>
        /// Sets the focused area, then does one of two things: applies a pending trace relocation,
        /// or updates the tooltip and crosshair and, during a peak drag, moves the selected marker.
        /// </summary>
        private void OnVempChartMouseMove(object sender, MouseEventArgs e)
        {
            var chart = sender as Chart;

            if (this.IsBinauralDisplay())
            {
                // With both areas shown, the left half of the chart is area 0 and the right half
                // area 1; for example, width 600 and X 320 give 0.53, so area 1.
                this._focusedChartAreaId = (float)e.X / (float)chart.Width < 0.5 ? 0 : 1;
            }
            else
            {
                this._focusedChartAreaId = this._viewModel.UiVempTraces[0] is not null ? 0 : 1;
            }

            var yAxis = this._vempChart.ChartAreas[this._focusedChartAreaId].AxisY;

            if (this._isVempTraceRelocating && this._relocatingUiVempTrace != null)
            {
                // The Y axis runs upward while pixels run downward, so Min and Max are taken to
                // get the pixel span regardless of direction.
                var yAxisMin = yAxis.ValueToPixelPosition(yAxis.Minimum);
                var yAxisMax = yAxis.ValueToPixelPosition(yAxis.Maximum);

                if (e.Y < Math.Min(yAxisMin, yAxisMax) || Math.Max(yAxisMin, yAxisMax) < e.Y)
                {
                    return;
                }

                double currentY;

                try
                {
                    currentY = yAxis.PixelPositionToValue(e.Y);
                }
                catch (ArgumentException)
                {
                    return;
                }

                // Example: start value 50, pointer at 48 gives currentValue 2 and a shift of 0 - 2
                // = -2; a move to 47 then gives 3 and a shift of 2 - 3 = -1.
                var currentDifference = this._relocatingStartDifference;
                var currentValue = this._relocatingStartY - currentY;

                var relativeMovementY = currentDifference - currentValue;

                // Moves are applied only while the pointer is more than 1.75 axis units inside
                // both limits. A skipped move leaves _relocatingStartDifference unchanged, so the
                // next applied move includes the skipped distance.
                if (yAxis.Minimum + 1.75 < currentY && currentY < yAxis.Maximum - 1.75)
                {
                    this.TryMoveSeriesList(
                        this._relocatingUiVempTrace.VempTraceSeries,
                        relativeMovementY
                    );

                    // The label is replaced rather than moved, so the reference must be updated;
                    // if replacement fails, the old label is kept.
                    if (this.TryMoveYAxisLabel(
                        this._relocatingVempTraceLabel,
                        relativeMovementY,
                        out var newLabel
                        ))
                    {
                        this._relocatingVempTraceLabel = newLabel;
                    }

                    this._relocatingStartDifference = currentValue;

                    this._vempChart.Refresh();
                }

                return;
            }

            this.DisplayToolTip(e.X, e.Y);

            this._vempChart.ChartAreas[this._focusedChartAreaId].CursorX.SetCursorPixelPosition(new Point(e.X, e.Y), false);
            this._vempChart.ChartAreas[this._focusedChartAreaId].CursorY.SetCursorPixelPosition(new Point(e.X, e.Y), false);

            var info = this._peakMoveInfo;

            if (info is null)
            {
                return;
            }

            // The pointer X is clamped to the axis, then to the drag bounds, and then converted;
            // if the result still falls outside the bounds, the move is ignored.
            double value = GetValueFromPixelPosition(this._vempChart.ChartAreas[this._focusedChartAreaId].AxisX, e.X);

            value = this.RestrictToBounds(value, info.LeftBoundForMoves, info.RightBoundForMoves);
            value = VempTestHelper.ConvertXValueToXValueWithPeak(value);

            if (value < info.LeftBoundForMoves || value > info.RightBoundForMoves)
            {
                return;
            }

            // -40 matches the default plot start used in UpdateVempTraces.
            var pStart = this._viewModel.TestEntities[this._focusedChartAreaId].PlotStart ?? -40;

            // Series point index taken as the X offset from the plot start; for example, value 20
            // with pStart -40 gives point 60.
            var targetIndexBasedOnUpperLeftCorner = (int)(value - pStart);

            double[] newPeakXValues;

            if (!this.TryToMovePeak(info, targetIndexBasedOnUpperLeftCorner, out newPeakXValues))
            {
                return;
            }

            if (newPeakXValues is null)
            {
                return;
            }

            var peakMsValues = TransferPositionsToIndices(newPeakXValues, pStart);

            var currentIndices = info.CurrentPeakIndices;

            var currentFlags = info.CurrentPeakFlags;

            var mode = info.MarkerMode;

            // Markers whose index changed lose their flag before SetPeakMarkers redraws them with
            // the new indices.
            InactivateMovingFlags(currentFlags, currentIndices, peakMsValues);

            VempChartDataProviderService.SetPeakMarkers(info.SelectedSeries, peakMsValues, currentFlags, mode, true, currentIndices);

            // The snapshot now holds the latest positions, so the next move and the commit on
            // MouseUp start from them.
            info.CurrentPeakIndices = peakMsValues;

            info.CurrentPeakPositions = newPeakXValues;

            info.HasMouseMoved = true;
        }

        /// <summary>
        /// Builds the latency and amplitude text for the trace nearest the pointer. It hides the
        /// tooltip when the pointer is outside the X axis range, or below 0 or above 1000 on the Y
        /// axis.
        /// </summary>
        private void DisplayToolTip(int x, int y)
        {
            int cursorX;

            // Amplitude scale; for example, ScalingFactor 100 gives 0.5, or 0.05 with EMG scaling.
            var factor = this._viewModel.ScalingFactor / 200.0;

            if (this._viewModel.IsEmgScalingSelected)
            {
                factor /= 10.0;
            }

            double cursorY;

            try
            {
                // Values are rounded up, so cursorX is an integer that can match point X values
                // exactly. Any exception from the pixel conversion skips the tooltip update.
                cursorX = (int)Math.Ceiling(this._vempChart.ChartAreas[this._focusedChartAreaId].AxisX.PixelPositionToValue(x));

                cursorY = Math.Ceiling(this._vempChart.ChartAreas[this._focusedChartAreaId].AxisY.PixelPositionToValue(y));

            }
            catch
            {
                return;
            }

            if (cursorX < (double)this._vempChart.ChartAreas[this._focusedChartAreaId].AxisX.Minimum ||
                cursorX > (double)this._vempChart.ChartAreas[this._focusedChartAreaId].AxisX.Maximum - 1 ||
                cursorY < 0 || cursorY > 1000)
            {
                this._toolTip1.Hide(this._vempChart);
            }
            else
            {
                // For example, cursorX 100 gives 25.
                var latencyInMs = (cursorX / 4.0);

                double peakValue = 0;

                double yValue = 0;

                string amplitude = "";


                Tuple<Series, double, double> result;

                if (this._viewModel.IsVempTraceOrderingWeightedActive || this._viewModel.IsVempTraceOrderingCustomizedWeightedAverageTraces)
                {
                    result = GetNearestTraceSeries(this._viewModel.UiWeightedVempTraces[this._focusedChartAreaId], cursorX, cursorY);
                }
                else
                {
                    result = GetNearestTraceSeries(this._viewModel.UiVempTraces[this._focusedChartAreaId], cursorX, cursorY);
                }

                if (result is null)
                {
                    return;
                }

                // Only a point at exactly cursorX is read; if the series has none there, 0 is
                // used.
                var pts = result.Item1.Points.Where(d => d.XValue == cursorX);

                yValue = pts.Count() > 0 ? pts.First().YValues.First() : 0.0;

                // The trace's baseline Y position (Item3) is subtracted first, so the amplitude is
                // measured from the trace's own zero line; for example, (130 - 100) * 0.5 = 15.
                peakValue = (yValue - result.Item3) * factor;

                if (this._viewModel.IsEmgScalingSelected)
                {
                    amplitude = string.Format(
                        PriroVel.VempViewer_PeakInEmgScale,
                        peakValue
                    );
                }
                else
                {
                    amplitude = string.Format(
                        PriroVel.VempViewer_PeakInMicroVolt,
                        (peakValue / 1000.0)
                    );
                }

                string tooltipText =
                    PriroVel.VempViewer_TooltipLatency + " " +
                    string.Format(PriroVel.VempLatenciesViewer_PeakValueInMs, latencyInMs) + "\n" +
                    PriroVel.VempViewer_TooltipAmplitude + " " + amplitude;

                // Cached text and position change only when the text changes. The tooltip is
                // placed 10 px right of the cursor and at the pixel height of the trace value, not
                // of the pointer.
                if (this._toolTipText != tooltipText)
                {
                    this._toolTipText = tooltipText;
                    this._toolTipX = (int)Math.Ceiling(this._vempChart.ChartAreas[this._focusedChartAreaId].AxisX.ValueToPixelPosition(cursorX) + 10);
                    this._toolTipY = (int)Math.Ceiling(this._vempChart.ChartAreas[this._focusedChartAreaId].AxisY.ValueToPixelPosition(yValue));
                    result.Item1.ToolTip = "";
                }
            }
        }

        /// <summary>
        /// Among series whose name contains "Trace" and whose chart-area name contains the area
        /// digit, returns the one whose value at X is closest to y. The result holds the series,
        /// its value and its baseline Y position, or null if no series has a point at X.
        /// </summary>
        private Tuple<Series, double, double> GetNearestTraceSeries(Dictionary<int, UiVempTrace> traces, int x, double y)
        {
            Tuple<Series, double, double> nearest = null;

            var traceSeries = this._vempChart.Series.Where(d => d.Name.Contains("Trace") && d.ChartArea.Contains(this._focusedChartAreaId.ToString()));

            // Despite its name, this holds the Y value of the best series so far, starting at
            // 1000. The test compares the distances of the candidate and of the best value from y;
            // for example, with y 40 and best 55, a value of 30 wins because 10 < 15.
            var nearestDelta = 1000.0;

            double pos = 0;

            foreach (var traceSerie in traceSeries)
            {
                var pts = traceSerie.Points.Where(p => p.XValue == x);

                if (pts.Count() > 0)
                {
                    double val = pts.First().YValues.First();

                    if (Math.Abs(val - y) < Math.Abs(nearestDelta - y))
                    {
                        // The first digit run in the series name is the dictionary key; for
                        // example, "Trace12" gives 12.
                        var traceid = int.Parse(Regex.Match(traceSerie.Name, @"(\d+)").Value);

                        var temp = traces.Where(d => d.Key == traceid).First();

                        var trace = temp.Value;

                        // Customized orderings pass true, so that GetYPosition can prefer the
                        // saved or temporary position over the automatic one.
                        var traceOrderFlag = (_viewModel.VempTraceSortOption == VempTraceSortOption.CustomizedVempTraces || _viewModel.VempTraceSortOption == VempTraceSortOption.CustomizedWeightedAverageTraces);

                        pos = this._vempChartDataProviderService.GetYPosition(
                            traceOrderFlag,
                            trace.YPositionSaved,
                            trace.YPositionTemporary,
                            trace.YPositionAutomaticCalculation ?? 0
                        );

                        nearest = new Tuple<Series, double, double>(traceSerie, val, pos);
                        nearestDelta = val;
                    }
                }
            }

            return nearest;
        }
        /// <summary>
        /// Clamps the pixel into the axis' pixel span before converting, so the returned value
        /// stays within the axis minimum and maximum. Math.Max and Math.Min here assume the minimum
        /// maps to the smaller pixel, as it does on the X axis used by the caller.
        /// </summary>
        private static double GetValueFromPixelPosition(Axis axis, int pixelPosition)
        {
            var minPixelPosition = axis.ValueToPixelPosition(axis.Minimum);
            var maxPixelPosition = axis.ValueToPixelPosition(axis.Maximum);

            var normalizedPixelPosition = Math.Max(minPixelPosition, Math.Min(pixelPosition, maxPixelPosition));

            return axis.PixelPositionToValue(normalizedPixelPosition);
        }

        /// <summary>
        /// Converts each marker X value to milliseconds and then to a point index relative to
        /// pStart, keeping the marker order.
        /// </summary>
        private static int[] TransferPositionsToIndices(double[] peakPositions, int pStart)
        {
            var peakIndices = new int[peakPositions.Length];

            for (int i = 0; i < peakPositions.Length; i++)
            {
                int peakTime = VempTestHelper.ConvertXValueToPeakMs(peakPositions[i]);

                peakIndices[i] = VempTestHelper.ConvertPeakMsToSeriesIndex(peakTime, pStart);
            }

            return peakIndices;
        }

        /// <summary>
        /// Resets to 0 the flag of each marker whose index changed, editing currentFlags in place.
        /// For example, indices {60, 92} to {64, 92} reset only flag 0. The arrays must have equal
        /// length.
        /// </summary>
        private static void InactivateMovingFlags(PeakMarkerState[] currentFlags, int[] currentIndices, int[] newIndices)
        {
            for (int i = 0; i < newIndices.Length; i++)
            {
                if (newIndices[i] != currentIndices[i])
                {
                    currentFlags[i] = 0;
                }
            }
        }

        /// <summary>
        /// Right-click on a peak marker toggles it through TogglePeakCommand with area, trace
        /// number and marker position. It uses the same FindPeak and mode checks as the drag.
        /// </summary>
        private void OnPeakMarkerClicked(object sender, MouseEventArgs e)
        {
            if (!e.Button.IsRight())
            {
                return;
            }

            var hitPointResult = this._vempChart.HitTest(e.X, e.Y, ChartElementType.DataPoint);

            try
            {
                int peakMarkerNumber = this.FindPeak(hitPointResult, out var uiVempTrace);

                if (peakMarkerNumber < 0)
                {
                    return;
                }

                if (!IsPeakChangingAllowed(uiVempTrace))
                {
                    return;
                }

                var paramData = new Tuple<int, int, int>(
                    this._focusedChartAreaId,
                    uiVempTrace.TraceNumber,
                    peakMarkerNumber);

                if (this._viewModel.TogglePeakCommand.CanExecute(paramData))
                {
                    this._viewModel.TogglePeakCommand.Execute(paramData);
                }
            }
            catch (SystemException exception)
            {
                Logger.Error(exception, "Error while toggling peak");
            }
        }

        /// <summary>
        /// Makes a copy of the label shifted by relocatingDelta, with the same text and Tag, and
        /// swaps it in for the old label on the focused Y axis. Returns false, and adds nothing, if
        /// the old label is not found there.
        /// </summary>
        private bool TryMoveYAxisLabel(
            CustomLabel relocatingLabel,
            double relocatingDelta,
            out CustomLabel newLabel
            )
        {
            var fromPosition = relocatingLabel.FromPosition + relocatingDelta;
            var toPosition = relocatingLabel.ToPosition + relocatingDelta;

            newLabel = new CustomLabel(fromPosition, toPosition, relocatingLabel.Text, 0, LabelMarkStyle.LineSideMark, GridTickTypes.All)
            {
                Tag = relocatingLabel.Tag
            };

            if (this.TryRemoveCustomLabelByTag(this._vempChart.ChartAreas[this._focusedChartAreaId].AxisY.CustomLabels, relocatingLabel))
            {
                this._vempChart.ChartAreas[this._focusedChartAreaId].AxisY.CustomLabels.Add(newLabel);

                if (newLabel.Tag is UiVempTrace uiVempTrace)
                {
                    // Keeps the trace's label reference pointing at the label that is now in the
                    // axis collection.
                    uiVempTrace.CustomLabel = newLabel;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes the first label whose Tag has the same hash code as the given label's Tag.
        /// Returns false for a null collection, a null Tag or no match.
        /// </summary>
        private bool TryRemoveCustomLabelByTag(IList<CustomLabel> customLabels, CustomLabel customLabel)
        {
            if (customLabels is null)
            {
                return false;
            }

            if (customLabel?.Tag is null)
            {
                return false;
            }

            for (int i = 0; i < customLabels.Count; i++)
            {
                if (customLabels[i].Tag?.GetHashCode() == customLabel.Tag.GetHashCode())
                {
                    customLabels.RemoveAt(i);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Shifts every Y value of the series by relativeMovementY and records the trace's new
        /// position in YPositionTemporary, clamped to the focused Y axis range.
        /// </summary>
        private void TryMoveSeriesList(
            Series relocatingSeries,
            double relativeMovementY
            )
        {
            if (relocatingSeries is null)
            {
                return;
            }

            foreach (DataPoint point in relocatingSeries.Points)
            {
                var v = point.YValues[0] + relativeMovementY;

                point.SetValueY(new object[] { v });
            }

            var minAreaMin = this._vempChart.ChartAreas[this._focusedChartAreaId].AxisY.Minimum;

            var maxAreaMax = this._vempChart.ChartAreas[this._focusedChartAreaId].AxisY.Maximum;

            // The base is the first non-null of the temporary, saved and automatic positions. If
            // all three are null, the sum stays null and both clamps below leave it null.
            this._relocatingUiVempTrace.YPositionTemporary = (this._relocatingUiVempTrace.YPositionTemporary ?? this._relocatingUiVempTrace.YPositionSaved ?? this._relocatingUiVempTrace.YPositionAutomaticCalculation) + relativeMovementY;

            if (this._relocatingUiVempTrace.YPositionTemporary > maxAreaMax)
            {
                this._relocatingUiVempTrace.YPositionTemporary = maxAreaMax;
            }

            if (this._relocatingUiVempTrace.YPositionTemporary <= minAreaMin)
            {
                this._relocatingUiVempTrace.YPositionTemporary = minAreaMin;
            }
        }

        /// <summary>
        /// Shifts the lower and upper Y value of each point in the given norm-area series by
        /// relativeMovementY. Does nothing for a null or empty dictionary.
        /// </summary>
        private void TryMoveNormAreas(
            Dictionary<int, Series> normAreaSeries,
            double relativeMovementY
            )
        {
            if (normAreaSeries is null || !normAreaSeries.Any())
            {
                return;
            }

            foreach (var series in normAreaSeries.Values)
            {
                foreach (DataPoint point in series.Points)
                {
                    var yValue0 = point.YValues[0] + relativeMovementY;
                    var yValue1 = point.YValues[1] + relativeMovementY;

                    try
                    {
                        if (point.YValues.Length == 2)
                        {
                            point.YValues[0] = yValue0;
                            point.YValues[1] = yValue1;
                        }
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Works on a copy of the current positions. The target is the X value of the series point
        /// at targetIndex, clamped to the drag bounds. It returns false if the target equals the
        /// current position or the mode is not Vemp; otherwise the direction decides which method
        /// moves the marker.
        /// </summary>
        private bool TryToMovePeak(PeakMoveInformation moveInfo, double targetIndex, out double[] newPeakXValues)
        {
            var peakMarkerNumber = moveInfo.SelectedMarker;

            newPeakXValues = (double[])moveInfo.CurrentPeakPositions.Clone();

            var current = newPeakXValues[peakMarkerNumber];

            var left = moveInfo.LeftBoundForMoves;
            var right = moveInfo.RightBoundForMoves;

            var target = moveInfo.SelectedSeries.Points[(int)targetIndex].XValue;

            target = this.RestrictToBounds(target, left, right);

            var compareResult = current.CompareTo(target);

            if (compareResult == 0)
            {
                return false;
            }

            // Only PeakMarkerMode.Vemp lets a marker move. Every other mode returns false here.
            if (moveInfo.MarkerMode == PeakMarkerMode.Vemp)
            {
                // A positive comparison means the current position lies right of the target, so
                // the marker moves left.
                if (compareResult >= 0)
                {
                    return this.TryToMovePeakLeft(peakMarkerNumber, target, newPeakXValues, left, right);
                }

                return this.TryToMovePeakRight(peakMarkerNumber, target, newPeakXValues, left, right);
            }


            return false;
        }

        /// <summary>
        /// Example: markers at {10, 25}; dragging marker 0 right to 20 succeeds, while 30 fails and
        /// leaves the array unchanged. Marker 1 moving right has no limit apart from the bounds.
        /// </summary>
        private bool TryToMovePeakRight(int peakMarkerNumber, double targetXValue, double[] peakXValues, double leftBound, double rightBound)
        {
            targetXValue = this.RestrictToBounds(targetXValue, leftBound, rightBound);

            var currentXValue = peakXValues[peakMarkerNumber];

            // Index 1 - peakMarkerNumber assumes exactly two markers (0 and 1). If the dragged
            // marker is the left-hand one, it may only move right up to short of the right-hand
            // one, so the two markers cannot cross.
            if (peakXValues[peakMarkerNumber] < peakXValues[1 - peakMarkerNumber])
            {
                if (targetXValue < peakXValues[1 - peakMarkerNumber])
                {
                    peakXValues[peakMarkerNumber] = targetXValue;

                    return true;
                }
                else
                {
                    return false;
                }
            }

            peakXValues[peakMarkerNumber] = targetXValue;

            return true;
        }

        /// <summary>
        /// Example: markers at {10, 25}; dragging marker 1 left to 15 succeeds, while 5 fails.
        /// Marker 0 moving left is limited only by the bounds.
        /// </summary>
        private bool TryToMovePeakLeft(int peakMarkerNumber, double targetXValue, double[] peakXValues, double leftBound, double rightBound)
        {
            targetXValue = this.RestrictToBounds(targetXValue, leftBound, rightBound);

            var currentXValue = peakXValues[peakMarkerNumber];

            // The mirror of the rule in TryToMovePeakRight: the right-hand marker may only move
            // left up to short of the left-hand one.
            if (peakXValues[peakMarkerNumber] > peakXValues[1 - peakMarkerNumber])
            {
                if (targetXValue > peakXValues[1 - peakMarkerNumber])
                {
                    peakXValues[peakMarkerNumber] = targetXValue;

                    return true;
                }
                else
                {
                    return false;
                }
            }

            peakXValues[peakMarkerNumber] = targetXValue;

            return true;
        }

        /// <summary>
        /// Clamps position into [leftBound, rightBound]; for example, 250 with bounds 0 and 200
        /// gives 200. If leftBound is greater than rightBound, rightBound wins.
        /// </summary>
        private double RestrictToBounds(double position, double leftBound, double rightBound)
        {
            var result = position;

            if (result < leftBound)
            {
                result = leftBound;
            }

            if (result > rightBound)
            {
                result = rightBound;
            }

            return result;
        }

        /// <summary>
        /// Sets the header text and the ear picture from the test entities, then reattaches the
        /// mouse handlers only when peak movement is allowed and the user may modify tests.
        /// </summary>
        private void UpdateVempTestInformation()
        {
            if (this._viewModel is null)
            {
                return;
            }

            if (this._viewModel.TestEntities is not null)
            {
                var temp = this._viewModel.TestEntities.Where(d => d is not null).Select(d => new Tuple<int?, string>(d.TestProtocol, d.AudiologyTestInformation.TestPresetName))
                    .ToList();

                var headerText = "";

                for (int j = 0; j < temp.Count(); j++)
                {
                    if (j > 0)
                    {
                        headerText += "        ";
                    }

                    // A test with a protocol shows the VempTestType name, and one without shows
                    // its preset name; entries are separated by eight spaces.
                    headerText += temp[j].Item1.HasValue ? ((VempTestType)temp[j].Item1).ToString() : temp[j].Item2;
                }

                this._labelHeader.Text = headerText;
            }

            // Only one ear picture is made visible, and neither is hidden again here.
            if (TestHelper.IsRightSide(this._viewModel.TestEntity))
            {
                DevExpressLayoutHelper.Instance.SetVisible(this._picutureEditRightEar, true);
            }
            else if (TestHelper.IsLeftSide(this._viewModel.TestEntity))
            {
                DevExpressLayoutHelper.Instance.SetVisible(this._pictureEditLeftEar, true);
            }

            // Detaching first stops repeated calls from adding duplicate handlers. Without
            // permission, all four stay detached, which also disables the tooltip and crosshair
            // driven by MouseMove.
            this._vempChart.MouseClick -= this.OnPeakMarkerClicked;
            this._vempChart.MouseDown -= this.OnVempChartMouseDown;
            this._vempChart.MouseUp -= this.OnVempChartMouseUp;
            this._vempChart.MouseMove -= this.OnVempChartMouseMove;

            if (VempTestHelper.IsPeakMovementAllowed(this._viewModel.TestEntity) &&
                PermissionManager.Instance.HasPermission(PatientManagementPermissions.ModifyTests))
            {
                this._vempChart.MouseClick += this.OnPeakMarkerClicked;

                this._vempChart.MouseDown += this.OnVempChartMouseDown;

                this._vempChart.MouseUp += this.OnVempChartMouseUp;

                this._vempChart.MouseMove += this.OnVempChartMouseMove;
            }
        }

        /// <summary>
        /// Norm areas are rebuilt as part of the full trace rebuild.
        /// </summary>
        private void UpdateNormAreaSetInformation()
        {
            this.UpdateVempTraces();
        }

        /// <summary>
        /// Gives border width 3 to the highlighted trace in each area and 1 to all others, then
        /// redraws. The entry for area k is compared with each dictionary entry's position j, not
        /// its key, after removing the 20 * k offset; for example, area 1 with number 23 highlights
        /// the entry at position 3.
        /// </summary>
        private void HighlightVempTraceSeries()
        {
            var uiVempTraceNumbers = this._viewModel.HighlightedVempTraceNumber;

            if (uiVempTraceNumbers is null)
            {
                return;
            }

            for (int k = 0; k <= 1; k++)
            {
                if (this._viewModel.UiVempTraces[k] is not null)
                {
                    if (this._viewModel.VempTraceSortOption == VempTraceSortOption.WeightedAverage ||
                        this._viewModel.VempTraceSortOption == VempTraceSortOption.CustomizedWeightedAverageTraces)
                    {
                        for (int j = 0; j < this._viewModel.UiWeightedVempTraces[k].Count; j++)
                        {
                            var item = this._viewModel.UiWeightedVempTraces[k].ElementAt(j);

                            var series = item.Value.VempTraceSeries;

                            if (series is not null)
                            {
                                if (j == (uiVempTraceNumbers[k] - 20 * k))
                                {
                                    series.BorderWidth = 3;
                                }
                                else
                                {
                                    series.BorderWidth = 1;
                                }
                            }
                        }

                    }
                    else
                    {
                        for (int j = 0; j < this._viewModel.UiVempTraces[k].Count; j++)
                        {
                            var item = this._viewModel.UiVempTraces[k].ElementAt(j);

                            var series = item.Value.VempTraceSeries;

                            if (series is not null)
                            {
                                if (j == (uiVempTraceNumbers[k] - 20 * k))
                                {
                                    series.BorderWidth = 3;
                                }
                                else
                                {
                                    series.BorderWidth = 1;
                                }
                            }
                        }
                    }
                }
            }

            this._vempChart.Refresh();
        }

        /// <summary>
        /// Rebuilds the whole chart. It initializes the areas with flags for which areas have
        /// traces and clears all series. Each area then gets either a no-data message or its
        /// series, X axis range, Y axis range and norm areas.
        /// </summary>
        private void UpdateVempTraces()
        {
            // Default X range is -40 to 200, replaced per area by the test's PlotStart and PlotEnd
            // when they are set.
            int[] maxX = { 200, 200 };
            int[] minX = { -40, -40 };

            var viewerSetting = this._viewModel.ViewerSettings;

            var areIndicesDataAvailable = new[] { this._viewModel.UiVempTraces[0]?.Any() == true, this._viewModel.UiVempTraces[1]?.Any() == true };

            this._vempChartConfigurationService.InitializeChart(this._vempChart, areIndicesDataAvailable);

            this._vempChart?.Series?.Clear();

            for (int i = 0; i < 2; i++)
            {
                if (areIndicesDataAvailable[i])
                {
                    maxX[i] = (this._viewModel.TestEntities[i].PlotEnd ?? maxX[i]);

                    minX[i] = (this._viewModel.TestEntities[i].PlotStart ?? minX[i]);
                }
            }

            for (int i = 0; i <= 1; i++)
            {
                if (!areIndicesDataAvailable[i])
                {
                    DisplayNoDataMessage(this._vempChart, i);
                }
                else
                {
                    // Shown once any area has data; this method does not hide it again.
                    this._layoutNormAreaInfo.Visibility = LayoutVisibility.Always;
                    this._vempChartConfigurationService.AddChartSeries(this._vempChart, i, viewerSetting[i], this._viewModel?.UiVempTraces[i], this._viewModel?.UiWeightedVempTraces[i], this._viewModel);
                    this._vempChartConfigurationService.ConfigureAxis(this._vempChart.ChartAreas[i], minX[i], maxX[i], this._viewModel.AxisYMin, this._viewModel.AxisYMax);
                    this._vempChartConfigurationService.AddNormAreas(this._vempChart, i, viewerSetting[i]);
                }
            }
        }

        /// <summary>
        /// Returns a label spanning 12 units either side of value; for example, 100 gives 88 to
        /// 112. Null or empty text gives an empty label.
        /// </summary>
        public static CustomLabel CreateLabelForXAxis(double value, string labelText = null)
        {
            var text = string.IsNullOrEmpty(labelText) ? string.Empty : labelText;

            var customLabel = new CustomLabel(value - 12, value + 12, text, 0, LabelMarkStyle.LineSideMark, GridTickTypes.All);

            return customLabel;
        }

        /// <summary>
        /// Sets the area's axes to a linear 0 to 10 range and places a callout with the no-data
        /// text. Since IsSizeAlwaysRelative is false, its position and size are in those axis
        /// units.
        /// </summary>
        private static void DisplayNoDataMessage(Chart chart, int areaId)
        {
            if (chart is null)
            {
                return;
            }

            var ax = chart.ChartAreas[areaId].AxisX;

            var ay = chart.ChartAreas[areaId].AxisY;

            ax.IsLogarithmic = false;

            ax.Minimum = 0;

            ax.Maximum = 10;

            ay.Minimum = 0;

            ay.Maximum = 10;

            chart.Annotations.Add(
                new CalloutAnnotation
                {
                    AxisX = ax,
                    AxisY = ay,
                    IsSizeAlwaysRelative = false,
                    CalloutStyle = CalloutStyle.Rectangle,
                    BackColor = Color.WhiteSmoke,
                    Y = 3,
                    X = 4,
                    Height = 4,
                    Width = 3,
                    Text = PriroVel.VempViewer_NoDataForChart,
                    Alignment = ContentAlignment.MiddleCenter
                });
        }

        /// <summary>
        /// True when both ears have a trace dictionary; mouse moves then pick the area by chart
        /// half.
        /// </summary>
        private bool IsBinauralDisplay()
        {
            return this._viewModel.UiVempTraces[0] is not null && this._viewModel.UiVempTraces[1] is not null;
        }

        /// <summary>
        /// Snapshot of one peak drag, created on MouseDown, updated on each MouseMove and committed
        /// or discarded on MouseUp. The index, position and flag arrays are parallel and indexed by
        /// marker number; SelectedMarker selects the dragged entry, and the bounds are in converted
        /// X units.
        /// </summary>
        private class PeakMoveInformation
        {
            public int SelectedMarker { get; set; }

            public int[] CurrentPeakIndices { get; set; }

            public double[] CurrentPeakPositions { get; set; }

            public PeakMarkerState[] CurrentPeakFlags { get; set; }

            public double LeftBoundForMoves { get; set; }

            public double RightBoundForMoves { get; set; }

            public bool HasMouseMoved { get; set; }

            public UiVempTrace UiTrace { get; set; }

            public Series SelectedSeries { get; set; }

            public PeakMarkerMode MarkerMode { get; set; }
        }
    }
}
