/*
 * Imports resource translations into the resource context, matching each incoming entity with a
 * stored one by resource set name, culture and resource name, all compared ignoring case. The
 * Context setter must run before ImportEntity: it registers the resource context factory with the
 * unit of work and builds the repository that ImportEntity queries and adds to. A new entity
 * becomes a new row. An existing row changes only when the session's default overwrite options
 * include AlwaysOverwrite. ImportEntities picks a singular or plural label and hands the batch to
 * DatabaseResultSetImportHelper together with this manager.
 */
using QuareVel.DataExchange;
using QuareVel.DataExchange.ResultSet;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.Logging;
using QuareVel.ResourceManager.PersistenceLayer;
using QuareVel.SystemConfiguration;
using System;
using System.Diagnostics.Contracts;
using System.Linq;

namespace QuareVel.ResourceManager
{
    public class ResourceDataExchangeManager : IImportNativeEntities<ResourceTranslation>
    {
        /// <summary>
        /// Defines the logger instance.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);

        /// <summary>
        /// Defines the unit of work factory for the resource context.
        /// </summary>
        private readonly UnitOfWorkFactory<IResourceContext> _resourceContextFactory;

        /// <summary>
        /// Defines the resource translation repository.
        /// </summary>
        private Repository<IResourceContext, ResourceTranslation> _resourceTranslationRepository;

        /// <summary>
        /// Defines the context.
        /// </summary>
        private UnitOfWork _context;

