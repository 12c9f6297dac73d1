/*
 * Unit of work exposing one object set of DPOAE diagnostic test records.
 */
using System.Data.Entity.Core.Objects;
using QuareVel.DataPersistence;

namespace QuareVel.DpoaeDiagnostic.PersistenceLayer
{
    public interface IDpoaeDiagnosticTestInformationContext
        : IUnitOfWork
    {
        IObjectSet<DpoaeDiagnosticTestInformation> DpoaeDiagnosticTestInformation { get; }
    }
}
