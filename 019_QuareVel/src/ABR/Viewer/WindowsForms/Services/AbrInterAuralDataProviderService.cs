/*
 * Pairs left-ear and right-ear ABR detail rows recorded at the same stimulus level and writes
 * formatted differences into both rows of each pair. The public method walks the stimulus levels
 * found on both sides and takes left rows in trace-number order. Each left row gets the
 * lowest-numbered right row at that level that has not been used yet, so no right row is paired
 * twice. The private overload then fills the per-wave and inter-peak interaural values on both
 * rows, each as its own side minus the other. Nothing is returned; results are written into the
 * passed objects.
 */
namespace QuareVel.Abr.Viewer.WindowsForms.Services
{
    using System.Collections.Generic;
    using System.Linq;
    using QuareVel.Abr.Viewer.WindowsForms.Viewer.AbrDetailsViewer;

    /// <summary>
    /// Implement a service for calculating inter-aural amplitude and latencies.
    /// </summary>
    public class AbrInterAuralDataProviderService
    {
        /// <summary>
        /// Compute inter aural values for the given <paramref name="leftEars"/> and <paramref name="rightEars"/>
        /// </summary>
        /// <param name="leftEars">The left ears.</param>
        /// <param name="rightEars">The right ears.</param>
        public void ComputeInterAuralValuePair(
            IEnumerable<AbrDetailsUiData> leftEars,
            IEnumerable<AbrDetailsUiData> rightEars)
        {
            // Nothing is computed when either side is null or empty.
            if ((leftEars?.Any() != true) || (rightEars?.Any() != true))
            {
                return;
            }

            // Holds the trace numbers of right rows that are already paired, across all stimulus
            // levels.
            var usedRightEarTraces = new List<int>();

            // Intersect yields each shared stimulus level once, even when several traces were
            // recorded at it.
            var overlappingStimulusLevels = leftEars
                .Select(x => x.Source.StimulusLevel)
                .Intersect(rightEars.Select(x => x.Source.StimulusLevel));

            // Example: left traces 2 and 5 and right traces 3, 7 and 9, all at 60. Left 2 pairs
            // with right 3, left 5 pairs with right 7, and right 9 stays unpaired.
            var leftEarsOrdered = leftEars.OrderBy(t => t.TraceNumber).ToList();

            foreach (var stimulusLevel in overlappingStimulusLevels)
            {
                var leftEarsOfCurrentStimulusLevel = leftEarsOrdered.Where(x => x.Source.StimulusLevel == stimulusLevel);

                foreach (var leftEarDetail in leftEarsOfCurrentStimulusLevel)
                {
                    // Left rows without a trace number are never paired.
                    if (!leftEarDetail.TraceNumber.HasValue)
                    {
                        continue;
                    }

                    // Right candidates must match the level, have a trace number and be unused;
                    // the lowest such number wins.
                    var rightEarDetail = rightEars.OrderBy(x => x.TraceNumber).Where(x => (x.Source.StimulusLevel == stimulusLevel) && x.TraceNumber.HasValue && !usedRightEarTraces.Contains(x.TraceNumber.Value)).OrderBy(x => x.TraceNumber).FirstOrDefault();
                    // When a level has more left rows than right rows, the extra left rows keep
                    // their previous interaural values.
                    if (rightEarDetail == null)
                    {
                        continue;
                    }

                    if (rightEarDetail.TraceNumber != null)
                    {
                        usedRightEarTraces.Add(rightEarDetail.TraceNumber.Value);
                    }

                    this.ComputeInterAuralValuePair(leftEarDetail, rightEarDetail);
                }
            }
        }

