/*
 * Builds reflex result views: a summary table of levels per frequency, and a grid of trace charts.
 * CreateThresholdTable first reduces each ear's traces to one ipsi entry and one contra entry per
 * supported frequency. It then checks whether both ears used a single level per frequency and
 * side, which selects the screening layout with a result mark beside each level, or else the
 * threshold layout, and fills six rows. DrawChartsSubplots gives each trace its own chart area,
 * one row per frequency, and draws any extra traces into that area. The direction of the Y axis
 * and the label placement follow the ReflexDeflectionPositive configuration value, which is read
 * again on every call.
 */
using QuareVel.PatientManagement;
using QuareVel.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.SystemConfiguration;
using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement.Presentation.DevExpress;
using System.Windows.Forms.DataVisualization.Charting;

namespace QuareVel.Reflex.Viewer.WindowsForms
{
    public class ReflexViewerHelper
    {
        /// <summary>
        /// These frequencies set the order of the table columns and the column count used for the
        /// cell spans (8 here, so 10 title cells). Traces at any other frequency are ignored by the
        /// table but are still charted.
        /// </summary>
        private static readonly int[] SupportedThresholdTableFrequencies = { 500, 1000, 2000, 3000, 4000, STIM_BBN, STIM_LPN, STIM_HPN };
        private static readonly System.Drawing.Color HeaderColor = System.Drawing.Color.Lavender;
        private static readonly System.Drawing.Color GridColor = System.Drawing.Color.DarkGray;
        /// <summary>
        /// Holds one table cell's result. reflexType is 0 when there is no trace, 1 when a reflex
        /// was detected (reflexLevel is then the lowest detected level), and 2 when none was
        /// detected (reflexLevel is then the highest tested level).
        /// </summary>
        private class reflexTableInformation
        {
            public int reflexLevel;
            public int reflexType;
        }

        /// <summary>
        /// These codes are compared with trace frequencies in the same way as the plain values in
        /// the table, and GetFrequencyLabelShort gives them their own short labels.
        /// </summary>
        public const int STIM_BBN = 32000;
        public const int STIM_LPN = 34268;
        public const int STIM_HPN = 36768;
        /// <summary>
        /// These are bit flags tested with a bitwise AND against ReflexTrace.state, so one trace
        /// can be detected, an artifact and a decay at the same time.
        /// </summary>
        public const int REFLEX_STATE_DETECTED = 4;
        public const int REFLEX_STATE_ARTIFACT = 2;
        public const int REFLEX_STATE_DECAY = 8;
        /// <summary>
        /// This name links the image registered in AddImagesToChart to the MarkerImage set on
        /// detected traces, so both places must use the same string.
        /// </summary>
        private const string ImageNameCheckMark = @"haken_small_alpha";

        /// <summary>
        /// Must run on a chart before DrawOneReflexChart draws detected traces, because their
        /// marker points refer to the image only by this name.
        /// </summary>
        public static void AddImagesToChart(System.Windows.Forms.DataVisualization.Charting.Chart chart)
        {
            Contract.Requires(chart != null);

            var check = Properties.AppResources.haken_small_alpha;

            check.SetResolution(150, 150);
            chart.Images.Add(new NamedImage(ImageNameCheckMark, check));
        }

        /// <summary>
        /// The value is inserted into a localized format resource, so the final wording comes from
        /// that resource.
        /// </summary>
        public static string GetPressureText(ReflexTestInformation testInformation)
        {
            return string.Format(Properties.AppResources.ReflexTestViewer_PressureText, testInformation.ReflexPressure);
        }

        private static string GetLevelText(int level)
        {
            return string.Format(Properties.AppResources.ReflexTestViewer_LevelText, level);
        }
        /// <summary>
        /// Unlisted values are divided by 1000 with integer division and given a "k" suffix. For
        /// example, 2000 becomes "2k" and 1500 becomes "1k".
        /// </summary>
        public static string GetFrequencyLabelShort(int frequency)
        {
            switch (frequency)
            {
                case STIM_BBN:
                    return "BB";
                case STIM_LPN:
                    return "LP";
                case STIM_HPN:
                    return "HP";
                case 500:
                    return "500";
                default:
                    return string.Concat(frequency / 1000, "k");
            }
        }

