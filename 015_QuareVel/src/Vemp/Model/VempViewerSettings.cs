/*
 * Carries the VEMP viewer's settings as plain get/set properties with no logic, defaults or
 * validation; every array, dictionary and nullable property stays null until a caller assigns it,
 * so readers must check before indexing.
 */
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using QuareVel.AudiologyTest;

namespace QuareVel.Vemp.Model
{
    public class VempViewerSettings
    {
        /// <summary>
        /// Nullable, so null stands for no ear being set.
        /// </summary>
        public DeviceEarCode? Ear { get; set; }

        public int[] StimulusLevels { get; set; }

        public int[] StimulusFrequencies { get; set; }

        public int InterStimulusInterval { get; set; }

        public int NumberOfTraces { get; set; }

		public int ScalingFactor { get; set; }

        public bool IsEmgScalingActivated { get; set; }

        public bool IsFrequencyModeActivated { get; set; }

        public bool IsNormAreaP1 { get; set; }

        public bool IsNormAreaN1 { get; set; }

        /// <summary>
        /// Nothing here fixes the length of these range arrays; callers must agree on it.
        /// </summary>
        public double[] NormAreaP1Range { get; set; }
        public double[] NormAreaN1Range { get; set; }

        public int VempTraceSortOption { get; set; }
        public byte[] VempTracesToShow { get; set; }

        public int HighlightedVempTraceNumber { get; set; }

        public double? InterAuralPeakToPeakAmplitude { get; set; }
        public double?[] InterAuralPeaks { get; set; }

        public byte[] VempTracesYPositions { get; set; }

        public int[] MinMaxLevels { get; set; }
        public int[] MinMaxFrequencies { get; set; }

        public double? AmplitudeYMax { get; set; }

        public Dictionary<int, int> VempTraceStyles { get; set; }
        public Dictionary<int, string> VempTraceLabels { get; set; }

        /// <summary>
        /// Jagged arrays, so inner arrays may differ in length and any of them may be null.
        /// </summary>
        public int[][] VempTracePeaks { get; set; }
        public double?[] VempTracePeakToPeakAmplitude { get; set; }

        public int[][] VempTraceFlags { get; set; }
    }
}
