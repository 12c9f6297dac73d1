/*
 * Writes HearingCoach export entities as a delimited text file through a
 * GenericFlatFileStreamWriter. Fields are separated by semicolons, decimals use a comma, and
 * values are left unquoted; only the header row is quoted, and every line ends in ";" followed by
 * a newline. Calls must go Open, then Write per entity, then Close. Open and Close log failures
 * and rethrow them, while Write logs failures and keeps going.
 */
using System;
using System.IO;
using System.Diagnostics.Contracts;
using System.Text;
using QuareVel.DataExchange.PersistenceLayer;
using QuareVel.DataExchange.Stream;
using QuareVel.DataExchange.Tokens;
using QuareVel.DataPersistence;
using QuareVel.Logging;

namespace QuareVel.DataExchange.HearingCoach
{
    internal class HearingCoachStreamWriter
    {              
        #region class internals

        #region private fields

        private readonly GenericFlatFileStreamWriter<HearingCoachExportEntity> _genericFlatFileStreamWriter;

        #endregion

        #endregion

        #region class interface

        #region constructors
        
        public HearingCoachStreamWriter(string fileName, Encoding encoding)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(fileName));

            _genericFlatFileStreamWriter = new GenericFlatFileStreamWriter<HearingCoachExportEntity>(fileName, true, encoding)
            {
                Separator = ";", DecimalPoint = ",", UnquoteMark = String.Empty, QuotationMark = String.Empty,
                CreateColumnHeaderRow = true, ColumnHeaderRowQuotationMark = "\"", LineFeed = ";" + Environment.NewLine
            };
        }

        #endregion

        #region properties

        private UnitOfWork _context;
        /// <summary>
        /// Only stored; nothing in this class uses it.
        /// </summary>
        public UnitOfWork Context
        {
            get { return _context; }
            set
            {
                try
                {
                    _context = value;
                }
                catch (System.Exception exception)
                {
                    Logger.Error(exception, "Failure while setting context for {0}.", this.GetType().FullName);
                    throw;
                }
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// On a new stream it writes the metadata line and then the header row. On an existing
        /// stream it writes neither, so new rows just follow the old ones.
        /// </summary>
        public void Open()
        {
            try
            {
                _genericFlatFileStreamWriter.Open();

                if (_genericFlatFileStreamWriter.IsNewStream)
                {
                    //Write metadata as first line
                    _genericFlatFileStreamWriter.Write("jhedmbv 6.23.11.HC.2004");
                }

                // The header row is written only when the stream is new, so it is not repeated
                // when rows are appended to an existing file. It must come after the metadata line so that
                // line stays first.
                if (_genericFlatFileStreamWriter.IsNewStream && _genericFlatFileStreamWriter.CreateColumnHeaderRow)
                {
                    _genericFlatFileStreamWriter.WriteFileHeader();
                }
            }
            catch (System.Exception exception)
            {
                Logger.Error(exception, "Failure while opening CSV file {0}", _genericFlatFileStreamWriter.FileName);
                throw;
            }
        }

        /// <summary>
        /// Errors while closing are logged with the file name and then rethrown to the caller.
        /// </summary>
        public void Close()
        {
            try
            {
                if(_genericFlatFileStreamWriter!=null)
                    _genericFlatFileStreamWriter.Close();
            }
            catch (System.Exception exception)
            {
                Logger.Error(exception, "Failure while closing CSV file \"{0}\"", _genericFlatFileStreamWriter != null ? _genericFlatFileStreamWriter.FileName : String.Empty);
                throw;
            }
        }

        /// <summary>
        /// A failed row is logged and dropped without rethrowing, so the caller is not told and
        /// later rows are still written.
        /// </summary>
        public void Write(HearingCoachExportEntity entity)
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            try
            {
                _genericFlatFileStreamWriter.Write(entity);
            }
            catch (System.Exception exception)
            {
                Logger.Error(exception, "Failure while writing CSV data to {0}", _genericFlatFileStreamWriter.FileName);
            }
        }

        #endregion

        #endregion

        #region class logger

        /// <summary>
        /// Shared by all instances and logs under the DataExchange category.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);

        #endregion
    }
}
