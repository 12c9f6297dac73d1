/*
 * Disposable unit-of-work context that exposes an Entity Framework object set of magic screen test
 * information records.
 */
namespace QuareVel.Magic.Screen.PersistenceLayer
{
	using QuareVel.DataPersistence;
	using System;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
	
	public interface IMagicScreenContext : IUnitOfWork, IDisposable
	{
	    IObjectSet<MagicScreenTestInformation> MagicScreenTestInformation { get; }
	}
}
