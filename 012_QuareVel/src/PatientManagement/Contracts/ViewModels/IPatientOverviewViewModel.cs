using System.Collections.ObjectModel;
using System.Windows.Input;

namespace QuareVel.PatientManagement.Contracts.ViewModels
{
    /// <summary>
    /// Present an overview of the a related data of a patient like anamnesis, social information, insurance information or important persons.
    /// </summary>
    public interface IPatientOverviewViewModel
    {
        #region properties
        /// <summary>
        /// Gets the active patient.
        /// </summary>
        /// <value>The patient.</value>
        Patient Patient { get; }

        /// <summary>
        /// Gets or sets the important contacts.
        /// </summary>
        /// <value> Important contacts. </value>
        ObservableCollection<PatientContactAssociation> ImportantContactAssociations { get; }
        #endregion

        #region commands
        /// <summary>
        /// Gets or sets the save command.
        /// Store the patient in the database.
        /// </summary>
        /// <value>The save command.</value>
        ICommand SaveCommand { get; }
        #endregion
    }
}
