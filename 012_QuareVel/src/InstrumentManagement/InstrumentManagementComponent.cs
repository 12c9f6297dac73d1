/*
 * Plugin component that finds instruments by serial number and describes itself to the plugin host
 * through its name, description, fingerprint, resource managers and data exchange registration.
 * The constructor fills in that metadata, while the instrument repository is built only in the
 * Context setter. Context must therefore be assigned before GetInstrument is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using QuareVel.DataExchange;
using QuareVel.DataPersistence;
using QuareVel.Infrastructure;
using QuareVel.Logging;
using QuareVel.Plugin;
using QuareVel.PersistenceLayer;
using QuareVel.ResourceManager;
using QuareVel.Properties;

namespace QuareVel.InstrumentManagement
{
    public class InstrumentManagementComponent : PluginBase, IProvideResources, IProvideDataExchangeRegistration, ISupportInstrumentManagement
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create (Log.InstrumentManagement);

        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        private Repository<IApplicationModelContext, Instrument> _instrumentRepository;
        private UnitOfWork _context;
        public override UnitOfWork Context
        {
            get { return _context; }

            set
            {
                try
                {
                    _context = value;
                    // The factory is registered with the new unit of work before the repository is
                    // built on that same unit of work.
                    _context.Register (_applicationContextFactory);
                    _instrumentRepository = new Repository<IApplicationModelContext, Instrument>(_context);
                }
                catch (System.Exception e)
                {
                    // The error is logged with the concrete plugin type name, then rethrown
                    // unchanged so the caller still sees the original exception.
                    Logger.Error (e, "Failure while setting context for plugin {0}.", GetType().Name);
                    throw;
                }
            }
        }

        /// <summary>
        /// Default construction supplies a factory that creates contexts through
        /// ApplicationModelContext.Create.
        /// </summary>
        public InstrumentManagementComponent() : this (new UnitOfWorkFactory<IApplicationModelContext> (ApplicationModelContext.Create)) { }

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="applicationContextFactory">A factory instance for creating unit of works.</param>
        public InstrumentManagementComponent (UnitOfWorkFactory <IApplicationModelContext> applicationContextFactory)
        {
            // Rejecting null here keeps the Context setter from registering a null factory later.
            if (applicationContextFactory == null)
                throw new ArgumentNullException ("applicationContextFactory");

            _applicationContextFactory = applicationContextFactory;

            Name = AppResources.InstrumentManagementComponent_PluginName;
            Description = AppResources.InstrumentManagementComponent_PluginDescription;
            Fingerprint = Signatures.ComponentInstrumentManagement;

            // The component's Properties.Resources singleton is the only resource manager offered.
            ResourceProviders = new List<System.Resources.ResourceManager>() { QuareVel.ResourceManager.ComponentResourceManagementBase<Properties.Resources>.Instance.ResourceManager };

            // Registers the Instrument type and a record description read from an XML resource
            // embedded in this assembly. The resource name string must match the embedded manifest
            // name.
            DataExchangeRegistrationSet = new DataExchangeRegistrationSet()
                .AddType (typeof (Instrument))
                .AddRecordDescription (XmlHelper.GetResourceEmbeddedDocument (Assembly.GetExecutingAssembly(),"QuareVel.InstrumentManagement.DataExchange.PluginDataDescription.xml"));
        }

        public IClient GetInstrument (string serial)
        {
            // Returns the first instrument whose SerialNumber equals the given serial, or null
            // when there is no match.
            return _instrumentRepository.Query (i => i.SerialNumber == serial).FirstOrDefault();
        }

        /// <summary>
        /// List of resource managers that provide resources for this plugin.
        /// </summary>
        public List<System.Resources.ResourceManager> ResourceProviders { get; private set; }

        /// <summary>
        /// DataExchangeRegistrationSet that provides information for the data exchange 
        /// service.
        /// </summary>
        public DataExchangeRegistrationSet DataExchangeRegistrationSet { get; private set; }
    }
}
