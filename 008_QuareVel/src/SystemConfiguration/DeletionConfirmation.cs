/*
 * Serializable Yes/No setting where Yes, being zero, is the default value.
 */
using System;

namespace QuareVel.SystemConfiguration
{
    [Serializable]
    public enum DeletionConfirmation
    {
        Yes = 0,
        No = 1
    }
}
