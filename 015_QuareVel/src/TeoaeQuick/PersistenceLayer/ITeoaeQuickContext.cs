/*
 * Disposable unit-of-work context that exposes an Entity Framework object set of TeoaeQuick test
 * information records.
 */
namespace QuareVel.TeoaeQuick.PersistenceLayer
{
	using QuareVel.DataPersistence;
	using System;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
	
	public interface ITeoaeQuickContext : IUnitOfWork, IDisposable
	{
	    IObjectSet<TeoaeQuickTestInformation> TeoaeQuickTestInformation { get; }
	}
}
