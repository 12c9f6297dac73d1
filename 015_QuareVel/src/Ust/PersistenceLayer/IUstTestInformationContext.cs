/*
 * Disposable unit-of-work context that exposes an Entity Framework object set of Ust test
 * information records, whose type comes from QuareVel.Ust.
 */
namespace QuareVel.UST.PersistenceLayer
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using QuareVel.DataPersistence;
    using QuareVel.Ust;

    public interface IUstTestInformationContext : IUnitOfWork, IDisposable
    {
        IObjectSet<UstTestInformation> UstTestInformation { get; }
    }
}
