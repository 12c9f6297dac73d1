/*
 * Handles persistence failures for a unit of work, with an optional message, and Entity Framework
 * optimistic concurrency failures for an ObjectContext, each returning a DialogResponse.
 */
using System.Data.Entity.Core;
using System.Data.Entity.Core.Objects;

using QuareVel.UserInterface;

namespace QuareVel.DataPersistence
{
    public interface IPersistenceFailureStrategy
    {
        DialogResponse HandlePersistenceFailure(UnitOfWork unitOfWork, System.Exception exception, string message = null);

        DialogResponse HandleConcurrencyFailure(ObjectContext objectContext, OptimisticConcurrencyException concurrencyException);
    }
}
