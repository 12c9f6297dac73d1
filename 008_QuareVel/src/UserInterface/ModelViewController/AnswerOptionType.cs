/*
 * Serializable answer button sets, implicitly numbered so that OK is the zero default.
 */
using System;

namespace QuareVel.UserInterface.ModelViewController
{
    [Serializable]
    public enum AnswerOptionType
    {
        OK,
        OKCancel,
        AbortRetryIgnore,
        YesNoCancel,
        YesNo,
        RetryCancel
    }
}
