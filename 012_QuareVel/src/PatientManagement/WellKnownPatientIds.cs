using System;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// The ids of the patients that the program itself creates.
    /// </summary>
    public static class WellKnownPatientIds
    {
        /// <summary>
        /// The anonymous patient, to which tests without a patient are assigned.
        /// </summary>
        public static readonly Guid Anonymous = Signatures.PatientAnonymous;
    }
}
