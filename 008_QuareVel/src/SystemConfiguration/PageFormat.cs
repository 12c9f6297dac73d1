/*
 * Serializable page format: A4 is zero and the default, or Letter.
 */
using System;

namespace QuareVel.SystemConfiguration
{
    [Serializable]
    public enum PageFormat
    {
        A4 = 0,
        Letter = 1
    }
}
