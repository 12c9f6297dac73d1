/*
 * Try-pattern get and set of dock layout bytes keyed by a Guid signature; both methods report
 * success as a bool.
 */
using System;

namespace QuareVel.UserInterface.Contracts.Services
{
    public interface IProvideDockLayoutService
    {
        bool TryGet(Guid dockLayoutSignature, out byte[] dockLayoutData);
        bool TrySet(Guid dockLayoutSignature, byte[] dockLayoutData);
    }
}
