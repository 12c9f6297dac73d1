/*
 * Disposable unit-of-work context that exposes an Entity Framework object set of Soae test
 * information records.
 */
namespace QuareVel.Soae.PersistenceLayer
{
	using QuareVel.DataPersistence;
	using System;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
	
	public interface ISoaeContext : IUnitOfWork, IDisposable
	{
	    IObjectSet<SoaeTestInformation> SoaeTestInformation { get; }
	}
}
