using System;

namespace QuareVel.AudiologyTest
{
    /// <summary>
    /// Options of an auditory brainstem response (ABR) test
    /// </summary>
    [Flags]
    public enum AbrOptions
    {
        /// <summary>
        /// Each option is one bit, so combine options with | and test them with a mask or HasFlag.
        /// Zero has no name and means no option is set.
        /// </summary>
        Masking = 0x1,
        AutoProceed = 0x2,
        Jitter = 0x4,
        AutoStop = 0x8,
        RateMode = 0x40,
        HiPassFilter30HzOn = 0x200,

        /// <summary>
        /// The AC (mains) filter of an eABR test is on; the other tests always filter.
        /// </summary>
        AlwaysPerformEAbrAcFilter = 0x400
    }

    /// <summary>
    /// Stimulus polarity in the ABR test selectable by users in UI
    /// </summary>
    public enum AbrStimulusPolarity
    {
        /// <summary>
        /// The codes 0 to 2 match VempStimulusPolarity. Code 3 differs: here it is
        /// AlternatingSeparateTraces, there it is Random.
        /// </summary>
        Positive = 0,

        Negative = 1,

        Alternating = 2,

        AlternatingSeparateTraces = 3
    }

    /// <summary>
    /// Clicks, chirps and tone bursts in the ABR test selectable by users in UI
    /// </summary>
    public enum AbrStimulusType
    {
        /// <summary>
        /// Codes 0x64 to 0x6f have no gaps. The tone bursts 0x69 to 0x6f follow frequency order
        /// from 500 to 4000 Hz.
        /// </summary>
        Empty = 0x0,
        Click = 0x64,
        Chirp = 0x65,
        HiChirp = 0x66,
        LoChirp = 0x67,
        MidChirp = 0x68,
        /// <summary>
        /// 500 Hz pip
        /// </summary>
        ToneBurst500 = 0x69,
        /// <summary>
        /// 750 Hz pip
        /// </summary>
        ToneBurst750 = 0x6a,
        /// <summary>
        /// 1000 Hz pip
        /// </summary>
        ToneBurst1000 = 0x6b,
        /// <summary>
        /// 1500 Hz pip
        /// </summary>
        ToneBurst1500 = 0x6c,
        /// <summary>
        /// 2000 Hz pip
        /// </summary>
        ToneBurst2000 = 0x6d,
        /// <summary>
        /// 3000 Hz pip
        /// </summary>
        ToneBurst3000 = 0x6e,
        /// <summary>
        /// 4000 Hz pip
        /// </summary>
        ToneBurst4000 = 0x6f,
    }
}
