using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using QuareVel.AudiologyTest;
using QuareVel.DpoaeThreshold;
using QuareVel.Properties;

namespace QuareVel.DpoaeDiagnostic
{
    /// <summary>
    /// This class provides helper methods for *d*istortion *p*roduct *o*toacoustic *e*mission.
    /// </summary>
    public static class DpoaeHelper
    {
        /// <summary>
        /// Position matters: each index matches the same position in the norm tables of
        /// GetSmurzinskyNormAreaValues.
        /// </summary>
        public static int[] NormativeDataFrequencies = new[] { 1500, 2000, 3000, 4000, 5000, 6000, 8000 };
        public static int[] DpDiagFixedFrequencies = new[] { 1000, 1500, 2000, 3000, 4000, 5000, 6000, 8000 };

        /// <summary>
        /// Called a to retrieve the corresponding values of smurzinsky defined norm area.
        /// </summary>
        /// <param name="frequency">The frequency. Only 1500, 2000, 3000, 4000, 5000, 6000 and 8000 are supported.</param>
        /// <param name="stimulusLevel">The stimulus level. Only values from 45 to 65 are supported.</param>
        /// <param name="mean">The mean value of the corrected DPOAE level at calculated norm area.</param>
        /// <param name="standardDeviation">The standard deviation value of the corrected DPOAE level at calculated norm area.</param>
        /// <returns><c>true</c> if operation is successful, <c>false</c> otherwise. A boolean return value containing <c>false</c> indicates a wrong parameters while invoking this method.</returns>
        public static bool GetSmurzinskyNormAreaValues(int frequency, int stimulusLevel, out double mean, out double standardDeviation)
        {
            mean = double.MinValue;
            standardDeviation = double.MinValue;

            // Only 45 to 65 are valid, because the norm values are interpolated between the 45 and
            // 65 tables.
            if (stimulusLevel < 45 || stimulusLevel > 65)
            {
                return false;
            }

            float[] normAreaStimulusLevel45Mean = new[] { 9.592f, 7.818f, 7.359f, 9.060f, 12.835f, 7.940f, 0.602f };
            float[] normAreaStimulusLevel45Sd = new[] { 7.180f, 7.305f, 5.675f, 6.142f, 5.217f, 6.515f, 8.006f };
            float[] normAreaStimulusLevel65Mean = new[] { 12.713f, 14.146f, 16.490f, 17.203f, 19.375f, 16.491f, 9.866f };
            float[] normAreaStimulusLevel65Sd = new[] { 7.167f, 6.971f, 5.038f, 5.388f, 4.130f, 4.758f, 7.452f };

            int index = System.Array.FindIndex(DpoaeHelper.NormativeDataFrequencies, f => f == frequency);
            if (index < 0)
            {
                return false;
            }

            // This is the weight of the 65-level table: 0 at 45 and 1 at 65; for example, a level
            // of 55 gives 0.5.
            double stimTmp = 0.05 * (stimulusLevel - 45);
            double stim45Mean = 1 - stimTmp;
            // The means are blended in linear amplitude (exp of dB times 0.05) and turned back to
            // dB; for example, at 45 this gives exactly the 45 mean. This uses the natural log, to
            // match exp.
            mean = 20 * (System.Math.Log(stim45Mean * (System.Math.Exp(normAreaStimulusLevel45Mean[index] * 0.05)) + stimTmp * (System.Math.Exp(normAreaStimulusLevel65Mean[index] * 0.05))));
            // The standard deviation is blended linearly in dB with the same weights.
            standardDeviation = stim45Mean * normAreaStimulusLevel45Sd[index] + stimTmp * normAreaStimulusLevel65Sd[index];

            return true;
        }

        /// <summary>
        /// Called to get the corrected DP value, which has to be used for any further calculations.
        /// </summary>
        /// <param name="value">The non-corrected DP value.</param>
        /// <returns>The corrected DP value.</returns>
        public static double GetCorrectedDpValue(double value)
        {
            return value - DpSingleTestResult.DpCorrectionValue;
        }

