/*
 * Registers GDT support with the plugin system. The constructor fills in the plugin identity, the
 * data-exchange signature, the resource managers, and a registration set. That set combines a
 * typed record description with a record-description document and a map document, both read from
 * resources embedded in this assembly. Export calls hand entities straight to the static
 * GdtDataExchangeManager.Export, which is how StartDataExchange's lookup by DataExchangeGdt
 * reaches a writer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Resources;
using QuareVel.DataPersistence;
using QuareVel.DataExchange.Map;
using QuareVel.Infrastructure;
using QuareVel.Plugin;
using QuareVel.DataExchange.Properties;

namespace QuareVel.DataExchange.GDT
{
    public class GdtDataExchangeComponent : PluginBase, IProvideResources, IProvideDataExchangeRegistration, IExportDataExchangeEntities
    {
        public GdtDataExchangeComponent()
        {    
            Name = DataExchangeResources.DataExchangeComponent_DataExchangeComponent_PluginName;
            Description = DataExchangeResources.DataExchangeComponent_DataExchangeComponent_PluginDescription;
            Fingerprint = QuareVel.Signatures.ComponentGdtDataExchange;
            DataExchangeSignature = QuareVel.Signatures.DataExchangeGdt;
            ResourceProviders  = new List<System.Resources.ResourceManager> { QuareVel.ResourceManager.ComponentResourceManagementBase<DataExchangeResources>.Instance.ResourceManager };
            DataExchangeRegistrationSet = GdtDataExchangeRegistriationSet();
        }

        /// <summary>
        /// Static, so the same set can be built without creating the plugin. The two resource
        /// strings are manifest names of embedded files in this assembly, so moving or renaming
        /// those files changes the names that must appear here.
        /// </summary>
        public static DataExchangeRegistrationSet GdtDataExchangeRegistriationSet()
        {
            var dataExchangeRegistrationSet = new DataExchangeRegistrationSet();
            dataExchangeRegistrationSet.AddRecordDescription(typeof(GdtExaminationRequest6302));
            dataExchangeRegistrationSet.AddRecordDescription(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.DataExchange.GDT.GdtRecordDescriptions.xml"));
            dataExchangeRegistrationSet.AddMap(XmlHelper.GetResourceEmbeddedDocument(Assembly.GetExecutingAssembly(), "QuareVel.DataExchange.GDT.GdtDataExchangeMap.xml"));
            return dataExchangeRegistrationSet;
        }

        #region IDataExchangeProvider

        /// <summary>
        /// signature of the data exchange 
        /// </summary>
        public Guid DataExchangeSignature { get; private set; }

        #endregion

        #region IExportDataExchangeEntities

        /// <summary>
        /// Passes the entities and map through unchanged. Null or empty entities are ignored by the
        /// manager, and a null map violates its contract.
        /// </summary>
        public void Export(IEnumerable<DataExchangeEntity> dataExchangeEntities, RecordMap map)
        {
            GdtDataExchangeManager.Export(dataExchangeEntities, map);
        }

        #endregion

        #region IProvideResources

        public List<System.Resources.ResourceManager> ResourceProviders { get; private set; }

        #endregion

        #region IProvideDataExchangeRegistration

        public DataExchangeRegistrationSet DataExchangeRegistrationSet { get; private set; }

        #endregion

        #region IDataExchangeConfigurationProvider

        /// <summary>
        /// Only stored here; nothing in this class reads it.
        /// </summary>
        public override UnitOfWork Context { get; set; }

        #endregion
    }
}
