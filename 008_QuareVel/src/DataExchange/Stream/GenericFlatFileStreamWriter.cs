using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using QuareVel.Exception;
using QuareVel.FileSystem;
using QuareVel.Logging;
using QuareVel.Properties;
using QuareVel.Reflection;

namespace QuareVel.DataExchange.Stream
{
    /// <summary>
    /// Writes instances of <typeparamref name="T"/> as the lines of a delimited flat file: one
    /// field per property with a <see cref="Description.DataExchangeColumnAttribute"/>, in the
    /// properties' order, under the column name of the attribute's identifier or else the
    /// property's name.
    /// </summary>
    /// <typeparam name="T">Type to convert.</typeparam>
    public class GenericFlatFileStreamWriter<T> : IDisposable where T : class
    {
        #region Private Members

        private readonly ILogger _logger = LogFactory.Instance.Create(Log.DataExchange);

        /// <summary>
        /// The file encoding
        /// </summary>
        private readonly Encoding _fileEncoding;

        /// <summary>
        /// The columns in their order.
        /// </summary>
        private readonly List<InstanceAccessHelper.PropertyAccessInformation> _fieldList;

        /// <summary>
        /// Indicates whether the current <see cref="GenericFlatFileStreamWriter{T}"/> instance has been disposed.
        /// </summary>
        private bool _instanceDisposed;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the decimal point of the numbers written.
        /// </summary>
        [Localizable(false)]
        public string DecimalPoint { get; set; }

        /// <summary>
        /// Gets or sets the mark put around each value; empty for none.
        /// </summary>
        [Localizable(false)]
        public string QuotationMark { get; set; }

        /// <summary>
        /// Gets or sets the mark put before a quotation mark inside a value.
        /// </summary>
        [Localizable(false)]
        public string UnquoteMark { get; set; }

        /// <summary>
        /// Gets or sets the separator between the fields of a line.
        /// </summary>
        [Localizable(false)]
        public string Separator { get; set; }

        /// <summary>
        /// Gets or sets the text that ends each line.
        /// </summary>
        [Localizable(false)]
        public string LineFeed { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a line of column names is written by <see cref="WriteFileHeader"/>.
        /// </summary>
        public bool CreateColumnHeaderRow { get; set; }

        /// <summary>
        /// Gets or sets the mark put around each column name of the header line.
        /// </summary>
        [Localizable(false)]
        public string ColumnHeaderRowQuotationMark { get; set; }

        /// <summary>
        /// Gets a value indicating whether the file was missing or empty when it was opened.
        /// </summary>
        public bool IsNewStream { get; private set; }

        /// <summary>
        /// Gets the filename.
        /// </summary>
        [Localizable(false)]
        public string FileName { get; protected set; }

        /// <summary>
        /// Gets a value indicating whether lines are appended to an existing file.
        /// </summary>
        public bool Append { get; protected set; }

        /// <summary>
        /// Gets or sets the writer, open between <see cref="Open"/> and <see cref="Close"/>.
        /// </summary>
        protected StreamWriter Writer { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Defaults describe comma-separated text with double quotes; a null encoding falls back to
        /// Encoding.Default. The file is opened by <see cref="Open"/>.
        /// </summary>
        public GenericFlatFileStreamWriter(string fileName, bool append, Encoding encoding = null)
        {
            Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(fileName));
            Contract.Requires<InvalidOperationException>(FileSystemHelper.IsFullFilenameValid(fileName));

            FileName = fileName;
            Append = append;
            _fileEncoding = encoding ?? Encoding.Default;
            DecimalPoint = ".";
            Separator = ",";
            QuotationMark = "\"";
            UnquoteMark = "\\";
            ColumnHeaderRowQuotationMark = "\"";
            LineFeed = Environment.NewLine;
            _fieldList = InstanceAccessHelper.GetPropertyAccessInformation(typeof(T)).ToList();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Opens or creates the file.
        /// </summary>
        public void Open()
        {
            try
            {
                IsNewStream = !Append || !File.Exists(FileName) || new FileInfo(FileName).Length == 0;
                Writer = new StreamWriter(FileName, Append, _fileEncoding);
            }
            catch (UnauthorizedAccessException ex)
            {
                throw ExceptionFactory.Instance.CreateException<DataExchangeWriterException>(string.Format(Resources.FlatFileStreamWriter_FileAccessDenied, FileName), ex);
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
        /// Writes the line of column names.
        /// </summary>
        public void WriteFileHeader()
        {
            WriteLine(_fieldList.Select(f => string.Format("{0}{1}{0}", ColumnHeaderRowQuotationMark, f.GetDataExchangeIdentifier())));
        }

        /// <summary>
        /// Writes <paramref name="text"/> as a line of its own.
        /// </summary>
        public void Write(string text)
        {
            WriteLine(new[] { text });
        }

        /// <summary>
        /// Writes <paramref name="entity"/> as a line: each value in its column's export format,
        /// cut to its maximum length, numbers with <see cref="DecimalPoint"/>, null as an empty field.
        /// </summary>
        public void Write(T entity)
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            WriteLine(_fieldList.Select(f => GetFieldValue(f, f.PropertyInfo.GetValue(entity, null))));
        }

        /// <summary>
        /// Closes the file.
        /// </summary>
        public void Close()
        {
            if (Writer != null)
            {
                try
                {
                    Writer.Flush();
                    Writer.Close();
                    Writer = null;
                }
                catch (IOException ex)
                {
                    throw ExceptionFactory.Instance.CreateException<DataExchangeWriterException>(string.Format(Resources.FlatFileStreamWriter_FileCloseException_IoFailure, FileName), ex);
                }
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

        #region Private Methods

        private void WriteLine(IEnumerable<string> fields)
        {
            try
            {
                Writer.Write(string.Join(Separator, fields) + LineFeed);
            }
            catch (IOException ex)
            {
                throw ExceptionFactory.Instance.CreateException<DataExchangeWriterException>(string.Format(Resources.FlatFileStreamWriter_WriteException_IoFailure, FileName), ex);
            }
        }

        private string GetFieldValue(InstanceAccessHelper.PropertyAccessInformation field, object value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            var column = field.GetDataExchangeColumnAttribute();
            var text = column != null && !string.IsNullOrEmpty(column.ExportFormat)
                           ? string.Format(CultureInfo.InvariantCulture, column.ExportFormat, value)
                           : Convert.ToString(value, CultureInfo.InvariantCulture);

            if (value is float || value is double || value is decimal)
            {
                text = text.Replace(CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator, DecimalPoint);
            }

            if (column != null && column.MaxLength > 0 && text.Length > column.MaxLength)
            {
                text = text.Substring(0, column.MaxLength);
            }

            if (!string.IsNullOrEmpty(QuotationMark))
            {
                text = QuotationMark + text.Replace(QuotationMark, UnquoteMark + QuotationMark) + QuotationMark;
            }

            return text;
        }

        #endregion
    }
}
