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
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);
        #endregion
        #region implementation

        public static byte[] ConvertToBinary<T>(T entity, SerializationBinder binder = null, DataExchangeColumnFilterRule columnFilterRule = null) where T : class
        {
            try
            {
                var binary = new byte[0];
                if (entity != null)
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
                    formatter.Serialize(stream, entity);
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

        public static byte[] ConvertToBinaries<T>(IEnumerable<T> entites, System.Runtime.Serialization.SerializationBinder binder = null,
            DataExchangeColumnFilterRule columnFilterRule = null) where T : class
        {
            try
            {
                var binary = new byte[0];
                if (entites != null && entites.Any())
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
                    formatter.Serialize(stream, entites);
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
            if (serializedEntity == null || !serializedEntity.Any())
            {
                return null;
            }

            object deserantEntity = null;
            try
            {
                var formatter = new BinaryFormatter();
                if (binder != null)
                {
                    formatter.Binder = binder;
                }
                var stream = new MemoryStream(serializedEntity);
                var deserializedObject = formatter.Deserialize(stream);
                if (deserializedObject != null)
                {
                    deserantEntity = deserializedObject;
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while transforming serialized entity from blob.");
                throw;
            }
            return deserantEntity;
        }

        public static TEntity ConvertToEntity<TEntity>(byte[] serializedEntity, SerializationBinder binder = null) where TEntity : class
        {
            if (serializedEntity == null || !serializedEntity.Any())
            {
                return default(TEntity);
            }

            try
            {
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
            object deserantEntity = new List<object>();
            if (serializedEntities == null || !serializedEntities.Any())
            {
                return deserantEntity;
            }
            try
            {
                var formatter = new BinaryFormatter();
                if (binder != null)
                {
                    formatter.Binder = binder;
                }
                var stream = new MemoryStream(serializedEntities);
                var deserializedObj = formatter.Deserialize(stream);
                if (deserializedObj != null)
                {
                    deserantEntity = deserializedObj;
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while transforming serialized entity from blob.");
                throw;
            }
            return deserantEntity;
        }

        public static IEnumerable<TEntity> ConvertToEntities<TEntity>(byte[] serializedEntities, SerializationBinder binder = null) where TEntity : class
        {
            IEnumerable<TEntity> deserantEntity = new List<TEntity>();
            if (serializedEntities == null || !serializedEntities.Any())
            {
                return deserantEntity;
            }
            try
            {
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
