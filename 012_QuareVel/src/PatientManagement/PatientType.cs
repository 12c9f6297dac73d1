namespace QuareVel.PatientManagement
{
    /// <summary>
    /// Where the patient data is managed.
    ///</summary>
    public enum PatientType : short
    {
        /// <summary>
        /// ManagedLocally is 0 and therefore the default for a new value.
        /// </summary>
        ManagedLocally = 0,
        ManagedByTrackingSystem = 1
    }
}
