using System.Drawing;

namespace QuareVel.Maus.Viewer.WindowsForms
{
    /// <summary>
    /// The score and colour helpers of the MAUS viewer that its reports use.
    /// </summary>
    public static class MausTestViewer
    {
        #region Methods

        /// <summary>
        /// The raw scores of the six subtests, in the order of their result codes: syllable sequences, words under
        /// noise right, left and both ears, phoneme discrimination, phoneme identification.
        /// </summary>
        /// <param name="testInformation">The test.</param>
        /// <returns><see cref="Constants.MausTotalResults"/> scores.</returns>
        public static int[] CalculateResultScores(MausTestInformation testInformation)
        {
            return new[]
            {
                testInformation.SyllableSequences,
                testInformation.WordsUnderNoiseRightRawValue,
                testInformation.WordsUnderNoiseLeftRawValue,
                testInformation.WordsUnderNoiseRawValue,
                testInformation.PhonemeDiscrimination,
                testInformation.PhonemeIdentification
            };
        }

        /// <summary>
        /// The colour of the norm band that a score falls into for the age group.
        /// </summary>
        /// <param name="score">The raw score.</param>
        /// <param name="ageRef">The age group (0 to 2).</param>
        /// <param name="index">The subtest, the score's index in <see cref="CalculateResultScores"/>.</param>
        /// <returns>The entry of <see cref="Constants.ResultColors"/> for the score's result code (0 to 4).</returns>
        public static Color GetResultColor(int score, int ageRef, int index)
        {
            return Constants.ResultColors[MausRawDataHelper.GetResultCode(score, ageRef, index)];
        }

        /// <summary>
        /// A text colour that reads on the background: black on light colours, white on dark ones.
        /// </summary>
        /// <param name="backColor">The background colour.</param>
        /// <returns>Black or white.</returns>
        public static Color GetForeColorFor(Color backColor)
        {
            return (backColor.R * 299) + (backColor.G * 587) + (backColor.B * 114) >= 128000 ? Color.Black : Color.White;
        }

        #endregion
    }
}
