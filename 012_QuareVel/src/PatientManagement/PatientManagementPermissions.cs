using System;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// Fixed identifiers for the patient and test permissions. A permission is known only by its
    /// Guid; ModifyTests is added to existing databases by the database updater.
    /// </summary>
    public static class PatientManagementPermissions
    {
        /// <summary>
        /// View patients and their tests
        /// </summary>
        public static readonly Guid ViewPatients = new Guid("7A147B81-3B0F-4F63-979D-919C7397FF02");

        /// <summary>
        /// Add and edit patients
        /// </summary>
        public static readonly Guid AddAndEditPatients = new Guid("0F9371DD-43C3-4ABE-B325-317489C954D1");

        /// <summary>
        /// Delete patients
        /// </summary>
        public static readonly Guid DeletePatients = new Guid("E08AF7CA-CE3D-4D78-B9D6-E08E58FCBC66");

        /// <summary>
        /// Modify tests: comments, markers, deleting and moving tests
        /// </summary>
        public static readonly Guid ModifyTests = new Guid("259D6877-2A9C-4BC9-9CBE-A665C56C0304");
    }
}
