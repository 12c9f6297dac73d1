/*
 * Serializable application systems with explicit integer values. None is zero, and 11 is skipped,
 * so casting 11 to this type gives an unnamed value.
 */
using System;

namespace QuareVel.SystemConfiguration
{
    [Serializable]
    public enum ApplicationSystem
    {
        None = 0,
        AccuLink = 1,
        Mira = 2,
        PathTrack = 3,
        PathServiceTool = 4,
        Feeds = 5,
        BioLink = 6,
        TestCase = 7,
        Aitpros = 8,
        GfrConsole = 9,
        GfrServer = 10,
        ScAbledConsole = 12,
        PathDesk = 13,
        PathMedOutlet = 14
    }
}
