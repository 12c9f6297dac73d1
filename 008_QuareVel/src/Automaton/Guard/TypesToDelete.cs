/*
 * Lists six delete targets, each in a singular and a plural form.
 */
namespace QuareVel.Automaton.Guard
{
    public enum TypesToDelete
    {
        Patient,
        Patients,
        Test,
        Tests,
        User,
        Users
    }
}
