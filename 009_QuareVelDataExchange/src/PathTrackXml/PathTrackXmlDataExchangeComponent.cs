using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using QuareVel.DataExchange.ResultSet;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.Infrastructure;
using QuareVel.Logging;
using QuareVel.Plugin;
using QuareVel.ResourceManager;
using QuareVel.ResourceManager.PersistenceLayer;
using QuareVel.PersistenceLayer;
using ArgumentNullException = System.ArgumentNullException;
using Resources = QuareVel.DataExchange.Properties.DataExchangeResources;

namespace QuareVel.DataExchange.PathTrackXml
{
    /// <summary>
    ///     Data exchange plugin which exports the result sets by means of the xml exporter.
    /// </summary>
    public class PathTrackXmlDataExchangeComponent : PluginBase,
        IProvideResources,
        IExchangeDataExchangeResultSet
    {
		public override UnitOfWork Context 
		{
			get { return context; }
			// The setter assigns the field before registering, so if registering or building the
			// exporter throws, the new context stays set while the exporter still belongs to the
			// previous context or is null.
			set
            {
                try
                {
                    context = value;

					context.Register(applicationContextFactory);
					context.Register(resourceContextFactory);

					// The exporter is rebuilt on every context assignment and shares the same
					// factories, so it always works against the most recently set context.
					xmlExporter = new XmlExporter(applicationContextFactory, resourceContextFactory)
                    {
                        Context = context
                    };
                }
                catch (System.Exception exception)
                {
                    Logger.Error(exception, "Failure while setting context for plugin {0}.", GetType().FullName);
                    // The failure is logged with the plugin type name and then rethrown unchanged,
                    // so the caller still sees the original exception.
                    throw;
                }
            }
        }

        /// <summary>
        /// The default constructor builds both factories from the static Create methods of the
        /// application and resource contexts.
        /// </summary>
        public PathTrackXmlDataExchangeComponent()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create))
        {
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        public PathTrackXmlDataExchangeComponent(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
            UnitOfWorkFactory<IResourceContext> resourceContextFactory)
        {
            // Both factories are kept for the lifetime of the plugin and registered with each
            // context later, so neither may be null.
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null,
                "applicationContextFactory != null");
            Contract.Requires<ArgumentNullException>(resourceContextFactory != null, "resourceContextFactory != null");

            this.applicationContextFactory = applicationContextFactory;
            this.resourceContextFactory = resourceContextFactory;

            Name = Resources.PathTrackXmlComponent_ComponentName;
            Description = Resources.PathTrackXmlComponent_ComponentDescription;
            Fingerprint = Signatures.DataExchangePathTrackXimple;

            // Only the shared application resource manager is exposed here, not the resource class
            // of this assembly, which is used directly for the name and description.
            ResourceProviders = new List<System.Resources.ResourceManager>
            {
                global::QuareVel.Properties.Resources.ResourceManager
            };
        }

        public List<System.Resources.ResourceManager> ResourceProviders { get; protected set; }

        /// <summary>
        ///     Exchanges the data in the passed resultset to the target system
        /// </summary>
        /// <param name="resultSets">
        ///     The result sets. Must not be null.
        /// </param>
        /// <param name="sessionConfiguration">
        ///     The session configuration. Must not be null.
        /// </param>
        /// <param name="dataExchangeTransmission">
        ///     The data exchange transmission. Must not be null.
        /// </param>
        /// <param name="eventLog">
        ///     The event log.
        /// </param>
        public ExchangeResult ExchangeResultSet(DataExchangeResultSet resultSets,
            DataExchangeSessionConfiguration sessionConfiguration, DataExchangeTransmission dataExchangeTransmission,
            EventLog eventLog)
        {
            // The event log is the one argument not checked here; it is passed on to the exporter
            // as is, possibly null.
            Contract.Requires<ArgumentNullException>(resultSets != null, "resultSets != null");
            Contract.Requires<ArgumentNullException>(sessionConfiguration != null, "sessionConfiguration != null");
            Contract.Requires<ArgumentNullException>(dataExchangeTransmission != null,
                "dataExchangeTransmission != null");

            // The exporter exists only after Context has been set; until then every exchange
            // returns Failure without touching the result sets.
            if (xmlExporter != null)
                return xmlExporter.ExchangeResultSet(resultSets, sessionConfiguration, dataExchangeTransmission,
                    eventLog);

            return ExchangeResult.Failure;
        }

        protected static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);

        #region Private members

        /// <summary>
        ///     Contains the xml exporter.
        /// </summary>
        private XmlExporter xmlExporter;
        private QuareVel.DataPersistence.UnitOfWork context;
        private readonly UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory;
        private readonly UnitOfWorkFactory<IResourceContext> resourceContextFactory;
        #endregion
    }
}
