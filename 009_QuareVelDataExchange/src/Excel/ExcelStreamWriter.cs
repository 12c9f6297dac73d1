/*
 * Collects exported values for one record map in an in-memory Worksheet; on Close, it copies them
 * into a new sheet of a GemBox workbook and saves the whole workbook as .xlsx. The map's target
 * description gives the sheet its identifier and name, and the private SetCellValue helpers buffer
 * cells keyed by row and Column. Close writes a bold, light-yellow header row from the registered
 * columns, puts buffered row r at sheet row r+1, saves to FileName, and then drops the workbook
 * reference, so a later Close or Dispose does nothing. The token-set Write overloads and
 * ContainsRecordDescription throw NotSupportedException.
 */
#region Using

using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.IO;
using System.Text;
using GemBox.Spreadsheet;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchange.Map;
using QuareVel.DataExchange.Stream;
using QuareVel.DataExchange.Tokens;
using QuareVel.Events;
using QuareVel.Exception;
using QuareVel.Logging;
using Resources = QuareVel.DataExchange.Properties.DataExchangeResources;

#endregion

namespace QuareVel.DataExchange.Excel
{
    /// <summary>
    /// Writes exchange records into a worksheet of an <see cref="ExcelFile"/>.
    /// </summary>
    internal partial class ExcelStreamWriter : IDataExchangeStreamWriter, IDisposable
    {
        #region Logging

        private static readonly ILogger Logger = LogFactory.Instance.Create(typeof(ExcelStreamWriter));

        #endregion

        #region Constants

        /// <summary>
        /// Excel only supports 65535 columns in a single <see cref="Worksheet"/>.
        /// </summary>
        private const int MaximumNumberOfWorksheetColumns = 65535;

        #endregion

        #region Fields

        /// <summary>
        /// Buffer of rows and columns, filled before Close and copied into the workbook there.
        /// </summary>
        readonly Worksheet _worksheet;

        readonly EventLog _eventLog;

        /// <summary>
        /// Guards Dispose, so Close runs at most once through it.
        /// </summary>
        private bool _instanceDisposed;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelStreamWriter"/> class.
        /// </summary>
        /// <param name="excelFile">
        /// The <see cref="ExcelFile"/> to write the exchange records to.
        /// </param>
        /// <param name="map">
        /// The <see cref="RecordMap"/> to use when writing the exchange records to the file.
        /// </param>
        /// <param name="eventLog">
        /// The <see cref="EventLog"/> to write event(s) to.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// If <paramref name="excelFile"/> is <see langword="null"/>.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// If <paramref name="map"/> is <see langword="null"/>.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// If <paramref name="eventLog"/> is <see langword="null"/>.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// If the <paramref name="map"/>'s <see cref="RecordMap.ToRecordDescription">To</see> <see cref="RecordDescription"/> is <see langword="null"/>.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// If the <paramref name="map"/>'s <see cref="RecordMap.ToRecordDescription">To</see> <see cref="RecordDescription"/> does not contain any <see cref="ColumnDescription">column(s)</see>.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// If the <paramref name="map"/>'s <see cref="RecordMap.FromRecordDescription">From</see> <see cref="RecordDescription"/> is <see langword="null"/>.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// If the <paramref name="map"/>'s <see cref="RecordMap.FromRecordDescription">From</see> <see cref="RecordDescription"/> does not contain any <see cref="ColumnDescription">column(s)</see>.
        /// </exception>
        public ExcelStreamWriter(ExcelFile excelFile, RecordMap map, EventLog eventLog)
        {
            // Declared preconditions: the file, map and log must be non-null, and both record
            // descriptions of the map must exist and have at least one column.
            Contract.Requires<ArgumentNullException>(excelFile != null);
            Contract.Requires<ArgumentNullException>(map != null);
            Contract.Requires<ArgumentNullException>(eventLog != null);
            Contract.Requires<InvalidOperationException>(map.ToRecordDescription != null);
            Contract.Requires<InvalidOperationException>(map.ToRecordDescription.Columns.Count > 0);
            Contract.Requires<InvalidOperationException>(map.FromRecordDescription != null);
            Contract.Requires<InvalidOperationException>(map.FromRecordDescription.Columns.Count > 0);

            File = excelFile;
            RecordMap = map;
            _eventLog = eventLog;
            CreateColumnHeaderRow = true;

            // The sheet identifier comes from the target description's Identifier and the sheet
            // name from its Description; the Worksheet constructor rejects a null or empty
            // identifier.
            _worksheet = new Worksheet(map.ToRecordDescription.Identifier, map.ToRecordDescription.Description);

        }

        #endregion

        #region IDataExchangeStreamWriter Members

