using System;
using QuareVel.PatientManagement;

namespace QuareVel.PatientManagement.Contracts.Services
{
    /// <summary>
    /// Contract for the patient storing service.
    /// </summary>
    public interface IPatientStoreService
    {
        /// <summary>
        /// Load reads a single patient by Guid, and Store writes one patient object.
        /// </summary>
        Patient Load(Guid patientId);

        void Store(Patient patient);
    }
}
