/*
 * Turns a test's flat list of ASSR points into grid rows, one AssrResultRow per distinct (level,
 * ear) pair. Points are sorted by ear, level and frequency, then grouped. Within a group, each
 * point's frequency selects which trio of result, point and image properties it fills. Result
 * codes map to pass, refer or skipped bitmaps.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using QuareVel.AudiologyTest;
using QuareVel.Properties;
using QuareVel.ResourceManager;

namespace QuareVel.Assr.Viewer.WindowsForms
{
    internal static class AssrScreenTestResultRow
    {
        public static List<AssrResultRow> GetList(AssrTestInformation assrTestInformation)
        {
            var pointList = assrTestInformation.AssrPointList;

            var assrResultRowList = new List<AssrResultRow>();

            // GroupBy keeps keys in order of first appearance, so after the sort, rows come out
            // ordered by ear and then level, with each group's points in rising frequency.
            // Example: points (ear 0, level 40, 500 Hz), (ear 0, level 40, 250 Hz) and (ear 1,
            // level 40, 250 Hz) give two groups: (40, 0) holding 250 then 500, and (40, 1).
            var assrPointGroupList = (from ap in pointList
                                      orderby ap.Ear, ap.Level, ap.Frequency
                                      group ap by new { ap.Level, ap.Ear } into aprList
                                      select aprList).ToList();

            // With no points, an empty list is returned before any bitmaps are read.
            if (assrPointGroupList == null || !assrPointGroupList.Any())
            {
                return assrResultRowList;
            }

            // Fail is shown with the refer bitmap and Untested with the skipped bitmap; other
            // result codes have no entry.
            var imageList = new Dictionary<DeviceTestResultCode, Bitmap>
            {
                { DeviceTestResultCode.Pass, AppResources.TestResultPass },
                { DeviceTestResultCode.Fail, AppResources.TestResultRefer },
                { DeviceTestResultCode.Untested, AppResources.TestResultSkipped }
            };

            foreach (var ap in assrPointGroupList)
            {
                if (ap == null)
                {
                    continue;
                }

                // Each group gets a fresh row, so images left unset stay null; every row shares
                // the same AssrTestInformation reference.
                var result = new AssrResultRow { AssrTestInformation = assrTestInformation };

                foreach (var point in ap)
                {
                    // Ear and Level are the group key, so every point writes the same values; each
                    // Ear assignment still repeats the resource lookup for EarName.
                    result.Ear = point.Ear;
                    result.Level = point.Level;

                    Bitmap image;
                    // TryGetValue leaves image null and exits false for any DeviceTestResult other
                    // than Pass, Fail or Untested, so that frequency's image property keeps its
                    // previous value, null on a new row.
                    var exits = imageList.TryGetValue((DeviceTestResultCode)point.DeviceTestResult, out image);

                    // Frequencies outside the nine cases are ignored. When two points in a group
                    // share a frequency, the later one overwrites the result and the point. Its
                    // image, however, replaces the earlier one only when its code has a bitmap.
                    switch (point.Frequency)
                    {
                        case 250:
                            result.AssrTestResult250Hz = point.Result;
                            result.AssrPoint250Hz = point;
                            if (exits)
                            {
                                result.AssrTestResult250HzImage = image;
                            }
                            break;

                        case 500:
                            result.AssrTestResult500Hz = point.Result;
                            result.AssrPoint500Hz = point;
                            if (exits)
                            {
                                result.AssrTestResult500HzImage = image;
                            }
                            break;

                        case 1000:
                            result.AssrTestResult1000Hz = point.Result;
                            result.AssrPoint1000Hz = point;
                            if (exits)
                            {
                                result.AssrTestResult1000HzImage = image;
                            }
                            break;

                        case 1500:
                            result.AssrTestResult1500Hz = point.Result;
                            result.AssrPoint1500Hz = point;
                            if (exits)
                            {
                                result.AssrTestResult1500HzImage = image;
                            }
                            break;

                        case 2000:
                            result.AssrTestResult2000Hz = point.Result;
                            result.AssrPoint2000Hz = point;
                            if (exits)
                            {
                                result.AssrTestResult2000HzImage = image;
                            }
                            break;

                        case 3000:
                            result.AssrTestResult3000Hz = point.Result;
                            result.AssrPoint3000Hz = point;
                            if (exits)
                            {
                                result.AssrTestResult3000HzImage = image;
                            }
                            break;

                        case 4000:
                            result.AssrTestResult4000Hz = point.Result;
                            result.AssrPoint4000Hz = point;
                            if (exits)
                            {
                                result.AssrTestResult4000HzImage = image;
                            }
                            break;

                        case 6000:
                            result.AssrTestResult6000Hz = point.Result;
                            result.AssrPoint6000Hz = point;
                            if (exits)
                            {
                                result.AssrTestResult6000HzImage = image;
                            }
                            break;

                        case 8000:
                            result.AssrTestResult8000Hz = point.Result;
                            result.AssrPoint8000Hz = point;
                            if (exits)
                            {
                                result.AssrTestResult8000HzImage = image;
                            }
                            break;
                    }
                }

                // The row is added even if none of its points matched a listed frequency, leaving
                // all its results at 0.
                assrResultRowList.Add(result);
            }

            // Rows are returned in group order, by ear and then level.
            return assrResultRowList;
        }
    }
}