        /// <summary>
        /// Called to retrieve the corresponding F1 frequency of F2.
        /// </summary>
        /// <param name="f2">The f2.</param>
        /// <param name="ratio">The ratio.</param>
        /// <returns>f1</returns>
        public static int GetF1(double f2, double? ratio = 1.22)
        {
            Contract.Requires(ratio != null);
            // A ratio of zero returns 0 instead of dividing by zero; for example, 2000 / 1.22
            // gives 1639 after truncation.
            double? f2Value = ratio == 0 ? null : f2 / ratio;
            return f2Value.HasValue ? (int)f2Value : 0;
        }

        /// <summary>
        /// Called to get the evaluated test result.
        /// </summary>
        /// <param name="testDetailResult">The test detail result exctracted from the database.</param>
        /// <returns>
        /// Returns one of the enumerated values, e.g. pass, refer, skipped, etc.
        /// </returns>
        public static AudiologyTestResult GetAudiologyTestResult(int testDetailResult)
        {
            // Any value other than Pass or Referred counts as Empty.
            AudiologyTestResult result = AudiologyTestResult.Empty;

            switch (testDetailResult)
            {
                case (int)T1077AudiologyTestResult.Pass:
                    result = AudiologyTestResult.Pass;
                    break;
                case (int)T1077AudiologyTestResult.Referred:
                    result = AudiologyTestResult.Refer;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Called to get a loaded result image based on test result.
        /// </summary>
        /// <param name="result">The t1077 test result contained in an <see cref="T1077AudiologyTestResult" /> enumeration.</param>
        /// <returns>
        /// The image representing the test result.
        /// </returns>
        public static Image GetResultImage(T1077AudiologyTestResult result)
        {
            switch (result)
            {
                case T1077AudiologyTestResult.Pass:
                    return AppResources.TestResultPass;
                case T1077AudiologyTestResult.Referred:
                    return AppResources.TestResultRefer;
                default:
                    return AppResources.TestResultSkipped;
            }
        }

        /// <summary>
        /// This function filters the result elements from test detail object and groups the <see cref="DpSingleTestResult"/> objects by their stimulus level L2.
        /// </summary>
        /// <param name="testDetail">The verified test detail object.</param>
        /// <returns>A dictionary object holding the results ordered by frequency for each stimulus level L2.</returns>
        public static Dictionary<int, List<DpSingleTestResult>> GetSingleLevelResults(DpoaeThresholdTestInformation testDetail)
        {
            Dictionary<int, List<DpSingleTestResult>> dictionary = new Dictionary<int, List<DpSingleTestResult>>();

            if (testDetail == null || testDetail.Frequency2Elements == null)
            {
                return dictionary;
            }

            // Sorting before grouping keeps each level's list in ascending Frequency2 order.
            foreach (DpSingleTestResult str in GetDpSingleTestResultList(testDetail).OrderBy(str => str.Frequency2))
            {
                if (str == null)
                {
                    continue;
                }

                List<DpSingleTestResult> levelList;
                // The dictionary key is the L2 stimulus level; each level gets one list.
                if (!dictionary.TryGetValue(str.StimulusLevel2, out levelList))
                {
                    levelList = new List<DpSingleTestResult>();
                    dictionary.Add(str.StimulusLevel2, levelList);
                }

                levelList.Add(str);
            }

            return dictionary;
        }

        /// <summary>
        /// Gets the tested frequencies from <see cref="DpSingleTestResult"/> object and bring them in an ascending order.
        /// </summary>
        /// <param name="singleTestResultDictionary">The dictionary containing test results.</param>
        /// <returns>Array of frequencies tested in an asending order</returns>
        public static int[] GetTestedFrequencies(Dictionary<int, List<DpSingleTestResult>> singleTestResultDictionary)
        {
            if (singleTestResultDictionary == null || !singleTestResultDictionary.Keys.Any())
            {
                return new int[0];
            }

            HashSet<int> frequenciesSet = new HashSet<int>();

            foreach (var results in singleTestResultDictionary)
            {
                if (results.Value == null)
                {
                    continue;
                }

                foreach (DpSingleTestResult res in results.Value)
                {
                    frequenciesSet.Add(res.Frequency2);
                }
            }

            return frequenciesSet.OrderBy(f => f).ToArray();
        }

        /// <summary>
        /// Determines whether the specified frequencies is a dpoae fine structure.
        /// </summary>
        /// <param name="frequencies">The frequencies.</param>
        /// <param name="maxFrequency">The max frequency.</param>
        /// <returns>True if the found structure can be seen as a DPOAE fine structure.</returns>
        public static bool IsDpoaeFineStructure(int[] frequencies, out int maxFrequency)
        {
            if (frequencies == null || !frequencies.Any())
            {
                maxFrequency = 0;
                return false;
            }


            bool fineStructure = false;
            // Duplicates are removed first so that repeated frequencies cannot make the gap
            // between the first two look like zero.
            int[] orderedFrequencies = frequencies.Distinct().OrderBy(f => f).ToArray();
            maxFrequency = orderedFrequencies[orderedFrequencies.Length - 1];
            // Ten or more distinct frequencies, or a gap under 400 Hz between the two lowest,
            // count as a fine structure; for example, 1000 and 1200 qualify.
            if (orderedFrequencies.Length >= 10 || (orderedFrequencies.Length > 1 && orderedFrequencies[1] - orderedFrequencies[0] < 400))
            {
                fineStructure = true;
            }

            return fineStructure;
        }

        /// <summary>
        /// This function creates a list of <see cref="DpSingleTestResult"/> objects.
        /// </summary>
        /// <param name="testDetail">The verified test detail object.</param>
        /// <returns>Returns a list of <see cref="DpSingleTestResult"/> objects</returns>
        public static List<DpSingleTestResult> GetDpSingleTestResultList(DpoaeThresholdTestInformation testDetail)
        {
            List<DpSingleTestResult> list = new List<DpSingleTestResult>();

            int[] freq2 = testDetail.Frequency2Elements;
            int[] l2 = testDetail.Frequency2NominalLevelElements;
            int[] l1 = testDetail.Frequency1NominalLevelElements;
            int[] eval = testDetail.SingleResultElements;
            double[] dp = testDetail.CorrectedDpoaeElements;
            double[] noise = testDetail.CorrectedNoiseElements;

            // L1 is optional, and its entries default to 0; all the other arrays are required.
            if (freq2 == null || l2 == null || eval == null || dp == null || noise == null)
            {
                return list;
            }

            // All arrays must be the same length, otherwise indices would not line up; on a
            // mismatch the result is empty rather than an exception.
            if (((freq2.Length != l2.Length) || (l1 != null && freq2.Length != l1.Length) || (freq2.Length != eval.Length) || (freq2.Length != dp.Length) || (freq2.Length != noise.Length)))
            {
                return list;
            }

            for (int i = 0; i < freq2.Length; i++)
            {
                //invalid values; possibly empty value to complete count of sweep window?
                if (freq2[i] == 0 || l2[i] == 0 || l2[i] > 1000 || double.IsInfinity(dp[i]) || double.IsInfinity(noise[i]) || double.IsNaN(dp[i]) ||  double.IsNaN(noise[i]))
                {
                    continue;
                }

                DpSingleTestResult newRes = new DpSingleTestResult
                                                {
                                                    StimulusLevel2 = l2[i],
                                                    StimulusLevel1 = (l1 == null ? 0 : l1[i]),
                                                    Frequency2 = freq2[i],
                                                    Frequency1 = DpoaeHelper.GetF1(freq2[i], 1.22),
                                                    Dpoae = dp[i],
                                                    Noise = noise[i],
                                                    TestResult = eval[i]
                                                };
                newRes.ResultImage = DpoaeHelper.GetResultImage(newRes.ETestResult);

                list.Add(newRes);
            }

            return list;
        }
    }
}
