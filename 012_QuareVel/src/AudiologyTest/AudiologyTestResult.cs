using System;

namespace QuareVel.AudiologyTest
{
    /// <summary>
    /// Enum that reflects different type of outcome of a audiology test
    /// </summary>
    public enum AudiologyTestResult : short
    {
        /// <summary>
        /// The test result is not available or not known.
        /// </summary>
        Empty = 0x0,
        /// <summary>The test was passed.</summary>
        Pass = 0x2,
        /// <summary>The test was not passed and a follow up test is recommended.</summary>
        Refer = 0x4,
        /// <summary>The test was incomplete cannot be evaluated.</summary>
        Incomplete = 8,
        /// <summary>The test was a diagnostic one within the screening procedure and cannot be evaluated.</summary>
        Diagnostic = 0x10,
        /// <summary>
        /// A diagnostic test with valid responses within the screening procedure and cannot be evaluated.
        /// </summary>
        DiagnosticValidResponse = 0x20,
        /// <summary>
        /// The diagnostic outcomes continue the single-bit series up to 0x80. The enum has no
        /// [Flags] attribute, so a combined value has no member name.
        /// </summary>
        DiagnosticInvalidResponse = 0x40,
        DiagnosticIncompleteResponse = 0x80,
        /// <summary>
        /// Hearing-loss grades form a separate contiguous range, 0x3E8 (1000) to 0x3EC (1004),
        /// ordered from normal hearing to profound.
        /// </summary>
        HearingLossNormalHearing = 0x3E8,
        HearingLossMild = 0x3E9,
        HearingLossModerate = 0x3EA,
        HearingLossSevere = 0x3EB,
        HearingLossProfound = 0x3EC
    }
}
