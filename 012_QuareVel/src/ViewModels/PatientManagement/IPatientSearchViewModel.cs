/*
 * Defines a patient search view model: text that can be read and set, commands to search, to reset
 * and to show a patient overview, and the results as an observable collection.
 */
using System.Windows.Input;
using System.Collections.ObjectModel;
using QuareVel.PatientManagement;

namespace QuareVel.ViewModels.PatientManagement
{
    public interface IPatientSearchViewModel
    {
        // Properties
        ObservableCollection<Patient> SearchResults { get; }

        string SearchText {get; set; }

        ICommand SearchCommand { get; }

        ICommand ResetSearchCommand { get; }

        ICommand ShowPatientOverviewCommand { get; }
    }
}
