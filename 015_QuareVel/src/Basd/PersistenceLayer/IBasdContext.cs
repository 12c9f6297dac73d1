/*
 * Unit of work exposing one object set of BASD test records.
 */
using System.Data.Entity.Core.Objects;
using QuareVel.DataPersistence;

namespace QuareVel.Basd.PersistenceLayer
{
    public interface IBasdContext
        : IUnitOfWork
    {
        IObjectSet<BasdTestInformation> BasdTestInformation { get; }
    }
}
