using System;

namespace QuareVel.AudiologyTest
{
    /// <summary>
    /// Options of a vestibular evoked myogenic potential (VEMP) test
    /// </summary>
    [Flags]
    public enum VempOptions
    {
        /// <summary>
        /// AutoProceed, Jitter and AutoStop use the same bits as in AbrOptions (0x2, 0x4, 0x8).
        /// Each option is a separate bit, so any subset combines without overlap.
        /// </summary>
        AutoProceed = 0x2,
        Jitter = 0x4,
        AutoStop = 0x8,
        AllowFrequencyChange = 0x1000,
        InvertRightPolarity = 0x2000,

        /// <summary>
        /// The amplitudes are scaled by the EMG level of each trace.
        /// </summary>
        HasEmgScaling = 0x4000
    }

    /// <summary>
    /// Stimulus polarity in the VEMP test selectable by users in UI
    /// </summary>
    public enum VempStimulusPolarity
    {
        /// <summary>
        /// No explicit values are set: Positive is 0 and Random is 3, so reordering the members
        /// changes their numbers.
        /// </summary>
        Positive,
        
        Negative,
        
        Alternating,
        
        Random
    }

    /// <summary>
    /// Clicks and tone bursts in the VEMP test selectable by users in UI
    /// </summary>
    public enum VempStimulusType
    {
        Empty=0x0,
        /// <summary>
        /// Click is decimal 51 (0x33), unlike AbrStimulusType.Click 0x64. Chirp 0x65 and the tone
        /// bursts 0x69 to 0x6f use the same codes as in AbrStimulusType.
        /// </summary>
        Click=51,
        Chirp=0x65,
        /// <summary>
        /// 500 Hz pip
        /// </summary>
        ToneBurst500=0x69,
        /// <summary>
        /// 750 Hz pip
        /// </summary>
        ToneBurst750=0x6a,
        /// <summary>
        ///  1000 Hz pip
        /// </summary>
        ToneBurst1000=0x6b,
        /// <summary>
        /// 1500 Hz pip
        /// </summary>
        ToneBurst1500=0x6c,
        /// <summary>
        ///  2000 Hz pip
        /// </summary>
        ToneBurst2000=0x6d,
        /// <summary>
        /// 3000 Hz pip
        /// </summary>
        ToneBurst3000=0x6e,
        /// <summary>
        ///  4000 Hz pip
        /// </summary>
        ToneBurst4000=0x6f,
    }

    /// <summary>
    /// Codes in the VEMP test for the nature of the physiological target desired
    /// </summary>
    /// <remarks>The cVEMP <see cref="cVemp"/>  and oVEMP <see cref="oVemp"/></remarks>
    public enum VempTestType
    {
        /// <summary>
        /// cVemp is 0, so a default-initialised value reads as cVemp.
        /// </summary>
        cVemp=0x0,
        oVemp=0x1,
    }
}
