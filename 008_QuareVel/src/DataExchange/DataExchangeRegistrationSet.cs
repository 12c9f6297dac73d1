using QuareVel;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchange.Map;
using QuareVel.DataExchange.Set;
using QuareVel.Exception;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Xml.Linq;

namespace QuareVel.DataExchange
{
    /// <summary>
    /// Provides type, map and definition registrations.
    /// Registrations are required to read and write data exchange records.
    /// </summary>
    public class DataExchangeRegistrationSet
    {
        /// <summary>
        /// Gets the record description maps.
        /// </summary>
        /// <value>
        /// The record description maps.
        /// </value>
        public List<RecordDescriptionSet> RecordDescriptionSets { get; private set; }

        /// <summary>
        /// Gets the data exchange sets.
        /// </summary>
        /// <value>
        /// The data exchange sets.
        /// </value>
        public List<DataExchangeSetMap> DataExchangeSetMaps { get; private set; }

        /// <summary>
        /// Gets the native entity types.
        /// </summary>
        /// <value>
        /// The native entity types.
        /// </value>
        public List<Type> NativeEntityTypes { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataExchangeRegistrationSet" /> class.
        /// </summary>
        public DataExchangeRegistrationSet()
        {
            RecordDescriptionSets = new List<RecordDescriptionSet>();
            DataExchangeSetMaps = new List<DataExchangeSetMap>();
            NativeEntityTypes = new List<Type>();
        }

        public DataExchangeRegistrationSet AddMap(XElement mapElement)
        {
            Contract.Requires<ArgumentNullException>(mapElement != null);

            // A null result adds nothing. Every set returned is appended, and duplicates are not
            // merged.
            var setCollection = DataExchangeSetMap.LoadSetsFromXml(mapElement);
            if (setCollection != null)
            {
                DataExchangeSetMaps.AddRange(setCollection);
            }

            return this;
        }

        public DataExchangeRegistrationSet AddRecordDescription(XElement recordDescriptionElement)
        {
            // A null element is ignored here, while AddMap rejects null through its contract.
            if (recordDescriptionElement == null) { return this; }

            var map = RecordDescriptionSet.LoadXmlFile(recordDescriptionElement);
            if (map != null)
            {
                RecordDescriptionSets.Add(map);
            }

            return this;
        }

        public DataExchangeRegistrationSet AddRecordDescription(Type entityType)
        {
            // Reads the reflection metadata for entityType at once, so attribute errors surface in
            // this call.
            var entityInformation = EntityInformation.Create(entityType);
            if (entityInformation != null)
            {
                var set = new RecordDescriptionSet(entityInformation);
                if (set != null)
                {
                    RecordDescriptionSets.Add(set);
                }
            }

            return this;
        }

        public DataExchangeRegistrationSet AddType(Type type)
        {
            Contract.Requires<ArgumentNullException>(type != null);

            // Duplicates are kept. The list is not checked.
            this.NativeEntityTypes.Add(type);
            return this;
        }
    }
}
