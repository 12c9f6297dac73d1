using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using QuareVel.AudiologyTest;

namespace QuareVel.PatientManagement.ViewModel
{
    /// <summary>
    /// View model that support the badic test functionality.
    /// </summary>
    public interface ITestViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Returns the entity of the current test. According to LoadTestCommand, the next test in
        /// the sequence is loaded only after the prior test has been validated and stored, so calls
        /// made before and after that command can return different entities.
        /// </summary>
        ITestInformation GetCurrentTestEntity();

        #region properties

        /// <summary>
        /// Gets the predefined comments.
        /// </summary>
        /// <value>The predefined comments.</value>
        ObservableCollection<PredefinedComment> PredefinedComments { get; }

        #endregion


        #region commands

        /// <summary>
        /// Gets or sets the load test command.
        /// this command is initiated if the prior test has been validated and stored in database to load the next test in the sequence.
        /// </summary>
        /// <value>The load test command.</value>
        ICommand LoadTestCommand { get; }

        /// <summary>
        /// Gets or sets the load predefined comments command.
        /// </summary>
        /// <value>The load predefined comments command.</value>
        ICommand LoadPredefinedCommentsCommand { get; }

        /// <summary>
        /// Gets or sets the add comment command.
        /// </summary>
        /// <value>The add comment command.</value>
        ICommand AddCommentCommand { get; }
        #endregion
    }
}
