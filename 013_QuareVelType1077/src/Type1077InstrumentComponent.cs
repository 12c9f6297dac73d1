/*
 * Plugs Type 1077 instruments into the host: the constructor stores five unit-of-work factories
 * and sets the plugin's metadata, resources and data exchange registration. Assigning Context
 * registers those factories with the incoming unit of work and then builds a fresh
 * Type1077DataIntegrationService and Type1077Manager on it, so both stay null until Context has
 * been set at least once. The manager's supported instrument types are chosen from the configured
 * application system on each assignment. AddToDataExchangeResultSet fetches six Type 1077 entity
 * kinds, converts each, and adds non-empty results to the shared result set, isolating failures
 * per kind.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.DataExchange;
using QuareVel.DataExchange.PersistenceLayer;
using QuareVel.DataExchange.ResultSet;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.Infrastructure;
using QuareVel.InstrumentManagement;
using QuareVel.Logging;
using QuareVel.PatientManagement;
using QuareVel.PersistenceLayer;
using QuareVel.Plugin;
using QuareVel.Properties;
using QuareVel.ResourceManager;
using QuareVel.ResourceManager.PersistenceLayer;
using QuareVel.SystemConfiguration;
using QuareVel.SystemConfiguration.PersistenceLayer;
using QuareVel.Type1077.PersistenceLayer;
using QuareVel.Type1077.Properties;
using QuareVel.UserProfileManagement;

namespace QuareVel.Type1077
{
    using Resources = QuareVel.Type1077.Properties.Resources;

    /// <summary>
    /// Provide core functionality required for integration of instruments supporting the Type 1077 protocol
    /// </summary>
    public class Type1077InstrumentComponent : PluginBase, IProvideDataExchangeRegistration, IProvideResources, IExtendDataExchangeResultSet
    {
        /// <summary>
        /// Logger for this class.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        /// <summary>
        /// The five factories are kept for the component's lifetime; the Context setter registers
        /// each of them with the unit of work and hands the same instances to the integration
        /// service.
        /// </summary>
        private readonly UnitOfWorkFactory<IDataExchangeContext> _dataExchangeContextFactory;
        private readonly UnitOfWorkFactory<IType1077Context> _type1077ContextFactory;
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        private readonly UnitOfWorkFactory<ISystemConfigurationContext> _systemConfigurationContextFactory;
        private readonly UnitOfWorkFactory<IResourceContext> _resourceContextFactory;
        /// <summary>
        /// Null until Context is first assigned; every later assignment replaces it, and the
        /// manager below, with a new instance bound to the new unit of work.
        /// </summary>
        private Type1077DataIntegrationService _dataIntegrationService;
        private Type1077Manager _type1077Manager;

        /// <summary>
        /// The name of the application consuming the component, for general purpose areas like database access
        /// whose context is injected on consumer application level.
        /// </summary>
        private readonly string _consumerApplicationName;

        /// <summary>
        /// Initializes a new instance of the <see cref="Type1077InstrumentComponent"/> class.
        /// </summary>
        public Type1077InstrumentComponent()
            : this(
                string.Empty,
                new UnitOfWorkFactory<IDataExchangeContext>(DataExchangeContext.Create),
                new UnitOfWorkFactory<IType1077Context>(Type1077Context.Create),
                new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
                new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create),
                new UnitOfWorkFactory<ISystemConfigurationContext>(SystemConfigurationContext.Create))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Type1077InstrumentComponent"/> class.
        /// </summary>
        public Type1077InstrumentComponent(
            string applicationName,
            UnitOfWorkFactory<IDataExchangeContext> dataExchangeContextFactory,
            UnitOfWorkFactory<IType1077Context> type1077ContextFactory,
            UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
            UnitOfWorkFactory<IResourceContext> resourceContextFactory,
            UnitOfWorkFactory<ISystemConfigurationContext> systemConfigurationContextFactory)
        {
            // Each check fails with ArgumentNullException naming the condition; applicationName is
            // the only parameter not checked, and the parameterless constructor passes
            // string.Empty for it.
            Contract.Requires<ArgumentNullException>(dataExchangeContextFactory != null, "dataExchangeContextFactory != null");
            Contract.Requires<ArgumentNullException>(type1077ContextFactory != null, "type1077ContextFactory != null");
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null, "applicationContextFactory != null");
            Contract.Requires<ArgumentNullException>(resourceContextFactory != null, "resourceContextFactory != null");
            Contract.Requires<ArgumentNullException>(systemConfigurationContextFactory != null, "systemConfigurationContextFactory != null");

            _consumerApplicationName = applicationName;
            _dataExchangeContextFactory = dataExchangeContextFactory;
            _type1077ContextFactory = type1077ContextFactory;
            _applicationContextFactory = applicationContextFactory;
            _resourceContextFactory = resourceContextFactory;
            _systemConfigurationContextFactory = systemConfigurationContextFactory;

            // Name, Description and Fingerprint are set here, not in the Context setter, so they
            // are available before any unit of work is assigned.
            Name = "Type 1077 Instruments";
            Description = "Application to communicate with Contoso / Fabrikam instruments";
            Fingerprint = Signatures.ComponentCoreType1077;

            // A single resource manager from this component's own Resources class is exposed to
            // the host.
            ResourceProviders = new List<System.Resources.ResourceManager>
            {
                ComponentResourceManagementBase<Resources>.Instance.ResourceManager
            };

            // The calls chain on the returned set, registering Type1077Patient both as a type and
            // as a record description.
            DataExchangeRegistrationSet = new DataExchangeRegistrationSet().AddType(typeof(Type1077Patient)).AddRecordDescription(typeof(Type1077Patient));
        }

        /// <summary>
        /// The persistence layer unit of work.
        /// </summary>
        private UnitOfWork _context;

        /// <summary>
        /// The getter returns whatever was last assigned, which is null before the first
        /// assignment.
        /// </summary>
        public override UnitOfWork Context
        {
            get
            {
                return _context;
            }
            set
            {
                // Every step of the setter sits in one try, so any failure is logged with the
                // plugin type name and then rethrown to the caller.
                try
                {
                    // The field is assigned before any Register call. If a later step throws,
                    // _context already holds the new value while the service and manager may still
                    // be null or the instances built for an earlier unit of work.
                    _context = value;
                    // All five factories are registered with the incoming unit of work before the
                    // service and manager are built, and both of those receive the same factories
                    // and unit of work.
                    _context.Register(_type1077ContextFactory);
                    _context.Register(_dataExchangeContextFactory);
                    _context.Register(_applicationContextFactory);
                    _context.Register(_resourceContextFactory);
                    _context.Register(_systemConfigurationContextFactory);

                    // The object initializer sets the service's Context after its constructor has
                    // run, pointing it at the unit of work just prepared.
                    _dataIntegrationService = new Type1077DataIntegrationService(_dataExchangeContextFactory, _type1077ContextFactory, _applicationContextFactory, _resourceContextFactory, _systemConfigurationContextFactory)
                    {
                        Context = _context
                    };

                    // The manager needs only the Type 1077 context factory. The switch below then
                    // reads ApplicationSystem from the configuration singleton on each assignment,
                    // so a changed edition takes effect at the next assignment.
                    _type1077Manager = new Type1077Manager(_type1077ContextFactory)
                    {
                        Context = _context
                    };

                    // The edition decides which instrument models the manager accepts. Any edition
                    // without its own case, including one added later, falls to the default case
                    // and gets only AccuScreenFeatureInstrument and AccuScreenBasicInstrument.
                    switch (SystemConfigurationManager.Instance.ApplicationSystem)
                    {
                        // Counted out, this case passes 17 types: the 13 common types from Senti
                        // through Vera, then the four wireless modem and docking station types.
                        case ApplicationSystem.GfrConsole:
                            // The console edition gets the common Senti, Sentiero and Vero set plus the
                            // wireless modem and docking station types, but not AlphaOaePlus,
                            // AlphaOae or the AccuScreen instrument types.
                            _type1077Manager.SupportInstruments(new[]
                                {
                                    InstrumentTypes.Senti, InstrumentTypes.SentiPlus, InstrumentTypes.Sentiero,
                                    InstrumentTypes.SentieroScreen, InstrumentTypes.SentieroAdvanced, InstrumentTypes.SentieroPlus,
                                    InstrumentTypes.SentieroTymp, InstrumentTypes.SentieroTympScreen, InstrumentTypes.SentieroAbrScreen,
                                    InstrumentTypes.Vero, InstrumentTypes.Vero2, InstrumentTypes.Vero2019,
                                    InstrumentTypes.Vera, InstrumentTypes.WirelessModemAccuScreen,
                                    InstrumentTypes.WirelessModemSentieroAdvanced, InstrumentTypes.WirelessModemEchoScreen, InstrumentTypes.AccuScreenDockingStationWithWirelessModem
                                });
                            break;
                        // This case passes 15 types: the same 13 common types, ending with Vera,
                        // plus the two Alpha types.
                        case ApplicationSystem.GfrServer:
                            // The server edition gets the common set plus AlphaOaePlus and AlphaOae.
                            _type1077Manager.SupportInstruments(new[]
                                {
                                    InstrumentTypes.Senti, InstrumentTypes.SentiPlus, InstrumentTypes.Sentiero,
                                    InstrumentTypes.SentieroScreen, InstrumentTypes.SentieroAdvanced, InstrumentTypes.SentieroPlus,
                                    InstrumentTypes.SentieroTymp, InstrumentTypes.SentieroTympScreen, InstrumentTypes.SentieroAbrScreen,
                                    InstrumentTypes.Vero, InstrumentTypes.Vero2, InstrumentTypes.Vero2019,
                                    InstrumentTypes.Vera, InstrumentTypes.AlphaOaePlus, InstrumentTypes.AlphaOae
                                });
                            break;
                        // This case passes 17 types. No other case lists both the Alpha types and
                        // the AccuScreen instrument types.
                        case ApplicationSystem.Mira:
                            // This edition gets the server set plus AccuScreenFeatureInstrument and AccuScreenBasicInstrument.
                            _type1077Manager.SupportInstruments(new[]
                                {
                                    InstrumentTypes.Senti, InstrumentTypes.SentiPlus, InstrumentTypes.Sentiero,
                                    InstrumentTypes.SentieroScreen, InstrumentTypes.SentieroAdvanced, InstrumentTypes.SentieroPlus,
                                    InstrumentTypes.SentieroTymp, InstrumentTypes.SentieroTympScreen, InstrumentTypes.SentieroAbrScreen,
                                    InstrumentTypes.Vero, InstrumentTypes.Vero2, InstrumentTypes.Vero2019,
                                    InstrumentTypes.Vera, InstrumentTypes.AlphaOaePlus, InstrumentTypes.AlphaOae,
                                    InstrumentTypes.AccuScreenFeatureInstrument, InstrumentTypes.AccuScreenBasicInstrument
                                });
                            break;
                        // This case passes 4 types, the smallest set of any named case.
                        case ApplicationSystem.ScAbledConsole:
                            // This edition gets only the wireless modem and docking station types,
                            // with no instruments of the common set.
                            _type1077Manager.SupportInstruments(new[]
                                {
                                    InstrumentTypes.WirelessModemAccuScreen, InstrumentTypes.WirelessModemSentieroAdvanced,
                                    InstrumentTypes.WirelessModemEchoScreen, InstrumentTypes.AccuScreenDockingStationWithWirelessModem
                                });
                            break;
                        // Every branch, including this one, calls SupportInstruments once on the
                        // newly built manager; this one passes 2 types.
                        default:
                            _type1077Manager.SupportInstruments(new[]
                                {
                                    InstrumentTypes.AccuScreenFeatureInstrument, InstrumentTypes.AccuScreenBasicInstrument
                                });
                            break;
                    }
                }
                catch (System.Exception ex)
                {
                    // GetType().FullName reports the runtime type, so a subclass is logged under
                    // its own name.
                    Logger.Error(ex, "Failure while setting context for plugin {0}.", GetType().FullName);
                    // A bare throw keeps the original exception and stack trace for the caller.
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets the resource providers supplying resources to this instrument component.
        /// </summary>
        public List<System.Resources.ResourceManager> ResourceProviders { get; protected set; }

        /// <summary>
        /// Gets or sets the types and identifiers of data exchange entities that are supported by this plugin.
        /// </summary>
        public DataExchangeRegistrationSet DataExchangeRegistrationSet { get; protected set; }

        /// <summary>
        /// Adds the supported data exchange types to the specified result set.
        /// </summary>
        /// <param name="entityFetcher">The entity fetcher.</param>
        /// <param name="eventLog">The event log.</param>
        /// <param name="dataExchangeResultSet">The data exchange result set.</param>
        public void AddToDataExchangeResultSet(IFetchEntities entityFetcher, EventLog eventLog, DataExchangeResultSet dataExchangeResultSet)
        {
            // Only these argument checks can make the method fail for its caller; fetch and
            // conversion errors below are caught and recorded instead.
            Contract.Requires<ArgumentNullException>(entityFetcher != null, "entityFetcher != null");
            Contract.Requires<ArgumentNullException>(eventLog != null, "eventLog != null");
            Contract.Requires<ArgumentNullException>(dataExchangeResultSet != null, "dataExchangeResultSet != null");

            // Each entity kind has its own try block. A failure in one kind is logged and reported
            // but does not stop later kinds, and results added by earlier blocks stay in the
            // result set.
            try
            {
                // ToList materialises the fetch once, so the Any and Count calls below do not
                // enumerate the fetcher again.
                var type1077Patients = entityFetcher.FetchAll<Type1077Patient>().ToList();
                // An empty fetch writes no event log entry, skips conversion and adds nothing.
                if (type1077Patients.Any())
                {
                    // For example, three fetched patients produce one Information entry reporting
                    // 3 before conversion starts.
                    EventLogHelper.Add(eventLog, EventSeverity.Information, string.Format(Resources.Type1077InstrumentComponent_AddToDataExchangeResultSet_Data_contains__0__patients, type1077Patients.Count()));
                    var patients = Type1077RecordConverter.Convert(type1077Patients);

                    // The converted sequence is checked again, so AddResults is only called with
                    // at least one element.
                    if (patients.Any())
                    {
                        dataExchangeResultSet.AddResults(patients);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The exception is swallowed here: it goes to the logger, and an Error entry
                // naming the type is added to the caller's event log.
                Logger.Error(ex, "Failure while adding data of type {0} to result set.", typeof(Type1077Patient));
                EventLogHelper.Add(eventLog, EventSeverity.Error, string.Format(Resources.Type1077InstrumentComponent_AddToDataExchangeResultSet_Failure_while_converting_data_of_type, typeof(Type1077Patient)));
            }

            try
            {
                // Same pattern for free text comments. The count message comes from AppResources,
                // while the failure message below uses Resources.
                var type1077FreeTextComments = entityFetcher.FetchAll<Type1077FreeTextComment>().ToList();
                if (type1077FreeTextComments.Any())
                {
                    EventLogHelper.Add(eventLog, EventSeverity.Information, string.Format(AppResources.Type1077InstrumentComponent_AddToDataExchangeResultSet_Data_contains__0__free_text_comments_, type1077FreeTextComments.Count()));
                    var freeTextComments = Type1077RecordConverter.Convert(type1077FreeTextComments);

                    if (freeTextComments.Any())
                    {
                        dataExchangeResultSet.AddResults(freeTextComments);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The failure is reported under the converted type FreeTextComment rather than the
                // fetched Type1077FreeTextComment.
                Logger.Error(ex, "Failure while adding data of type {0} to result set.", typeof(FreeTextComment));
                EventLogHelper.Add(eventLog, EventSeverity.Error, string.Format(Resources.Type1077InstrumentComponent_AddToDataExchangeResultSet_Failure_while_converting_data_of_type, typeof(FreeTextComment)));
            }

            try
            {
                // Same fetch, count, convert and add pattern for predefined comment associations.
                var type1077PredefinedCommentAssociations = entityFetcher.FetchAll<Type1077PredefinedCommentAssociation>().ToList();
                if (type1077PredefinedCommentAssociations.Any())
                {
                    EventLogHelper.Add(eventLog, EventSeverity.Information, string.Format(AppResources.Type1077InstrumentComponent_AddToDataExchangeResultSet_Data_contains__0__predefined_comment_associations_, type1077PredefinedCommentAssociations.Count()));
                    var predefinedCommentAssociations = Type1077RecordConverter.Convert(type1077PredefinedCommentAssociations);

                    if (predefinedCommentAssociations.Any())
                    {
                        dataExchangeResultSet.AddResults(predefinedCommentAssociations);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Reported under PredefinedCommentAssociation, the converted type, rather than the
                // fetched Type1077 type.
                Logger.Error(ex, "Failure while adding data of type {0} to result set.", typeof(PredefinedCommentAssociation));
                EventLogHelper.Add(eventLog, EventSeverity.Error, string.Format(Resources.Type1077InstrumentComponent_AddToDataExchangeResultSet_Failure_while_converting_data_of_type, typeof(PredefinedCommentAssociation)));
            }

            try
            {
                // Same pattern for risk indicator associations, whose converted results are
                // patient risk indicators.
                var type1077RiskIndicatorAssociations = entityFetcher.FetchAll<Type1077RiskIndicatorAssociation>().ToList();
                if (type1077RiskIndicatorAssociations.Any())
                {
                    EventLogHelper.Add(eventLog, EventSeverity.Information, string.Format(AppResources.Type1077InstrumentComponent_AddToDataExchangeResultSet_Data_contains__0__patient_risk_indicators_, type1077RiskIndicatorAssociations.Count()));
                    var patientRiskIndicators = Type1077RecordConverter.Convert(type1077RiskIndicatorAssociations);

                    if (patientRiskIndicators.Any())
                    {
                        dataExchangeResultSet.AddResults(patientRiskIndicators);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Reported under PatientRiskIndicator, the type the associations are converted to.
                Logger.Error(ex, "Failure while adding data of type {0} to result set.", typeof(PatientRiskIndicator));
                EventLogHelper.Add(eventLog, EventSeverity.Error, string.Format(Resources.Type1077InstrumentComponent_AddToDataExchangeResultSet_Failure_while_converting_data_of_type, typeof(PatientRiskIndicator)));
            }

            try
            {
                // Same pattern for patient status information.
                var type1077PatientStatusInformation = entityFetcher.FetchAll<Type1077PatientStatusInformation>().ToList();
                if (type1077PatientStatusInformation.Any())
                {
                    // Unlike the other kinds, this count message is a literal format string rather
                    // than a resource.
                    EventLogHelper.Add(eventLog, EventSeverity.Information, string.Format("Data contains {0} patient status information.", type1077PatientStatusInformation.Count()));
                    var patientStatusInformation = Type1077RecordConverter.Convert(type1077PatientStatusInformation);

                    if (patientStatusInformation.Any())
                    {
                        dataExchangeResultSet.AddResults(patientStatusInformation);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // This block reports failures under the fetched Type1077PatientStatusInformation
                // type itself.
                Logger.Error(ex, "Failure while adding data of type {0} to result set.", typeof(Type1077PatientStatusInformation));
                EventLogHelper.Add(eventLog, EventSeverity.Error, string.Format(Resources.Type1077InstrumentComponent_AddToDataExchangeResultSet_Failure_while_converting_data_of_type, typeof(Type1077PatientStatusInformation)));
            }

            try
            {
                // Users are the last kind processed. Unlike the others, a non-empty fetch here
                // writes no Information entry with a count; only a failure reaches the event log.
                var type1077Users = entityFetcher.FetchAll<Type1077User>().ToList();

                if (type1077Users.Any())
                {
                    var users = Type1077RecordConverter.Convert(type1077Users);

                    if (users.Any())
                    {
                        dataExchangeResultSet.AddResults(users);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // As in the other blocks, the error is recorded and swallowed, so the method
                // returns normally even if every block failed.
                Logger.Error(ex, "Failure while adding data of type {0} to result set.", typeof(Type1077User));
                EventLogHelper.Add(eventLog, EventSeverity.Error, string.Format(Resources.Type1077InstrumentComponent_AddToDataExchangeResultSet_Failure_while_converting_data_of_type, typeof(Type1077User)));
            }
        }
    }
}
