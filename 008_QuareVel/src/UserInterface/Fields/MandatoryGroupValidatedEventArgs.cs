/*
 * Carries the result of a mandatory group validation to event subscribers as a read-only flag.
 */
using System;
// ReSharper disable once CheckNamespace

namespace QuareVel.UserInterface.Fields
{
    public class MandatoryGroupValidatedEventArgs : EventArgs
    {
        public MandatoryGroupValidatedEventArgs(bool validationResult)
        {
            IsValid = validationResult;
        }

        public bool IsValid { get; private set; }
    }
}
