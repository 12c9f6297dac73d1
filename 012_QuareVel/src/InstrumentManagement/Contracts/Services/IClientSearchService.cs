using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace QuareVel.InstrumentManagement.Contracts.Services
{
    /// <summary>
    /// Search for the an instrument.
    /// </summary>
    public interface IClientSearchService
    {
        /// <summary>
        /// Searches for clients by their common fields. 
        /// </summary>
        /// <param name="searchTerm">The search term.</param>
        /// <param name="manufacturerId">The optional manufacturer id.</param>
        /// <returns>A task which contains an observable collection of clients with the result data.</returns>
        Task<ObservableCollection<IClient>> GetByCommonFieldsAsync(string searchTerm, int? manufacturerId = null);
    }
}
