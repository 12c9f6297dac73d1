/*
 * Culture choice for exceptions: system culture 0 or user culture 1.
 */
namespace QuareVel.Exception
{
    public enum ExceptionCulture
    {
        SystemCulture = 0,
        UserCulture = 1
    }
}
