/*
 * Serializable answers, implicitly numbered, with None first and thus the default.
 */
using System;

namespace QuareVel.UserInterface.ModelViewController
{
    [Serializable]
    public enum AnswerType
    {
        None,
        OK,
        Cancel,
        Abort,
        Retry,
        Ignore,
        Yes,
        No
    }
}
