/*
 * Startable and suspendable UI module with a Guid fingerprint; Start takes an optional object and
 * Suspend an optional force flag.
 */
using System;

namespace QuareVel.UserInterface.ModelViewController
{
    public interface IProvideUserInterfaceModule : ISupportUserInterfaceManager
    {
        Guid Fingerprint { get; }
        bool Start(object obj = null);
        bool Suspend(bool force = false);
    }
}
