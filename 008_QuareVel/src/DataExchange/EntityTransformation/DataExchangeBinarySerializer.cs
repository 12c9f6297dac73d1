using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using QuareVel.Logging;

namespace QuareVel.DataExchange.EntityTransformation
{
    internal static class DataExchangeBinarySerializer
    {
        #region privates
        /// <summary>
        /// One logger shared by all methods, created once when the class is first used.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);
        #endregion
        #region implementation

        public static byte[] ConvertToBinary<T>(T entity, SerializationBinder binder = null, DataExchangeColumnFilterRule columnFilterRule = null) where T : class
        {
            try
            {
                // A null entity yields a zero-length array, which ConvertToEntity later maps back
                // to null.
                var binary = new byte[0];
                if (entity != null)
                {
                    var formatter = new BinaryFormatter();
                    // With no binder, the formatter's own default type binding is used here,
                    // unlike the read side, which always installs a binder.
                    if (binder != null)
                    {
                        formatter.Binder = binder;
                    }
                    var stream = new MemoryStream();
                    if (columnFilterRule != null)
                    {
                        // The rule rides as the context's additional state, so types with custom
                        // serialization can read it from the StreamingContext to decide which
                        // columns to write.
                        formatter.Context = new StreamingContext(StreamingContextStates.All, columnFilterRule);
                    }
                    formatter.Serialize(stream, entity);
                    binary = stream.ToArray();
                }
                return binary;
            }
            catch (System.Exception ex)
            {
                // The exception is rethrown unchanged after logging, so callers still see the
                // original error.
                Logger.Error(ex, "Failure while serializing entities of type {0}.", typeof (T));
                throw;
            }
        }

        public static byte[] ConvertToBinaries<T>(IEnumerable<T> entities, System.Runtime.Serialization.SerializationBinder binder = null,
            DataExchangeColumnFilterRule columnFilterRule = null) where T : class
        {
            try
            {
                var binary = new byte[0];
                // Both null and empty sequences produce a zero-length array, so an empty
                // collection does not round-trip as an empty collection object.
                if (entities != null && entities.Any())
                {
                    var formatter = new BinaryFormatter();
                    if (binder != null)
                    {
                        formatter.Binder = binder;
                    }
                    var stream = new MemoryStream();
                    if (columnFilterRule != null)
                    {
                        formatter.Context = new StreamingContext(StreamingContextStates.All, columnFilterRule);
                    }
                    // The enumerable instance itself is serialized as one object graph, so its
                    // runtime collection type is what deserialization later reproduces.
                    formatter.Serialize(stream, entities);
                    binary = stream.ToArray();
                }
                return binary;
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while serializing entities of type {0}.", typeof (T));
                throw;
            }
        }

        public static object ConvertToEntity(byte[] serializedEntity, SerializationBinder binder = null)
        {
            // A null or zero-length array returns null, matching what ConvertToBinary writes for a
            // null entity.
            if (serializedEntity == null || !serializedEntity.Any())
            {
                return null;
            }

            object entity = null;
            try
            {
                var formatter = new BinaryFormatter();
                // If the caller passes no binder, the shared DataExchangeSerializationBinder
                // instance controls how type names in the stream are resolved.
                formatter.Binder = binder ?? DataExchangeSerializationBinder.Instance;
                var stream = new MemoryStream(serializedEntity);
                var deserializedObject = formatter.Deserialize(stream);
                if (deserializedObject != null)
                {
                    entity = deserializedObject;
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while transforming serialized entity from blob.");
                throw;
            }
            return entity;
        }

        public static TEntity ConvertToEntity<TEntity>(byte[] serializedEntity, SerializationBinder binder = null) where TEntity : class
        {
            if (serializedEntity == null || !serializedEntity.Any())
            {
                return default(TEntity);
            }

            try
            {
                // The as cast returns null rather than throwing when the stored object is not a
                // TEntity. A deserialization failure is logged twice, once inside the call and
                // once here with the type name.
                return ConvertToEntity(serializedEntity, binder) as TEntity;
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while transforming serialized entity of type {0} from blob.", typeof (TEntity));
                throw;
            }
        }

        public static object ConvertToEntities(byte[] serializedEntities, SerializationBinder binder = null)
        {
            // Starts as an empty List<object>, so null input, empty input and a null
            // deserialization result all return an empty list rather than null.
            object entities = new List<object>();
            if (serializedEntities == null || !serializedEntities.Any())
            {
                return entities;
            }
            try
            {
                var formatter = new BinaryFormatter();
                formatter.Binder = binder ?? DataExchangeSerializationBinder.Instance;
                var stream = new MemoryStream(serializedEntities);
                var deserializedObj = formatter.Deserialize(stream);
                if (deserializedObj != null)
                {
                    entities = deserializedObj;
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while transforming serialized entity from blob.");
                throw;
            }
            return entities;
        }

        public static IEnumerable<TEntity> ConvertToEntities<TEntity>(byte[] serializedEntities, SerializationBinder binder = null) where TEntity : class
        {
            // For empty input, callers get an empty List<TEntity>, not null.
            IEnumerable<TEntity> entities = new List<TEntity>();
            if (serializedEntities == null || !serializedEntities.Any())
            {
                return entities;
            }
            try
            {
                // A mismatched type gives null. For example, bytes written from a List<Order> cast
                // to IEnumerable<Order>, but reading them as IEnumerable<Customer> returns null.
                return ConvertToEntities(serializedEntities, binder) as IEnumerable<TEntity>;
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while transforming serialized entity of type {0} from blob.", typeof (TEntity));
                throw;
            }
        }
        #endregion
    }
}
