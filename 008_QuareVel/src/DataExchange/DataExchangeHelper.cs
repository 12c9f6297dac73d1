using QuareVel.DataExchange.Map;
using QuareVel.DataExchange.Set;
using System;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Xml.Linq;
using QuareVel.DataExchange.PersistenceLayer;
using QuareVel.Properties;

namespace QuareVel.DataExchange
{
    /// <summary>
    /// Data exchange helper class
    /// </summary>
    public class DataExchangeHelper
    {
        /// <summary>
        /// Register multiple record descriptions within the xml data exchange core.
        /// </summary>
        /// <param name="recordDescriptions">Record descriptions</param>
        public static void RegisterDescription(XElement[] recordDescriptions)
        {
            // Registers the descriptions in array order. A null array throws.
            foreach (var recordDescription in recordDescriptions)
            {
                RegisterDescription(recordDescription);
            }
        }

        /// <summary>
        /// Register the record description within the xml data exchange core.
        /// </summary>
        /// <param name="recordDescription">Record descriptions</param>
        /// <exception cref="System.InvalidOperationException">The record description is missing.</exception>
        public static void RegisterDescription(XElement recordDescription)
        {
            // Only a non-null result from RecordDescriptionSet.LoadXmlFile is added to the
            // manager.
            Contract.Requires<InvalidOperationException>(recordDescription != null, Resources.DataExchangeHelper_RegisterDescription_NoDescriptionException);

            var recordDescriptionSet = RecordDescriptionSet.LoadXmlFile(recordDescription);
            if (recordDescriptionSet != null)
            {
                DataExchangeManager.Instance.AddRecordDescriptionSet(recordDescriptionSet);
            }
        }
        
        /// <summary>
        /// Register the map within the xml data exchange core.
        /// </summary>
        /// <param name="recordMap">Record map</param>
        /// <exception cref="System.InvalidOperationException">The record map is missing.</exception>
        public static void RegisterMap(XElement recordMap)
        {
            // Only a non-null result from DataExchangeSetMap.LoadSetsFromXml is passed on, as a
            // single array.
            Contract.Requires<InvalidOperationException>(recordMap != null, Resources.DataExchangeHelper_RegisterMap_NoMapException);

            var dataExchangeSetMapList = DataExchangeSetMap.LoadSetsFromXml(recordMap);
            if (dataExchangeSetMapList != null)
            {
                DataExchangeManager.Instance.AddDataExchangeSetMap(dataExchangeSetMapList.ToArray());
            }
        }

        /// <summary>
        /// Registers a registration set.
        /// </summary>
        /// <param name="registrationSet">The registration set</param>
        public static void RegisterRegistrationSet(DataExchangeRegistrationSet registrationSet)
        {
            // Maps are added one by one, each wrapped in its own one-element array, and all maps
            // are registered before any description.
            foreach (var map in registrationSet.DataExchangeSetMaps)
            {
                DataExchangeManager.Instance.AddDataExchangeSetMap(new [] { map });
            }

            foreach (var description in registrationSet.RecordDescriptionSets)
            {
                DataExchangeManager.Instance.AddRecordDescriptionSet(description);
            }
        }
    }
}
