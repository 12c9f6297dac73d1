using System;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Windows.Forms;
using QuareVel.Maus.PersistenceLayer;
using QuareVel.PatientManagement.ViewModel;
using QuareVel.Properties;

namespace QuareVel.Maus.Viewer.WindowsForms
{
    /// <summary>
    /// The MAUS viewer: the raw score of each of the six subtests, coloured by the norm band of its
    /// result for the age group, and the age group; with the score and colour helpers that its
    /// reports use.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class MausTestViewer : global::AudiologyTest.Viewer.WindowsForms.TestDetailViewerBase
    {
        #region Fields

        /// <summary>The subtests, in the order of <see cref="CalculateResultScores"/>.</summary>
        private static readonly string[] SubtestNames =
        {
            PriroVel.MausTestViewer_SyllableSequences, PriroVel.MausTestViewer_WordsUnderNoiseRightEar, PriroVel.MausTestViewer_WordsUnderNoiseLeftEar,
            PriroVel.MausTestViewer_WordsUnderNoiseBothEars, PriroVel.MausTestViewer_PhonemeDiscrimination, PriroVel.MausTestViewer_PhonemeIdentification
        };

        private readonly TableLayoutPanel _table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };

        private readonly Label[] _scores = new Label[Constants.MausTotalResults];

        private readonly Label _ageReference = new Label { AutoSize = true };

        private readonly TestViewModel<MausTestInformation, IMausTestInformationContext> _viewModel;

        #endregion Fields

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MausTestViewer"/> class for the test of the view model.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        public MausTestViewer(ITestViewModel viewModel)
        {
            Contract.Requires<ArgumentNullException>(viewModel != null);
            _viewModel = viewModel as TestViewModel<MausTestInformation, IMausTestInformationContext>;
            _table.Controls.Add(new Label { Text = PriroVel.MausTestViewer_Title, AutoSize = true, Font = new Font(Font, FontStyle.Bold) }, 0, 0);
            _table.Controls.Add(new Label { Text = PriroVel.MausTestViewer_RawValue, AutoSize = true }, 1, 0);
            for (var index = 0; index < Constants.MausTotalResults; index++)
            {
                _scores[index] = new Label { Text = "-", Width = 60, TextAlign = ContentAlignment.MiddleCenter };
                _table.Controls.Add(new Label { Text = SubtestNames[index], AutoSize = true }, 0, index + 1);
                _table.Controls.Add(_scores[index], 1, index + 1);
            }

            _table.Controls.Add(new Label { Text = PriroVel.MausTestViewer_AgeGroup, AutoSize = true }, 0, Constants.MausTotalResults + 1);
            _table.Controls.Add(_ageReference, 1, Constants.MausTotalResults + 1);
            Controls.Add(_table);
            Dock = DockStyle.Fill;
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged += (sender, e) =>
                {
                    if (e != null && e.PropertyName == "TestEntity" && _viewModel.TestEntity != null)
                    {
                        UpdateTestDetails(_viewModel.TestEntity);
                    }
                };
            }
        }

        #endregion Constructors and Destructors

        #region Methods

        /// <summary>
        /// Shows the scores of the test, each in the colour of its norm band, and its age group.
        /// </summary>
        /// <param name="testInformation">The test.</param>
        private void UpdateTestDetails(MausTestInformation testInformation)
        {
            var scores = CalculateResultScores(testInformation);
            for (var index = 0; index < Constants.MausTotalResults; index++)
            {
                _scores[index].Text = scores[index].ToString();
                _scores[index].BackColor = GetResultColor(scores[index], testInformation.AgeRef ?? 0, index);
                _scores[index].ForeColor = GetForeColorFor(_scores[index].BackColor);
            }

            _ageReference.Text = new[] { QuareVel.Properties.PriroVel.Maus_AgeReference_1, QuareVel.Properties.PriroVel.Maus_AgeReference_2, QuareVel.Properties.PriroVel.Maus_AgeReference_3 }[testInformation.AgeRef ?? 0];
        }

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
