/*
 * Builds the settings a data exchange session runs with: the transmission records it belongs to,
 * an Options object, and an optional provenance resolver strategy. Options holds the migrator, the
 * column filter rule and the null-handling default. The two static factories each fill in a new
 * transmission with a fresh Id, the direction (Import or Export), and the component, reference and
 * plugin Guids, then wrap it in a configuration. The import path goes through the full constructor
 * and requires a migrator; the export path uses the parameterless one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using QuareVel.DataExchange.EntityProvenance;
using QuareVel.DataExchange.Map;
using QuareVel.DataExchange.ResultSet;
using QuareVel.Migration;

namespace QuareVel.DataExchange
{
    /// <summary>
    /// Configuration for a DataExchangeSession.
    /// </summary>
    public class DataExchangeSessionConfiguration
    {
        #region Properties

        /// <summary>
        /// Transmission records this session belongs to; the import and export factories
        /// assign it.
        /// </summary>
        public List<DataExchangeTransmission> DataExchangeTransmission { get; private set; }

        /// <summary>
        /// No constructor or factory here sets this; callers assign it after construction.
        /// </summary>
        public IExchangeDataExchangeResultSet Processor { get; set; }

        /// <summary>
        /// Contains other configurational options of the session.
        /// </summary>
        public DataExchangeOptions Options { get; private set; }

        /// <summary>
        /// Null unless one is passed to the full constructor or the export factory.
        /// </summary>
        public IProvideEntityProvenanceResolverStrategy EntityProvenanceResolverStrategy { get; private set; }

        #endregion Properties

        #region Constructors

        public DataExchangeSessionConfiguration()
        {
            // Leaves EntityMigrator and the transmission list null. The filter rule defaults to a
            // new DataExchangeColumnFilterRule, and null handling defaults to TrimStrings.
            Options = new DataExchangeOptions { FilterRule = new DataExchangeColumnFilterRule(), DefaultOverwriteOptions = DataExchangeOverwriteOptions.TrimStrings };
        }

        public DataExchangeSessionConfiguration(DataExchangeTransmission dataExchangeTransmission, ISupportDataMigration entityDataMigrator, DataExchangeColumnFilterRule filterRule = null, IProvideEntityProvenanceResolverStrategy entityProvenanceResolverStrategy = null)
        {
            Contract.Requires<ArgumentNullException>(dataExchangeTransmission != null);
            Contract.Requires<ArgumentNullException>(entityDataMigrator != null);

            Options = new DataExchangeOptions
                      {
                          EntityMigrator = entityDataMigrator,
                          FilterRule = filterRule ?? new DataExchangeColumnFilterRule(),
                          DefaultOverwriteOptions = DataExchangeOverwriteOptions.TrimStrings
                      };
            // The transmission list always starts with exactly this one record.
            DataExchangeTransmission = new List<DataExchangeTransmission> { dataExchangeTransmission };
            EntityProvenanceResolverStrategy = entityProvenanceResolverStrategy;
        }

        #endregion Constructors

        public static DataExchangeSessionConfiguration CreateDataIntegrationImportConfiguration(Guid componentSignature, Guid importReferenceId, Guid dataProviderSignature, ISupportDataMigration entityDataMigrator, DataExchangeColumnFilterRule filterRule = null, IProvideEntityProvenanceResolverStrategy entityProvideEntityProvenanceResolverStrategy = null)
        {
            // Only the migrator is checked; Guid.Empty values pass into the transmission as given.
            Contract.Requires<ArgumentNullException>(entityDataMigrator != null);

            // importReferenceId becomes ComponentEntityReferenceId, and dataProviderSignature
            // becomes DataExchangePluginId.
            var importTransmission = new DataExchangeTransmission
                                     {
                                         Id = Guid.NewGuid(),
                                         EDataExchangeType = DataExchangeType.Import,
                                         ComponentId = componentSignature,
                                         ComponentEntityReferenceId = importReferenceId,
                                         DataExchangePluginId = dataProviderSignature
                                     };

            return new DataExchangeSessionConfiguration(importTransmission, entityDataMigrator, filterRule, entityProvideEntityProvenanceResolverStrategy);
        }

        /// <summary>
        /// Fills in an Export transmission and attaches it, with the given strategy, to a
        /// configuration from the parameterless constructor.
        /// </summary>
        public static DataExchangeSessionConfiguration CreateDataIntegrationExportConfiguration (Guid componentSignature, Guid importReferenceId, Guid dataProviderSignature, IProvideEntityProvenanceResolverStrategy entityProvenanceResolverStrategy = null)
        {
            // Unlike the import factory, this takes no migrator, so Options.EntityMigrator stays
            // null and the filter rule is the default one.
            var importTransmission = new DataExchangeTransmission
                                     {
                                         Id = Guid.NewGuid(),
                                         EDataExchangeType = DataExchangeType.Export,
                                         ComponentId = componentSignature,
                                         ComponentEntityReferenceId = importReferenceId,
                                         DataExchangePluginId = dataProviderSignature
                                     };
            // The object initializer can set the private setters because it runs inside the class,
            // after the parameterless constructor has built Options.
            return new DataExchangeSessionConfiguration
                   {
                       DataExchangeTransmission = new List<DataExchangeTransmission> { importTransmission },
                       EntityProvenanceResolverStrategy = entityProvenanceResolverStrategy
                   };
        }
    }
}
