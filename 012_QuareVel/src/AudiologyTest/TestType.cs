using System;

namespace QuareVel.AudiologyTest
{
    /// <summary>
    /// Type of an audiology test
    /// </summary>
    /// <remarks>e.g. screening, diagnostic, tymp, acoustic reflex</remarks>
    public enum TestType
    {
        /// <summary>
        /// Types up to AbrDiagnostic are single bits (0x2 to 0x4000), but the later codes overlap
        /// those bits. For example, Tymp 0x2a equals Audiogram | DpoaeScreening | TeoaeScreening,
        /// so test these values by equality, never with bit masks.
        /// </summary>
        None=0x0,
        ///<summary>
        /// Screening test.
        ///</summary>
        TeoaeScreening=0x2,
        ///<summary>
        /// Auditory Brainstem Response screening test.
        ///</summary>
        AbrScreening=0x4,
        ///<summary>
        /// Screening test.
        ///</summary>
        DpoaeScreening=0x8,
        ///<summary>
        /// Diagnostic test.
        ///</summary>
        DpoaeDiagnostic=0x10,
        ///<summary>
        /// Diagnostic test.
        ///</summary>
        Audiogram=0x20,
        /// <summary>
        ///  Diagnostic test.
        /// </summary>
        VocalConsonantVocalInNoise=0x40,
        /// <summary>
        /// Diagnostic test.
        /// </summary>
        TeoaeDiagnostic=0x80,
        /// <summary>
        /// Quick test.
        /// </summary>
        TeoaeQuick=0x100,
        /// <summary>
        /// Diagnostic test.
        /// </summary>
        DpoaeThreshold=0x200,
        Sun=0x400,
        /// <summary>
        /// Quick Test.
        /// </summary>
        AbrQuick=0x800,
        /// <summary>
        /// Diagnostic test.
        /// </summary>
        Maus=0x1000,
        /// <summary>
        /// Diagnostic test.
        /// </summary>
        Match=0x2000,
        /// <summary>
        /// Diagnostic test.
        /// </summary>
        AbrDiagnostic=0x4000,
        /// <summary>
        /// Ust is written in decimal: 40 is 0x28, so Ust through EABR run without gaps from 0x28 to
        /// 0x31.
        /// </summary>
        Ust=40,
        Assr=0x29,
        Tymp=0x2a,
        Reflex=0x2b,
        Etf=0x2c,
        Mire=0x2d,
        Basd=0x2e,
        Vemp=0x2f,
        ESRT=0x30,
        EABR=0x31,
        /// <summary>
        /// Soae 0x11 (17) and Tinnitus 0x21 (33) fall between the single-bit values.
        /// </summary>
        Soae=0x11,
        Tinnitus=0x21,
        MagicScreen=0x32,
        MagicAudio=0x33,
        /// <summary>
        /// The printout of several tests of both ears on one page
        /// </summary>
        ExpressPrint=0x34,
    }
}
