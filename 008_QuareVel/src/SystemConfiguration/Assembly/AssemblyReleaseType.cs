/*
 * Release types numbered 0 to 5, with Undefined as the zero default.
 */
namespace QuareVel.SystemConfiguration.Assembly
{
    public enum AssemblyReleaseType
    {
        Undefined = 0,
        Nightly = 1,
        Evaluation = 2,
        Beta = 3,
        RC = 4,
        Release = 5
    }
}
