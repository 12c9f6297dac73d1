using System;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// Each Guid identifies one permission of the patient and test management. Changing a value
    /// turns it into a different permission for anything that refers to the old one.
    /// </summary>
    public static class PatientManagementPermissions
    {
        public static readonly Guid ViewPatients = new Guid("A4212D3E-3595-43C7-ACE0-CD8DAB44BE70");
        public static readonly Guid AddAndEditPatients = new Guid("F13515FB-0046-4185-8F3F-28894858277E");
        public static readonly Guid DeletePatients = new Guid("8A9AEC5B-8F00-422B-9CC9-D36AAA5DCC6D");

        public static readonly Guid ModifyTests = new Guid("47D9E8C4-E147-4C2D-89EC-24E37D364677");
    }
}
