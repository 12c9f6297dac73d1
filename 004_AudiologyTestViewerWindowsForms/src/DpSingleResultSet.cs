/*
 * Groups DP test measurements into one DpStimulusData bucket per stimulus level.
 * CreateDpStimulusData reads parallel arrays that share an index. A first pass creates an empty
 * bucket for each distinct level at a nonzero frequency. A second pass builds a DpSingleTestResult
 * for each usable index and appends it to its level's bucket. Series and Annotations start empty
 * and are not filled here.
 */
using System.Collections.Generic;
using QuareVel.DpoaeDiagnostic;

namespace AudiologyTest.Viewer.WindowsForms {
    public class DpStimulusData {
        public List<DpSingleTestResult> SingleTestResults { get; private set; }

        public List<System.Windows.Forms.DataVisualization.Charting.Series> Series { get; private set; }
        public List<System.Windows.Forms.DataVisualization.Charting.Annotation> Annotations { get; private set; }

        public DpStimulusData() {
            SingleTestResults = new List<DpSingleTestResult>();
            Series = new List<System.Windows.Forms.DataVisualization.Charting.Series>();
            Annotations = new List<System.Windows.Forms.DataVisualization.Charting.Annotation>();
        }
    }

    public static class DpSingleResultSet {
        /// <summary>
        /// The other arrays must be at least as long as the arrays driving each loop (levels for
        /// the first loop, frequencies for the second), or an IndexOutOfRangeException escapes to
        /// the caller.
        /// </summary>
        public static Dictionary<int, DpStimulusData> CreateDpStimulusData(int[] frequencies, int[] levels, double[] responseLevels, double[] noiseLevels, int[] singleResults) {
            var stimulusLevelDictionary = new Dictionary<int, DpStimulusData>();

            try {
                for (var stimIndex = 0; stimIndex < levels.Length; stimIndex++) {
                    // A zero frequency marks a slot that gets no bucket, and a repeated level
                    // reuses the existing key.
                    if (frequencies[stimIndex] != 0) {
                        if (!stimulusLevelDictionary.ContainsKey(levels[stimIndex])) {
                            stimulusLevelDictionary.Add(levels[stimIndex], new DpStimulusData());
                        }
                    }
                }

                for (var stimIndex = 0; stimIndex < frequencies.Length; stimIndex++) {
                    // Indexes with a NaN or infinite response or noise are dropped, so a bucket
                    // can stay empty. For example, levels {65, 65, 55} with frequencies {2000,
                    // 4000, 0} give one key, 65, holding two results.
                    if ((frequencies[stimIndex] != 0) &&
                        !double.IsInfinity(responseLevels[stimIndex]) &&
                        !double.IsNaN(responseLevels[stimIndex]) &&
                        !double.IsInfinity(noiseLevels[stimIndex]) &&
                        !double.IsNaN(noiseLevels[stimIndex])) {
                        var sr = new DpSingleTestResult {
                            Frequency2 = frequencies[stimIndex],
                            StimulusLevel2 = levels[stimIndex],
                            Dpoae = responseLevels[stimIndex] - DpSingleTestResult.DpCorrectionValue,
                            Noise = noiseLevels[stimIndex] - DpSingleTestResult.DpCorrectionValue,
                            TestResult = singleResults[stimIndex]
                        };

                        DpStimulusData sd;
                        if (stimulusLevelDictionary.TryGetValue(sr.StimulusLevel2, out sd)) {
                            if (sd != null) {
                                sd.SingleTestResults.Add(sr);
                            }
                        }
                    }
                }
            } catch (System.Exception) {
                // Rethrows unchanged, so callers see the original exception and stack trace.
                throw;
            }
            return (stimulusLevelDictionary);
        }
    }
}