        /// <summary>
        /// Gets or sets the context.
        /// </summary>
        /// <value>The context.</value>
        public UnitOfWork Context
        {
            get
            {
                return _context;
            }

            set
            {
                try
                {
                    // The field is assigned first so that Register and the new repository both act
                    // on the incoming unit of work; setting a new context also replaces the
                    // repository built for the previous one.
                    _context = value;
                    _context.Register(_resourceContextFactory);
                    _resourceTranslationRepository = new Repository<IResourceContext, ResourceTranslation>(_context);
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex, "Failure while setting context for {0}.", GetType().FullName);
                    // Rethrowing with a bare throw keeps the original stack trace; _context
                    // already holds the new value even when registration or repository creation
                    // failed.
                    throw;
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceDataExchangeManager"/> class.
        /// </summary>
        /// <param name="resourceContextFactory">The resource context factory.</param>
        public ResourceDataExchangeManager(UnitOfWorkFactory<IResourceContext> resourceContextFactory)
        {
            Contract.Requires<ArgumentNullException>(resourceContextFactory != null, "resourceContextFactory != null");

            _resourceContextFactory = resourceContextFactory;
        }

        /// <summary>
        /// Imports a resource translation entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="entityMergeRegistrar">The result set registrar for the entity to be merged by the user.</param>
        /// <param name="sessionConfiguration">The configuration.</param>
        /// <param name="dataExchangeTransmission">The data exchange transmission.</param>
        /// <param name="eventLog">The event log.</param>
        /// <returns>Returns the imported entity.</returns>
        public ResourceTranslation ImportEntity(ResourceTranslation entity, IRegisterEntityMerge<ResourceTranslation> entityMergeRegistrar, DataExchangeSessionConfiguration sessionConfiguration, DataExchangeTransmission dataExchangeTransmission, EventLog eventLog)
        {
            Contract.Requires<ArgumentNullException>(entity != null, "entity != null");
            Contract.Requires<ArgumentNullException>(sessionConfiguration != null, "sessionConfiguration != null");
            Contract.Requires<ArgumentNullException>(dataExchangeTransmission != null, "dataExchangeTransmission != null");
            Contract.Requires<ArgumentNullException>(eventLog != null, "eventLog != null");

            try
            {
                ResourceTranslation translation = null;

                // Check for existing resource translation.
                var importedResourceTranslation = _resourceTranslationRepository.Query(rt => String.Compare(rt.ResourceSetName, entity.ResourceSetName, StringComparison.OrdinalIgnoreCase) == 0).FirstOrDefault(rt =>
                    String.Compare(rt.Culture, entity.Culture, StringComparison.OrdinalIgnoreCase) == 0 &&
                    String.Compare(rt.ResourceName, entity.ResourceName, StringComparison.OrdinalIgnoreCase) == 0);

                // Null means no stored row shares the set name, culture and resource name with the
                // entity; for example "Labels"/"de-DE"/"OK" matches a stored
                // "labels"/"DE-de"/"ok".
                if (importedResourceTranslation == null)
                {
                    // New resource translation...
                    translation = new ResourceTranslation
                    {
                        Culture = entity.Culture,
                        ResourceSetName = entity.ResourceSetName,
                        ResourceName = entity.ResourceName,
                        ResourceText = entity.ResourceText,
                        ResourceImage = entity.ResourceImage,
                        ResourceType = entity.ResourceType,
                    };

                    // A fresh object is added rather than the incoming entity, so the caller's
                    // instance is not the one tracked by the repository.
                    _resourceTranslationRepository.Add(translation);

                    EventLogHelper.Add(eventLog, EventSeverity.Information, String.Format(Properties.Resources.Importer_ResourceTranslationImported, entity.ResourceText, entity.Culture));
                }
                else
                {
                    // Update existing resource translation...
                    translation = importedResourceTranslation;

                    // Update based on the overwrite options...
                    if (sessionConfiguration.Options.DefaultOverwriteOptions.HasFlag(DataExchangeOverwriteOptions.AlwaysOverwrite))
                    {
                        // Update existing resource translation...
                        translation.ResourceText = entity.ResourceText;
                        // Only text, image and type are overwritten; the key fields keep their
                        // stored values, including their stored casing. Without AlwaysOverwrite
                        // the stored row is returned unchanged and no event is logged.
                        translation.ResourceImage = entity.ResourceImage;
                        translation.ResourceType = entity.ResourceType;

                        EventLogHelper.Add(eventLog, EventSeverity.Information, String.Format(Properties.Resources.Importer_ResourceTranslationUpdated, entity.ResourceText, entity.Culture));
                    }
                }

                // Under the pessimistic strategy each entity is saved as soon as it is imported;
                // under any other strategy this method saves nothing, and the add or update stays
                // pending in the unit of work.
                if (SystemConfigurationManager.Instance.ImportStoreStrategy == ImportStoreStrategy.Pessimistic)
                {
                    Context.Save();
                }

                // The stored entity is returned, either the new copy or the existing row, never
                // the entity that was passed in.
                return translation;
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while importing resource translation \"{0}\" (\"{1}\").", entity.ResourceName, entity.ResourceText);

                string msg = String.Format(Properties.Resources.Importer_ResourceTranslationImportFailure, entity.ResourceName, entity.ResourceText, entity.Culture);
                // The failure goes both to the logger and to the caller's event log, with the
                // exception attached, before it is rethrown.
                EventLogHelper.Add(eventLog, EventSeverity.Error, msg, ex);
                throw;
            }
        }

        /// <summary>
        /// Imports the entities.
        /// </summary>
        /// <param name="importerParameter">The importer parameter.</param>
        public void ImportEntities(DataExchangeResultSetImporterParameter<ResourceTranslation> importerParameter)
        {
            Contract.Requires<ArgumentNullException>(importerParameter != null, "importerParameter != null");

            var entityName = "resource translations";
            // Count() enumerates ImportEntities to choose the label: exactly one entity gives
            // "resource translation", while zero, two or more keep the plural form.
            if (importerParameter != null && importerParameter.ImportEntities != null && importerParameter.ImportEntities.Count() == 1)
            {
                entityName = "resource translation";
            }

            // The helper receives this manager as the IImportNativeEntities implementation, so
            // Context must already be set by the time any entity reaches ImportEntity.
            DatabaseResultSetImportHelper.ImportEntities(importerParameter, this, entityName);
        }

    }
}
