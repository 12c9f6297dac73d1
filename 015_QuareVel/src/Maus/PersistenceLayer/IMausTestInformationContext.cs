/*
 * Disposable unit-of-work context that exposes an Entity Framework object set of Maus test
 * information records.
 */
namespace QuareVel.Maus.PersistenceLayer
{
	using QuareVel.DataPersistence;
	using System;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;

	public interface IMausTestInformationContext : IUnitOfWork, IDisposable
	{
	    IObjectSet<MausTestInformation> MausTestInformation { get; }
	}
}
