/*
 * Disposable unit-of-work context that exposes an Entity Framework object set of PTA test
 * information records.
 */
namespace QuareVel.PTA.PersistenceLayer
{
	using QuareVel.DataPersistence;
	using System;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;


	public interface IPtaTestInformationContext : IUnitOfWork, IDisposable
	{
	    IObjectSet<PtaTestInformation> PtaTestInformation { get; }
	}
}
