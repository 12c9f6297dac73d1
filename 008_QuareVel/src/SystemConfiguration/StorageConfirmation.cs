/*
 * Serializable Yes/No setting; Yes is zero, so unset fields read as Yes.
 */
using System;

namespace QuareVel.SystemConfiguration
{
    [Serializable]
    public enum StorageConfirmation
    {
        Yes = 0,
        No = 1
    }
}
