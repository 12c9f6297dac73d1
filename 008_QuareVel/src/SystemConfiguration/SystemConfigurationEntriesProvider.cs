/*
 * Serves stored configuration entries from the persistence layer through a repository built on the
 * unit of work assigned to Context. Context must be set before GetAll or GetValue is called,
 * because the repository only exists once the setter has run. The setter registers the context
 * factory with the unit of work, builds the repository, and logs and then rethrows any failure.
 * GetValue filters entries by component id and key.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.DataPersistence;
using QuareVel.Logging;
using QuareVel.SystemConfiguration.PersistenceLayer;

namespace QuareVel.SystemConfiguration
{
	internal class SystemConfigurationEntriesProvider : IProvideSystemConfigurationEntries
	{
		private static readonly ILogger Logger = LogFactory.Instance.Create(Log.SystemConfiguration);

		private readonly UnitOfWorkFactory<ISystemConfigurationContext> _systemConfigurationContextFactory;
		/// <summary>
		/// Null until Context is assigned; each new assignment replaces it with a repository over
		/// the new unit of work.
		/// </summary>
		private Repository<ISystemConfigurationContext, SystemConfigurationEntry> _systemConfigurationEntryRepository;
		private UnitOfWork _context;
		/// <summary>
		/// Gibt die bzw. legt den Datenbankkontext für diese Komponente fest.
		/// </summary>
		public UnitOfWork Context
		{
			get { return this._context; }
			set
			{
				try
				{
					this._context = value;
					this._context.Register(this._systemConfigurationContextFactory);
					this._systemConfigurationEntryRepository = new Repository<ISystemConfigurationContext, SystemConfigurationEntry>(this._context);
				}
				catch (System.Exception ex)
				{
					// The error is logged with this type's name and rethrown unchanged, so the
					// caller still sees the failure.
					Logger.Error(ex, "Failure while setting context for plugin {0}.", GetType().FullName);
					throw;
				}
			}
		}

		/// <summary>
		/// Erzeugt eine neue Instanz der Klasse <see cref="SystemConfigurationEntriesProvider"/>.
		/// </summary>
		public SystemConfigurationEntriesProvider()
			: this(new UnitOfWorkFactory<ISystemConfigurationContext>(SystemConfigurationContext.Create))
		{ }

		/// <summary>
		/// Erzeugt eine neue Instanz der Klasse <see cref="SystemConfigurationEntriesProvider"/>.
		/// </summary>
		public SystemConfigurationEntriesProvider(UnitOfWorkFactory<ISystemConfigurationContext> systemConfigurationContextFactory)
		{
			Contract.Requires<ArgumentNullException>(systemConfigurationContextFactory != null);

			this._systemConfigurationContextFactory = systemConfigurationContextFactory;
		}

		#region IProvideSystemConfigurationEntries Members

		public ObservableCollection<SystemConfigurationEntry> GetAll()
		{
			// Returns every stored entry from the repository as an observable collection.
			return this._systemConfigurationEntryRepository.All(null);
		}

		public SystemConfigurationEntry GetValue(Guid componentId, string key)
		{
			Contract.Requires<ArgumentOutOfRangeException>(componentId != Guid.Empty);
			Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(key));

			// The key matches regardless of case, so "Timeout" finds an entry stored as "TIMEOUT".
			// When several entries match, only the first one the query returns is used; when none
			// match, the result is null.
			SystemConfigurationEntry result = this._systemConfigurationEntryRepository
				.Query(se => se.ComponentId == componentId && String.Compare(se.Key, key, StringComparison.OrdinalIgnoreCase) == 0, null)
				.FirstOrDefault();

			return result;
		}

		#endregion
	}
}
