/*
 * Disposable unit-of-work context that exposes Entity Framework object sets for both Vemp test
 * information and Vemp peak marker records.
 */
namespace QuareVel.Vemp.PersistenceLayer
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using QuareVel.DataPersistence;

    public interface IVempTestInformationContext : IUnitOfWork, IDisposable
    {
        IObjectSet<VempTestInformation> VempTestInformation { get; }

        IObjectSet<VempPeakMarker> VempPeakMarker { get; }
    }
}
