/*
 * Unit of work exposing object sets for ABR quick test records and their Jewett markers;
 * AbrQuickTestInformationContext implements it.
 */
using System.Data.Entity.Core.Objects;
using QuareVel.DataPersistence;

namespace QuareVel.AbrQuick.PersistenceLayer
{
    public interface IAbrQuickTestInformationContext
        : IUnitOfWork
    {
        IObjectSet<AbrQuickTestInformation> AbrQuickTestInformation { get; }

        IObjectSet<AbrQuickJewettMarker> AbrQuickJewettMarker { get; }
    }
}
