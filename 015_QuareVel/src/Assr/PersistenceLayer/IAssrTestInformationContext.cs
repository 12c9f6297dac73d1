/*
 * Unit of work exposing a single object set of ASSR test records.
 */
using System.Data.Entity.Core.Objects;
using QuareVel.DataPersistence;

namespace QuareVel.Assr.PersistenceLayer
{
    public interface IAssrTestInformationContext
        : IUnitOfWork
    {
        IObjectSet<AssrTestInformation> AssrTestInformation { get; }
    }
}
