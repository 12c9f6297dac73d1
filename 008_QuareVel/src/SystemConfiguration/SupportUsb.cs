/*
 * Serializable Yes/No setting with Yes as the zero default value.
 */
using System;

namespace QuareVel.SystemConfiguration
{
    [Serializable]
    public enum SupportUsb
    {
        Yes = 0,
        No = 1
    }
}
