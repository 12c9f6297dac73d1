/*
 * Builds the DPOAE diagnostic result displays: a DevExpress grid of per-level result images
 * annotated with numbers, an XtraReports table of DP, noise and SNR values per stimulus level, and
 * a chart legend. PopulateResultGrid turns each level into a DpoaeDiagnosticDataSourceEntity and
 * fills its frequency image properties through the entity's reflection indexer, using
 * AnnotateResultBitmapWithNumerics for each cell. PopulateResultGridTable rebuilds the report
 * table from results grouped by stimulus level, colouring passing values by ear and adding legend
 * images recoloured through ImageHelper.Recolor. The methods share no state; once past its guards,
 * each call clears its target and rebuilds it.
 */
using System;
using System.Windows.Forms.DataVisualization.Charting;

namespace QuareVel.DpoaeDiagnostic.Viewer.WindowsForms
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;

    using DevExpress.Utils;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraReports.UI;

    using QuareVel.AudiologyTest;
    using QuareVel.DpoaeThreshold;
    using QuareVel.Properties;
    using QuareVel.UserInterface.WindowsForms.UserInterfaceManagement.Presentation.DevExpress;

    /// <summary>
    /// Dpoae diagnostic specific User Interface helper.
    /// </summary>
    public static class DpoaeDiagnosticUiHelper
    {
        /// <summary>
        /// Annotate result bitmap with numerics.
        /// </summary>
        /// <param name="image">
        /// The image.
        /// </param>
        /// <param name="annotation">
        /// The annotation.
        /// </param>
        /// <returns>
        /// The annotated bitmap.
        /// </returns>
        public static Bitmap AnnotateResultBitmapWithNumerics(Bitmap image, string annotation)
        {
            // The result is always 40 by 50 pixels, whatever the size of the source image, so
            // every grid cell image has the same size.
            var result = new Bitmap(40, 50);
            using (var g = Graphics.FromImage(result))
            {
                // Clearing to white first gives every pixel not covered by the image or the text
                // the same background colour.
                g.Clear(Color.White);
                // The source image is centred horizontally at the top; a 32 pixel wide image is
                // drawn at x = (40 - 32) / 2 = 4.
                g.DrawImage(image, new Rectangle((result.Width - image.Width) / 2, 0, image.Width, image.Height));
                // The text is placed in the band below the image, starting 5 pixels from the left,
                // so multi-line annotations stack under the result icon.
                g.DrawString(annotation, new Font("Arial", 8), Brushes.Black, new Rectangle(5, image.Height, result.Width, result.Height - image.Height));
            }

            result.MakeTransparent();
            return result;
        }

        /// <summary>
        /// populates a DevExpress GridView control with DPOAE DPDiag specific data.
        /// </summary>
        /// <param name="gridView">
        /// The grid view.
        /// </param>
        /// <param name="gridControl">
        /// The grid control.
        /// </param>
        /// <param name="testDetail">
        /// The test detail.
        /// </param>
        /// <param name="width">
        /// The width.
        /// </param>
        public static void PopulateResultGrid(GridView gridView, GridControl gridControl, DpoaeDiagnosticTestInformation testDetail, int width)
        {
            // When DpDiagnosticMode equals 3, the grid is left exactly as it was, with its columns
            // and data source unchanged.
            if (testDetail.DpDiagnosticMode == 3)
            {
                return;
            }

            gridView.Columns.Clear();
            // Keeping the focused and unfocused selection backgrounds white makes a selected row
            // look the same as every other row.
            gridView.RowHeight = 70;
            gridView.Appearance.FocusedRow.BackColor = Color.White;
            gridView.Appearance.HideSelectionRow.BackColor = Color.White;
            
            // The first column holds the level text; with width 60 it gets the Common_Level
            // caption and a fixed 90 pixel width, and with width 40 or less it gets Common_L2 and
            // 42 pixels.
            GridColumn gridColumn = new GridColumn
            {
                Caption = width > 40 ? PathTestResources.Common_Level : PathTestResources.Common_L2,
                MinWidth = width > 40 ? 90 : 42,
                MaxWidth = width > 40 ? 90 : 42,
                FieldName = "DbValue",
                Visible = true,
                ColumnEdit = new RepositoryItemMemoEdit(),
            };

            gridView.Columns.Add(gridColumn);
            gridColumn.AppearanceCell.TextOptions.VAlignment = VertAlignment.Center;
            gridColumn.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;

            // One column is added per fixed frequency, each locked to the given width, so the
            // columns stay as wide as the caller asked.
            for (int i = 0; i < DpoaeHelper.DpDiagFixedFrequencies.Length; i++)
            {
                GridColumn gc = new GridColumn
                {
                    Caption = GlobalTestHelper.GetFrequencyText(DpoaeHelper.DpDiagFixedFrequencies[i], (width < 40)),
                    FieldName = string.Format("TestResultImage{0}", DpoaeHelper.DpDiagFixedFrequencies[i]),
                    Visible = true,
                    MinWidth = width,
                    MaxWidth = width,
                    ColumnEdit = new RepositoryItemPictureEdit() { NullText = @" " }
                };

                gridView.Columns.Add(gc);
            }

            ArrayList arrayList = new ArrayList();
            var gridLevelSource = DpoaeHelper.GetSingleLevelResults(testDetail);

            foreach (var levelResult in gridLevelSource.Keys)
            {
                var entity = new DpoaeDiagnosticDataSourceEntity();
                // Each new row is inserted at the front, so the grid lists levels in the reverse
                // of the key order; the entity is filled in after insertion, and because it is a
                // reference the filled values still show in the list.
                arrayList.Insert(0, entity);
                // For level 55 and width 60 the cell text is "L2 = 55 [dB SPL]", "Ldp [dB SPL]"
                // and "SNR [dB]" on three lines; with width 40 it is "55", "Ldp" and "SNR". The
                // memo editor lets the cell show these lines.
                var valueStringFormat = width > 40 ? "L2 = {0} [dB SPL]{1}Ldp [dB SPL]{1}SNR [dB]" : "{0}{1}Ldp{1}SNR";
                entity.DbValue = string.Format(valueStringFormat, levelResult, Environment.NewLine);
                foreach (var dpSingleTestResult in gridLevelSource[levelResult])
                {
                    // The annotation pairs the DP level with DP minus noise; Dpoae 12.34 and Noise
                    // 2.0 give "12.3" above "10.3", which lines up with the Ldp and SNR lines of
                    // the level text.
                    var annotation = string.Format("{0:F1}{1}{2:F1}", dpSingleTestResult.Dpoae, Environment.NewLine, dpSingleTestResult.Dpoae - dpSingleTestResult.Noise);
                    Bitmap annotatedBitmap;
                    // Only Pass and Referred results show numbers; any other result value gets the
                    // skipped icon with an empty annotation.
                    switch (dpSingleTestResult.TestResult)
                    {
                        case (int)T1077AudiologyTestResult.Pass:
                            annotatedBitmap = AnnotateResultBitmapWithNumerics(AppResources.TestResultPass, annotation);
                            break;
                        case (int)T1077AudiologyTestResult.Referred:
                            annotatedBitmap = AnnotateResultBitmapWithNumerics(AppResources.TestResultRefer, annotation);
                            break;
                        default:
                            annotatedBitmap = AnnotateResultBitmapWithNumerics(AppResources.TestResultSkipped, string.Empty);
                            break;
                    }

                    // The indexer sets the image property named after Frequency2; a frequency
                    // without a matching property is silently ignored.
                    entity[dpSingleTestResult.Frequency2] = annotatedBitmap;
                }
            }

            gridControl.DataSource = arrayList;
        }

        /// <summary>
        /// Populate result grid table.
        /// </summary>
        /// <param name="resultTable">
        /// The result table.
        /// </param>
        /// <param name="ear">
        /// The ear.
        /// </param>
        /// <param name="singleTestResultsByStimulus">
        /// The single test results by stimulus.
        /// </param>
        /// <param name="testedFrequncies">
        /// The tested frequencies.
        /// </param>
        /// <param name="chart">
        /// The chart.
        /// </param>
        /// <param name="seriesData">
        /// The series data.
        /// </param>
        /// <param name="totalNumberOfColumns">
        /// The total number of columns.
        /// </param>
        /// <param name="totalNumberOfRows">
        /// The total number of rows.
        /// </param>
        public static void PopulateResultGridTable(XRTable resultTable, DeviceEarCode? ear, Dictionary<int, List<DpSingleTestResult>> singleTestResultsByStimulus, int[] testedFrequncies, System.Windows.Forms.DataVisualization.Charting.Chart chart, Dictionary<int, global::AudiologyTest.Viewer.WindowsForms.DpGramView.DpGramViewer.DpGramStimulusData> seriesData, int? totalNumberOfColumns, int? totalNumberOfRows)
        {
            // A null table or result set leaves the table untouched; no rows are cleared.
            if (resultTable == null || singleTestResultsByStimulus == null)
            {
                return;
            }

            // With exactly one stimulus level, the noise legend uses the fixed single-DP image
            // instead of a series-coloured one.
            var hasSingleDp = singleTestResultsByStimulus.Count == 1;
            var noiseColor = Color.Gray;
            var dpoaeColor = Color.Black;
            // The ear colour applies only to passing values; left ear or left loudspeaker gives
            // blue, right gives red, and any other value, including null, leaves black.
            switch (ear)
            {
                case DeviceEarCode.LeftEar:
                case DeviceEarCode.LeftLoudspeaker:
                    dpoaeColor = Color.Blue;
                    break;
                case DeviceEarCode.RightEar:
                case DeviceEarCode.RightLoudspeaker:
                    dpoaeColor = Color.Red;
                    break;
            }

            // Three leading columns (level, row label, legend) come before the frequencies, so
            // eight tested frequencies give 11 columns.
            var totalColumnNumber = testedFrequncies.Length + 3;
            var rows = new List<XRTableRow>();

            resultTable.Rows.Clear();
            var indexCellWidth = 13;
            var dpNameCellWidth = 14;
            var dataCellWidth = 28;
            var fontSize = 8f;

            // Comparisons with a null count are false, so null counts keep the default sizes;
            // three rows or eight columns switch to 22 pixel data cells and a 6 point font.
            if ((totalNumberOfRows > 2) || (totalNumberOfColumns > 7))
            {
                dataCellWidth = 22;
                fontSize = 6;
            }

            var textFont = new Font("Arial", fontSize, FontStyle.Regular);
            resultTable.Font = textFont;
            var headerRow = DevExpressXrTableHelper.CreateRow(totalColumnNumber);
            rows.Add(headerRow);

            var frequencyCellWidth = ((resultTable.Width - dpNameCellWidth - -indexCellWidth) - dataCellWidth) / totalColumnNumber;
            DevExpressXrTableHelper.AddCell(headerRow, "L2", dpNameCellWidth).Padding = 1;
            DevExpressXrTableHelper.AddCell(headerRow, "Data", dataCellWidth).Padding = 1;
            DevExpressXrTableHelper.AddCell(headerRow, string.Empty, indexCellWidth);
            foreach (var testedFrequncy in testedFrequncies)
            {
                var freqCell = DevExpressXrTableHelper.AddCell(headerRow, GlobalTestHelper.GetFrequencyText(testedFrequncy, true), frequencyCellWidth);
                freqCell.TextAlignment = TextAlignment.MiddleRight;
                freqCell.Borders = BorderSide.Right | BorderSide.Bottom;
                freqCell.BorderWidth = 1;
                freqCell.BorderColor = Color.Gray;
                freqCell.Padding = 1;
            }

            headerRow.CanGrow = true;
            // Each stimulus level adds a DP, a noise and an SNR row, so n levels plus the header
            // give 1 + 3n rows.
            foreach (var pair in singleTestResultsByStimulus)
            {
                var level = pair.Key;
                var resultRow = DevExpressXrTableHelper.CreateRow(totalColumnNumber);
                var noiseRow = DevExpressXrTableHelper.CreateRow(totalColumnNumber);
                var snrRow = DevExpressXrTableHelper.CreateRow(totalColumnNumber);
                rows.Add(resultRow);
                rows.Add(noiseRow);
                rows.Add(snrRow);

                DevExpressXrTableHelper.AddCell(resultRow, string.Format("{0}", level), dpNameCellWidth).TextAlignment = TextAlignment.MiddleLeft;
                DevExpressXrTableHelper.AddCell(resultRow, "DP", dataCellWidth).TextAlignment = TextAlignment.MiddleLeft;
                var legendCell = DevExpressXrTableHelper.AddCell(resultRow, string.Empty, indexCellWidth);
                // The series data stays null when no series data is given or the level has no
                // entry, which later decides whether a coloured noise legend is drawn.
                global::AudiologyTest.Viewer.WindowsForms.DpGramView.DpGramViewer.DpGramStimulusData data = null;
                if (seriesData != null)
                {
                    // When series data exists but lacks this level, the legend cell stays empty.
                    if (seriesData.TryGetValue(level, out data))
                    {
                        var seriesColor = data.SeriesForeColor;
                        // Recolor changes the bitmap it is given, so the shared resource image is
                        // recoloured in place.
                        Image resultImage = ImageHelper.Recolor(((ear == DeviceEarCode.LeftEar) ? AppResources.DpSignalLeftEarLegendItem32 : AppResources.DpSignalLegendItem32), seriesColor);
                        var imageSeries = new XRPictureBox { Image = resultImage, Sizing = ImageSizeMode.AutoSize };
                        legendCell.Controls.Clear();
                        legendCell.Controls.Add(imageSeries);
                        imageSeries.Location = new Point(0, 3);
                    }
                }
                else
                {
                    // Without series data, only LeftEar counts as left here, so left loudspeaker,
                    // right and null all draw red.
                    Color seriesColor = (ear == DeviceEarCode.LeftEar) ? Color.Blue : Color.Red;
                    var legend = new Bitmap(AppResources.SingleDpNoiseLegend32.Width, AppResources.SingleDpNoiseLegend32.Height);
                    using (Graphics g = Graphics.FromImage(legend))
                    { 
                        // The filled bar covers the left third of the width in the middle third of
                        // the height; a 32 by 32 legend gives the rectangle (0, 10, 10, 10).
                        g.FillRectangle(new SolidBrush(seriesColor), new Rectangle(0, legend.Height / 3, legend.Width / 3, legend.Height / 3));
                    }

                    var imageSeries = new XRPictureBox { Image = legend, Sizing = ImageSizeMode.AutoSize };
                    legendCell.Controls.Clear();
                    legendCell.Controls.Add(imageSeries);
                    imageSeries.Location = new Point(0, 3);
                }

                DevExpressXrTableHelper.AddCell(noiseRow, string.Empty, dpNameCellWidth);
                DevExpressXrTableHelper.AddCell(noiseRow, "Noise", dataCellWidth).TextAlignment = TextAlignment.MiddleLeft;
                var noiseLegendCell = DevExpressXrTableHelper.AddCell(noiseRow, string.Empty, indexCellWidth);
                noiseLegendCell.TextAlignment = TextAlignment.MiddleLeft;
                // The single-level image takes precedence over series data; with several levels
                // and no series data for this level, the noise legend cell stays empty.
                if (hasSingleDp)
                {
                    var noiseLegend = new XRPictureBox
                    {
                        Image = AppResources.SingleDpNoiseLegend32,
                        Sizing = ImageSizeMode.AutoSize,
                    };
                    noiseLegendCell.Controls.Add(noiseLegend);
                    noiseLegend.Location = new Point(0, 3);
                }
                else if (data != null)
                {
                    var seriesColor = data.SeriesForeColor;
                    Image noiseImage = ImageHelper.Recolor(AppResources.NoiseLegendItem32, seriesColor);
                    var noiseLegend = new XRPictureBox
                    {
                        Image = noiseImage,
                        Sizing = ImageSizeMode.AutoSize
                    };

                    noiseLegendCell.Controls.Add(noiseLegend);
                    noiseLegend.Location = new Point(0, 3);
                }

                DevExpressXrTableHelper.AddCell(snrRow, string.Empty, dpNameCellWidth);
                DevExpressXrTableHelper.AddCell(snrRow, "SNR", dataCellWidth).TextAlignment = TextAlignment.MiddleLeft;
                DevExpressXrTableHelper.AddCell(snrRow, string.Empty, indexCellWidth);

                // Each result appends one cell to all three rows, so cells follow the order of
                // this list and line up with the frequency headers only when the list matches
                // testedFrequncies in order and count.
                foreach (var singleTestResult in pair.Value)
                {
                    var color = noiseColor;
                    // Only Pass results get the ear colour; every other result shows its DP, noise
                    // and SNR in gray.
                    if (singleTestResult.ETestResult == T1077AudiologyTestResult.Pass)
                    {
                        color = dpoaeColor;
                    }

                    var dpoae = string.Format("{0:F1}", singleTestResult.Dpoae);
                    var dpoaeCell = DevExpressXrTableHelper.AddCell(resultRow, dpoae, frequencyCellWidth);
                    dpoaeCell.TextAlignment = TextAlignment.MiddleRight;
                    dpoaeCell.Borders = BorderSide.Right;
                    dpoaeCell.BorderWidth = 1;
                    dpoaeCell.BorderColor = Color.Gray;
                    dpoaeCell.Padding = 1;
                    dpoaeCell.ForeColor = color;

                    var noise = string.Format("{0:F1}", singleTestResult.Noise);
                    var noiseCell = DevExpressXrTableHelper.AddCell(noiseRow, noise, frequencyCellWidth);
                    noiseCell.TextAlignment = TextAlignment.MiddleRight;
                    noiseCell.Borders = BorderSide.Right;
                    noiseCell.BorderWidth = 1;
                    noiseCell.BorderColor = Color.Gray;
                    noiseCell.Padding = 1;
                    noiseCell.ForeColor = color;

                    var snr = string.Format("{0:F1}", singleTestResult.SignalNoiseRatio);
                    var snrCell = DevExpressXrTableHelper.AddCell(snrRow, snr, frequencyCellWidth);
                    snrCell.TextAlignment = TextAlignment.MiddleRight;
                    // Only the SNR cells get a bottom border, which closes the three-row block of
                    // each level.
                    snrCell.Borders = BorderSide.Right | BorderSide.Bottom;
                    snrCell.BorderWidth = 1;
                    snrCell.BorderColor = Color.Gray;
                    snrCell.Padding = 1;
                    snrCell.ForeColor = color;
                }
            }

            // All rows are added in one call after the table was cleared above, so the table
            // always holds just this call's header and level rows.
            resultTable.Rows.AddRange(rows.ToArray());
        }

        /// <summary>
        /// Replaces all chart legends with a single legend docked inside the "Default" chart area,
        /// showing each series' legend text next to its symbol.
        /// </summary>
        public static void UpdateChartLegend(System.Windows.Forms.DataVisualization.Charting.Chart chart, DpoaeDiagnosticTestInformation testDetail)
        {
            // A null test detail leaves the existing legends in place.
            if (testDetail == null)
            {
                return;
            }

            chart.Legends.Clear();
            var dpDataLegend = new System.Windows.Forms.DataVisualization.Charting.Legend("DpData");
            dpDataLegend.DockedToChartArea = "Default";
            chart.Legends.Add(dpDataLegend);

            // The "#LEGENDTEXT" keyword makes the chart fill this column with each series' legend
            // text.
            dpDataLegend.CellColumns.Add(new LegendCellColumn("Name", LegendCellColumnType.Text, "#LEGENDTEXT"));
            dpDataLegend.CellColumns.Add(new LegendCellColumn("Sym", LegendCellColumnType.SeriesSymbol, ""));
        }
    }

    /// <summary>
    /// One grid row: the level text plus one image per supported frequency, bound to grid columns
    /// through property names of the form TestResultImage followed by the frequency.
    /// </summary>
    internal class DpoaeDiagnosticDataSourceEntity
    {
        public string DbValue { get; set; }

        public Image TestResultImage1000 { get; set; }

        public Image TestResultImage1500 { get; set; }

        public Image TestResultImage2000 { get; set; }

        public Image TestResultImage3000 { get; set; }

        public Image TestResultImage4000 { get; set; }

        public Image TestResultImage5000 { get; set; }

        public Image TestResultImage6000 { get; set; }

        public Image TestResultImage8000 { get; set; }

        /// <summary>
        /// The set-only indexer finds the property by name through reflection; entity[2000] sets
        /// TestResultImage2000, while entity[750] finds no property and does nothing.
        /// </summary>
        public Image this[int frequency]
        {
            set
            {
                var propertyInfo = this.GetType().GetProperty(string.Format("TestResultImage{0}", frequency));
                if (propertyInfo != null)
                {
                    propertyInfo.SetValue(this, value);
                }
            }
        }
    }
}
