/*
 * Serializable view mode: Viewing (zero, the default), Editing or Adding.
 */
using System;

namespace QuareVel.UserInterface.ModelViewController
{
    [Serializable]
    public enum ViewModeType
    {
        Viewing,
        Editing,
        Adding
    }
}
