using QuareVel.PatientManagement;
using System.Collections.Generic;

namespace QuareVel.SystemConfiguration.Services.Contracts
{
    /// <summary>
    /// Represents a service wich can provide a print file name pattern for report jobs
    /// </summary>
    public interface IProvidePrintFileNamePatternService
    {
        /// <summary>
        /// Returns only the pattern; turning it into a concrete name for a patient is the job of
        /// IProvidePrintFileNameService.
        /// </summary>
        string GetPattern();
    }

    /// <summary>
    /// Represents a service wich can provide a valid file name for report jobs
    /// </summary>
    public interface IProvidePrintFileNameService
    {
        /// <summary>
        /// The name may depend on the patient and on any of the given tests, so callers should pass
        /// the tests that the report covers.
        /// </summary>
        string GetFileName(Patient patient, IEnumerable<AudiologyTestInformation> audiologyTests);
    }
}