        public bool CreateColumnHeaderRow { get; set; }

        public string DecimalPoint { get; set; }
        
        public RecordMap RecordMap { get; protected set; }

        public bool ContainsRecordDescription(RecordDescription recordDescription)
        {
            Contract.Requires<ArgumentNullException>(recordDescription != null);

            // Only the preconditions are checked before the call fails with NotSupportedException.
            throw ExceptionFactory.Instance.CreateException<NotSupportedException>();
        }

        public void Open()
        {
            //element it's already open
            if (File == null)
            {
                // Creates a workbook only when none is held; one passed to the constructor is kept
                // as is.
                File = new ExcelFile();
            }
        }

        public void Close()
        {
            // After a successful save File is null, so this block and the save below are both
            // skipped on a repeated Close.
            if (_worksheet != null && File != null)
            {
                try
                {
                    // The sheet is named by the description text when there is one, otherwise by
                    // the identifier.
                    string workSheetName = String.IsNullOrEmpty(_worksheet.Name)
                                               ? _worksheet.Identifier
                                               : _worksheet.Name;
                    // Adds the sheet and then looks it up by the same name to write into it.
                    File.Worksheets.Add(workSheetName);
                    var currentWorkSheet = File.Worksheets[workSheetName];

                    // A buffer with no rows still leaves an empty sheet in the workbook.
                    if (_worksheet.RowCount > 0)
                    {
                        //process column headers
                        int columnIndex = 0;
                        int rowNumber = 0;
                        foreach (var column in _worksheet.GetAllColumns())
                        {
                            // Headers fill row 0, one column per registered Column, in the order
                            // GetAllColumns returns them.
                            var headerCell = currentWorkSheet.Cells[rowNumber, columnIndex];
                            headerCell.Value = column.FullName;
                            headerCell.Style.FillPattern.SetSolid(Color.LightYellow);
                            headerCell.Style.Font.Weight = ExcelFont.BoldWeight;
                            var worksheetColumn = currentWorkSheet.Columns[columnIndex];
                            if (worksheetColumn != null)
                            {
                                worksheetColumn.AutoFit();
                            }
                            columnIndex++;
                        }

                        //process row content
                        for (rowNumber = 0; rowNumber < _worksheet.RowCount; rowNumber++)
                        {
                            columnIndex = 0;
                            // The same column order as the header keeps every value under its own
                            // header.
                            foreach (var column in _worksheet.GetAllColumns())
                            {
                                // Sheet row is buffer row plus one, because row 0 holds the
                                // headers.
                                var cell = currentWorkSheet.Cells[rowNumber + 1, columnIndex];
                                if (cell != null)
                                {
                                    // GetValue returns null when this row has no cell for the
                                    // column, so such a cell gets a null value.
                                    cell.Value = _worksheet.GetValue(rowNumber, column);
                                    var worksheetColumn = currentWorkSheet.Columns[columnIndex];
                                    if (worksheetColumn != null)
                                    {
                                        // AutoFit runs again after each value, so the width
                                        // follows the widest content written so far.
                                        worksheetColumn.AutoFit();
                                    }
                                }
                                columnIndex++;
                            }
                        }
                    }
                }
                catch (System.Exception exception)
                {
                    // Logs the failure with the sheet name and rethrows the original exception
                    // with its stack intact.
                    string message = string.Format(Resources.ExcelStreamWriter_FailureWhileCreatingWorksheet,
                                                           _worksheet.Name, exception.Message);
                    EventLogHelper.Add(_eventLog, EventSeverity.Error, message, exception);
                    throw;
                }
            }

            if (File != null)
            {
                try
                {
                    // Saves the whole workbook, including sheets that other writers sharing the
                    // same file added before, to this writer's FileName.
                    File.SaveXlsx(FileName);
                    // Dropping the reference after saving is what makes later Close and Dispose
                    // calls do nothing.
                    File = null;
                }
                catch (System.Exception exception)
                {
                    // Repeats the name choice made above, and uses an empty name when there is no
                    // buffer.
                    var sheetName = _worksheet != null ? (string.IsNullOrEmpty(_worksheet.Name) ? _worksheet.Identifier : _worksheet.Name) : string.Empty;
                    string message = string.Format(Resources.ExcelStreamWriter_FailureWhileWritingWorksheet, FileName,
                               sheetName, exception.Message);
                    EventLogHelper.Add(_eventLog, EventSeverity.Error, message, exception);
                    // Save failures are logged, then wrapped in a DataExchangeWriterException that
                    // carries the same message.
                    throw ExceptionFactory.Instance.CreateException<DataExchangeWriterException>(message, exception);
                }
            }
        }

