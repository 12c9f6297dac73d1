/*
 * Disposable unit-of-work context that exposes an Entity Framework object set of match test
 * information records.
 */
namespace QuareVel.Match.PersistenceLayer
{
	using QuareVel.DataPersistence;
	using System;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
	
	public interface IMatchContext : IUnitOfWork, IDisposable
	{
	    IObjectSet<MatchTestInformation> MatchTestInformation { get; }
	}
}
