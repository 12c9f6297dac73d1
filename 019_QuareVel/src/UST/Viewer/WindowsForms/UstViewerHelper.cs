/*
 * Turns speech audiometry results into display text: level and threshold strings with a dB unit,
 * and the best score of a fixed-level test with its level. SetThresholdText subtracts a
 * test-specific 50% reference level from the stored threshold, then rounds and formats the result
 * through GetThresholdText and GetLevelTextWithDb. Level -100 acts as a no-value marker
 * throughout. It is shown as "--" and skipped when scores are collected. The tables and label
 * strings are public static fields that the class reads but never changes.
 */
using System;
using System.Linq;
using QuareVel.Ust;
using QuareVel.Properties;

namespace QuareVel.UST.Viewer.WindowsForms
{
    static class UstViewerHelper
    {
        /// <summary>
        /// Returns a calculated and formatted threshold text (rounded dB).
        /// </summary>
        public static string GetThresholdText(double threshold)
        {
            // Rounds half away from zero before the int cast, so 11.5 gives 12 and -10.5 gives
            // -11; a threshold of exactly -100 stays -100 and prints as "--".
            return GetLevelTextWithDb((int?)Math.Round(threshold, MidpointRounding.AwayFromZero));
        }

        /// <summary>
        /// Index-aligned with FreiburgerZahlenDb and FreiburgerWorteDb, 11 entries each, so entry i
        /// of a dB table belongs to percentage i here.
        /// </summary>
        public static double[] FreiburgerPc =   new double[] { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };
        public static double[] FreiburgerZahlenDb = new double[] { 12, 13.7, 15.0, 16.3, 17.5, 18.4, 20.1, 21.5, 23.2, 25.3, 28.3 };
        public static double[] FreiburgerWorteDb = new double[] { 17.1, 19.5, 22.1, 24.3, 26.7, 29.3, 32.3, 35.7, 39.2, 43, 47.3 };
        /// <summary>
        /// Same value as the 50% entry of FreiburgerZahlenDb; SetThresholdText subtracts it from
        /// Freiburger thresholds.
        /// </summary>
        public static double FreiburgerZahlen50 = 18.4;

        public static string ustFbgTestName = "Sprachaudiometrie";
        public static string ustFbgHeader = "Freiburger Sprachtest";
        public static string ustFbgLevel = "Sprachschallpegel [dB]";
        public static string ustFbgSnr = "SNR [dB]";
        public static string ustFbgScore = "Sprachverstehen [%]";
        public static string ustFbgThresh = "HV Zahlen: ";
        public static string ustFbgMaxScore = "Max. Verst.: ";
        public static string ustFbgDbOpt = "dB opt.: ";

        /// <summary>
        /// The quiet and noise tables below pair dB with percentage by index, 12 entries each;
        /// NvaQuiet50 and NvaNoise50 are the offsets SetThresholdText subtracts for NVA tests.
        /// </summary>
        public static double[] NvaListQuietDb =   new double[] { 9.5, 13.5, 17.5, 19.5, 21.5, 25.5, 29.5, 33.5, 37.5, 41.5, 45.5, 49.5 };
        public static double[] NvaListQuietPc =   new double[] { 0.6, 2.7, 10.5, 18.7, 25.5, 49.6, 66, 82.7, 90.1, 95.5, 97, 98.2 };
        public static double[] NvaListNoiseDb = new double[] { -21, -17, -13, -11, -9, -7, -5, -1, 3, 7, 11, 15 };
        public static double[] NvaListNoisePc = new double[] { 0.8, 5.2, 27.4, 47.4, 58.7, 68.5, 77.8, 86.7, 93.9, 95.9, 98.2, 98.7 };
        public static double NvaQuiet50 = 25.7;
        public static double NvaNoise50 = -10.1;

        public static string ustNvaTestName = "Spraakaudiometrie";
        public static string ustNvaHeader = "NVA woordenlijsten";
        public static string ustNvaLevel = "Audiometerstand (dB)";
        public static string ustNvaSnr = "Signaal/Ruis verhouding (dB)";
        public static string ustNvaScore = "foneemscore (%)";
        public static string ustNvaThresh = "50% shift: ";
        public static string ustNvaMaxScore = "Maximum: ";
        public static string ustNvaDbOpt = "Optimum: ";

