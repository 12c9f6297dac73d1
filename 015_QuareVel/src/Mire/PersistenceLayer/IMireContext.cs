/*
 * Disposable unit-of-work context that exposes an Entity Framework object set of Mire test
 * information records.
 */
namespace QuareVel.Mire.PersistenceLayer
{
	using QuareVel.DataPersistence;
	using System;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
	
	public interface IMireContext : IUnitOfWork, IDisposable
	{
	    IObjectSet<MireTestInformation> MireTestInformation { get; }
	}
}
