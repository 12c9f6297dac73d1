/*
 * Match test outcomes: None is zero, and the valid and invalid responses carry distinct fixed
 * numeric codes.
 */
namespace QuareVel.Match
{
    public enum MatchTestResult
    {
        None = 0,
        ValidResponse = 13175,
        InvalidResponse = 30583,
    }
}
