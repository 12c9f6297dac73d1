using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using GemBox.Spreadsheet;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchange.Set;
using QuareVel.Exception;
using QuareVel.Extensions;
using QuareVel.FileSystem;
using QuareVel.Logging;
using QuareVel.Properties;
using QuareVel.Reflection;

namespace QuareVel.DataExchange.Stream
{
    /// <summary>
    /// Enumerator for a flat file record.
    /// </summary>
    /// <typeparam name="T">Type to convert.</typeparam>
    public class FlatFileRecordEnumerator<T> : IEnumerator<T> where T : class, new()
    {
        #region Private Members

        /// <summary>
        /// The sub enumerator
        /// </summary>
        private readonly IEnumerator _subEnumerator;

        /// <summary>
        /// The field list
        /// </summary>
        private readonly IEnumerable<InstanceAccessHelper.PropertyAccessInformation> _fieldList;

        /// <summary>
        /// One logger per enumerator instance, created when the field is initialised.
        /// </summary>
        private readonly ILogger _logger = LogFactory.Instance.Create(Log.DataExchange);

        /// <summary>
        ///  Indicates whether the current <see cref="FlatFileRecordEnumerator{T}"/> instance has been disposed.
        /// </summary>
        private bool _instanceDisposed;

        /// <summary>
        /// A single context is reused for every cell; Transform resets its PropertyInfo before each
        /// conversion, so it must not be shared across threads.
        /// </summary>
        private readonly DataConversionContext _dataConversionContext;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FlatFileRecordEnumerator{T}"/> class.
        /// </summary>
        /// <param name="rowEnumerator">The row enumerator.</param>
        public FlatFileRecordEnumerator(IEnumerator rowEnumerator)
        {
            _subEnumerator = rowEnumerator;
            // Cells are matched to properties by position, so the order of this list sets which
            // column feeds which property.
            _fieldList = InstanceAccessHelper.GetPropertyAccessInformation(typeof(T), true);
            _dataConversionContext = new DataConversionContext();
            // Leading and trailing spaces are trimmed from source values before they are
            // converted.
            _dataConversionContext.SourceSettings.TrimSpaces = true;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Releases all resources used by this <see cref="FlatFileRecordEnumerator{T}"/>. 
        /// </summary>
        public void Dispose()
        {
            if (_instanceDisposed == false)
            {
                _instanceDisposed = true;

                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Advances the enumerator to the next element of the collection.
        /// </summary>
        /// <returns>
        /// true if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.
        /// </returns>
        public bool MoveNext()
        {
            return _subEnumerator.MoveNext();
        }

        /// <summary>
        /// Sets the enumerator to its initial position, which is before the first element in the collection.
        /// </summary>
        public void Reset()
        {
            _subEnumerator.Reset();
        }

        /// <summary>
        /// Gets the current element in the collection.
        /// </summary>
        /// <returns>
        /// The current element in the collection.
        /// </returns>
        public T Current
        {
            // A new T is built from the current row on every read of Current, so two reads give
            // two separate instances.
            get
            {
                return Transform(_subEnumerator.Current);
            }
        }

        /// <summary>
        /// Gets the current element in the collection.
        /// </summary>
        /// <returns>
        /// The current element in the collection.
        /// </returns>
        object IEnumerator.Current
        {
            get { return Current; }
        }

        /// <summary>
        /// Transforms the specified record.
        /// </summary>
        /// <param name="current">The current.</param>
        /// <returns>T.</returns>
        private T Transform(object current)
        {
            try
            {
                var returnValue = Activator.CreateInstance<T>();

                // Anything that is not an ExcelRow yields a default-constructed T with no fields
                // set.
                var excelRow = current as ExcelRow;

                if(excelRow != null)
                {
                var position = 0;
                
                foreach (var fieldInfo in _fieldList)
                {
                    // Rows shorter than the property list leave the remaining properties at their
                    // defaults. Extra cells past the last property are ignored.
                    if (position > excelRow.Cells.LastColumnIndex)
                    {
                        break;
                    }

                    _dataConversionContext.SourceSettings.PropertyInfo = fieldInfo.PropertyInfo;
                    _dataConversionContext.TargetSettings.PropertyInfo = fieldInfo.PropertyInfo;

                    // TrySetValue reports failure through its result, which is discarded here, so
                    // a cell that cannot be converted leaves its property unchanged and no error
                    // is raised.
                    InstanceAccessHelper.TrySetValue(fieldInfo.PropertyName, excelRow.Cells[position].Value, ref returnValue, _dataConversionContext);
                    
                    position++;
                }
                }
                return returnValue;
            }
            catch (System.Exception ex)
            {
                _logger.Error(ex, "Failure while exporting a record.");
                throw;
            }
        }

        /// <summary>
        /// The value is trimmed only when it is a non-empty string; if conversion fails the
        /// original, untrimmed value is returned.
        /// </summary>
        private object GetTargetTypeValue(object nativeFieldValue, PropertyInfo propertyInfo, DataExchangeColumnAttribute columnAttribute)
        {
            try
            {
                object fieldValue = nativeFieldValue;

                if (fieldValue is string)
                {
                    var tempValue = fieldValue as string;

                    if (!string.IsNullOrEmpty(tempValue))
                    {
                        fieldValue = tempValue.Trim();
                    }
                }

                object returnValue;

                if (!DataConversionHelper.TryConvertValue(fieldValue, out returnValue, null))
                {
                    return nativeFieldValue;
                }

                return returnValue;
            }
            catch (System.Exception ex)
            {
                _logger.Error(ex, "Failure while formatting a field value for column {0}.", columnAttribute.Identifier);
                throw;
            }
        }

        #endregion
    }

    /// <summary>
    /// Reads the records of a delimited flat file into instances of <typeparamref name="T"/>.
    /// </summary>
    public class GenericFlatFileStreamReader<T> : IEnumerable<T>, IDisposable where T : class, new()
    {
        #region Private Members
        /// <summary>
        /// The file encoding
        /// </summary>
        private readonly Encoding _fileEncoding;

        /// <summary>
        /// Indicates whether the current <see cref="GenericFlatFileStreamReader{T}"/> instance has been disposed.
        /// </summary>
        private bool _instanceDisposed;

        private readonly ILogger _logger = LogFactory.Instance.Create(Log.DataExchange);

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the decimal point.
        /// </summary>
        /// <value>The decimal point.</value>
        [Localizable(false)]
        public string DecimalPoint { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [unquote quotation mark].
        /// </summary>
        /// <value><c>true</c> if [enable quotation mark]; otherwise, <c>false</c>.</value>
        [Localizable(false)]
        public bool UnquoteQuotationMark { get; set; }

        /// <summary>
        /// Gets or sets the quotationMark.
        /// </summary>
        /// <value>The quotation mark.</value>
        [Localizable(false)]
        public string QuotationMark { get; set; }

        /// <summary>
        /// Gets or sets the unquote mark.
        /// </summary>
        /// <value>The unquote mark.</value>
        [Localizable(false)]
        public string UnquoteMark { get; set; }

        /// <summary>
        /// Gets or sets the separator.
        /// </summary>
        /// <value>The separator.</value>
        [Localizable(false)]
        public char Separator { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [skip header line].
        /// </summary>
        /// <value><c>true</c> if [skip header line]; otherwise, <c>false</c>.</value>
        [Localizable(false)]
        public bool SkipHeaderLine { get; set; }

        /// <summary>
        /// Gets or sets a value to indicate the end of file.
        /// </summary>
        [Localizable(false)]
        public string EndOfFileMarker { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the file is fixed length.
        /// </summary>
        /// <value><c>true</c> if the file is fixed length; otherwise, <c>false</c>.</value>
        public bool IsFixedLength { get; set; }

        /// <summary>
        /// Gets or sets the line feed.
        /// </summary>
        /// <value>The line feed.</value>
        [Localizable(false)]
        public string LineFeed { get; set; }

        /// <summary>
        /// Gets the filename.
        /// </summary>	
        /// <value>The filename.</value>
        [Localizable(false)]
        public string FileName { get; protected set; }

        /// <summary>
        /// Gets the reader.
        /// </summary>
        /// <value>The reader.</value>
        protected StreamReader Reader { get; set; }

        /// <summary>
        /// Gets or sets the file.
        /// </summary>
        /// <value>The file.</value>
        protected ExcelFile File { get; set; }

        /// <summary>
        /// Gets or sets the worksheet.
        /// </summary>
        /// <value>The worksheet.</value>
        protected ExcelWorksheet Worksheet { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Defaults describe plain comma-separated text with double quotes and no header skip;
        /// callers change them through the properties before calling Open. The GemBox license must
        /// be set before any ExcelFile is created.
        /// </summary>
        private GenericFlatFileStreamReader(Encoding encoding = null)
        {
            SpreadsheetInfo.SetLicense("GEMBOX-LICENSE-KEY-PLACEHOLDER");
            DecimalPoint = ".";
            Separator = ',';
            QuotationMark = "\"";
            UnquoteMark = "\\";
            UnquoteQuotationMark = true;
            LineFeed = Environment.NewLine;
            SkipHeaderLine = false;

            // A null encoding falls back to Encoding.Default, the system ANSI code page.
            _fileEncoding = encoding ?? Encoding.Default;
            BuildMap();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericFlatFileStreamReader{T}" /> class.
        /// </summary>
        /// <param name="fileName">The fileName of the file to import.</param>
        public GenericFlatFileStreamReader(string fileName, Encoding encoding = null) 
            : this(encoding)
        {
            Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(fileName));
            Contract.Requires<InvalidOperationException>(FileSystemHelper.IsFullFilenameValid(fileName));

            FileName = fileName;

            try
            {
                // The file is opened here, so open failures surface from the constructor and Open
                // only parses.
                Reader = new StreamReader(FileName, _fileEncoding);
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
                throw ExceptionFactory.Instance.CreateException<DataExchangeWriterException>(string.Format(Resources.FlatFileStreamWriter_FileOpenException_FilenameHasInvalidSyntax, FileName), ex);
            }
            catch (System.Security.SecurityException ex)
            {
                throw ExceptionFactory.Instance.CreateException<DataExchangeWriterException>(string.Format(Resources.FlatFileStreamWriter_FileOpenException_AccessDenied, FileName), ex);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericFlatFileStreamReader{T}" /> class.
        /// </summary>
        /// <param name="stream">The stream to import.</param>
        public GenericFlatFileStreamReader(System.IO.Stream stream, Encoding encoding = null)
            : this(encoding)
        {
            try
            {
                // FileName stays null on this path, so the file name in the wrapped messages is
                // empty.
                Reader = new StreamReader(stream, _fileEncoding);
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
                throw ExceptionFactory.Instance.CreateException<DataExchangeWriterException>(string.Format(Resources.FlatFileStreamWriter_FileOpenException_FilenameHasInvalidSyntax, FileName), ex);
            }
            catch (System.Security.SecurityException ex)
            {
                throw ExceptionFactory.Instance.CreateException<DataExchangeWriterException>(string.Format(Resources.FlatFileStreamWriter_FileOpenException_AccessDenied, FileName), ex);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericFlatFileStreamReader{T}" /> class.
        /// </summary>
        /// <param name="rawData">The raw data to import.</param>
        public GenericFlatFileStreamReader(byte[] rawData, Encoding encoding = null)
            : this(new MemoryStream(rawData), encoding)
        {
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Opens a stream.
        /// </summary>
        public void Open()
        {
            if (Reader != null)
            {
                // A missing file is checked only when the reader sits on a FileStream; memory and
                // other streams skip this check.
                if (Reader.BaseStream is FileStream)
                {
                    var fileStream = Reader.BaseStream as FileStream;

                    if ((fileStream == null) || (!FileSystemHelper.DoesFileExist(fileStream.Name)))
                    {
                        throw ExceptionFactory.Instance.CreateException<DataExchangeSetException>(string.Format(Resources.FlatFileStreamWriter_FileOpenException_AccessDenied, fileStream != null ? fileStream.Name :  Resources.NoFileName));
                    }
                }
            }

            try
            {
                File = new ExcelFile();
                // Number parsing is turned off so every cell stays text, leaving conversion to the
                // record enumerator and keeping values such as leading zeros.
                File.CsvParseNumbersDuringLoad = false;
                File.LoadCsv(Reader, Separator);

                // LoadCsv puts all rows on the first worksheet; GetEnumerator depends on Worksheet
                // being set, so Open must be called before enumerating.
                Worksheet = File.Worksheets[0];

                if ((SkipHeaderLine) && (Worksheet.Rows != null && (Worksheet.Rows.Count > 0)))
                {
                    // The header is removed before the end marker check, so in a file holding only
                    // a header and the marker, the marker still becomes the last row.
                    Worksheet.Rows[0].Delete();
                }

                if ((Worksheet.Rows != null) && (Worksheet.Rows.Count > 0))
                {
                    var lastRow = Worksheet.Rows[Worksheet.Rows.Count - 1];

                    if ((lastRow != null) && (lastRow.AllocatedCells.Count > 0))
                    {
                        // Only the first allocated cell of the last row is compared with the
                        // marker, ignoring case, and that row is removed when they match. With
                        // EndOfFileMarker null, string.Compare ranks any non-null text after null,
                        // so no row matches.
                        var lastCell = lastRow.AllocatedCells[0].Value;

                        if (lastCell != null)
                        {
                            if (string.Compare(lastCell.ToString(), EndOfFileMarker, true, CultureInfo.InvariantCulture) == 0)
                            {
                                Worksheet.Rows[Worksheet.Rows.Count - 1].Delete();
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                _logger.Error(ex, "Failure while loading file \"{0}\".", FileName);
                throw;
            }
        }

        /// <summary>
        /// Closes the import stream and releases any system resources associated with the stream.
        /// </summary>
        public void Close()
        {
            if (Reader != null)
            {
                try
                {
                    // Buffered data is discarded before the reader and its underlying stream are
                    // closed.
                    Reader.DiscardBufferedData();
                    Reader.Close();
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
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            if (!_instanceDisposed)
            {
                // Dispose closes the reader, so errors from closing can surface from Dispose too.
                Close();

                _instanceDisposed = true;
                GC.SuppressFinalize(this);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>A <see cref="T:System.Collections.Generic.IEnumerator`1" /> that can be used to iterate through the collection.</returns>
        public IEnumerator<T> GetEnumerator()
        {
            Contract.Ensures(Contract.Result<IEnumerator<T>>() != null);

            // Each call wraps the worksheet's own row enumerator, so rows deleted by Open do not
            // appear.
            return new FlatFileRecordEnumerator<T>(Worksheet.Rows.GetEnumerator());
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>An <see cref="T:System.Collections.IEnumerator" /> object that can be used to iterate through the collection.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            Contract.Ensures(Contract.Result<IEnumerator>() != null);

           return GetEnumerator();
        }

        /// <summary>
        /// Builds the map.
        /// </summary>
        private void BuildMap()
        {
        }
        #endregion
    }
}
