/*
 * Lays out audiology test subreports on a two-column page grid and places pairs of finished
 * reports side by side in a root report. CreateSideBySideDetailBand sorts the tests and builds one
 * subreport per test from a type map keyed by test type. It passes each subreport the print
 * parameters and places it by ear: one column per ear, and both-ears tests across the middle. Each
 * placement lands 55 units below the previous one in its column. Legends and comment tables are
 * not built up front; they are attached as BeforePrint handlers on each subreport.
 * AppendSideBySideReport puts up to two reports in one band and stacks them instead when any
 * control is wider than a column, using Controls to walk the control tree.
 */
namespace QuareVel.PatientManagement.Mira.WindowsForms.KidsBrowser.Reports
{
    using AudiologyTest;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Diagnostics.Contracts;
    using DevExpress.XtraReports.UI;
    using UserInterface;
    using UserInterface.WindowsForms.Reports;

    using QuareVel.Assr.Viewer.WindowsForms;

    internal static class SideBySideHelper
    {
        /// <summary>
        /// Only subReportTypes is checked for null; audiologyTestDictionary must also be non-null,
        /// because its Keys are read at once.
        /// </summary>
        public static DetailReportBand CreateSideBySideDetailBand(
            Dictionary<AudiologyTestInformation, ITestInformation> audiologyTestDictionary,
            Dictionary<Guid, Type> subReportTypes,
            PrintParameterDictionary printParameters,
            Font font)
        {
            Contract.Requires<ArgumentNullException>(subReportTypes != null, "subReportTypes != null");

            // Sorting keeps all tests of one type together, newest first within a type, and the
            // per-group counting below relies on that.
            var audiologyTests = audiologyTestDictionary.Keys.OrderBy(at => at.TestTypeSignature).ThenByDescending(at => at.TestDate).ThenBy(at => at.TestObject).ToList();

            if (audiologyTests == null
                || !audiologyTests.Any())
            {
                // An empty dictionary yields an empty band, so the result is never null.
                return new DetailReportBand();
            }

            Guid? currentGroup = audiologyTests.First().TestTypeSignature;
            var detailBand = new DetailBand();

            // max is the next top of the x 0 (left-ear) column and right that of the right-ear
            // column; starting both at -50 makes the first placement land at 5 (-50 + 55).
            float left = 0;
            float max = -50;
            float right = -50;

            bool appendLegend = false;
            // This count restarts at each change of test type. The legend flag is set when the
            // count equals the item count of the current group.
            int iterator = 0;
            int itemsPerGroup = audiologyTests.Count(t => t.TestTypeSignature == currentGroup);
            for (int i = 0; i < audiologyTests.Count; i++)
            {
                iterator++;

                // Example: a group of 3 tests gives iterator values 1, 2 and 3, so only the third
                // test gets appendLegend.
                appendLegend = iterator == itemsPerGroup;

                var audiologyTest = audiologyTests[i];
                if (audiologyTest.TestTypeSignature != currentGroup)
                {
                    // On a new test type both columns move to whichever is lower, so the new group
                    // starts below everything placed so far.
                    max = right = Math.Max(max, right);
                    currentGroup = audiologyTest.TestTypeSignature;
                    itemsPerGroup = audiologyTests.Count(t => t.TestTypeSignature == currentGroup);
                    iterator = 1;
                    appendLegend = iterator == itemsPerGroup;
                }

                Type subReportType;

                // A test whose type has no entry in subReportTypes, or whose type does not derive
                // from XtraTestSubReportBase, is skipped and takes no space in either column.
                if (subReportTypes.TryGetValue(currentGroup.Value, out subReportType))
                {
                    var sideBySideSubReportInstance = Activator.CreateInstance(subReportType) as XtraTestSubReportBase;
                    if (sideBySideSubReportInstance != null)
                    {
                        sideBySideSubReportInstance.AddPrintParameter(printParameters);
                        sideBySideSubReportInstance.AddPrintParameter(PrintParameter.Create(Signatures.PrintParameterNameAudiologyTestInformation, audiologyTest));

                        ITestInformation testDetail;
                        if (audiologyTestDictionary.TryGetValue(audiologyTest, out testDetail))
                        {
                            sideBySideSubReportInstance.AddPrintParameter(PrintParameter.Create(Signatures.PrintParameterNameTestDetailId, testDetail.Id));
                            sideBySideSubReportInstance.AddPrintParameter(PrintParameter.Create(Signatures.PrintParameterNameTestDetailInformation, testDetail));
                        }

                        // Only the last subreport of the ASSR group gets the legend. This handler
                        // is subscribed before the comment handler below, so it runs first during
                        // BeforePrint.
                        if (currentGroup == Signatures.TestAssr && appendLegend)
                        {
                            sideBySideSubReportInstance.BeforePrint += (sender, args) =>
                            {
                                var legendTable = AssrViewHelper.CreateDetailLegendTable(font);
                                ReportHelper.AddControlToDetailBand(sideBySideSubReportInstance, legendTable);
                            };
                        }

                        var xrSubReport = new XRSubreport() {ReportSource = sideBySideSubReportInstance, WidthF = 350};

                        float top = 0;
                        // Trace from the start, with both columns at -50: a right-ear test gets
                        // top 5, and a left-ear test after it also gets top 5, so the two sit on
                        // one row. A both-ears test then aligns both columns at 5 and lands at 60.
                        switch (audiologyTest.ETestObject)
                        {
                            case AudiologyTest.TestObject.RightEar:
                                right += 55;
                                top = right;
                                // VEMP right-ear tests go at x 0 instead of the 356 column.
                                if (audiologyTest.TestTypeSignature == Signatures.TestVemp)
                                {
                                    left = 0;
                                }
                                else
                                {
                                    left = 356;
                                }
                                break;
                            case AudiologyTest.TestObject.LeftEar:
                                max += 55;
                                top = max;
                                left = 0;
                                break;
                            case AudiologyTest.TestObject.BothEars:
                                max = right = Math.Max(max, right);
                                right += 55;
                                max += 55;
                                // top is still 0 here, so the addition yields the larger of the
                                // two advanced columns, which places the test below both.
                                top += Math.Max(right, max);

                                // ExpressPrint spans from x 0 at width 625. Other both-ears tests
                                // keep width 350 at x 182.5, overlapping both columns.
                                if (audiologyTest.ETestType == AudiologyTest.TestType.ExpressPrint)
                                {
                                    left = 0;
                                    xrSubReport.WidthF = 625;
                                }
                                else
                                {
                                    left = 182.5f;
                                }

                                break;
                        }

                        xrSubReport.TopF = top;
                        xrSubReport.LeftF = left;

                        // testDetail stays null when the dictionary has no value for this test, so
                        // this check covers missing details as well as empty comment lists.
                        if (testDetail != null
                            && testDetail.Comments != null
                            && testDetail.Comments.Any())
                        {
                            if (audiologyTest.TestTypeSignature == Signatures.TestVemp)
                            {
                                // The lambdas capture loop-body locals, so each handler sees its
                                // own subreport and test detail.
                                sideBySideSubReportInstance.BeforePrint += (sender, args) =>
                                {
                                    VempCommentHelper.AddCommentTableBandToDetailBand(sideBySideSubReportInstance, testDetail.Comments, null);
                                };
                            }
                            else
                            {
                                sideBySideSubReportInstance.BeforePrint += (sender, args) =>
                                {
                                    CommentHelper.AddCommentTableBandToDetailBand(sideBySideSubReportInstance, testDetail.Comments, null);
                                };
                            }
                        }

                        detailBand.Controls.Add(xrSubReport);
                    }
                }
            }

            var detailReportBand = new DetailReportBand();
            detailReportBand.Controls.Add(detailBand);

            return detailReportBand;
        }