        public void Write(RecordDescription recordDescription, DataExchangeTokenSet dataExchangeTokenSet)
        {
            Contract.Requires<ArgumentNullException>(recordDescription != null);
            Contract.Requires<ArgumentNullException>(dataExchangeTokenSet != null);

            // Single-set writes are not supported by this writer.
            throw ExceptionFactory.Instance.CreateException<NotSupportedException>();
        }

        public void Write(RecordDescription recordDescription, DataExchangeTokenSet[] dataExchangeTokenSets)
        {
            Contract.Requires<ArgumentNullException>(recordDescription != null);
            Contract.Requires<ArgumentNullException>(dataExchangeTokenSets != null);

            // Array writes are not supported either.
            throw ExceptionFactory.Instance.CreateException<NotSupportedException>();
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes the current exchange writer.
        /// </summary>
        public void Dispose()
        {
            if (!_instanceDisposed)
            {
                // Dispose triggers the same save as an explicit Close, so disposing an unsaved
                // writer writes the file.
                Close();

                _instanceDisposed = true;
                GC.SuppressFinalize(this);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the <see cref="ExcelFile"/> which should be written.
        /// </summary>
        /// <value>a <see cref="ExcelFile"/> instance.</value>
        protected ExcelFile File { get; set; }

        /// <summary>
        /// The output file's absolute path.
        /// </summary>
        public string FileName { get; set; }
        
        #endregion

        #region Methods

        /// <summary>
        /// Creates the excel file.
        /// </summary>
        /// <returns>a <see cref="ExcelFile"/>.</returns>
        public static ExcelFile CreateExcelFile()
        {
            return new ExcelFile();
        }

        /// <summary>
        /// Same checks as the constructor, which it calls directly.
        /// </summary>
        public static ExcelStreamWriter Create(ExcelFile excelFile, RecordMap map, EventLog eventLog)
        {
            return new ExcelStreamWriter(excelFile, map, eventLog);
        }

        private void SetCellValueForArray(int currentRowNumber,
                                          ISupportDataExchangeColumnDescription columnDescription,
                                          object columnValue,
                                          int arrayNumber)
        {
            var cell = new Cell(columnValue);
            // The arrayNumber is part of the Column built here, unlike in SetCellValue, so values
            // of one field can be told apart by it.
            var columnIdentifier = new Column(columnDescription.UniqueFieldIdentifier,
                                              columnDescription.Description, arrayNumber);
            // Adding to the same row and column again replaces the earlier cell.
            _worksheet.Add(currentRowNumber, columnIdentifier, cell);
        }

        private void SetCellValue(int currentRowNumber,
                                  ISupportDataExchangeColumnDescription columnDescription,
                                  object columnValue)
        {
            // Column from the field's unique identifier and description only, with no array
            // number.
            var cell = new Cell(columnValue);
            var columnIdentifier = new Column(columnDescription.UniqueFieldIdentifier,
                                              columnDescription.Description);
            _worksheet.Add(currentRowNumber, columnIdentifier, cell);
        }

        /// <summary>
        /// Turns a value into text according to the column description type, and always returns a
        /// string.
        /// </summary>
        private object FormatColumn(ISupportDataExchangeColumnDescription supportDataExchangeColumnDescription,
                                    object columnValue)
        {
            var formattedColumnValue = new StringBuilder();

            if (supportDataExchangeColumnDescription is TextColumnDescription) // text-column
            {
                // For text columns, null, empty or non-string values (the as-cast gives null) all
                // become an empty string.
                var value = columnValue as string;
                formattedColumnValue.AppendFormat("{0}", 
                                                  !String.IsNullOrEmpty(value) 
                                                      ? value 
                                                      : String.Empty);
            }
            else if (supportDataExchangeColumnDescription is NumericColumnDescription) // numeric-column
            {
                var numericColumnDescription = supportDataExchangeColumnDescription as NumericColumnDescription;
                // A numeric column with a composite format string applies it; for example, the
                // format {0:F2} turns 3.14159 into 3.14 with the current culture's decimal
                // separator.
                if ((numericColumnDescription != null) 
                    && (!string.IsNullOrEmpty(numericColumnDescription.Format)))
                {
                    formattedColumnValue.AppendFormat(numericColumnDescription.Format, columnValue);
                }
                else
                {
                    // A numeric column without a format uses the value's default string form, or
                    // an empty string for null.
                    formattedColumnValue.AppendFormat("{0}", columnValue);
                }
            } 
            else
            {
                // Any other column type gets the same default formatting.
                formattedColumnValue.AppendFormat("{0}", columnValue);
            }
            return formattedColumnValue.ToString();
        }

        #endregion
    }
}