        /// <summary>
        /// Returns true as soon as one trace on the requested side exists, at any frequency. It
        /// returns false for a null test, and CreateThresholdTable then leaves that row's test time
        /// empty.
        /// </summary>
        private static bool hasIpsiContraReflexData(ReflexTestInformation reflexTestInformation, bool isContralateral)
        {
            if (reflexTestInformation == null)
            {
                return false;
            }
            foreach (var reflexTrace in reflexTestInformation.ReflexTraceList)
            {
                if (reflexTrace.isContralateral == isContralateral)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Decides whether each side used one repeated level per frequency. For example, ipsi
        /// traces at 1000 with levels 85 and 85 still count as screening, but 85 and 90 return
        /// false. A null test counts as screening, so one missing ear does not change the other
        /// ear's layout.
        /// </summary>
        private static bool isScreeningReflex(ReflexTestInformation reflexTestInformation)
        {
            if(reflexTestInformation == null)
                return true;

            foreach (var sf in SupportedThresholdTableFrequencies)
            {
                var ipsilateralLevel = 0;
                var contralateralLevel = 0;
                foreach (var reflexTrace in reflexTestInformation.ReflexTraceList)
                {
                    if (reflexTrace.frequency == sf)
                    {
                        if (reflexTrace.isContralateral)
                        {
                            // A stored level of 0 means no level has been seen yet for this side,
                            // so the first trace only records its level. Each later trace must
                            // match that level.
                            if (contralateralLevel > 0 && contralateralLevel != reflexTrace.level)
                                return false;
                            contralateralLevel = reflexTrace.level;
                        }
                        else
                        {
                            if (ipsilateralLevel > 0 && ipsilateralLevel != reflexTrace.level)
                                return false;
                            ipsilateralLevel = reflexTrace.level;
                        }
                    }
                }

            }
            return true;
        }

        public static void CreateThresholdTable(XRTable threshholdTable, ReflexTestInformation reflexTestLeftEar, ReflexTestInformation reflexTestRightEar)
        {
            var threshholdTableLeftEar = GetThresholdTableInformation(reflexTestLeftEar);
            var threshholdTableRightEar = GetThresholdTableInformation(reflexTestRightEar);
            // Both ears must pass for the screening layout, because all rows share one column
            // layout.
            var isScreening = isScreeningReflex(reflexTestLeftEar) && isScreeningReflex(reflexTestRightEar);
            threshholdTable.Rows.Clear();

            // This is the label cell, the test time cell and one cell per frequency. With 8
            // frequencies it is 10.
            var titleCellSpan = SupportedThresholdTableFrequencies.Length + 2;
            // In the screening layout each frequency takes two cells, a level cell and a mark
            // cell, so the data rows need 2 * 8 + 2 = 18 cells. The threshold layout reuses the 10
            // title cells.
            var dataCellSpan =  isScreening ? 2 * SupportedThresholdTableFrequencies.Length + 2 : titleCellSpan;

            var tableHeaderRow = DevExpressXrTableHelper.CreateRow("Reflex", titleCellSpan);
            tableHeaderRow.Cells[0].TextAlignment = TextAlignment.MiddleLeft;
            tableHeaderRow.Cells[1].Text = "Test Time";
            tableHeaderRow.Cells[1].TextAlignment = TextAlignment.MiddleCenter;
            tableHeaderRow.Cells[2].Text = isScreening ? "Screening (dB HL)" : "Threshold (dB HL)";
            // Merges cells 2 to 9 into one title cell that spans all the frequency columns, which
            // leaves the header with three cells.
            ApplyColumnSpan(tableHeaderRow, 2, SupportedThresholdTableFrequencies.Length, TextAlignment.MiddleCenter);
            tableHeaderRow.BackColor = HeaderColor;

            // This row receives the frequency labels in cells 2 to 9 inside the loop below. It
            // keeps titleCellSpan cells even in the screening layout.
            var headerRow = DevExpressXrTableHelper.CreateRow(string.Empty, titleCellSpan);
            headerRow.BackColor = HeaderColor;

            var leftIpsiRow = DevExpressXrTableHelper.CreateRow(string.Format("{0} Ipsi", Properties.AppResources.QuareVel__AudiologyTest__TestObject__LeftEar), dataCellSpan);
            leftIpsiRow.Cells[0].ForeColor = Color.Blue;
            leftIpsiRow.Cells[0].TextAlignment = TextAlignment.MiddleLeft;
            ApplyGridLines(leftIpsiRow);
            var leftContraRow = DevExpressXrTableHelper.CreateRow(string.Format("{0} Contra", Properties.AppResources.QuareVel__AudiologyTest__TestObject__LeftEar), dataCellSpan);
            leftContraRow.Cells[0].ForeColor = Color.Blue;
            leftContraRow.Cells[0].TextAlignment = TextAlignment.MiddleLeft;
            ApplyGridLines(leftContraRow);
            var rightIpsiRow = DevExpressXrTableHelper.CreateRow(string.Format("{0} Ipsi", Properties.AppResources.QuareVel__AudiologyTest__TestObject__RightEar), dataCellSpan);
            rightIpsiRow.Cells[0].ForeColor = Color.Red;
            rightIpsiRow.Cells[0].TextAlignment = TextAlignment.MiddleLeft;
            ApplyGridLines(rightIpsiRow);
            var rightContraRow = DevExpressXrTableHelper.CreateRow(string.Format("{0} Contra", Properties.AppResources.QuareVel__AudiologyTest__TestObject__RightEar), dataCellSpan);
            rightContraRow.Cells[0].ForeColor = Color.Red;
            rightContraRow.Cells[0].TextAlignment = TextAlignment.MiddleLeft;
            ApplyGridLines(rightContraRow);
            // The time is formatted with the general short date/time pattern. It is shown only on
            // rows whose side actually has traces, so an ear tested ipsilaterally only gets an
            // empty contra time.
            string testTimeR = string.Empty;
            if(reflexTestRightEar != null)
            {
                testTimeR = string.Format("{0:g}", reflexTestRightEar.TestTimeStamp);
            }
            string testTimeL = string.Empty;
            if (reflexTestLeftEar != null)
            {
                testTimeL = string.Format("{0:g}", reflexTestLeftEar.TestTimeStamp);
            }
            // Cell 1 in every data row is the test time column, which matches "Test Time" in the
            // header.
            ApplyCellValue(leftIpsiRow.Cells[1], hasIpsiContraReflexData(reflexTestLeftEar, false) ? testTimeL : string.Empty , TextAlignment.MiddleCenter, Color.Empty, Color.Blue);
            ApplyCellValue(rightIpsiRow.Cells[1], hasIpsiContraReflexData(reflexTestRightEar, false) ? testTimeR : string.Empty, TextAlignment.MiddleCenter, Color.Empty, Color.Red);
            ApplyCellValue(leftContraRow.Cells[1], hasIpsiContraReflexData(reflexTestLeftEar, true) ? testTimeL : string.Empty, TextAlignment.MiddleCenter, Color.Empty, Color.Blue);
            ApplyCellValue(rightContraRow.Cells[1], hasIpsiContraReflexData(reflexTestRightEar, true) ? testTimeR : string.Empty, TextAlignment.MiddleCenter, Color.Empty, Color.Red);
            // tableIndex walks the header cells one per frequency, while rowIndex walks the data
            // cells. rowIndex steps by 2 in the screening layout, so a level lands in cells 2, 4,
            // …, 16 and its mark lands in the cell after it.
            var tableIndex = 2;
            var rowIndex = 2;
            // Right alignment in the screening layout puts the level next to its mark in the
            // following cell.
            var resultTextAlignment = isScreening ? TextAlignment.MiddleRight : TextAlignment.MiddleCenter;
            foreach (var frequency in SupportedThresholdTableFrequencies)
            {
                ApplyCellValue(headerRow.Cells[tableIndex], GetFrequencyLabelShort(frequency), TextAlignment.MiddleCenter, HeaderColor, Color.Black);
                Tuple<reflexTableInformation, reflexTableInformation> tableLeftEarIpsi;
                // The lookup fails only when the ear's test was null, because
                // GetThresholdTableInformation otherwise adds every supported frequency. Item1 is
                // the ipsi entry and Item2 is the contra entry.
                if (threshholdTableLeftEar.TryGetValue(frequency, out tableLeftEarIpsi))
                {
                    var contraCellTextIpsi = GetReflexCellText(tableLeftEarIpsi.Item1, isScreening);
                    var contraCellTextContra = GetReflexCellText(tableLeftEarIpsi.Item2, isScreening);
                    ApplyCellValue(leftIpsiRow.Cells[rowIndex], contraCellTextIpsi, resultTextAlignment, Color.Empty, Color.Blue);
                    ApplyCellValue(leftContraRow.Cells[rowIndex], contraCellTextContra, resultTextAlignment, Color.Empty, Color.Blue);
                    // A mark is drawn only in the screening layout, because only that layout has
                    // the extra cell at rowIndex + 1.
                    if (isScreening)
                    {
                        ApplyScreeingResultImage(leftIpsiRow.Cells[rowIndex + 1], tableLeftEarIpsi.Item1);
                        ApplyScreeingResultImage(leftContraRow.Cells[rowIndex + 1], tableLeftEarIpsi.Item2);
                    }
                }
                Tuple<reflexTableInformation, reflexTableInformation> tableRightEarContra;
                if (threshholdTableRightEar.TryGetValue(frequency, out tableRightEarContra))
                {
                    var ipsiCellText = GetReflexCellText(tableRightEarContra.Item1, isScreening);
                    var contraCellText = GetReflexCellText(tableRightEarContra.Item2, isScreening);
                    ApplyCellValue(rightIpsiRow.Cells[rowIndex], ipsiCellText, resultTextAlignment, Color.Empty, Color.Red);
                    ApplyCellValue(rightContraRow.Cells[rowIndex], contraCellText, resultTextAlignment, Color.Empty, Color.Red);
                    if (isScreening)
                    {
                        ApplyScreeingResultImage(rightIpsiRow.Cells[rowIndex + 1], tableRightEarContra.Item1);
                        ApplyScreeingResultImage(rightContraRow.Cells[rowIndex + 1], tableRightEarContra.Item2);
                    }
                }
                tableIndex++;
                // For example, in the screening layout the third frequency uses header cell 4 and
                // data cells 6 and 7.
                rowIndex += isScreening ? 2 : 1;
            }

            // Any existing rows were cleared at the start, so repeated calls rebuild the table.
            // Data rows are added right ear first, ipsi before contra.
            threshholdTable.Rows.AddRange(new[] { tableHeaderRow, headerRow, rightIpsiRow, leftIpsiRow, rightContraRow, leftContraRow });
        }

        /// <summary>
        /// Widens cell startColumn by the widths of the cells it absorbs, so the row keeps its
        /// total width. A span longer than the row is cut down, and a start column past the end
        /// changes nothing.
        /// </summary>
        private static void ApplyColumnSpan(XRTableRow row, int startColumn, int length, TextAlignment textAlignment)
        {
            var remainingColumns = row.Cells.Count - startColumn;
            if (remainingColumns < 1)
            {
                return;
            }

            // For example, with 10 cells, a start of 2 and a length of 8, remainingColumns is 8,
            // so the span ends at cell 9.
            var lenght = length > remainingColumns ? remainingColumns : length;
            var width = row.Cells[startColumn].Width;
            // Removes cells from the right-hand end so the indexes still to be visited are not
            // shifted by earlier removals.
            for (var i = startColumn + lenght - 1; i > startColumn; --i)
            {
                width += row.Cells[i].Width;
                row.Cells.RemoveAt(i);
            }

            row.Cells[startColumn].Width = width;
            row.Cells[startColumn].TextAlignment = textAlignment;
        }

        /// <summary>
        /// In the screening layout any result shows just its level, and the mark next to it tells
        /// the result. In the threshold layout, a level with no reflex is written "NR (105)" for a
        /// highest tested level of 105.
        /// </summary>
        private static string GetReflexCellText(reflexTableInformation tableInformation, bool isScreening)
        {
            if(isScreening)
            {
                if (tableInformation.reflexType <= 0)
                    return string.Empty;
                return string.Format("{0}", tableInformation.reflexLevel);
            }

            // Type 0, meaning no trace at this frequency and side, falls through to the empty
            // default.
            switch (tableInformation.reflexType)
            {
                case 1:
                    return string.Format("{0}", tableInformation.reflexLevel);
                case 2:
                    return string.Format("NR ({0})", tableInformation.reflexLevel);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The symbol font is bold, and the text color alone separates the two outcomes: green for
        /// type 1, red for type 2. Type 0 leaves the cell unchanged.
        /// </summary>
        private static void ApplyScreeingResultImage(XRTableCell cell, reflexTableInformation tableInformation)
        {
            switch (tableInformation.reflexType)
            {
                case 1:
                    cell.Text = @"ü";
                    cell.Font = new Font("Wingdings", 11, FontStyle.Bold);
                    cell.ForeColor = Color.Green;
                    cell.TextAlignment = TextAlignment.BottomLeft;
                    cell.Padding = new PaddingInfo(3, 0, 0, 0);
                    break;
                case 2:
                    cell.Text = @"û";
                    cell.Font = new Font("Wingdings", 11, FontStyle.Bold);
                    cell.ForeColor = Color.Red;
                    cell.TextAlignment = TextAlignment.BottomLeft;
                    cell.Padding = new PaddingInfo(3, 0, 0, 0);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns an empty dictionary for a null test. Otherwise it returns exactly one entry per
        /// supported frequency, each with non-null ipsi and contra entries, even when no traces
        /// exist.
        /// </summary>
        private static Dictionary<int, Tuple<reflexTableInformation, reflexTableInformation>> GetThresholdTableInformation(ReflexTestInformation reflexTestInformation)
        {
            var valueTable = new Dictionary<int, Tuple<reflexTableInformation, reflexTableInformation>>();
            if(reflexTestInformation != null)
            {
                foreach (var freq in SupportedThresholdTableFrequencies)
                {
                    var reflexIpsiTableInformation = new reflexTableInformation();
                    reflexIpsiTableInformation.reflexType = 0;
                    // The sentinels record whether any trace was seen. For example, detected
                    // traces at 90 and 95 plus an undetected one at 85 give level 90 and type 1.
                    // Only undetected traces at 100 and 105 give level 105 and type 2.
                    var maxLevel = int.MinValue;
                    var minLevel = int.MaxValue;
                    foreach (var reflexTrace in reflexTestInformation.ReflexTraceList)
                    {
                        if (!reflexTrace.isContralateral && reflexTrace.frequency == freq)
                        {
                            if ((reflexTrace.state & REFLEX_STATE_DETECTED) != 0)
                            {
                                minLevel = System.Math.Min(minLevel, reflexTrace.level);
                            }
                            else
                            {
                                maxLevel = System.Math.Max(maxLevel, reflexTrace.level);
                            }
                        }
                    }

                    // Any detected trace takes priority, so the undetected levels matter only when
                    // nothing was detected.
                    if (minLevel < int.MaxValue)
                    {
                        reflexIpsiTableInformation.reflexLevel = minLevel;
                        reflexIpsiTableInformation.reflexType = 1; // positive
                    }
                    else if (maxLevel > int.MinValue)
                    {
                        reflexIpsiTableInformation.reflexLevel = maxLevel;
                        reflexIpsiTableInformation.reflexType = 2; // negative
                    }

                    var reflexContraTableInformation = new reflexTableInformation();
                    reflexContraTableInformation.reflexType = 0;
                    maxLevel = int.MinValue;
                    minLevel = int.MaxValue;
                    foreach (var reflexTrace in reflexTestInformation.ReflexTraceList)
                    {
                        if (reflexTrace.isContralateral && reflexTrace.frequency == freq)
                        {
                            if ((reflexTrace.state & REFLEX_STATE_DETECTED) != 0)
                            {
                                minLevel = System.Math.Min(minLevel, reflexTrace.level);
                            }
                            else
                            {
                                maxLevel = System.Math.Max(maxLevel, reflexTrace.level);
                            }
                        }
                    }

                    if (minLevel < int.MaxValue)
                    {
                        reflexContraTableInformation.reflexLevel = minLevel;
                        reflexContraTableInformation.reflexType = 1; // positive
                    }
                    else if (maxLevel > int.MinValue)
                    {
                        reflexContraTableInformation.reflexLevel = maxLevel;
                        reflexContraTableInformation.reflexType = 2; // negative
                    }

                    // Add would throw on a repeated key, and that cannot happen here because each
                    // supported frequency appears once in the list.
                    valueTable.Add(freq, new Tuple<reflexTableInformation, reflexTableInformation>(reflexIpsiTableInformation, reflexContraTableInformation));
                }
            }

            return valueTable;
        }

        /// <summary>
        /// Only the bottom border is dotted, so rows are separated by horizontal lines without
        /// vertical ones.
        /// </summary>
        private static void ApplyGridLines(XRTableRow xrRow)
        {
            if (xrRow == null)
            {
                return;
            }

            xrRow.Borders = BorderSide.Bottom;
            xrRow.BorderDashStyle = BorderDashStyle.Dot;
            xrRow.BorderColor = GridColor;
        }
        /// <summary>
        /// Every property is overwritten, so Color.Empty clears any back color that was set before.
        /// </summary>
        private static void ApplyCellValue(XRTableCell xrTableCell, string text, TextAlignment textAlignment, Color backColor, Color foreColor)
        {
            xrTableCell.Text = text;
            xrTableCell.TextAlignment = textAlignment;
            xrTableCell.BackColor = backColor;
            xrTableCell.ForeColor = foreColor;
        }

        /// <summary>
        /// Assumes traces for one frequency appear next to each other in ReflexTraceList, because a
        /// new row starts whenever the frequency changes. A frequency that comes back later gets a
        /// second row. Layout is fixed at 4 columns per row.
        /// </summary>
        public static int DrawChartsSubplots(ReflexTestInformation testInformation, System.Windows.Forms.DataVisualization.Charting.Chart chart, bool wantContralateral, bool autosize = false)
        {
            int rows, ncols;
            int nfreqs = 0;

            // find the number of frequencies
            int curfreq = 0;
            // The first pass only counts rows so every subplot can be sized the same before any is
            // drawn.
            foreach(var reflexTrace in testInformation.ReflexTraceList)
            {
                if (reflexTrace.isContralateral != wantContralateral)
                    continue;
                if(curfreq != reflexTrace.frequency)
                {
                    curfreq = reflexTrace.frequency;
                    nfreqs++;
                }
            }

            // save, as it may be modified below for the graphs MUST have the same size!
            var nfreqsTrue = nfreqs;
            // Without autosize, the grid has at least 5 rows, so each row is at most 20% of the
            // chart height. For example, with 3 frequencies the bottom two rows stay empty, and
            // the method still returns 3.
            if(!autosize)
                nfreqs = nfreqs < 5 ? 5 : nfreqs;   // does not look good if too flat, at least a height of 5
            
            // create the chart(s)
            rows = -1;
            // rows starts at -1 so that the first frequency change moves it to row 0.
            ncols = 0;
            curfreq = 0;
            var traceIndex = 0;

            // draw the reflex traces for the given contra mode
            foreach (var reflexTrace in testInformation.ReflexTraceList)
            {
                // traceIndex still advances for skipped traces, so it always matches the trace's
                // position in ReflexTraceList. The extra lists below are indexed by that position.
                if (reflexTrace.isContralateral != wantContralateral)
                {
                    traceIndex++;
                    continue;
                }

                // new frequency (subplot row if required)
                if (curfreq != reflexTrace.frequency)
                {
                    // Every frequency change starts a new row and resets the column to 0.
                    rows++;
                    ncols = 0;
                    curfreq = reflexTrace.frequency;
                }

                // create subplot for reflex trace
                var ca = CreateSubPlot(chart, nfreqs, 4, rows, ncols, reflexTrace.trace.Length);

                // draw actual reflex trace
                DrawOneReflexChart(testInformation, reflexTrace, chart, ca);

                // draw the additional traces into the same subplot
                var additionalTraces = testInformation.ReflexTraceList1;
                // The extra lists are drawn only when ReflexTraceList1 reaches this index.
                // ReflexTraceList2 and ReflexTraceList3 are read at the same index.
                if (additionalTraces != null && additionalTraces.Count - 1 >= traceIndex)
                {
                    DrawOneReflexChart(testInformation, testInformation.ReflexTraceList1[traceIndex], chart, ca, Color.Black, 2.0f);
                    DrawOneReflexChart(testInformation, testInformation.ReflexTraceList2[traceIndex], chart, ca, Color.BlueViolet, 3.0f);
                    DrawOneReflexChart(testInformation, testInformation.ReflexTraceList3[traceIndex], chart, ca, Color.Green, 4.0f);
                }
                ncols++;
                traceIndex++;
            }

            // With autosize there is no minimum row count, so the chart grows to the current
            // height times the frequency count. For example, with 3 frequencies it becomes three
            // times as tall.
            if(autosize)
            {
                var size = chart.Size;
                size.Height = size.Height * nfreqs;
                chart.Size = size;
            }
            // Returns the unpadded count, so callers get the real number of frequencies even when
            // the grid was padded to 5 rows.
            return nfreqsTrue;
        }

        /// <summary>
        /// Create one plot into the given chart.
        /// Axes configured for BRANODEX.
        /// </summary>
        public static System.Windows.Forms.DataVisualization.Charting.ChartArea CreateSubPlot(System.Windows.Forms.DataVisualization.Charting.Chart chart, int nrows, int ncols, int row, int col, int length)
        {
            // The area name comes from the row and the column. Series are tied to the area by this
            // name in DrawOneReflexChart.
            var chartArea = new System.Windows.Forms.DataVisualization.Charting.ChartArea(string.Format("ChartArea_{0}_{1}", row, col));

            // X axis
            chartArea.AxisX.Enabled = AxisEnabled.True;
            chartArea.AxisX.IsLogarithmic = false;
            chartArea.AxisX.IsLabelAutoFit = true;
            chartArea.AxisX.LabelAutoFitStyle = LabelAutoFitStyles.None;
            chartArea.AxisX.MajorGrid.Enabled = false;
            chartArea.AxisX.Maximum = length;
            chartArea.AxisX.Minimum = 0;
            chartArea.AxisX.TitleAlignment = StringAlignment.Far;
            chartArea.AxisX.MajorTickMark.Enabled = false;
            chartArea.AxisX.MajorTickMark.Interval = 100;
            chartArea.AxisX.MinorTickMark.Enabled = false;
            chartArea.AxisX.LabelStyle.Enabled = false; // We have no label description above the first plot!
            chartArea.AxisX.LabelStyle.Interval = chartArea.AxisX.MajorTickMark.Interval;

            // Y axis
            chartArea.AxisY.Enabled = AxisEnabled.True;
            chartArea.AxisY.IsLogarithmic = false;
            chartArea.AxisY.IsMarginVisible = true;
            // The configuration value is read again for every subplot. A missing or unparseable
            // value leaves the axis reversed.
            if(ReflexDeflectionPositive())
            {
                chartArea.AxisY.IsReversed = false;
            }
            else
            {
                chartArea.AxisY.IsReversed = true;
            }
            chartArea.AxisY.MajorGrid.Enabled = false;
            chartArea.AxisY.ScaleView.Zoomable = true;

            //
            // See http://msdn.microsoft.com/en-us/library/dd489233.aspx for the required settings for BRANODEX style of printing charts.
            // This is the conservative approach from the samples at the bottom of the document.
            //
            chartArea.AxisY.Maximum = 0.25;
            // The Y range is fixed rather than scaled to the data, so all subplots share one scale
            // and values outside -0.1 to 0.25 are clipped.
            chartArea.AxisY.Minimum = -0.1;
            chartArea.AxisY.Crossing = 0;       // Use 0 for the cross direction of the coordinate in the other axis if there are negtive and positive values, therefore the cross line in the middle(y axis does not change)
            chartArea.AxisY.MajorTickMark.Enabled = true;
            chartArea.AxisY.MajorTickMark.Interval = 0.2;
            chartArea.AxisY.MajorTickMark.IntervalOffset = 0.1;
            chartArea.AxisY.MajorTickMark.TickMarkStyle = TickMarkStyle.InsideArea;
            chartArea.AxisY.MinorTickMark.Enabled = false;
            chartArea.AxisY.LabelStyle.Enabled = true;
            chartArea.AxisY.LabelStyle.Interval = chartArea.AxisY.MajorTickMark.Interval;
            chartArea.AxisY.LabelStyle.IntervalOffset = chartArea.AxisY.MajorTickMark.IntervalOffset;
            chartArea.AxisY.LabelStyle.Font = new Font("Arial", 7);
            chartArea.AxisY.IsLabelAutoFit = true;
            chartArea.AxisY.LabelAutoFitStyle = LabelAutoFitStyles.DecreaseFont | LabelAutoFitStyles.LabelsAngleStep90;

            //
            // Axes for subplot positioning require the two positions set for EACH subplot.
            // The InnerXXX change the graph area of the subplot only and prevents the plots from
            // not fitting onto the paper. They add a "whitespace" around the plot.
            //
            // X, Y as percentage of the chart area.
            //
            chartArea.Position.Auto = false;
            // Position values are percentages of the whole chart. For example, with 5 rows and 4
            // columns, row 2 and column 1 give X = 25, Y = 40, Width = 25 and Height = 20.
            chartArea.Position.X = 100.0f / ncols * col;
            chartArea.Position.Y = 100.0f / nrows * row;
            chartArea.Position.Width = 100.0f / ncols;
            chartArea.Position.Height = 100.0f / nrows;
            chartArea.InnerPlotPosition.Auto = false;
            // This is the offset over where the inner plote should start within the Position defined above.
            // Think of it as different margins around the plot.
            chartArea.InnerPlotPosition.X = 15;
            chartArea.InnerPlotPosition.Y = 5;      // inner position of the plot within outer position
            chartArea.InnerPlotPosition.Width = 85;     // right boundary of the plot
            chartArea.InnerPlotPosition.Height = 95;    // bottom boundary

            // Now create the labeled chart object
            chart.ChartAreas.Add(chartArea);

            return chartArea;
        }

        /// <summary>
        /// With no traceColor this draws the main trace: thicker, colored by ear, with the
        /// frequency/level label and any artifact note. With a traceColor it draws an extra trace,
        /// and labelOffset lifts its value label so the labels stack without overlapping.
        /// </summary>
        public static void DrawOneReflexChart(ReflexTestInformation testInformation, ReflexTrace reflexTrace, System.Windows.Forms.DataVisualization.Charting.Chart chart, System.Windows.Forms.DataVisualization.Charting.ChartArea area, Color? traceColor = null, float labelOffset = 1.0f)
        {
            //
            // Create the line graph with the data from the DataTable
            // 
            var serie = new Series()
            {
                ChartType = SeriesChartType.FastLine,
            };
            // The main trace is 2 wide and extra traces are 1, so the main trace stands out where
            // they overlap.
            serie.BorderWidth = traceColor.HasValue ? 1 : 2;
            // The main trace is blue for the left ear and red for any other ear code.
            serie.Color = traceColor.HasValue ? traceColor.Value : (testInformation.Ear == (int)AudiologyTest.DeviceEarCode.LeftEar ? Color.Blue : Color.Red);
            serie.ChartArea = area.Name;
            var s = serie;

            // x axis: represents the samples
            int len = reflexTrace.trace.Length;
            for (int i = 0; i < len; i++)
                s.Points.Add(new DataPoint(i, reflexTrace.trace[i]));

            // add this serie to the chart
            chart.Series.Add(serie);

            // create a serious serie for markers and texts
            var serie2 = new Series()
            {
                ChartArea = area.Name,
                ChartType = SeriesChartType.Point
            };

            // frequency, level label
            var dp = new DataPoint(reflexTrace.trace.Length/2, 0);
            // Moves the label to the lower bound of the Y axis when the axis is not reversed, so
            // it stays clear of the trace area near zero.
            if(ReflexDeflectionPositive())
            {
                dp = new DataPoint(reflexTrace.trace.Length / 2, -0.1);
            }
            // Only the main trace is labelled, because extra traces share the same frequency and
            // level.
            if (!traceColor.HasValue)
            {
                // Tests whose type code is EReflexRecord show only the level. Other tests show the
                // short frequency label and the formatted level, for example "2k: " followed by
                // the level text.
                dp.Label = testInformation.TestTypeCode == (int)Type1077.DataExchange.Column.RecordIdentifiers.EReflexRecord ? reflexTrace.level.ToString() : ReflexViewerHelper.GetFrequencyLabelShort(reflexTrace.frequency) + ": " + ReflexViewerHelper.GetLevelText(reflexTrace.level);
                dp.Font = new Font("Arial", 7);
                dp.MarkerColor = Color.Transparent;
                serie2.Points.Add(dp);
            }

            // detected? check mark and simple max text
            if ((reflexTrace.state & REFLEX_STATE_DETECTED) != 0)
            {
                // The points are placed as fractions of the trace length, so the mark sits at 83%
                // across the subplot whatever the sample count.
                dp = new DataPoint(reflexTrace.trace.Length * 0.83, 0.2);
                dp.MarkerImage = ImageNameCheckMark;
                serie2.Points.Add(dp);

                // The Y position is 0.05 + labelOffset * 0.05, which is 0.1 for the main trace and
                // 0.15, 0.2 and 0.25 for the three extra traces. The label shows the trace maximum
                // to two decimals.
                dp = new DataPoint(reflexTrace.trace.Length * 0.2, 0.05 + labelOffset * 0.05);
                dp.Label = String.Format("{0:0.00}", s.Points.Max(p => p.YValues[0]));
                dp.Font = new Font("Arial", 7);
                dp.Color = serie.Color;
                dp.MarkerColor = Color.Transparent;
                dp.LabelForeColor = serie.Color;
                serie2.SmartLabelStyle.Enabled = false;
                serie2.Points.Add(dp);

                // This point is already in serie2, so changing its Label here still takes effect
                // and appends the time value in ms.
                if (reflexTrace.timeval_ms != 0)
                {
                    dp.Label = String.Format("{0:0.00}\\n{1}ms", s.Points.Max(p => p.YValues[0]), reflexTrace.timeval_ms);
                }
            }

            // decay is amplitude as in reflex tracing Amplitude/Decay?
            if ((reflexTrace.state & REFLEX_STATE_DECAY) != 0)
            {
                // timeval_ms is shown in seconds to one decimal, so 1500 becomes "1.5s".
                dp = new DataPoint(reflexTrace.trace.Length * 0.75, 0.2);
                dp.Label = String.Format("{0:0.0}s", reflexTrace.timeval_ms / 1000.0);
                dp.Font = new Font("Arial", 7);
                dp.MarkerColor = Color.Transparent;
                serie2.Points.Add(dp);
            }

            // artifact text
            if (!traceColor.HasValue && (reflexTrace.state & REFLEX_STATE_ARTIFACT) != 0)
            {
                // The artifact note sits at 63% across, to the left of the 75% decay label and the
                // 83% check mark, so the three do not overlap at Y = 0.2.
                dp = new DataPoint(reflexTrace.trace.Length * 0.63, 0.2);
                dp.Label = "Artifact?";
                dp.Font = new Font("Arial", 7);
                dp.MarkerColor = Color.Transparent;
                serie2.Points.Add(dp);
            }

            // and add them to the chart as well
            chart.Series.Add(serie2);
        }

        /// <summary>
        /// Reads the value on every call, so a configuration change applies to the next chart
        /// drawn.
        /// </summary>
        private static bool ReflexDeflectionPositive()
        {
            bool positive = false;

            var value = SystemConfigurationManager.Instance.GetSystemConfigurationValue(Signatures.ComponentPathSystemConfiguration, "ReflexDeflectionPositive");

            // TryParse accepts "true" or "false" in any letter case, and it yields false for a
            // missing or other value. Reversed charts are therefore the default.
            bool.TryParse(value, out positive);

            return positive;
        }
    }
}