        private void ComputeInterAuralValuePair(
            AbrDetailsUiData leftEarDetailData, AbrDetailsUiData rightEarDetailData)
        {
            if (leftEarDetailData == null || rightEarDetailData == null)
            {
                return;
            }

            // A wave is computed only when both rows show text for it. Otherwise InterAural1 is
            // not assigned on either row and keeps its previous value.
            if (!string.IsNullOrEmpty(leftEarDetailData.Jewett1Value)
                && !string.IsNullOrEmpty(rightEarDetailData.Jewett1Value))
            {
                leftEarDetailData.InterAural1 = this.ComputeInterAuralInt(
                    leftEarDetailData.Jewett1,
                    rightEarDetailData.Jewett1);
                rightEarDetailData.InterAural1 = this.ComputeInterAuralInt(
                    rightEarDetailData.Jewett1,
                    leftEarDetailData.Jewett1);
            }

            if (!string.IsNullOrEmpty(leftEarDetailData.Jewett3Value)
                && !string.IsNullOrEmpty(rightEarDetailData.Jewett3Value))
            {
                leftEarDetailData.InterAural3 = this.ComputeInterAuralInt(
                    leftEarDetailData.Jewett3,
                    rightEarDetailData.Jewett3);
                rightEarDetailData.InterAural3 = this.ComputeInterAuralInt(
                    rightEarDetailData.Jewett3,
                    leftEarDetailData.Jewett3);
            }

            if (!string.IsNullOrEmpty(leftEarDetailData.Jewett5Value)
                && !string.IsNullOrEmpty(rightEarDetailData.Jewett5Value))
            {
                leftEarDetailData.InterAural5 = this.ComputeInterAuralInt(
                    leftEarDetailData.Jewett5,
                    rightEarDetailData.Jewett5);
                rightEarDetailData.InterAural5 = this.ComputeInterAuralInt(
                    rightEarDetailData.Jewett5,
                    leftEarDetailData.Jewett5);
            }

            // The inter-peak differences are always reassigned, so a pair with a missing value on
            // either side gets an empty string.
            leftEarDetailData.InterAuralJewett3ToJewet1Value = this.ComputeInterAuralDouble(
                leftEarDetailData.Jewett3ToJewett1,
                rightEarDetailData.Jewett3ToJewett1);
            leftEarDetailData.InterAuralJewett5ToJewett1Value = this.ComputeInterAuralDouble(
                leftEarDetailData.Jewett5ToJewett1,
                rightEarDetailData.Jewett5ToJewett1);
            leftEarDetailData.InterAuralJewett5ToJewet3Value = this.ComputeInterAuralDouble(
                leftEarDetailData.Jewett5ToJewett3,
                rightEarDetailData.Jewett5ToJewett3);

            rightEarDetailData.InterAuralJewett3ToJewet1Value = this.ComputeInterAuralDouble(
                rightEarDetailData.Jewett3ToJewett1,
                leftEarDetailData.Jewett3ToJewett1);
            rightEarDetailData.InterAuralJewett5ToJewett1Value = this.ComputeInterAuralDouble(
                rightEarDetailData.Jewett5ToJewett1,
                leftEarDetailData.Jewett5ToJewett1);
            rightEarDetailData.InterAuralJewett5ToJewet3Value = this.ComputeInterAuralDouble(
                rightEarDetailData.Jewett5ToJewett3,
                leftEarDetailData.Jewett5ToJewett3);
        }

        private string ComputeInterAuralInt(int? value1, int? value2)
        {
            if (value1.HasValue && value2.HasValue)
            {
                // The integer difference is divided by 16. For example, 40 and 24 give 16 / 16 =
                // 1.00, and the mirrored call for the other ear gives -1.00.
                double result = (value1.Value - value2.Value) / 16d;
                // The F2 format rounds to two decimals and uses the current culture's decimal
                // separator.
                return string.Format("{0:F2}", result);
            }

            return string.Empty;
        }

        private string ComputeInterAuralDouble(double? value1, double? value2)
        {
            if (value1.HasValue && value2.HasValue)
            {
                double result = value1.Value - value2.Value;
                // One decimal is kept. For example, 4.2 minus 3.9 is formatted as "0.3".
                return string.Format("{0:F1}", result);
            }

            return string.Empty;
        }
    }
}
