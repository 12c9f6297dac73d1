/*
 * Sun test outcomes: None is zero, and the two responses carry fixed explicit numeric codes.
 */
namespace QuareVel.Sun
{
    public enum SunTestResult
    {
        None = 0,
        ValidResponse = 13175,
        InvalidResponse = 30583,
    }
}
