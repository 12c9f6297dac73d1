/*
 * Public entry point for entity serialization that routes each call to the standard or compressed
 * serializer chosen by SerializerType, defaulting to Standard. Bytes are read back by the
 * implementation named in the reading call, so the SerializerType used to read has to match the
 * one used to write. Binder and column-filter arguments pass through unchanged, and any
 * SerializerType value without a case ends in an exception created by ExceptionFactory.
 */
using System;
using System.Collections.Generic;
using QuareVel.Exception;

namespace QuareVel.DataExchange.EntityTransformation
{
    public static class EntitySerializer
    {
        public static byte[] ConvertToBinary<T>(T entity, SerializerType serializerType = SerializerType.Standard, System.Runtime.Serialization.SerializationBinder binder = null,
            DataExchangeColumnFilterRule columnFilterRule = null) where T : class
        {
            // Standard forwards to DataExchangeBinarySerializer, whose null handling then applies:
            // a null entity gives an empty array.
            switch (serializerType)
            {
                case SerializerType.Standard:
                    return DataExchangeBinarySerializer.ConvertToBinary(entity, binder, columnFilterRule);
                case SerializerType.Compressed:
                    return DataExchangeCompressedSerializer.ConvertToBinary(entity, binder, columnFilterRule);
                default:
                    // Reached for SerializerType values with no case, including values cast from
                    // integers outside the declared members.
                    throw ExceptionFactory.Instance.CreateException<NotImplementedException>();
            }
        }

        public static byte[] ConvertToBinaries<T>(IEnumerable<T> entities, SerializerType serializerType = SerializerType.Standard,
            System.Runtime.Serialization.SerializationBinder binder = null, DataExchangeColumnFilterRule columnFilterRule = null) where T : class
        {
            switch (serializerType)
            {
                case SerializerType.Standard:
                    // Column filtering is passed on only when writing; the read methods take no
                    // filter rule.
                    return DataExchangeBinarySerializer.ConvertToBinaries(entities, binder, columnFilterRule);
                case SerializerType.Compressed:
                    return DataExchangeCompressedSerializer.ConvertToBinaries(entities, binder, columnFilterRule);
                default:
                    throw ExceptionFactory.Instance.CreateException<NotImplementedException>();
            }
        }

        public static TEntity ConvertToEntity<TEntity>(byte[] serializedEntity, SerializerType serializerType = SerializerType.Standard,
            System.Runtime.Serialization.SerializationBinder binder = null) where TEntity : class
        {
            switch (serializerType)
            {
                case SerializerType.Standard:
                    // With Standard, empty bytes give null, and a type mismatch also gives null
                    // rather than an exception.
                    return DataExchangeBinarySerializer.ConvertToEntity<TEntity>(serializedEntity, binder);
                case SerializerType.Compressed:
                    return DataExchangeCompressedSerializer.ConvertToEntity<TEntity>(serializedEntity, binder);
                default:
                    throw ExceptionFactory.Instance.CreateException<NotImplementedException>();
            }
        }

        public static object ConvertToEntities(byte[] serializedEntities, SerializerType serializerType = SerializerType.Standard, System.Runtime.Serialization.SerializationBinder binder = null)
        {
            switch (serializerType)
            {
                case SerializerType.Standard:
                    // The untyped overload returns whatever collection object was stored, or under
                    // Standard an empty List<object> for empty input.
                    return DataExchangeBinarySerializer.ConvertToEntities(serializedEntities, binder);
                case SerializerType.Compressed:
                    return DataExchangeCompressedSerializer.ConvertToEntities(serializedEntities, binder);
                default:
                    throw ExceptionFactory.Instance.CreateException<NotImplementedException>();
            }
        }

        public static IEnumerable<TEntity> ConvertToEntities<TEntity>(byte[] serializedEntities, SerializerType serializerType = SerializerType.Standard, System.Runtime.Serialization.SerializationBinder binder = null) where TEntity : class
        {
            switch (serializerType)
            {
                case SerializerType.Standard:
                    // Under Standard, empty input gives an empty list but a mismatched element
                    // type gives null, so callers need to handle both.
                    return DataExchangeBinarySerializer.ConvertToEntities<TEntity>(serializedEntities, binder);
                case SerializerType.Compressed:
                    return DataExchangeCompressedSerializer.ConvertToEntities<TEntity>(serializedEntities, binder);
                default:
                    throw ExceptionFactory.Instance.CreateException<NotImplementedException>();
            }
        }
    }
}
