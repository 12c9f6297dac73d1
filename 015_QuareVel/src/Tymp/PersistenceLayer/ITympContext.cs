/*
 * Disposable unit-of-work context that exposes an Entity Framework object set of Tymp test
 * information records.
 */
namespace QuareVel.Tymp.PersistenceLayer
{
	using QuareVel.DataPersistence;
	using System;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
	
	public interface ITympContext : IUnitOfWork, IDisposable
	{
	    IObjectSet<TympTestInformation> TympTestInformation { get; }
	}
}
