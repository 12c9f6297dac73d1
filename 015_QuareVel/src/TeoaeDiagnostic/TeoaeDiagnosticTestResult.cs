/*
 * TeoaeDiagnostic outcomes, with an incomplete response whose code lies between the valid and
 * invalid codes.
 */
namespace QuareVel.TeoaeDiagnostic
{
    public enum TeoaeDiagnosticTestResult
    {
        None = 0,
        ValidResponse = 13175,
		IncompleteResponse = 16706,
        InvalidResponse = 30583,
    }
}
