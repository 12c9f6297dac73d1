/*
 * Deserializes a whole XML document into one T with XmlSerializer. Import does this straight from
 * a stream, and Read does it from a file after first validating the file against an XSD schema.
 * Errors are logged and rethrown unchanged.
 */
using System;
using System.Diagnostics.Contracts;
using System.IO;
using System.Xml.Schema;
using System.Xml.Serialization;
using QuareVel.Exception;
using QuareVel.FileSystem;
using QuareVel.Logging;

namespace QuareVel.DataExchange.Stream
{
    public class XmlStreamReader<T> : IDisposable where T :  class 
    {
        #region Private Members

        /// <summary>
        /// Indicates whether the current <see cref="XmlStreamReader{T}"/> instance has been disposed.
        /// </summary>
        private bool instanceDisposed;

        private readonly ILogger logger = LogFactory.Instance.Create("DataExchange");

        #endregion

        #region Public Methods
        /// <summary>
        /// Opens the file for reading, then validates it by name against the schema. Only a valid
        /// document is deserialized; otherwise the result is default(T), which is null since T is a
        /// class, and the validation message is not passed on.
        /// </summary>
        public T Read(string fileName, XmlSchema xsdSchema)
        {
            Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(fileName));

            try
            {
                if (!FileSystemHelper.DoesFileExist(fileName))
                {
                    ExceptionFactory.Instance.CreateException<FileNotFoundException>(fileName);
                }

                using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    var current = default(T);

                    var helper = new XmlHelper();

                    string message;

                    if (helper.IsXmlDocumentValid(fileName, xsdSchema, out message))
                    {
                        current = Import(stream);
                    }

                    return current;
                }
            }
            catch (System.Exception ex)
            {
                logger.Error(ex, "Failure while loading XML file {0}", fileName);
                throw;
            }
        }

        public T Import(System.IO.Stream stream)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(T));
                // Deserialization always starts at byte 0 whatever the caller's position. Setting
                // Position needs a seekable stream, and a non-seekable one throws
                // NotSupportedException, which is logged and rethrown.
                stream.Position = 0;

                // The as cast yields null instead of throwing when the result is not a T.
                return serializer.Deserialize(stream) as T;
            }
            catch (System.Exception ex)
            {
                logger.Error(ex, "Failure while loading XML data");
                throw;
            }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Only sets the disposed flag, because no resource is held between calls and Read
            // disposes its own FileStream.
            if (!instanceDisposed)
            {
                instanceDisposed = true;

                GC.SuppressFinalize(this);
            }
        }

        #endregion
    }
}
