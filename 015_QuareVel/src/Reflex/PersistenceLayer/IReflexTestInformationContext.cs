/*
 * Disposable unit-of-work context that exposes an Entity Framework object set of Reflex test
 * information records.
 */
namespace QuareVel.Reflex.PersistenceLayer
{
	using QuareVel.DataPersistence;
	using System;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
	
	public interface IReflexTestInformationContext : IUnitOfWork, IDisposable
	{
	    IObjectSet<ReflexTestInformation> ReflexTestInformation { get; }
	}
}
