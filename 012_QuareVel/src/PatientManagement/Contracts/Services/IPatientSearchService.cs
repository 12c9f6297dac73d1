using System.Collections.ObjectModel;
using System.Threading.Tasks;
using QuareVel.PatientManagement;

namespace QuareVel.PatientManagement.Contracts.Services
{
    /// <summary>
    /// Search for the a collection of Patients.
    /// </summary>
    public interface IPatientSearchService
    {
        /// <summary>
        /// Searches for all available Patients and all common fields of the Patients and all other use cases.
        /// </summary>
        /// <param name="searchTerm">The search term.</param>
        /// <returns>A task which contains a collection of patient in a observable collection with the result data.</returns>
        Task<ObservableCollection<Patient>> GetByCommonFieldsAsync(string searchTerm);
    }
}
