/*
 * Disposable unit-of-work context that exposes an Entity Framework object set of Tinnitus test
 * information records.
 */
namespace QuareVel.Tinnitus.PersistenceLayer
{
	using QuareVel.DataPersistence;
	using System;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
	
	public interface ITinnitusTestInformationContext : IUnitOfWork, IDisposable
	{
	    IObjectSet<TinnitusTestInformation> TinnitusTestInformation { get; }
	}
}
