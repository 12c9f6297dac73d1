/*
 * Serializable tracking system choice, numbered 0 to 7 without gaps, with None as the zero
 * default.
 */
using System;

namespace QuareVel.SystemConfiguration
{
    [Serializable]
    public enum TrackingSytem
    {
        None = 0,
        Generic = 1,
        AudioSc = 2,
        Esp = 3,
        PathTrack = 4,
        HiTrack = 5,
        Oz7 = 6,
        AccuLinkXml = 7
    }
}
