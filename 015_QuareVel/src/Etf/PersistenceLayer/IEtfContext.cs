/*
 * Unit of work exposing one object set of ETF test records.
 */
using System.Data.Entity.Core.Objects;
using QuareVel.DataPersistence;

namespace QuareVel.Etf.PersistenceLayer
{
    public interface IEtfContext
        : IUnitOfWork
    {
        IObjectSet<EtfTestInformation> EtfTestInformation { get; }
    }
}