        /// <summary>
        /// Adds one DetailReportBand holding both reports to rootReport's bands; either report may
        /// be null, and then only the other one is placed.
        /// </summary>
        public static void AppendSideBySideReport(XtraReport rootReport, XtraReport leftReport, XtraReport rightReport)
        {
            var detailBand = new DetailBand() {CanShrink = true, Height = 10};

            // Reports wider than a column (the condensed ABR table is a page wide) don't fit side by side: then
            // the left report goes at x 0 below the right one's place (10 to 33, the default height), and moves
            // down as the right one grows.
            var sideBySide = new[] {leftReport, rightReport}.All(r => r == null || Controls(r).All(c => c is Band || c.LeftF + c.WidthF <= ReportHelper.SideBySideReportWidth));

            // When the reports are stacked and there is no right report, the left one takes y 10,
            // because nothing sits above it.
            if (leftReport != null)
            {
                // Side by side, the left report is placed at x 356 and the right report at x 0,
                // both 350 wide and 10 below the band top.
                var leftSubReport = new XRSubreport()
                {
                    ReportSource = leftReport,
                    Location = sideBySide ? new Point(356, 10) : new Point(0, rightReport == null ? 10 : 43),
                    WidthF = 350
                };

                detailBand.Controls.Add(leftSubReport);
            }
            
            if (rightReport != null)
            {
                var rightSubReport = new XRSubreport()
                {
                    ReportSource = rightReport,
                    Location = new Point(0, 10),
                    WidthF = 350
                };

                detailBand.Controls.Add(rightSubReport);
            }

            // Both bands start at height 10 with CanShrink set, so the band can shrink when its
            // subreports print little.
            var detailReportBand = new DetailReportBand() {CanShrink = true, Height = 10};
            detailReportBand.Controls.Add(detailBand);

            rootReport.Bands.Add(detailReportBand);
        }

        /// <summary>
        /// The controls of <paramref name="control"/> and theirs, bands included.
        /// </summary>
        private static IEnumerable<XRControl> Controls(XRControl control)
        {
            // The walk is pre-order: each control is yielded before its descendants, and the
            // recursion goes as deep as the controls are nested.
            return control.Controls.Cast<XRControl>().SelectMany(c => new[] {c}.Concat(Controls(c)));
        }
    }
}
