/*
 * Computes inter-aural values for VEMP detail rows by pairing a left-ear row with a right-ear row
 * and writing the results onto both rows. One public overload pairs whole ear lists trace by trace
 * at each stimulus level that both ears share. The other pairs the two rows that are currently
 * highlighted, after clearing every asymmetry ratio. Both end in a private overload that fills the
 * peak-1 and peak-2 latency differences and the asymmetry ratio when both rows have the needed
 * values. Nothing is returned; results are set on the passed objects.
 */
using QuareVel.AudiologyTest;
using QuareVel.Vemp.Viewer.WindowsForms.Viewer.VempDetailsViewer;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace QuareVel.Vemp.Viewer.WindowsForms.Services
{
    public class VempInterAuralDataProviderService
    {

        /// <summary>
        /// Within each shared stimulus level, left rows in trace-number order take the
        /// lowest-numbered unused right row at that level. For example, left traces 1 and 4 and
        /// right traces 2, 5 and 7 at one level pair 1 with 2 and 4 with 5, and 7 stays unpaired.
        /// Rows without a trace number are never paired. Null or empty lists do nothing.
        /// </summary>
        public void ComputeInterAuralValuePair(IEnumerable<VempDetailsUiData> leftEars, IEnumerable<VempDetailsUiData> rightEars)
        {
            if (leftEars == null || !leftEars.Any() || rightEars == null || !rightEars.Any())
            {
                return;
            }
            // Right trace numbers that are already paired. The list spans all levels, so a right
            // trace is paired at most once.
            var usedRightEarTraces = new List<int>();

            // Intersect yields each shared level once, so no level is processed twice.
            var commonStimulusLevels = leftEars.Select(x => x.Source.StimulusLevel).Intersect(rightEars.Select(x => x.Source.StimulusLevel));
            var orderedLeftDatas = leftEars.OrderBy(t => t.TraceNumber).ToList();
            foreach (var stimulusLevel in commonStimulusLevels)
            {
                foreach (var leftEarData in orderedLeftDatas)
                {
                    if (leftEarData.Source.StimulusLevel != stimulusLevel)
                    {
                        continue;
                    }
                    if (!leftEarData.TraceNumber.HasValue)
                    {
                        continue;
                    }
                    // Ordering puts the lowest trace number first, so FirstOrDefault takes the
                    // earliest unused right trace. A null result means the right ear has no trace
                    // left at this level.
                    var rightEarData = rightEars.OrderBy(x => x.TraceNumber).Where(x =>
                        x.Source.StimulusLevel == stimulusLevel && (x.TraceNumber.HasValue &&
                                                                    !usedRightEarTraces.Contains(
                                                                        x.TraceNumber.Value)))
                        .OrderBy(x => x.TraceNumber).FirstOrDefault();

                    if (rightEarData == null)
                    {
                        continue;
                    }

                    if (rightEarData.TraceNumber.HasValue)
                    {
                        usedRightEarTraces.Add(rightEarData.TraceNumber.Value);
                    }
                    ComputeInterAuralValuePair(leftEarData, rightEarData);
                }
            }
        }

        /// <summary>
        /// highlightedVempTraceNumbers needs two entries, right at index 0 and left at index 1.
        /// Asymmetry ratios are cleared on every row first, so only the pair that is selected now
        /// keeps one.
        /// </summary>
        public void ComputeInterAuralValuePair(ObservableCollection<VempDetailsUiData> detailData, int?[] highlightedVempTraceNumbers)
        {
            foreach (var d in detailData)
            {
                d.AsymmetryRatio = null;
            }
            var commonlySelectedTraces = new VempDetailsUiData[2];
            for (var earCode = 0; earCode <= 1; earCode++)
            {
                var selectedEarCode = earCode == 0 ? TestObject.RightEar : TestObject.LeftEar;
                if (highlightedVempTraceNumbers[earCode] == null)
                {
                    continue;
                }
                // Left-ear numbers are offset by 20. For example, highlighted number 23 at index
                // 1 matches source trace 3.
                var traceNumber = highlightedVempTraceNumbers[earCode] - 20 * earCode;
                // Each row maps to true or false, and IndexOf(true) gives the first row of that
                // ear whose source trace number matches.
                var detailDataIndex = detailData.Select(d => d.Ear == selectedEarCode && d.Source.TraceNumber == traceNumber)
                        .ToList()
                        .IndexOf(true);
                // IndexOf returns -1 when no row matches, and then that ear stays unselected.
                if (detailDataIndex < 0)
                {
                    continue;
                }
                commonlySelectedTraces[earCode] = detailData[detailDataIndex];
            }
            // Unless both ears have a selected row, the method stops here with all asymmetry
            // ratios cleared; latency differences are not cleared.
            if (commonlySelectedTraces.Any(d => d == null))
            {
                return;
            }
            // Index 1 holds the left row and index 0 the right row, matching the private
            // overload's parameter order.
            ComputeInterAuralValuePair(commonlySelectedTraces[1], commonlySelectedTraces[0]);
        }

        /// <summary>
        /// Each value is written only when both rows have the matching text value; otherwise the
        /// row keeps its previous value.
        /// </summary>
        private void ComputeInterAuralValuePair(VempDetailsUiData leftEarDetailData, VempDetailsUiData rightEarDetailData)
        {
            if (leftEarDetailData == null || rightEarDetailData == null)
            {
                return;
            }
            if (!String.IsNullOrEmpty(leftEarDetailData.Peak1Value) &&
                                !String.IsNullOrEmpty(rightEarDetailData.Peak1Value))
            {
                // Each row gets its own peak minus the other row's peak, so the two results are
                // opposite in sign.
                leftEarDetailData.InterAural1 =
                                    ComputeInterAuralLatencyDifference(leftEarDetailData.Peak1,
                                        rightEarDetailData.Peak1);
                rightEarDetailData.InterAural1 =
                                    ComputeInterAuralLatencyDifference(rightEarDetailData.Peak1,
                                        leftEarDetailData.Peak1);
            }

            if (!String.IsNullOrEmpty(leftEarDetailData.Peak2Value) &&
                                !String.IsNullOrEmpty(rightEarDetailData.Peak2Value))
            {
                leftEarDetailData.InterAural2 =
                                    ComputeInterAuralLatencyDifference(leftEarDetailData.Peak2,
                                        rightEarDetailData.Peak2);
                rightEarDetailData.InterAural2 =
                                    ComputeInterAuralLatencyDifference(rightEarDetailData.Peak2,
                                        leftEarDetailData.Peak2);
            }

            if (!String.IsNullOrEmpty(leftEarDetailData.PeakToPeakAmplitudeValue) &&
                !String.IsNullOrEmpty(rightEarDetailData.PeakToPeakAmplitudeValue))
            {
                leftEarDetailData.AsymmetryRatio = ComputeAsymmetryRatio(
                        leftEarDetailData.PeakToPeakAmplitude,
                        rightEarDetailData.PeakToPeakAmplitude);
                rightEarDetailData.AsymmetryRatio = ComputeAsymmetryRatio(
                        rightEarDetailData.PeakToPeakAmplitude,
                        leftEarDetailData.PeakToPeakAmplitude);
            }
        }

        /// <summary>
        /// The difference is divided by 10, so 135 and 128 give 0.7, and 128 and 135 give -0.7.
        /// Returns NaN when either value is missing.
        /// </summary>
        private double ComputeInterAuralLatencyDifference(int? value1, int? value2)
        {
            if (value1 == null || value2 == null)
                return double.NaN;

            return (value1.Value - value2.Value) / 10d;
        }

        /// <summary>
        /// Gives the absolute difference as a percentage of the sum, so swapping the arguments
        /// gives the same result; 60 and 40 give 20 / 100 * 100 = 20. Returns null when either
        /// value is missing. A zero sum gives NaN or infinity through double division.
        /// </summary>
        private double? ComputeAsymmetryRatio(double? value1, double? value2)
        {
            if (value1 == null || value2 == null)
                return null;

            return Math.Abs(value1.Value - value2.Value) / (value1.Value + value2.Value) * 100d;
        }
    }
}