        /// <summary>
        /// Returns a formatted level text with unit.
        /// </summary>
        /// <param name="level">If <see cref="Nullable"/>.HasValue is false, an empty string is returned.</param>
        public static string GetLevelTextWithDb(int? level)
        {
            return level.HasValue ? GetFormattedLevelText(PathTestResources.Common_Unit_Format, level.Value) : string.Empty;
        }

        /// <summary>
        /// Returns a formatted level text.
        /// </summary>
        public static string GetLevelText(int level)
        {
            return GetFormattedLevelText("{0}", level);
        }

        /// <summary>
        /// Returns a formatted level text.
        /// </summary>
        private static string GetFormattedLevelText(string format, int level)
        {
            // The format receives the level as {0} and the dB unit text as {1}; the plain "{0}"
            // format used by GetLevelText simply ignores the unit.
            return (level == -100) ? "--" : string.Format(format, level, PathTestResources.Common_db);
        }

        public static bool isFreiburger(string testName)
        {
            // Culture-sensitive and case-sensitive, so only a name equal to "Freibg" matches.
            return (string.Compare("Freibg", testName) == 0);
        }

        public static string SetThresholdText(UstTestInformation ti)
        {
            double thresholdVal = ti.FixedLevelModeThreshold;
            // The -100 marker is returned unshifted so it still prints as "--" instead of becoming
            // a shifted number.
            if (ti.FixedLevelModeThreshold == -100d)
            {
                return UstViewerHelper.GetThresholdText(thresholdVal);
            }
            else if (ti.TestCategory == (int)UstTestInformation.SpeechTestCategories.ust_dutch_nva_test) // NVA List Type choosed
            {
                // With ipsilateral masking the threshold is an SNR and uses the noise reference: 5
                // - (-10.1) = 15.1, shown as "15 dB".
                if (ti.MaskingMode == (int)UstTestInformation.MaskingModeEnum.maskIpsi)
                    thresholdVal = thresholdVal - UstViewerHelper.NvaNoise50;
                else
                    thresholdVal = thresholdVal - UstViewerHelper.NvaQuiet50;
            }
            else if (UstViewerHelper.isFreiburger(ti.TestName))
            {
                // For example 30 - 18.4 = 11.6, shown as "12 dB"; a test that is neither NVA nor
                // Freiburger is shown unshifted.
                thresholdVal = thresholdVal - UstViewerHelper.FreiburgerZahlen50;
            }
            return UstViewerHelper.GetThresholdText(thresholdVal);
        }

        public static void GetMaxScore(UstTestInformation ti, out string maxVal, out string maxLev)
        {// find the maximum score and format it together with its level
            double[] arrScorePercent = new double[ti.FixedLevelModeNrCorrectItemsList.Length];
            double[] arrScore = new double[ti.FixedLevelModeNrCorrectItemsList.Length];
            int arrCount = 0;
            // Loops over the length of the correct-items list and indexes the total, speech and
            // noise lists with the same i.
            for (int i = 0; i < ti.FixedLevelModeNrCorrectItemsList.Length; i++)
            {
                // Entries with no items or a -100 speech level are skipped, so their slots at the
                // end of both arrays stay 0.
                if ((ti.FixedLevelModeNrTotalItemsList[i] > 0) && (ti.FixedLevelModeSpeechLevelList[i] > -100))
                {
                    arrScorePercent[arrCount] = 100 * ti.FixedLevelModeNrCorrectItemsList[i] / ti.FixedLevelModeNrTotalItemsList[i];
                    if (ti.MaskingMode == (int)UstTestInformation.MaskingModeEnum.maskIpsi) // SNR
                        arrScore[arrCount] = (ti.FixedLevelModeSpeechLevelList[i] - ti.FixedLevelModeNoiseLevelList[i]);
                    else
                        arrScore[arrCount] = ti.FixedLevelModeSpeechLevelList[i];
                    arrCount++;
                }
            }

            // Max covers the whole array, zero tail included, and throws on an empty list; if
            // every entry was skipped, both outputs read 0.
            double max = arrScorePercent.Max();
            // IndexOf returns the first match, so when scores tie, the earliest qualifying level
            // is reported.
            int indmax = arrScorePercent.ToList().IndexOf(max);
            double score = arrScore[indmax];

            // Both values are printed with no decimals.
            maxVal = string.Format("{0:0} %", max);
            maxLev = string.Format("{0:0} dB", score);
        }
    }
}
