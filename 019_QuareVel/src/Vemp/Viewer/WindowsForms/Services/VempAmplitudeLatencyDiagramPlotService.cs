/*
 * Builds two chart areas on a Windows Forms chart from per-ear VEMP viewer settings. One area
 * plots P1 and N1 peak latencies and the other plots peak-to-peak amplitudes, both against
 * stimulus level or, in frequency mode, stimulus frequency. On screen the areas sit side by side;
 * in print they are stacked. The first non-null setting decides the mode and axis ranges for both
 * ears, and left-ear data is drawn in blue and other data in red. The latency plot reads its
 * finished axis limits to add optional norm bands from the norm-area service, and
 * PlotLatenciesAndAmplitudes clears the chart before calling both plot methods.
 */
namespace QuareVel.Vemp.Viewer.WindowsForms.Services {

#region References

using AudiologyTest;
using DevExpress.XtraReports.UI;
using Model;
using Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using Viewer;
using Grid = System.Windows.Forms.DataVisualization.Charting.Grid;
using Point = System.Drawing.Point;
using Series = System.Windows.Forms.DataVisualization.Charting.Series;

#endregion

/// <summary>
/// Holds no state; each call works only on the chart and settings passed in.
/// </summary>
public class VempAmplitudeLatencyDiagramPlotService {

#region Public Methods

/// <summary>
///     This method plot a latency diagram and amplitude diagram for binaural TestResults
/// </summary>
/// <param name="vempTraces">The traces for this test result.</param>
/// <param name="testDetail">The test information for this test result.</param>
/// <param name="settings">The settings for the binaural traces</param>
/// <param name="chart">The chart on which the latency diagram and amplitude diagram is plotted</param>
/// <param name="isPrinting">Whether the diagrams are laid out for printing</param>
public void PlotLatenciesAndAmplitudes(Dictionary<int, UiVempTrace>[] vempTraces, List<VempTestInformation> testDetail,
    VempViewerSettings[] settings, Chart chart, bool isPrinting = false) {
    // Clear the chart
    chart.Annotations.Clear();
    chart.Series.Clear();
    // Chart areas are removed too because both plot methods add areas under the fixed names
    // "Latency" and "Amplitude", which must be unique in the chart; legends are not cleared here.
    chart.ChartAreas.Clear();
    PlotBinauralLatencies(settings, chart, isPrinting);
    // Amplitudes are plotted without side-by-side scaling, so their Y maximum starts from zero
    // rather than from the stored AmplitudeYMax.
    PlotBinauralAmplitudes(settings, chart, isPrinting, false);
}

public void PlotBinauralLatencies(VempViewerSettings[] settings, Chart chart, bool isPrinting) {
    var chartArea = new ChartArea("Latency");

    // First throws InvalidOperationException when every entry is null, so callers must pass at
    // least one ear; this setting's mode and ranges then serve both ears.
    var nonNullSetting = settings.Where(d => d != null).First();

    int[] minAndMaxAmplitude = nonNullSetting.IsFrequencyModeActivated
        ? nonNullSetting.MinMaxFrequencies
        : nonNullSetting.MinMaxLevels;

    // True only when every entry is non-null, meaning both ears are shown; this adds ear prefixes
    // to series names and changes the print layout and legend.
    var  leftEarLabelNecesarry = settings.All(d => d != null);

    chartArea.AxisX.Enabled = AxisEnabled.True;
    chartArea.AxisX.MajorGrid.Enabled = false;

    // Example: levels 70 to 95 give an axis from 65 to 97 with labels every 5; frequencies up to
    // 1000 give 0 to 1499 with labels every 500.
    chartArea.AxisX.Minimum = nonNullSetting.IsFrequencyModeActivated ? 0 : minAndMaxAmplitude[0] - 5;
    chartArea.AxisX.Maximum = minAndMaxAmplitude[1] + (nonNullSetting.IsFrequencyModeActivated ? 499 : 2);
    // When printing a single ear, the X title is left blank.
    chartArea.AxisX.Title = isPrinting &!leftEarLabelNecesarry
        ? ""
        : (nonNullSetting.IsFrequencyModeActivated
            ? PriroVel.VempViewerFrequencyHz
            : PriroVel.VempViewerLeveldBnHL);
    chartArea.AxisX.MajorTickMark.Enabled = true;
    chartArea.AxisX.MajorTickMark.Interval = nonNullSetting.IsFrequencyModeActivated ? 500 : 5;
    chartArea.AxisX.MinorTickMark.Enabled = true;
    chartArea.AxisX.MinorTickMark.Interval = nonNullSetting.IsFrequencyModeActivated ? 250 : 1;
    chartArea.AxisX.LabelStyle.Enabled = true;
    chartArea.AxisX.LabelStyle.Interval = chartArea.AxisX.MajorTickMark.Interval;
    chartArea.AxisX.IsLabelAutoFit = true;
    chartArea.AxisX.LabelAutoFitStyle = LabelAutoFitStyles.None;

    chartArea.AxisY.Enabled = AxisEnabled.True;
    chartArea.AxisY.IsLogarithmic = false;
    chartArea.AxisY.IsMarginVisible = true;
    chartArea.AxisY.IsReversed = false;
    chartArea.AxisY.MajorGrid.Enabled = false;
    chartArea.AxisY.Maximum = 30;
    chartArea.AxisY.Minimum = 0;
    chartArea.AxisY.Title = PathTestResources.VempViewer_LatencyDiagram_YAxisTitle;
    chartArea.AxisY.MajorTickMark.Enabled = true;
    chartArea.AxisY.MajorTickMark.Interval = 2.5;
    chartArea.AxisY.MinorTickMark.Enabled = false;
    chartArea.AxisY.LabelStyle.Enabled = true;
    chartArea.AxisY.LabelStyle.Interval = 5;

    // Grid lines and labels fall every 5 units, while major ticks come every 2.5.
    chartArea.AxisY.MajorGrid = new Grid {LineColor = Color.LightGray, Interval = 5, IntervalOffset = 0};
    chartArea.AxisY.LabelStyle.Font = new Font(new FontFamily("Microsoft Sans Serif"), 9);
    chartArea.AxisX.LabelStyle.Font = new Font(new FontFamily("Microsoft Sans Serif"), 9);
    chart.ChartAreas.Add(chartArea);

    // Positions are percentages of the chart: on screen this area takes the left half, and in
    // print it takes the full width and a height of 90 percent, or 45 percent for one ear.
    if (isPrinting == false) {
        chartArea.Position.X = 0;
        chartArea.Position.Y = 5;
        chartArea.Position.Width = 50;
        chartArea.Position.Height = 90;
    } else {
        chartArea.Position.X = 5;
        chartArea.Position.Y = 10;
        chartArea.Position.Width = 90;
        chartArea.Position.Height = leftEarLabelNecesarry ? 90: 45;
    }

    var names = new[] {"P1", "N1"};
    var markerStyles = new[] {MarkerStyle.Square, MarkerStyle.Triangle};

    // Must follow adding the area and setting its limits, because the norm bands read the area's X
    // minimum and maximum; adding them here also keeps them ahead of the peak series in the
    // collection.
    AddNormAreas(chart, "Latency",nonNullSetting);

    for (int i = 0; i < settings.Length; i++) {
        if (settings[i] == null) {
            continue;
        }
        var stimulusLevels = settings[i].StimulusLevels;
        var stimulusFrequencies = settings[i].StimulusFrequencies;

        // A setting without peaks adds no series; if its flags are missing, the two series built
        // below are dropped without being added.
        if (settings[i].VempTracePeaks != null) {
            Series[] series = new Series[2];
            for (var curveId = 0; curveId < 2; ++curveId) {
                // With both ears the name gets a localized Left or Right prefix plus a space; with
                // one ear it is just P1 or N1. Ear is compared by enum text here but by value for
                // the color.
                string dataDescription = leftEarLabelNecesarry ? ((settings[i].Ear.ToString() == "LeftEar") ? PriroVel.VempViewer_Left : PriroVel.VempViewer_Right)+" " : "";
                series[curveId] = new Series {
                    Name = string.Format("{0}{1}", dataDescription, names[curveId]),
                    ChartArea = "Latency",
                    ChartType = SeriesChartType.Point,
                        Color = settings[i].Ear == DeviceEarCode.LeftEar ? Color.Blue : Color.Red,
                    MarkerStyle = markerStyles[curveId],
                    MarkerSize = 6
                };
            }

            var peakMarkerStates = settings[i].VempTraceFlags;
            var voltages = settings[i].VempTracePeaks;
            if (peakMarkerStates == null || voltages == null) {
                continue;
            }
            // NumberOfTraces bounds the trace index into the level, frequency, flag and peak
            // arrays.
            for (int trace = 0; trace < settings[i].NumberOfTraces; trace++) {
                for (int curve = 0; curve < 2; ++curve) {
                    // Only peaks marked Active or ActiveAutoSetByInstrument are plotted, so a trace can show P1
                    // without N1.
                    var peakState = (PeakMarkerState)peakMarkerStates[curve][trace];
                    if (peakState == PeakMarkerState.Active || peakState == PeakMarkerState.ActiveAutoSetByInstrument) {
                        // X uses the first non-null setting's mode for every ear; y is the stored
                        // peak divided by ten, so 135 plots at 13.5. Flags and peaks are indexed
                        // [curve][trace], with curve 0 for P1 and curve 1 for N1.
                        series[curve].Points.Add(new DataPoint(nonNullSetting.IsFrequencyModeActivated? stimulusFrequencies[trace]: stimulusLevels[trace],
                            voltages[curve][trace] / 10.0));
                    }
                }
            }

            for (int curveId = 0; curveId < 2; ++curveId) {
                chart.Series.Add(series[curveId]);
            }
        }
    }
    // Legends appear only in print: inside the area at its bottom for two ears, otherwise outside
    // at its top.
    if (isPrinting) {
        Legend legend = new Legend {
            DockedToChartArea = chartArea.Name,
            IsDockedInsideChartArea = leftEarLabelNecesarry,
            Docking = leftEarLabelNecesarry ? Docking.Bottom: Docking.Top
        };
        chart.Legends.Add(legend);
    }
}

/// <summary>
/// Adds the "Amplitude" area with one point series per non-null ear, then rescales the Y maximum
/// from the largest plotted amplitude.
/// </summary>
public void PlotBinauralAmplitudes(VempViewerSettings[] settings, Chart chart, bool isPrinting, bool isSideBySide) {
    var nonNullSetting = settings.Where(d => d != null).First();

    int[] minAndMaxAmplitude = nonNullSetting.IsFrequencyModeActivated
        ? nonNullSetting.MinMaxFrequencies
        : nonNullSetting.MinMaxLevels;

    // In side-by-side mode the stored AmplitudeYMax, or 0 when null, is the starting value for the
    // scale; otherwise only this data counts.
    var yMax = isSideBySide ? nonNullSetting.AmplitudeYMax ?? 0 : 0;
    var leftEarLabelNecesarry = settings.All(d => d != null);

    // Create a amplitude chart area and add it to the chart
    var chartArea = new ChartArea("Amplitude");
    chartArea.AxisX.Enabled = AxisEnabled.True;
    chartArea.AxisX.MajorGrid.Enabled = false;

    chartArea.AxisX.Minimum = nonNullSetting.IsFrequencyModeActivated ? 0 : minAndMaxAmplitude[0] - 5;
    chartArea.AxisX.Maximum = minAndMaxAmplitude[1] + (nonNullSetting.IsFrequencyModeActivated ? 499 : 2);
    chartArea.AxisX.Title = nonNullSetting.IsFrequencyModeActivated
        ? PriroVel.VempViewerFrequencyHz
        : PriroVel.VempViewerLeveldBnHL;
    chartArea.AxisX.MajorTickMark.Enabled = true;
    chartArea.AxisX.MajorTickMark.Interval = nonNullSetting.IsFrequencyModeActivated ? 500 : 5;
    chartArea.AxisX.MinorTickMark.Enabled = true;
    chartArea.AxisX.MinorTickMark.Interval = nonNullSetting.IsFrequencyModeActivated ? 250 : 1;
    chartArea.AxisX.LabelStyle.Enabled = true;
    chartArea.AxisX.LabelStyle.Interval = chartArea.AxisX.MajorTickMark.Interval;
    chartArea.AxisX.IsLabelAutoFit = true;
    chartArea.AxisX.LabelAutoFitStyle = LabelAutoFitStyles.None;

    chartArea.AxisY.Enabled = AxisEnabled.True;
    chartArea.AxisY.IsLogarithmic = false;
    chartArea.AxisY.IsMarginVisible = true;
    chartArea.AxisY.IsReversed = false;
    chartArea.AxisY.MajorGrid.Enabled = false;
    chartArea.AxisY.Maximum = 300;
    chartArea.AxisY.Minimum = 0;
    chartArea.AxisY.Title = PathTestResources.VempViewer_AmplitudeDiagram_YAxisTitle;
    chartArea.AxisY.MajorTickMark.Enabled = true;
    chartArea.AxisY.MinorTickMark.Enabled = false;
    chartArea.AxisY.LabelStyle.Enabled = true;
    chartArea.AxisY.LabelStyle.Font = new Font(new FontFamily("Microsoft Sans Serif"), 9);
    chartArea.AxisX.LabelStyle.Font = new Font(new FontFamily("Microsoft Sans Serif"), 9);
    chart.ChartAreas.Add(chartArea);

    if (isPrinting == false) {
        chartArea.Position.X = 50;
        chartArea.Position.Y = 5;
        chartArea.Position.Width = 50;
        chartArea.Position.Height = 90;
    } else {
        chartArea.Position.X = 5;
        // In print this area sits under the latency area: for one ear, latency covers 10 to 55
        // percent and amplitude covers 55 to 100 percent.
        chartArea.Position.Y = leftEarLabelNecesarry ? 95 : 55;
        chartArea.Position.Width = 90;
        chartArea.Position.Height = leftEarLabelNecesarry ? 90 : 45;

    }

    var markerStyles = new[] {MarkerStyle.Square, MarkerStyle.Triangle};

    // Indexed by position in settings, like markerStyles, so settings may hold at most two
    // entries; a null entry leaves its slot empty.
    Series[] series = new Series[2];

    for (int counter = 0; counter < settings.Count(); counter++) {
        if (settings[counter] != null) {
            // With one ear the series is named with the peak-to-peak text instead of an ear
            // prefix, and a circle marker replaces the per-ear square or triangle.
            string dataDescription = leftEarLabelNecesarry
                ? ((settings[counter].Ear.ToString() == "LeftEar")
                    ? PriroVel.VempViewer_Left
                    : PriroVel.VempViewer_Right) + " "
                : PriroVel.VempViewer_PeakToPeak;
            int[] stimulusLevels = settings[counter].StimulusLevels;
            int[] stimulusFrequencies = settings[counter].StimulusFrequencies;
            if (settings[counter] != null) {
                series[counter] = new Series {
                    Name = string.Format("{0}", dataDescription),
                    ChartArea = "Amplitude",
                    ChartType = SeriesChartType.Point,
                    Color = settings[counter].Ear == DeviceEarCode.LeftEar ? Color.Blue : Color.Red,
                    MarkerStyle = leftEarLabelNecesarry ? markerStyles[counter] : MarkerStyle.Circle,
                    MarkerSize = 6
                };
                for (int trace = 0; trace < settings[counter].NumberOfTraces; trace++) {
                    var states = settings[counter].VempTraceFlags == null ? null : new[] {
                        (PeakMarkerState) settings[counter].VempTraceFlags[0][trace],
                        (PeakMarkerState) settings[counter].VempTraceFlags[1][trace]
                    };

                    // Unlike latencies, a point needs both the P1 and N1 markers to be other than
                    // Inactive, plus an amplitude present for that trace.
                    var areUsed = states != null && states.All(x => x != PeakMarkerState.Inactive);
                    var amplitude = settings[counter].VempTracePeakToPeakAmplitude?[trace];
                    if (states != null && areUsed && amplitude != null) {

                        series[counter].Points.Add(new DataPoint(
                            nonNullSetting.IsFrequencyModeActivated ? stimulusFrequencies[trace]: stimulusLevels[trace], amplitude.Value));
                        // yMax keeps the largest plotted amplitude for the scale chosen below.
                        if (yMax < amplitude) {
                            yMax = amplitude != null ? amplitude.Value : yMax;
                        }
                    }
                }
                // Each non-null ear's series is added even when no point qualified.
                chart.Series.Add(series[counter]);
            }
        }
    }
    // Replaces the title set earlier, choosing the EMG-scale text when that scaling is on.
    chartArea.AxisY.Title = nonNullSetting.IsEmgScalingActivated ? PathTestResources.VempViewer_AmplitudeDiagram_YAxisTitle_EmgScale : PathTestResources.VempViewer_AmplitudeDiagram_YAxisTitle;
    // A smaller title font is used for the EMG title in a single-ear side-by-side layout.
    if (isSideBySide && leftEarLabelNecesarry == false && nonNullSetting.IsEmgScalingActivated) {
        chartArea.AxisY.TitleFont = new Font(new FontFamily("Microsoft Sans Serif"), 6);
    }

    // Picks the first step above yMax, overriding the fixed 300 set earlier: 0.3 gives 0.5, 5
    // gives 10 and 130 gives 200, while from 240 on it is yMax plus 50, so 250 gives 300. With no
    // points and no side-by-side start, the axis ends at 0.5.
    chart.ChartAreas.FindByName("Amplitude")
        .AxisY.Maximum =
        yMax < 0.4 ? 0.5 :
            yMax < 0.8 ? 1 :
                yMax < 1.6 ? 2 :
                    yMax < 3.2 ? 4 :
                        yMax < 4 ? 5 :
                            yMax < 8 ? 10 :
                                yMax < 16 ? 20 :
                                    yMax < 40 ? 50 :
                                        yMax < 80 ? 100 :
                                            yMax < 120 ? 150 :
                                                yMax < 160 ? 200 :
                                                    yMax < 200 ? 250 :
                                                        yMax < 240 ? 300 :
                                                            yMax + 50;

    // Grid spacing copies the major tick interval so the lines match the ticks.
    chartArea.AxisY.MajorGrid = new Grid {
        LineColor = Color.LightGray,
        Interval = chartArea.AxisY.MajorTickMark.Interval,
        IntervalOffset = 0
    };

    // The amplitude legend is shown only when printing both ears, docked inside the area at its
    // near edge.
    if (isPrinting & leftEarLabelNecesarry) {
        Legend legend = new Legend {
            DockedToChartArea = chartArea.Name,
            IsDockedInsideChartArea = true,
            Alignment = StringAlignment.Near
        };
        chart.Legends.Add(legend);
    }
}

/// <summary>
/// Adds the enabled P1 and N1 norm bands to the named area, spanning its current X limits; a null
/// series from the provider is skipped.
/// </summary>
private void AddNormAreas(Chart chart, string areaName, VempViewerSettings vempViewerSettings) {
    Series curve;
    var xValues = new double[] {chart.ChartAreas[areaName].AxisX.Minimum, chart.ChartAreas[areaName].AxisX.Maximum};

    if (vempViewerSettings.IsNormAreaP1) {
        curve = VempNormAreaDataProviderService.GetNormAreaSeries(xValues,
            vempViewerSettings.NormAreaP1Range.Select(d => (double)d).ToArray(), PriroVel.VempViewerP1Norm);
        if (curve != null) {
            curve.ChartArea = areaName;
            chart.Series.Add(curve);
        }
    }

    if (vempViewerSettings.IsNormAreaN1) {
        curve = VempNormAreaDataProviderService.GetNormAreaSeries(xValues,
            vempViewerSettings.NormAreaN1Range.Select(d => (double)d).ToArray(),
            PriroVel.VempViewerN1Norm);
        if (curve != null) {
            curve.ChartArea = areaName;
            chart.Series.Add(curve);
        }
    }
}

#endregion

}
} 
