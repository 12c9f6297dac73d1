/*
 * Disposable unit-of-work context that exposes an Entity Framework object set of TeoaeDiagnostic
 * test information records, released by disposing the context.
 */
namespace QuareVel.TeoaeDiagnostic.PersistenceLayer
{
	using QuareVel.DataPersistence;
	using System;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
	
	public interface ITeoaeDiagnosticTestInformationContext : IUnitOfWork, IDisposable
	{
	    IObjectSet<TeoaeDiagnosticTestInformation> TeoaeDiagnosticTestInformation { get; }
	}
}
