using System;

namespace QuareVel.TeoaeDiagnostic
{
    /// <summary>
    /// Class for extension methods on type TeoaeDiagnosticTestInformation
    /// </summary>
    public static class TeoaeDiagnosticTestInformationExtensions
    {
        /// <summary>
        /// Computes the sound pressure level.
        /// </summary>
        /// <param name="testInformation">The test information.</param>
        /// <returns>The stimulus level in dB SPL.</returns>
        public static int StimulusLevelSpl(this TeoaeDiagnosticTestInformation testInformation)
        {
            if (!testInformation.StimulusLevel.HasValue)
            {
                // A missing level is reported at the 85 cap.
                return 85;
            }


            // Stored level plus 25, limited to 85: for example 50 gives 75, and 70 gives 85
            // instead of 95.
            return Math.Min(testInformation.StimulusLevel.Value + 25, 85);

        }
    }
}
