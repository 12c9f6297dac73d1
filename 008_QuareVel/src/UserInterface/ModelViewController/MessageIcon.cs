/*
 * Serializable message icons with explicit values in steps of 16, with None at zero.
 */
using System;

namespace QuareVel.UserInterface.ModelViewController
{
    [Serializable]
    public enum MessageIcon
    {
        None = 0,
        Error = 16,
        Question = 32,
        Warning = 48,
        Information = 64
    }
}
