using System;
using System.Diagnostics.Contracts;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using QuareVel.Exception;
using QuareVel.FileSystem;
using QuareVel.Logging;
using QuareVel.Properties;

namespace QuareVel.DataExchange.Stream
{
    /// <summary>
    /// Writes an instance of <typeparamref name="T"/> as an XML file through the
    /// <see cref="XmlSerializer"/>; the counterpart of <see cref="XmlStreamReader{T}"/>.
    /// </summary>
    /// <typeparam name="T">The type of the document's root.</typeparam>
    public class XmlStreamWriter<T> : IDisposable where T : class
    {
        #region Private Members

        private readonly ILogger _logger = LogFactory.Instance.Create(Log.DataExchange);

        private readonly Encoding _encoding;

        private XmlWriter _writer;

        private bool _instanceDisposed;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the filename.
        /// </summary>
        public string FileName { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the writer for <paramref name="fileName"/>; a null encoding writes UTF-8. An
        /// existing file is overwritten by <see cref="Write"/>.
        /// </summary>
        public XmlStreamWriter(string fileName, Encoding encoding = null)
        {
            Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(fileName));
            Contract.Requires<InvalidOperationException>(FileSystemHelper.IsFullFilenameValid(fileName));

            FileName = fileName;
            _encoding = encoding ?? new UTF8Encoding();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Writes <paramref name="document"/> to the file.
        /// </summary>
        public void Write(T document)
        {
            Contract.Requires<ArgumentNullException>(document != null);

            try
            {
                _writer = XmlWriter.Create(FileName, new XmlWriterSettings { Encoding = _encoding, Indent = true });
                new XmlSerializer(typeof(T)).Serialize(_writer, document);
                _writer.Flush();
            }
            catch (UnauthorizedAccessException ex)
            {
                throw ExceptionFactory.Instance.CreateException<DataExchangeWriterException>(string.Format(Resources.FlatFileStreamWriter_FileAccessDenied, FileName), ex);
            }
            catch (DirectoryNotFoundException ex)
            {
                throw ExceptionFactory.Instance.CreateException<DataExchangeWriterException>(string.Format(Resources.FlatFileStreamWriter_FileOpenException_InvalidPath, FileName), ex);
            }
            catch (IOException ex)
            {
                throw ExceptionFactory.Instance.CreateException<DataExchangeWriterException>(string.Format(Resources.FlatFileStreamWriter_WriteException_IoFailure, FileName), ex);
            }
            catch (InvalidOperationException ex)
            {
                _logger.Error(ex, "Failure while serializing {0} to file {1}.", typeof(T), FileName);
                throw;
            }
        }

        /// <summary>
        /// Closes the file.
        /// </summary>
        public void Close()
        {
            if (_writer != null)
            {
                _writer.Close();
                _writer = null;
            }
        }

        /// <summary>
        /// Closes the file if it is open.
        /// </summary>
        public void Dispose()
        {
            if (!_instanceDisposed)
            {
                Close();

                _instanceDisposed = true;
                GC.SuppressFinalize(this);
            }
        }

        #endregion
    }
}
