/*
 * Disposable unit-of-work context that exposes an Entity Framework object set of magic audio test
 * information records.
 */
namespace QuareVel.Magic.Audio.PersistenceLayer
{
	using QuareVel.DataPersistence;
	using System;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
	
	public interface IMagicAudioContext : IUnitOfWork, IDisposable
	{
	    IObjectSet<MagicAudioTestInformation> MagicAudioTestInformation { get; }
	}
}
