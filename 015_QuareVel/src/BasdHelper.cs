/*
 * Turns a BASD test record into display strings, with "--" wherever a value is absent.
 * PrepareResult reads the test mode first because the mode decides everything after it. The four
 * modes Dt, Dl, Df and DSam also fill frequency, trials and reversals, and show their threshold
 * with one decimal and a unit that depends on the mode. Every other mode gets a trial-style result
 * instead. Each value that carries a unit is formatted through GlobalTestHelper.FormatUnit.
 */
using System;
using QuareVel.AudiologyTest;
using QuareVel.Basd;
using QuareVel.Properties;
using QuareVel.UserInterface.Formatter;
using System.Diagnostics.Contracts;

namespace QuareVel
{
    public static class BasdHelper
    {
        #region Nested Types

        /// <summary>
        /// Holds only preformatted strings. PrepareResult can leave Frequency, Trials and Reversals
        /// null, so consumers must handle null as well as "--".
        /// </summary>
        public class BasdResult
        {
            #region Properties

            public string TestMode { get; set; }
            public string Level { get; set; }
            public string Frequency { get; set; }
            public string Result { get; set; }
            public string Trials { get; set; }
            public string Presentation { get; set; }
            public string Reversals { get; set; }


            #endregion
        }

        #endregion
        #region Methods
        public static BasdResult PrepareResult(BasdTestInformation testInformation)
        {
            Contract.Requires<ArgumentNullException>(testInformation != null);

            BasdResult basdResult = new BasdResult();

            LippTestMode? lippTestMode = testInformation.ETestMode;
            basdResult.TestMode = EnumFormatter.Format(lippTestMode) ?? "--";

            LippPresentationMode? presentationMode = testInformation.EPresentationMode;
            basdResult.Presentation = EnumFormatter.Format(presentationMode) ?? "--";

            int? level = testInformation.TestLevel;
            basdResult.Level = GlobalTestHelper.FormatUnit(level, PathTestResources.Common_db, "--");

            // A null mode falls to the default case. The flag also decides the Trials, Reversals
            // and Result formats below.
            bool needsFrequency;
            switch (lippTestMode)
            {
                case LippTestMode.Dt:
                case LippTestMode.Dl:
                case LippTestMode.Df:
                case LippTestMode.DSam:
                    needsFrequency = true;
                    break;
                default:
                    needsFrequency = false;
                    break;
            }

            // Read outside the branch because the trial-style result below also uses it.
            int? trials = testInformation.Trials;

            if (needsFrequency)
            {
                int? frequency = testInformation.TestFrequency;
                basdResult.Frequency = GlobalTestHelper.FormatUnit(frequency, PathTestResources.Common_Abrevation_Hertz, "--");
                basdResult.Trials = trials == null ? "--" : Convert.ToString(trials);
                int? reversals = testInformation.Reversals;
                // A null or zero reversal count leaves Reversals null rather than "--".
                if ((reversals ?? 0) > 0)
                {
                    basdResult.Reversals = Convert.ToString(reversals);
                }
            }

            double? threshold = testInformation.Threshold;

            string result;
            // A value at or below -1000 counts as missing, so a threshold of -1000.0 shows as
            // "--".
            if (threshold == null || threshold <= -1000d)
            {
                result = "--";
            }
            else if (!needsFrequency)
            {
                // The cast truncates toward zero, so a threshold of 7.9 shows as 7. A null trials
                // value is formatted as an empty string.
                result = string.Format(PathTestResources.BasdTestInformation_TrialResult, (int)threshold.Value, trials);
            }
            else
            {
                // The needsFrequency check guarantees that one of the cases below matches, so unit
                // does not stay null here.
                string unit = null;
                switch (lippTestMode)
                {
                    case LippTestMode.Dt:
                        unit = PathTestResources.Common_millisec;
                        break;
                    case LippTestMode.Dl:
                        unit = PathTestResources.Common_db;
                        break;
                    case LippTestMode.Df:
                    case LippTestMode.DSam:
                        unit = PathTestResources.Common_Abrevation_Hertz;
                        break;
                }

                // F1 keeps one decimal, so 12.36 in Dt mode becomes "12.4" followed by the
                // millisecond unit. No nullDefault is needed because the formatted string is never
                // null.
                result = GlobalTestHelper.FormatUnit(string.Format("{0:F1}", threshold), unit);
            }

            basdResult.Result = result;

            return basdResult;
        }
        #endregion
    }
}
