/*
 * Serializable Yes/No setting where Yes is zero and thus the default.
 */
using System;

namespace QuareVel.SystemConfiguration
{
    [Serializable]
    public enum UserManagementOnInstrument
    {
        Yes = 0,
        No = 1
    }
}
