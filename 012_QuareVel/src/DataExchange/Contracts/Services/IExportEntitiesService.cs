using System.Threading;

namespace QuareVel.DataExchange.Contracts.Services
{
    /// <summary>
    /// Export an selection of entities to a file.
    /// </summary>
    public interface IExportEntitiesService
    {
        /// <summary>
        /// Receives the token source rather than a token, so the callee is able to request
        /// cancellation as well.
        /// </summary>
        void ExportSelectedEntities(string filename, 
            DataExchangeSourceSelector dataExchangeSourceSelector,
            CancellationTokenSource cancellationTokenSource);
    }
}
