/*
 * Serializable Yes/No setting; Yes is zero and therefore the default.
 */
using System;

namespace QuareVel.SystemConfiguration
{
    [Serializable]
    public enum DataModificationWarning
    {
        Yes = 0,
        No = 1
    }
}
