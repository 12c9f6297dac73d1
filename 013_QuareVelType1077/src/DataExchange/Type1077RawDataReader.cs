/*
 * Parses a flat byte buffer of instrument flash data into records and maps those records onto
 * caller-defined entity classes. The constructor runs Parse at once. Parse walks 4-byte headers
 * (field number, data length), each followed by its data, and starts a new record at every Sync
 * field. It hands each finished record to AddToRawDataDictionary, which indexes it by primary ID
 * and by record identifier. GetRawDataRecords and TotalRecords read those two indexes, and
 * GetAllFields returns every parsed field. FetchAll looks up, or builds, cached EntityInformation
 * for a type in a static dictionary shared by all instances, then creates one entity per matching
 * record and fills its properties from the field data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Text;
using QuareVel.DataExchange;
using QuareVel.Exception;
using QuareVel.Extensions;
using QuareVel.Logging;
using QuareVel.Type1077.Properties;

namespace QuareVel.Type1077.DataExchange
{
    /// <summary>
    ///     This class parses and reads raw data used in 1077 instruments.
    /// </summary>
    public class Type1077RawDataReader : IFetchEntities
    {
        /// <summary>
        ///     Unique Field Numbers that are permitted to have data length greater than 256, instead the defined limit of 2048
        ///     bytes.
        /// </summary>
        private static readonly ushort[] ValidSuspiciousFields =
        {
            // 33031
            0x8107,
            // 34064
            0x8510,
            // 34067
            0x8513,
            // 34068
            0x8514,
            // 34073
            0x8519,
            // 34074
            0x851A,
            // 34075
            0x851B,
            // 34076
            0x851C,
            // 34062
            0x850E,
            0x8280,
            0x8281,
            0x8282,
            0x8283,
            0x8284,
            0x8285,
            0x8286,
            0x8287,
            0x8288,
            0x8289,
            0x828A,
            0x828B,
            0x828C,
            0x828D,
            0x828E,
            0x828F,
            //diverse
            0x8C08,
            0x8C09,
            0x8C0A,
            0x8280,
            0x8281,
            0x8282,
            0x8283,
            0x8284,
            0x8285,
            0x8286,
            0x8287,
            0x8288,
            0x8289,
            0x828A,
            0x828B,
            0x828C,
            0x828D,
            0x828E,
            0x828F,
            0x8321,
            0x8324,
            0x8326,
            0x8327
        };

        /// <summary>
        ///     Cached reader types across multiple instances of the RawDataReader.
        /// </summary>
        private static readonly Dictionary<Type, EntityInformation> CacheTypedQueryEntities =
            new Dictionary<Type, EntityInformation>();

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);
        /// <summary>
        /// Guards Activator.CreateInstance for repeatable properties in FetchAll. There is one lock
        /// object per reader instance, so it does not serialize work across different readers.
        /// </summary>
        private readonly object _instanceCreationLocker;

        /// <summary>
        /// Every field accepted by Parse, in buffer order. It includes the fields of records that
        /// AddToRawDataDictionary later skips as obsolete.
        /// </summary>
        private List<Type1077RawDataField> _allRawDataFields;

        /// <summary>
        /// Records grouped by the Guid read from their PrimaryRecordId field. Records without that
        /// field are absent here but still appear in the identifier index.
        /// </summary>
        private Dictionary<Guid, List<Type1077RawDataRecord>> _rawDataRecordsByPrimaryId;

        /// <summary>
        /// Records grouped by record identifier. Its key count is what TotalRecords reports.
        /// </summary>
        private Dictionary<ushort, List<Type1077RawDataRecord>> _rawDataRecordsByRecordIdentifier;

        /// <summary>
        ///     Initializes a new instance of the <see cref="Type1077RawDataReader" /> class.
        /// </summary>
        /// <param name="rawData">The raw data to be analyzed.</param>
        /// <param name="includeObsoleteData">Determine if the obsolete data should be imported</param>
        public Type1077RawDataReader(byte[] rawData, bool includeObsoleteData = false)
        {
            Contract.Requires<ArgumentNullException>(rawData != null);

            _instanceCreationLocker = new object();

            IncludeObsoleteData = includeObsoleteData;
            // Set before Parse because Parse rejects any field longer than this. Changing the
            // property afterwards does not re-read the buffer that has already been parsed.
            MaximumRawDataElementSize = 8192;
            // Parsing happens in the constructor, so invalid flash data makes construction itself
            // throw an InvalidOperationException.
            Parse(rawData);
        }

        /// <summary>
        ///     Maximum permitted data lenght for data elements. Default is 8192 bytes.
        /// </summary>
        public int MaximumRawDataElementSize { get; set; }

        /// <summary>
        ///     Determines if obsolete data should be included. Default is false.
        /// </summary>
        /// <value>
        ///     <c>true</c> if [include obsolete data]; otherwise, <c>false</c>.
        /// </value>
        public bool IncludeObsoleteData { get; private set; }

        /// <summary>
        ///     Total records available
        /// </summary>
        public Int32 TotalRecords
        {
            get
            {
                // Counts distinct record identifiers, not records: records with identifiers 0x10,
                // 0x10 and 0x20 give 2.
                if (_rawDataRecordsByRecordIdentifier != null)
                {
                    return _rawDataRecordsByRecordIdentifier.Keys.Count;
                }
                return 0;
            }
        }

        /// <summary>
        ///     Gets the raw data records.
        /// </summary>
        /// <param name="recordIdentifier">The record identifier to filter by.</param>
        /// <param name="primaryRecordId">The primary record id (UFN 0x6005) to filter by.</param>
        /// <returns>
        ///     Filtered list of raw data records.
        /// </returns>
        public List<Type1077RawDataRecord> GetRawDataRecords(ushort recordIdentifier, Guid primaryRecordId)
        {
            List<Type1077RawDataRecord> type1077RawDataRecords;
            // Looks up by primary ID first, then narrows by identifier. An unknown Guid falls
            // through to the empty-list fallback; a known Guid with no record of that identifier
            // yields an empty list from Where.
            if (_rawDataRecordsByPrimaryId.TryGetValue(primaryRecordId, out type1077RawDataRecords))
            {
                type1077RawDataRecords =
                    type1077RawDataRecords.Where(r => r.RecordIdentifier == recordIdentifier).ToList();
            }

            return type1077RawDataRecords ?? new List<Type1077RawDataRecord>();
        }

        /// <summary>
        ///     Gets the raw data records.
        /// </summary>
        /// <param name="recordIdentifier">The record identifier to filter by.</param>
        /// <returns>
        ///     Filtered list of raw data records.
        /// </returns>
        public List<Type1077RawDataRecord> GetRawDataRecords(ushort recordIdentifier)
        {
            List<Type1077RawDataRecord> type1077RawDataRecords;
            if (_rawDataRecordsByRecordIdentifier.TryGetValue(recordIdentifier, out type1077RawDataRecords))
            {
                // ToList copies the stored list, so callers can add or remove items without
                // changing the index.
                type1077RawDataRecords = type1077RawDataRecords.ToList();
            }

            return type1077RawDataRecords ?? new List<Type1077RawDataRecord>();
        }

        /// <summary>
        ///     Fetches the entities of given template type for the supplied raw data.
        /// </summary>
        public IEnumerable<T> FetchAll<T>()
            where T : class, new()
        {
            var entities = new List<T>();

            try
            {
                EntityInformation queryClass;

                // The cache is static and shared by all readers, so lookup and insertion run under
                // a lock on the dictionary itself. The debug dump is also built while that lock is
                // held.
                lock (CacheTypedQueryEntities)
                {
                    if (!CacheTypedQueryEntities.TryGetValue(typeof (T), out queryClass))
                    {
                        // Builds the reflection metadata once per entity type; later calls for the
                        // same T reuse the cached entry.
                        queryClass = EntityInformation.Create(typeof (T));

                        CacheTypedQueryEntities.Add(queryClass.Type, queryClass);

                        var dump = DumpCachedRecordTypes();

                        Logger.Debug(dump);
                    }
                }

                // An entity type must name at least one record identifier and at least one field.
                // Otherwise the fetch fails, and the outer catch logs the error and rethrows it.
                if (queryClass == null || queryClass.RecordIdentifiers == null ||
                    !queryClass.RecordIdentifiers.Any())
                {
                    throw
                        ExceptionFactory.Instance.CreateException<InvalidOperationException>(string.Format(
                                Resources.Type1077RawDataReader_FetchAll_Missing_record_identifier_in_class__0_,
                                typeof (T)
                            )
                        );
                }

                if (queryClass.EntityFieldTypeInformation.Count == 0)
                {
                    throw
                        ExceptionFactory.Instance.CreateException<InvalidOperationException>(string.Format(
                                Resources.Type1077RawDataReader_FetchAll_No_fields_defined_in_class__0_,
                                typeof (T)
                            )
                        );
                }

                var rawDataRecordsFieldsMasterList = new List<Type1077RawDataRecord>();

                // Records are gathered per identifier, in the order the entity type lists its
                // identifiers, and in parse order within one identifier. Each gathered record
                // becomes exactly one entity.
                foreach (var recordIdentifier in queryClass.RecordIdentifiers)
                {
                    var rawDataRecords = GetRawDataRecords(recordIdentifier);

                    if (rawDataRecords != null && rawDataRecords.Any())
                    {
                        rawDataRecordsFieldsMasterList.AddRange(rawDataRecords);
                    }
                }

                foreach (var rawDataRecord in rawDataRecordsFieldsMasterList)
                {
                    var entity = new T();

                    foreach (var fieldInformation in queryClass.EntityFieldTypeInformation)
                    {
                        // Null entries are skipped, as are properties without a public setter.
                        if ((fieldInformation == null) || (fieldInformation.PropertyInfo.GetSetMethod() == null))
                        {
                            continue;
                        }

                        try
                        {
                            List<Type1077RawDataField> rawDataFields;

                            // Repeatable properties take every field with the matching number,
                            // sorted by OrderNumber. Other properties take only the first match,
                            // so later duplicates in the record are ignored.
                            if (fieldInformation.IsRepeatable)
                            {
                                rawDataFields =
                                    rawDataRecord.Fields.Where(f => f.UniqueFieldNumber == fieldInformation.UniqueFieldNumber)
                                        .OrderBy(f => f.OrderNumber)
                                        .ToList();
                            }
                            else
                            {
                                var field =
                                    rawDataRecord.Fields.FirstOrDefault(
                                        f => f.UniqueFieldNumber == fieldInformation.UniqueFieldNumber);

                                rawDataFields = new List<Type1077RawDataField>();

                                if (field != null)
                                {
                                    rawDataFields.Add(field);
                                }
                            }

                            // A record without the field leaves the property at whatever value new
                            // T() gave it.
                            if ((rawDataFields == null) || (!rawDataFields.Any()))
                            {
                                continue;
                            }

                            foreach (var rawDataField in rawDataFields)
                            {
                                if (rawDataField == null)
                                {
                                    continue;
                                }

                                var propertyType = fieldInformation.PropertyInfo.PropertyType;

                                // The conversion is chosen by both the CLR property type and the
                                // declared DataType of the field.
                                object convertedValue = DataConverter.GetValue(propertyType,
                                    fieldInformation.DataType,
                                    rawDataField.FieldData);

                                // Size checks only log and never reject data. Any field over 256
                                // bytes whose number is not in ValidSuspiciousFields is logged;
                                // strings over 2048 bytes report Allowed 2048, everything else
                                // reports 256. For example, a 1000-byte string with UFN 0x1234
                                // logs Allowed 256, a 3000-byte one logs Allowed 2048, and a
                                // 3000-byte string with UFN 0x8107 is not logged.
                                if (Logger.IsDebugEnabled)
                                {
                                    if (fieldInformation.DataType == DataTypes.String &&
                                        (rawDataField.FieldData != null &&
                                         rawDataField.FieldData.Length > 2048))
                                    {
                                        if (!ValidSuspiciousFields.Contains(rawDataField.UniqueFieldNumber))
                                        {
                                            Logger.Debug(
                                                "Detected suspicious field: Record Type 0x{0:X4} UFN 0x{1:X4} Length {2} Allowed {3}",
                                                rawDataRecord.RecordIdentifier,
                                                rawDataField.UniqueFieldNumber,
                                                rawDataField.FieldData.Length,
                                                2048);
                                        }
                                    }
                                    else if (rawDataField.FieldData != null &&
                                             rawDataField.FieldData.Length > 256 &&
                                             !ValidSuspiciousFields.Contains(rawDataField.UniqueFieldNumber))
                                    {
                                        Logger.Debug(
                                            "Detected suspicious field: Record Type 0x{0:X4} UFN 0x{1:X4} Length {2} Allowed {3}",
                                            rawDataRecord.RecordIdentifier,
                                            rawDataField.UniqueFieldNumber,
                                            rawDataField.FieldData.Length,
                                            256);
                                    }
                                }

                                // Non-repeatable properties are assigned directly; the list holds
                                // at most one field in this case.
                                if (fieldInformation.IsRepeatable == false)
                                {
                                    fieldInformation.PropertyInfo.SetValue(entity, convertedValue);
                                }
                                else
                                {
                                    // Repeatable properties accumulate values. The collection is
                                    // created on first use through the parameterless constructor
                                    // of the property type, and each converted value is then
                                    // appended.
                                    var entityFieldValue = fieldInformation.PropertyInfo.GetValue(entity);

                                    if (entityFieldValue == null)
                                    {
                                        // Changed the Activator.CreateInstance(propertyType) to be thread-safe.
                                        lock (_instanceCreationLocker)
                                        {
                                            if (entityFieldValue == null)
                                            {
                                                var value = Activator.CreateInstance(propertyType);

                                                fieldInformation.PropertyInfo.SetValue(entity, value);
                                            }
                                        }

                                        entityFieldValue = fieldInformation.PropertyInfo.GetValue(entity);
                                    }

                                    // Values are added only when the property holds an IList; a
                                    // property of any other type receives nothing here.
                                    if (entityFieldValue is IList)
                                    {
                                        (entityFieldValue as IList).Add(convertedValue);
                                    }
                                }
                            }
                        }
                        catch (System.Exception e)
                        {
                            // A failing field aborts the whole fetch. The error is logged here
                            // with the field number, logged again by the outer catch, and no
                            // partial entity list is returned.
                            Logger.Error(e,
                                "Failure while fetching data of entity \"{0}\" for UFN \"{1}\"",
                                typeof (T),
                                fieldInformation.UniqueFieldNumber);

                            throw;
                        }
                    }

                    entities.Add(entity);
                }

                return entities;
            }
            catch (System.Exception e)
            {
                Logger.Error(e, "Failure while fetching entities of type {0}", typeof (T));

                throw;
            }
        }

        /// <summary>
        /// Gets all fields available in the raw data.
        /// </summary>
        /// <returns>List of fields.</returns>
        public IEnumerable<Type1077RawDataField> GetAllFields()
        {
            // Returns the reader's own list, not a copy. It holds the fields of all records in
            // buffer order, obsolete records included.
            return _allRawDataFields;
        }

        /// <summary>
        ///     Analyzes the given raw data.
        /// </summary>
        /// <param name="rawData">The raw data to be analyzed.</param>
        private void Parse(byte[] rawData)
        {
            try
            {
                // Fresh indexes for this buffer; Parse is only called from the constructor.
                _rawDataRecordsByPrimaryId = new Dictionary<Guid, List<Type1077RawDataRecord>>();
                _rawDataRecordsByRecordIdentifier = new Dictionary<ushort, List<Type1077RawDataRecord>>();
                _allRawDataFields = new List<Type1077RawDataField>();

                long rawDataLength = rawData.Length;

                using (var binaryReader = new BinaryReader(new MemoryStream(rawData)))
                {
                    ulong fieldLoopOrderCounter = 0;
                    var currentRecord = new Type1077RawDataRecord();

                    long restDataByteCounter = 0;
                    // Loops while a full 4-byte header remains, so up to three trailing bytes are
                    // ignored. For a 10-byte buffer with one 4-byte field: after the header the
                    // counter is 4, 4+4 <= 10 so the data is read and the counter becomes 8, and
                    // 8+4 > 10 ends the loop.
                    while (restDataByteCounter + 4 <= rawDataLength)
                    {
                        var fieldRawData = new List<byte>(binaryReader.ReadBytes(4));

                        restDataByteCounter += 4;

                        ushort uniqueFieldNumber;
                        ushort dataLength;

                        try
                        {
                            // Bytes 0-1 of the header give the field number and bytes 2-3 the data
                            // length. Conversion failures are rethrown as
                            // InvalidOperationException.
                            uniqueFieldNumber = DataConverter.ToUInt16(fieldRawData.GetRange(0, 2).ToArray(), 0);
                            dataLength = DataConverter.ToUInt16(fieldRawData.GetRange(2, 2).ToArray(), 0);
                        }
                        catch (DataConverterException e)
                        {
                            throw
                                ExceptionFactory.Instance.CreateException<InvalidOperationException>(
                                    Resources.
                                        DataImportLexer_Tokenize_A_failure_occurred_while_converting_raw_data_,
                                    e);
                        }

                        // terminator field
                        if (uniqueFieldNumber == (ushort)Column.UniqueFieldNumbers.EndOfFlash)
                        {
                            // Reading stops at EndOfFlash even if more bytes follow. The
                            // terminator is not stored, and the current record is still added
                            // after the loop.
                            break;
                        }

                        // OrderNumber is taken from the counter before any Sync reset below. A
                        // Sync field therefore keeps the previous record's count, while the fields
                        // after it are numbered from 1.
                        var field = new Type1077RawDataField
                        {
                            UniqueFieldNumber = uniqueFieldNumber,
                            FieldDataSize = dataLength,
                            OrderNumber = fieldLoopOrderCounter
                        };
                        // A field is accepted only if its data fits in the rest of the buffer and
                        // does not exceed MaximumRawDataElementSize. Otherwise the parse throws,
                        // so a truncated field is never half-read.
                        var isValidLength = (restDataByteCounter + dataLength) <= rawDataLength;
                        var isMaximumLengthValid = dataLength <= MaximumRawDataElementSize;

                        if (isValidLength && isMaximumLengthValid)
                        {
                            // A zero-length field consumes no data, and its FieldData and RawData
                            // are not assigned here.
                            if (field.FieldDataSize != 0)
                            {
                                field.FieldData = binaryReader.ReadBytes(field.FieldDataSize);

                                fieldRawData.AddRange(field.FieldData);

                                // RawData holds the header plus the data, for example 4 + 6 = 10
                                // bytes for a 6-byte field.
                                field.RawData = fieldRawData.ToArray();

                                restDataByteCounter += field.FieldDataSize;
                            }

                            // synchronization pattern
                            if (field.UniqueFieldNumber == (ushort)Column.UniqueFieldNumbers.Sync)
                            {
                                // Found a start record, store previous record (first iteration must fail)   
                                AddToRawDataDictionary(currentRecord);

                                // The Sync field itself is then added to this new record, so each
                                // record begins with its Sync field. The record flushed on the
                                // first Sync has no fields and is ignored by
                                // AddToRawDataDictionary.
                                currentRecord = new Type1077RawDataRecord();
                                fieldLoopOrderCounter = 0;
                            }

                            // record identifier
                            if (field.UniqueFieldNumber == (ushort)Column.UniqueFieldNumbers.RecordIdentifier)
                            {
                                // If a record holds several identifier fields, the last one wins.
                                // A zero-length identifier field leaves the identifier unchanged.
                                if (field.FieldDataSize > 0)
                                {
                                    var recordIdentifier = DataConverter.ToUInt16(field.FieldData, 0);
                                    currentRecord.RecordIdentifier = recordIdentifier;
                                }
                            }

                            // record flags
                            if (field.UniqueFieldNumber == (ushort)Column.UniqueFieldNumbers.ObsolationState)
                            {
                                if (field.FieldDataSize > 0)
                                {
                                    var recordState = DataConverter.ToUInt16(field.FieldData, 0);
                                    // Only bits 0xF0 decide validity: 0x0010 marks the record
                                    // valid, while 0x000F or 0x0100 marks it obsolete.
                                    currentRecord.IsValid = (recordState & 0xF0) != 0;
                                }
                            }

                            currentRecord.Fields.Add(field);
                            // Every accepted field lands in the all-fields list, whether or not
                            // its record is later filtered out.
                            _allRawDataFields.Add(field);
                            fieldLoopOrderCounter++;
                        }
                        else
                        {
                            // Logs the position and the offending header, then aborts the parse.
                            Logger.Info(
                                "Invalid flash data. Stopped reading at position {0} of {1} while processing token {2} containing {3} bytes.",
                                restDataByteCounter, rawDataLength, uniqueFieldNumber, dataLength);

                            throw
                                ExceptionFactory.Instance.CreateException<InvalidOperationException>(
                                    Resources.
                                        DataImportLexer_Tokenize_The_instrument_contains_invalid_flash_data_);
                        }
                    }

                    // Add the latest received raw data record
                    if (currentRecord != null)
                    {
                        // Stores the last record, which has no following Sync to flush it.
                        AddToRawDataDictionary(currentRecord);
                    }
                }
            }
            catch (System.Exception e)
            {
                // Errors are logged here and rethrown to the constructor.
                Logger.Error(e, "Failure while parsing raw data");

                throw;
            }
        }

        /// <summary>
        ///     Adds the type1077RawDataRecord into the dictionary, if this really is a complete record sequence.
        /// </summary>
        /// <param name="type1077RawDataRecord">The type1077 raw data record.</param>
        private void AddToRawDataDictionary(Type1077RawDataRecord type1077RawDataRecord)
        {
            Contract.Requires<ArgumentNullException>(type1077RawDataRecord != null);

            // Obsolete records are left out of both indexes unless IncludeObsoleteData is set;
            // their fields stay in the all-fields list.
            if (!IncludeObsoleteData && !type1077RawDataRecord.IsValid)
            {
                return;
            }

            try
            {
                // Records with no fields, such as the one flushed by the first Sync, are not
                // indexed.
                if (type1077RawDataRecord.Fields != null && type1077RawDataRecord.Fields.Any())
                {
                    // primary record identifier
                    var primaryRecordIdField =
                        type1077RawDataRecord.Fields.FirstOrDefault(
                            f => f.UniqueFieldNumber == (ushort)Column.UniqueFieldNumbers.PrimaryRecordId);

                    if (primaryRecordIdField != null)
                    {
                        // The Guid is read from offset 0 of the PrimaryRecordId data. Records
                        // sharing one Guid are kept together in one list.
                        var recordId = DataConverter.ToGuid(primaryRecordIdField.FieldData, 0);

                        List<Type1077RawDataRecord> existingType1077RawDataRecords;
                        if (!_rawDataRecordsByPrimaryId.TryGetValue(recordId, out existingType1077RawDataRecords))
                        {
                            existingType1077RawDataRecords = new List<Type1077RawDataRecord>();
                            _rawDataRecordsByPrimaryId.Add(recordId, existingType1077RawDataRecords);
                        }

                        existingType1077RawDataRecords.Add(type1077RawDataRecord);
                    }
                    else
                    {
                        Logger.Warning("Detected a flash record without a primary ID!");
                    }

                    // Every non-empty record is indexed by identifier, whether or not it has a
                    // primary ID.
                    var resultIdentifier = type1077RawDataRecord.RecordIdentifier;

                    List<Type1077RawDataRecord> existingByTypeType1077RawDataRecords;
                    if (!_rawDataRecordsByRecordIdentifier.TryGetValue(resultIdentifier,
                        out existingByTypeType1077RawDataRecords))
                    {
                        existingByTypeType1077RawDataRecords = new List<Type1077RawDataRecord>();
                        _rawDataRecordsByRecordIdentifier.Add(type1077RawDataRecord.RecordIdentifier,
                            existingByTypeType1077RawDataRecords);
                    }

                    existingByTypeType1077RawDataRecords.Add(type1077RawDataRecord);

                    // check it is a valid raw data structure.
                    var syncField =
                        type1077RawDataRecord.Fields.FirstOrDefault(
                            f => f.UniqueFieldNumber == (ushort)Column.UniqueFieldNumbers.Sync);

                    // The Sync check only warns. A missing, empty or unexpected Sync value does
                    // not undo the indexing already done above.
                    if ((syncField != null) && (syncField.FieldDataSize > 0))
                    {
                        var value = DataConverter.ToUInt16(syncField.FieldData, 0);

                        if (value != (ushort)Column.DefaultDataValues.Sync)
                        {
                            Logger.Warning("Invalid value for SYNC field.");
                        }
                    }
                    else
                    {
                        Logger.Warning("Invalid value for SYNC field.");
                    }
                }
            }
            catch (System.Exception e)
            {
                // Errors are logged and passed up to Parse, which logs them again before
                // rethrowing.
                Logger.Error(e, "Failure while analysing raw data.");

                throw;
            }
        }

        /// <summary>
        ///     Dump cached entities to list
        /// </summary>
        public string DumpCachedRecordTypes()
        {
            // Builds a text list of every cached entity type and its record identifiers, one line
            // per type, such as "Record Type(s) 0x0010, 0x0020 / Data Type Foo".
            var sb = new StringBuilder();

            sb.AppendLine();
            sb.AppendLine("-- Start Dump Record Types --");

            // Keys are copied before the loop. When called from FetchAll, this runs under the
            // cache lock.
            var types = CacheTypedQueryEntities.Keys.ToList();

            if (types.Any())
            {
                foreach (var type in types)
                {
                    EntityInformation information;
                    CacheTypedQueryEntities.TryGetValue(type, out information);

                    if (information != null)
                    {
                        var typeString = new StringBuilder();

                        foreach (var recordType in information.RecordIdentifiers)
                        {
                            // Each identifier is formatted as four uppercase hex digits (16
                            // becomes 0x0010) and joined through AppendWithSeparator with ", ".
                            typeString.AppendWithSeparator(", ", string.Format("0x{0:X04}", recordType));
                        }

                        sb.AppendFormat("Record Type(s) {0} / Data Type {1}", typeString.ToString(), information.Type.Name);
                        sb.AppendLine();
                    }
                }
            }
            else
            {
                // An empty cache still produces the start and end markers around this line.
                sb.AppendLine("No record types available.");
            }

            sb.AppendLine("-- End of Dump Record Types --");

            return sb.ToString();
        }
    }
}
