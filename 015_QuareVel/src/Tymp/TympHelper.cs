namespace QuareVel.Tymp
{
    /// <summary>
    /// Helper.
    /// </summary>
    public static class TympHelper
    {
        /// <summary>
        /// is state of test valid and correct?.
        /// </summary>
        /// <returns><c>true</c> if is status set the specified testInformation bit; otherwise, <c>false</c>.</returns>
        /// <param name="testInformation">Test information.</param>
        /// <param name="bit">Bit.</param>
        public static bool isStatusSet (TympTestInformation testInformation, TympStateType bit)
        {
            // A null test has no flags set, so GetTympType and the other callers treat it as
            // having no valid peak.
            if (testInformation == null)
            {
                return false;
            }
            return (testInformation.ValidTympState & (int)bit) != 0;
        }

        /// <summary>
        /// provide precise reason why is state of test not valid 
        /// </summary>
        /// <returns>The within range.</returns>
        /// <param name="rangeLowEnd">Range low end.</param>
        /// <param name="rangeHighEnd">Range high end.</param>
        /// <param name="value">Value.</param>
        public static int IsWithinRange (double rangeLowEnd, double rangeHighEnd, double value)
		{
            // The result is 1 above the range, -1 below it, and 0 inside it, with both bounds
            // inclusive. For example, IsWithinRange(0.4, 2, 2) returns 0.
            if (value > rangeHighEnd)
            {
                return 1;
            }
            if (value < rangeLowEnd)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// get tympanometry type
        /// </summary>
        /// <returns>The tymp type.</returns>
        /// <param name="testInformation">Test information.</param>
        public static string GetTympType (TympTestInformation testInformation)
		{
            string signal = string.Empty;
            // If any of the three measurements is missing, the result is an empty string and no
            // type is assigned.
            if (!testInformation.ECV.HasValue ||
                !testInformation.Peakml.HasValue ||
                !testInformation.PeakdaPa.HasValue)
            {
                return signal;
            }
            // first check static component!
            if (IsWithinRange (TYMP_ECV_NORM_MIN, TYMP_ECV_NORM_MAX, testInformation.ECV.Value) == 0)
            {
                if (isStatusSet (testInformation, TympStateType.PeakValid))
                {
                    int tmp;
                    tmp = IsWithinRange (TYMP_NORM_DAPA_MIN, TYMP_NORM_DAPA_MAX, testInformation.PeakdaPa.Value);

                    // peak precedes or never comes
                    if (tmp == -1)
                    {
                        // A peak pressure below -100 daPa is classified as type C.
                        signal = "C";
                    }
                    // peak within norm
                    else if (tmp == 0)
                    {
                        // When the pressure is within the norm, the compliance alone decides the
                        // type. For example, 0.2 ml gives "As", 1.0 ml gives "A", and 2.5 ml gives
                        // "Ad".
                        tmp = IsWithinRange (TYMP_NORM_ML_MIN, TYMP_NORM_ML_MAX, testInformation.Peakml.Value);
                        switch (tmp)
                        {
                            // in norm
                            case 0:
                                signal = "A";
                                break;
                            // Pressure is OK but compliance is too low
                            case -1:
                                signal = "As";
                                break;
                            // Pressure is OK but compliance is too high
                            case 1:
                                signal = "Ad";
                                break;
                            default:
                                break;
                        }
                    }
                    // peak comes to late
                    else
                    {
                        // A peak pressure above 50 daPa yields no type.
                        signal = string.Empty;
                    }
                }
                else
                {
                    // If there is no valid peak flag, the result is type B, even though the peak
                    // values are present.
                    signal = "B";
                } //end isTympState
            }
            else
            {
                signal = "ECV?";
            }
            return signal;
        }

        /// <summary>
        /// The tymp ECV norm minimum.
        /// </summary>
        public const double TYMP_ECV_NORM_MIN = 0.4;

        /// <summary>
        /// The tymp ECV norm max.
        /// </summary>
        public const double TYMP_ECV_NORM_MAX = 2;

        /// <summary>
        /// The TYMP norm dapa minimum.
        /// </summary>
        public const double TYMP_NORM_DAPA_MIN = -100;

        /// <summary>
        /// The TYMP norm dapa max.
        /// </summary>
        public const double TYMP_NORM_DAPA_MAX = 50;

        /// <summary>
        /// The TYMP norm ml min.
        /// </summary>
        public const double TYMP_NORM_ML_MIN = 0.3;

        /// <summary>
        /// The TYMP norm ml max.
        /// </summary>
        public const double TYMP_NORM_ML_MAX = 2;
    }
}
