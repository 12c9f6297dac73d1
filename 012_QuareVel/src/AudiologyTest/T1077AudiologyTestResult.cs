/*
 * Gives each T1077 test outcome its own short code: Empty is zero, every other member has a
 * distinct nonzero value, and the largest, 0x7777, still fits the short range.
 */
namespace QuareVel.AudiologyTest
{
    /// <summary>
    /// Codes for test results from the T1077.
    /// </summary>
    public enum T1077AudiologyTestResult:short
    {
        Empty = 0,
        Pass = 0x3377,
        Referred = 0x7777,
        ProbeError = 0x7373,
        Abort = 0x4142,
        CalibrationAbort = 0x4143,
        CalibrationError = 0x4345,
        CalibrationTimeout = 0x4354,
        ElectrodeLoose = 0x454c,
        CalibrationLeaky = 0x4c46,
        CalibrationNoisy = 0x4e43,
        Unclear = 0x10fe,
    }
}
