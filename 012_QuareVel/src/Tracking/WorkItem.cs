namespace QuareVel.Tracking
{
    /// <summary>
    /// A work item of the patient home page (<see cref="ViewModels.PatientManagement.IPatientHomePageViewModel.WorkItems"/>);
    /// the parts read none of its members.
    /// </summary>
    public class WorkItem
    {
    }
}
