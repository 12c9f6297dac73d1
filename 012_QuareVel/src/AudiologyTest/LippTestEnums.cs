using System;

namespace QuareVel.AudiologyTest
{
    /// <summary>
    /// types of tests that are available in Lipp test
    /// </summary>
    public enum LippTestMode
    {
        /// <summary>
        /// Modes start at 0x1E (30) and run without gaps to 0x26 (38).
        /// </summary>
        Dt=0x1e,
        Dl = 0x1f,
        Df = 0x20,
        DSam = 0x21,
        Wav = 0x22,
        BaGa = 0x23,
        GaKa = 0x24,
        Ou = 0x25,
        Iy = 0x26
    }

    /// <summary>
    /// Type of audio sequencing and playback- choice depends upon the type of test for which it is used
    /// </summary>
    public enum LippPresentationMode
    {
        /// <summary>
        /// Presentation modes count up from 0 without gaps.
        /// </summary>
        Monaural=0x0,
        Binaural = 0x1,
        Dichotic = 0x2,
        Interaural = 0x3
    }
}
