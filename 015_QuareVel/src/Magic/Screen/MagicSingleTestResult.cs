/*
 * Single magic screen test outcomes: None is zero, and the others use distinct fixed single-byte
 * values.
 */
namespace QuareVel.Magic.Screen
{
    public enum MagicSingleTestResult
    {
        None = 0,
        ValidResponse = 0xAA,
        InvalidResponse = 0xBB,
		Incomplete = 0xCC
    }
}
