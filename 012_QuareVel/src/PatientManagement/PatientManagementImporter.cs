/*
 * Declares an empty internal class with no members or behavior.
 */
namespace QuareVel.PatientManagement
{
    internal class PatientManagementImporter
    {
    }
}
