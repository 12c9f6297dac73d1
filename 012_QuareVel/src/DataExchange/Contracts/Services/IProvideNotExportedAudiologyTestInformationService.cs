using System;
using System.Collections.Generic;

namespace QuareVel.DataExchange.Contracts.Services
{
    /// <summary>
    /// Provide the <see cref="Guid"/> ids of all <see cref="AudiologyTestInformation"/> 
    /// that were not successfully transmitted to the data exchange target store based on the given list of ids.
    /// </summary>
    public interface IProvideNotExportedAudiologyTestInformationService
    {
        /// <summary>
        /// The result is a HashSet, so each test id appears at most once, even when the input ids
        /// repeat.
        /// </summary>
        HashSet<Guid> Get(IEnumerable<Guid> patientIds, Guid dataExchangeSignature);
    }
}
