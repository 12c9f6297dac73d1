/*
 * Serializes instances of T into a binary file as flat records. The constructor opens the file,
 * either appending or truncating, and builds a name-to-attribute map from the properties of T that
 * carry DataExchangeColumnAttribute. Each Write call turns every mapped property into bytes
 * through GetBinaryValue and writes them back to back, with no separators or record delimiters.
 * Close appends the optional end-of-file marker, then flushes and closes. Dispose closes without
 * writing the marker. Open only checks that the file behind the stream exists, because the file is
 * already open from construction onward.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchange.Set;
using QuareVel.Exception;
using QuareVel.Extensions;
using QuareVel.FileSystem;
using QuareVel.Logging;
using QuareVel.Property;
using QuareVel.Properties;

namespace QuareVel.DataExchange.Stream
{
    /// <summary>
    /// Writes binary data to a <see cref="FileStream"/>. 
    /// </summary>
    /// <typeparam name="T">Type to convert.</typeparam>
    public class BinaryFileStreamWriter<T> where T :  class 
    {
        #region Private Members

        /// <summary>
        /// Instance member.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// The file encoding
        /// </summary>
        private readonly Encoding _fileEncoding;

        /// <summary>
        /// The field list
        /// </summary>
        private readonly Dictionary<string, DataExchangeColumnAttribute> _fieldList;

        /// <summary>
        /// Indicates whether the current <see cref="BinaryFileStreamWriter{T}"/> instance has been disposed.
        /// </summary>
        private bool _instanceDisposed;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a string to terminate string fields.
        /// </summary>
        public string StringTerminationMarker { get; set; }

        /// <summary>
        /// Gets or sets a value to indicate the end of file.
        /// </summary>
        public string EndOfFileMarker { get; set; }

        /// <summary>
        /// Gets the filename.
        /// </summary>	
        /// <value>The filename.</value>
        public string FileName { get; protected set; }

        /// <summary>
        /// Gets the append.
        /// </summary>
        /// <value>The append.</value>
        public bool Append { get; protected set; }

        /// <summary>
        /// Gets the writer.
        /// </summary>
        /// <value>The writer.</value>
        protected BinaryWriter Writer { get; set; }
        #endregion

        #region Constructor

        /// <summary>
        /// The contracts on the name run before any I/O. A null encoding falls back to
        /// Encoding.Default, which encodes both the string fields and the end-of-file marker.
        /// File-open failures caught below are rethrown as DataExchangeWriterException carrying
        /// FileName, while errors from building the field map propagate unwrapped.
        /// </summary>
        public BinaryFileStreamWriter(string fileName, bool append, Encoding encoding = null)
        {
            Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(fileName));
            Contract.Requires<InvalidOperationException>(FileSystemHelper.IsFullFilenameValid(fileName));

            _logger = LogFactory.Instance.Create(Log.DataExchange);

            FileName = fileName;
            Append = append;
            _fileEncoding = encoding;

            // Every terminated string field ends in this single character, the char with code 0,
            // unless the caller replaces the property. Setting it to null or empty turns
            // termination off in GetBinaryValue.
            StringTerminationMarker = Convert.ToChar(0).ToString();

            try
            {
                if (_fileEncoding == null)
                {
                    _fileEncoding = Encoding.Default;
                }

                // FileMode.Create truncates an existing file to zero length, while FileMode.Append
                // keeps its contents and writes at the end.
                Writer = new BinaryWriter(new FileStream(FileName, Append ? FileMode.Append : FileMode.Create));
            }
            catch (UnauthorizedAccessException ex)
            {
                throw ExceptionFactory.Instance.CreateException<DataExchangeWriterException>(string.Format(Resources.FlatFileStreamWriter_FileAccessDenied, FileName), ex);
            }
            catch (ArgumentException ex)
            {
                throw ExceptionFactory.Instance.CreateException<DataExchangeWriterException>(string.Format(Resources.FlatFileStreamWriter_FileOpenExceptionSystemDeviceName, FileName), ex);
            }
            catch (DirectoryNotFoundException ex)
            {
                throw ExceptionFactory.Instance.CreateException<DataExchangeWriterException>(string.Format(Resources.FlatFileStreamWriter_FileOpenException_InvalidPath, FileName), ex);
            }
            catch (PathTooLongException ex)
            {
                throw ExceptionFactory.Instance.CreateException<DataExchangeWriterException>(string.Format(Resources.PathTooLongExceptionMessage, FileName), ex);
            }
            catch (IOException ex)
            {
                // This handler must stay after the DirectoryNotFoundException and
                // PathTooLongException handlers, because both derive from IOException and C#
                // rejects a catch that follows a catch of its base type.
                throw ExceptionFactory.Instance.CreateException<DataExchangeWriterException>(string.Format(Resources.FlatFileStreamWriter_FileOpenException_FilenameHasInvalidSyntax, FileName), ex);
            }
            catch (System.Security.SecurityException ex)
            {
                throw ExceptionFactory.Instance.CreateException<DataExchangeWriterException>(string.Format(Resources.FlatFileStreamWriter_FileOpenException_AccessDenied, FileName), ex);
            }

            _fieldList = new Dictionary<string, DataExchangeColumnAttribute>();

            // The map key is the column Identifier when that is a non-empty string, otherwise the
            // property name, and Write later reads each value through PropertyHelper by this key.
            // Two properties resolving to the same key make Dictionary.Add throw
            // ArgumentException.
            foreach (var propertyInfo in typeof(T).GetPropertiesWithAttribute<DataExchangeColumnAttribute>())
            {
                var fieldDefaultName = propertyInfo.Name;
                // Inherited attributes count too, and if several are returned only the first is
                // used.
                var dataExchangeAttribute = (DataExchangeColumnAttribute)propertyInfo.GetCustomAttributes(typeof(DataExchangeColumnAttribute), true).FirstOrDefault();

                if (dataExchangeAttribute == null)
                {
                    continue;
                }

                // An Identifier that is not a string yields null here, so the property name is
                // kept.
                var fieldName = dataExchangeAttribute.Identifier as string;

                if (!string.IsNullOrEmpty(fieldName))
                {
                    fieldDefaultName = fieldName;
                }

                _fieldList.Add(fieldDefaultName, dataExchangeAttribute);
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Opens a stream.
        /// </summary>
        public void Open()
        {
            // Nothing is opened here: when the writer sits on a FileStream, this checks that the
            // stream's file still exists on disk and throws DataExchangeSetException if it does
            // not.
            if (Writer != null)
            {
                if (Writer.BaseStream is FileStream)
                {
                    var fileStream = Writer.BaseStream as FileStream;

                    if ((fileStream == null) || (!FileSystemHelper.DoesFileExist(fileStream.Name)))
                    {
                        throw ExceptionFactory.Instance.CreateException<DataExchangeSetException>(string.Format(Resources.FlatFileStreamWriter_FileOpenException_AccessDenied, fileStream != null ? fileStream.Name : Resources.NoFileName));
                    }
                }
            }
        }

        /// <summary>
        /// Closes the export stream and releases any system resources associated with the stream.
        /// </summary>
        public void Close()
        {
            // The marker is written before Flush so it lands after the last record, and because it
            // sits outside the try, a failure while writing it escapes unwrapped.
            if (Writer != null)
            {
                // The marker goes out as raw bytes in the file encoding, with no length prefix.
                if (!string.IsNullOrEmpty(EndOfFileMarker))
                {
                    Writer.Write(_fileEncoding.GetBytes(EndOfFileMarker));
                }

                try
                {
                    // Flush pushes buffered bytes to the file before Close, and exceptions from
                    // either call are wrapped as DataExchangeWriterException naming FileName.
                    Writer.Flush();
                    Writer.Close();
                }
                catch (ObjectDisposedException ex)
                {
                    throw ExceptionFactory.Instance.CreateException<DataExchangeWriterException>(string.Format(Resources.FlatFileStreamWriter_FileCloseException_WriterAlreadyClosed, FileName), ex);
                }
                catch (IOException ex)
                {
                    throw ExceptionFactory.Instance.CreateException<DataExchangeWriterException>(string.Format(Resources.FlatFileStreamWriter_FileCloseException_IoFailure, FileName), ex);
                }
                catch (EncoderFallbackException ex)
                {
                    throw ExceptionFactory.Instance.CreateException<DataExchangeWriterException>(string.Format(Resources.FlatFileStreamWriter_FileCloseException_UnicodeSurrogate, FileName), ex);
                }
            }
        }

        /// <summary>
        /// Writes <paramref name="entity"/> to <see cref="FileStream" />.
        /// </summary>
        /// <param name="entity">The entity.</param>
        public void Write(T entity)
        {
            try
            {
                // All fields of the record are gathered first and written in one call, so a field
                // that fails to convert leaves no part of this record in the file.
                var dataStream = new List<byte>();

                // Fields come out in the dictionary's enumeration order, each with no length
                // prefix, so a reader must know every field's width or terminator. Example: a
                // MaxLength 3 field holding 7 followed by a ushort 5 gives the text "7  " and then
                // the two bytes of 5.
                foreach (var field in _fieldList)
                {
                    var nativeFieldValue = PropertyHelper<DataExchangeColumnAttribute>.GetPropertyValue(field.Key, entity);

                    var fieldBinary = GetBinaryValue(nativeFieldValue, field.Value);
                    dataStream.AddRange(fieldBinary);
                }

                Writer.Write(dataStream.ToArray());
            }
            catch (System.Exception ex)
            {
                // The failure is logged here, and the bare throw rethrows the original exception
                // with its stack trace.
                _logger.Error(ex, "Failure while exporting a record.");
                throw;
            }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Closes the writer at most once and, unlike Close, neither writes EndOfFileMarker nor
            // wraps exceptions.
            if (_instanceDisposed == false)
            {
                _instanceDisposed = true;

                if (Writer != null)
                {
                    Writer.Close();
                }

                GC.SuppressFinalize(this);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A ushort value gives its two bytes. Any other value is written as its invariant text, a
        /// null value as an empty string, formatted, padded and terminated like a string.
        /// </summary>
        private IEnumerable<byte> GetBinaryValue(object nativeFieldValue, DataExchangeColumnAttribute dataExchangeColumn)
        {
            try
            {
                byte[] fieldBinary = null;

                if (!(nativeFieldValue is ushort))
                {
                    string fieldStringValue = string.Empty; 

                    // ExportFormat is a composite format string with the value as argument 0, so
                    // "{0:000}" turns 7 into "007". This call formats with the current culture,
                    // while the fallback below uses the invariant culture. A null value skips
                    // ExportFormat.
                    if ((dataExchangeColumn != null) && (nativeFieldValue != null) && (!string.IsNullOrEmpty(dataExchangeColumn.ExportFormat)))
                    {
                         fieldStringValue = string.Format(dataExchangeColumn.ExportFormat, nativeFieldValue);
                    }
                    else
                    {
                        fieldStringValue = Convert.ToString(nativeFieldValue, CultureInfo.InvariantCulture);
                    }

                    // Together with the padding below, a positive MaxLength makes the text exactly
                    // MaxLength characters. With MaxLength 5, "abcdefg" becomes "abcde" and "ab"
                    // becomes "ab   ". A MaxLength of zero or less leaves the length free.
                    if ((dataExchangeColumn != null) && (dataExchangeColumn.MaxLength > 0) && (fieldStringValue.Length > dataExchangeColumn.MaxLength))
                    {
                        fieldStringValue = fieldStringValue.Substring(0, dataExchangeColumn.MaxLength);
                    }

                    if ((dataExchangeColumn != null) && (dataExchangeColumn.MaxLength > 0) && (fieldStringValue.Length < dataExchangeColumn.MaxLength))
                    {
                        fieldStringValue = fieldStringValue.PadRight(dataExchangeColumn.MaxLength);
                    }

                    // With a one-character marker, termination keeps the width by dropping the
                    // last of the MaxLength characters. With MaxLength 5, "ab   " becomes "ab  "
                    // plus the marker, still 5 characters. Without a MaxLength the marker is
                    // simply appended.
                    if ((!string.IsNullOrEmpty(StringTerminationMarker)) && (dataExchangeColumn != null) && (dataExchangeColumn.NeedsTermination))
                    {
                        if (dataExchangeColumn.MaxLength > 0)
                        {
                            fieldStringValue = fieldStringValue.Substring(0, dataExchangeColumn.MaxLength - 1);
                        }

                        fieldStringValue = string.Format("{0}{1}", fieldStringValue, StringTerminationMarker);
                    }
                   
                    // Characters become bytes only here, so MaxLength counts characters, not
                    // bytes, and under a multi-byte encoding a field can take more than MaxLength
                    // bytes.
                    fieldBinary = _fileEncoding.GetBytes(fieldStringValue);
                }
                else if (nativeFieldValue is ushort)
                {
                    // A ushort always becomes two bytes in the machine's byte order and bypasses
                    // the format, length and termination rules.
                    fieldBinary = BitConverter.GetBytes((ushort)nativeFieldValue);
                }

                return fieldBinary;
            }
            catch (System.Exception ex)
            {
                _logger.Error(ex, "Failure while formatting a field value for a record.");
                throw;
            }
        }
        #endregion
    }
}
