using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Resources;
using QuareVel.DataPersistence;
using QuareVel.Infrastructure;
using QuareVel.Logging;
using QuareVel.Plugin;
using QuareVel.SystemConfiguration.PersistenceLayer;

namespace QuareVel.SystemConfiguration
{
	/// <summary>
	/// Stellt die Fähigkeiten der Konfigurationskomponente dar.
	/// </summary>
	public class SystemConfigurationComponent : PluginBase, IProvideResources
	{
		private readonly UnitOfWorkFactory<ISystemConfigurationContext> _systemConfigurationContextFactory;
		protected readonly ILogger Logger;
		private UnitOfWork _context;
		/// <summary>
		/// Gibt die bzw. Legt die Datenbankkontext für diese Komponente fest.
		/// </summary>
		public override UnitOfWork Context
		{
			get { return _context; }
			set
			{
				try
				{
					// The field is assigned before Register. If Register fails, the new unit of
					// work is kept anyway; the error is logged and rethrown.
					_context = value;
					this._context.Register(this._systemConfigurationContextFactory);
				}
				catch (System.Exception ex)
				{
					this.Logger.Error(ex, "Failure while setting context for plugin {0}.", GetType().FullName);
					throw;
				}
			}
		}

		/// <summary>
		/// Erzeugt eine neue Instanz der Klasse <see cref="SystemConfigurationComponent"/>.
		/// </summary>
		public SystemConfigurationComponent()
			: this(new UnitOfWorkFactory<ISystemConfigurationContext>(SystemConfigurationContext.Create))
		{ }

		/// <summary>
		/// Erzeugt eine neue Instanz der Klasse <see cref="SystemConfigurationComponent"/>.
		/// </summary>
		public SystemConfigurationComponent(UnitOfWorkFactory<ISystemConfigurationContext> systemConfigurationContextFactory)
		{
			Contract.Requires<ArgumentNullException>(systemConfigurationContextFactory != null);

			// Every instance starts with an empty ResourceProviders list and this component's
			// signature as its Fingerprint.
			this.Logger = LogFactory.Instance.Create(Log.SystemConfiguration);
			this._systemConfigurationContextFactory = systemConfigurationContextFactory;
			this.Fingerprint = Signatures.ComponentSystemConfiguration;
			this.ResourceProviders = new List<System.Resources.ResourceManager>();
		}

		#region IProvideResources Members
		/// <summary>
		/// Gibt die Ressourcenprovider der Komponente an.
		/// </summary>
		public List<System.Resources.ResourceManager> ResourceProviders { get; private set; }
		#endregion
	}
}
