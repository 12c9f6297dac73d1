/*
 * Serializable Yes/No setting; Yes, at zero, is what an unassigned field holds.
 */
using System;

namespace QuareVel.SystemConfiguration
{
    [Serializable]
    public enum SynchronizeConfigurationData
    {
        Yes = 0,
        No = 1
    }
}
