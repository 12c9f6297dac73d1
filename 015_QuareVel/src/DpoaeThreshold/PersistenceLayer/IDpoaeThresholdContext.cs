/*
 * Unit of work exposing one object set of DPOAE threshold test records.
 */
using System.Data.Entity.Core.Objects;
using QuareVel.DataPersistence;

namespace QuareVel.DpoaeThreshold.PersistenceLayer
{
    public interface IDpoaeThresholdContext
        : IUnitOfWork
    {
        IObjectSet<DpoaeThresholdTestInformation> DpoaeThresholdTestInformation { get; }
    }
}
