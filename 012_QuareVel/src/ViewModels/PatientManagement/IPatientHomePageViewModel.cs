/*
 * Exposes the patient home page's work items as an observable collection, which notifies bound
 * views of changes.
 */
using System.Collections.ObjectModel;
using QuareVel.Tracking;

namespace QuareVel.ViewModels.PatientManagement
{
    public interface IPatientHomePageViewModel
    {
        ObservableCollection<WorkItem> WorkItems { get; }
    }
}
