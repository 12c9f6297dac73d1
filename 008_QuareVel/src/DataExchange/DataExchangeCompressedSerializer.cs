/*
 * Compresses objects or sequences with GZip after serializing them with NetDataContractSerializer,
 * and reverses the process. The writers accept an optional binder and a column filter rule. The
 * rule reaches serialized types as the additional state of the streaming context. When no binder
 * is given, the readers use DataExchangeSerializationBinder.Instance. Every method logs a failure
 * and rethrows the same exception. The typed readers call the untyped ones, so an inner failure is
 * logged by both.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization;
using QuareVel.Logging;

namespace QuareVel.DataExchange
{
    public class DataExchangeCompressedSerializer
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create("DataExchange");

        public static byte[] ConvertToBinary<T>(T entity, SerializationBinder binder = null, DataExchangeColumnFilterRule columnFilterRule = null) where T : class
        {
            MemoryStream memoryStream = null;
            try
            {
                // serialize entity
                memoryStream = new MemoryStream();
                // leaveOpen is true, so closing the GZip stream below does not dispose
                // memoryStream, which ToArray still reads afterwards.
                var gzipStream = new GZipStream(memoryStream, CompressionMode.Compress, true);
                // write binary data
                var serializer = new NetDataContractSerializer();
                if (binder != null)
                {
                    serializer.Binder = binder;
                }

                if (columnFilterRule != null)
                {
                    // The filter rule becomes StreamingContext.Context, where types being
                    // serialized can read it during serialization callbacks.
                    serializer.Context = new StreamingContext(StreamingContextStates.All, columnFilterRule);
                }

                serializer.WriteObject(gzipStream, entity);
                gzipStream.Flush();
                // Closing the GZip stream writes the remaining compressed block and the GZip
                // footer. Flush alone does not complete the format, so the bytes would be
                // truncated without this step.
                gzipStream.Close();
                memoryStream.Flush();
                memoryStream.Position = 0;
                // ToArray copies everything written to the stream, regardless of Position.
                return memoryStream.ToArray();
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while serializing data for {0}.", typeof(T));
                // A bare throw keeps the original stack trace for callers after logging.
                throw;
            }
            finally
            {
                if (memoryStream != null)
                {
                    // The finally block runs on both the success and failure paths, so the memory
                    // stream is closed either way.
                    memoryStream.Close();
                }
            }
        }

        public static byte[] ConvertToBinaries<T>(IEnumerable<T> entities, SerializationBinder binder = null, DataExchangeColumnFilterRule columnFilterRule = null) where T : class
        {
            MemoryStream memoryStream = null;
            try
            {
                // serialize entity
                memoryStream = new MemoryStream();
                var gzipStream = new GZipStream(memoryStream, CompressionMode.Compress, true);
                // write binary data
                var serializer = new NetDataContractSerializer();
                if (binder != null)
                {
                    serializer.Binder = binder;
                }

                if (columnFilterRule != null)
                {
                    serializer.Context = new StreamingContext(StreamingContextStates.All, columnFilterRule);
                }

                // The whole sequence is written as one object graph. ConvertToEntities therefore
                // reads it back as a single object, not item by item.
                serializer.WriteObject(gzipStream, entities);
                gzipStream.Flush();
                gzipStream.Close();
                memoryStream.Flush();
                memoryStream.Position = 0;
                return memoryStream.ToArray();
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while serializing data for {0}.", typeof(T));
                throw;
            }
            finally
            {
                if (memoryStream != null)
                {
                    memoryStream.Close();
                }
            }
        }

        public static object ConvertToEntity(byte[] serializedEntity, SerializationBinder binder = null)
        {
            try
            {
                var zipStream = new GZipStream(new MemoryStream(serializedEntity), CompressionMode.Decompress);
                var reader = new NetDataContractSerializer();
                // The writers leave the serializer's default binder alone, but reading always has
                // a binder, falling back to the shared default.
                reader.Binder = binder ?? DataExchangeSerializationBinder.Instance;

                return reader.ReadObject(zipStream);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while deserializing data.");
                throw;
            }
        }


        public static T ConvertToEntity<T>(byte[] serializedEntity, SerializationBinder binder = null) where T : class
        {
            try
            {
                // A direct cast throws InvalidCastException when the payload holds another type.
                // That exception is logged with T and rethrown.
                return (T) ConvertToEntity(serializedEntity, binder);
            }
            catch(System.Exception ex)
            {
                Logger.Error(ex,"Failure while deserializing data for {0}.",typeof(T));
                throw;
            }
        }

        public static object ConvertToEntities(byte[] serializedEntities, SerializationBinder binder = null)
        {
            // Null or zero-length input returns null instead of reaching the GZip decoder.
            // ConvertToEntity has no such check.
            if (serializedEntities == null || !serializedEntities.Any())
            {
                return null;
            }
            
            try
            {
                var zipStream = new GZipStream(new MemoryStream(serializedEntities), CompressionMode.Decompress);
                var reader = new NetDataContractSerializer();
                reader.Binder = binder ?? DataExchangeSerializationBinder.Instance;

                return reader.ReadObject(zipStream);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while transforming serialized entity from blob.");
                throw;
            }
        }

        public static IEnumerable<TEntity> ConvertToEntities<TEntity>(byte[] serializedEntities, SerializationBinder binder = null) where TEntity : class
        {
            try
            {
                // The as operator yields null rather than throwing when the result is not an
                // IEnumerable<TEntity>. For example, a List of some other class returns null, as
                // does an empty input array.
                return ConvertToEntities(serializedEntities, binder) as IEnumerable<TEntity>;
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while transforming serialized entity of type {0} from blob.", typeof(TEntity));
                throw;
            }
        }
    }
}
