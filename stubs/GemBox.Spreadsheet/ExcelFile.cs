// Stand-in of GemBox.Spreadsheet (ExcelFile), see README "Stand-ins".
// A workbook: its worksheets are ClosedXML's, saved by ClosedXML as .xlsx. ClosedXML reads no CSV, so
// LoadCsv parses the text itself (separator, double quotes, "" inside quotes, line breaks inside quotes).
namespace GemBox.Spreadsheet
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using ClosedXML.Excel;

    /// <summary>
    /// A spreadsheet file: a workbook of worksheets.
    /// </summary>
    public sealed class ExcelFile
    {
        #region Constructor

        /// <summary>
        /// Initializes a new, empty <see cref="ExcelFile"/> (no worksheets).
        /// </summary>
        public ExcelFile()
        {
            Workbook = new XLWorkbook();
            Worksheets = new ExcelWorksheetCollection(this);
            CsvParseNumbersDuringLoad = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets whether <see cref="LoadCsv"/> stores fields that read as numbers (invariant
        /// culture) as numbers; otherwise every field stays text.
        /// </summary>
        public bool CsvParseNumbersDuringLoad { get; set; }

        /// <summary>
        /// Gets the worksheets of the file.
        /// </summary>
        public ExcelWorksheetCollection Worksheets { get; private set; }

        /// <summary>
        /// Gets the ClosedXML workbook that holds the worksheets.
        /// </summary>
        internal XLWorkbook Workbook { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Replaces the content of the file with one worksheet that holds the CSV text of
        /// <paramref name="reader"/>, a row for each record and a cell for each field.
        /// </summary>
        /// <param name="reader">The CSV text.</param>
        /// <param name="separator">The character between two fields.</param>
        public void LoadCsv(TextReader reader, char separator)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            Workbook = new XLWorkbook();
            Worksheets = new ExcelWorksheetCollection(this);
            var worksheet = Worksheets.Add("Sheet1");

            var row = 0;
            foreach (var record in ReadCsvRecords(reader, separator))
            {
                for (var column = 0; column < record.Count; column++)
                {
                    if (record[column].Length > 0)
                    {
                        worksheet.Cells[row, column].Value = ParseCsvField(record[column]);
                    }
                }

                row++;
            }
        }

        /// <summary>
        /// Saves the file as an Office Open XML workbook (.xlsx), fitting the widths of the columns
        /// whose <see cref="ExcelColumn.AutoFit"/> was called to the content they hold now.
        /// </summary>
        /// <param name="fileName">The path of the file to write.</param>
        public void SaveXlsx(string fileName)
        {
            foreach (var worksheet in Worksheets)
            {
                worksheet.FitColumns();
            }

            Workbook.SaveAs(fileName);
        }

        /// <summary>
        /// Reads the records of CSV text. A field in double quotes may hold the separator, line breaks
        /// and doubled quotes (""), which stand for one quote; an empty line is a record without fields.
        /// </summary>
        private static IEnumerable<List<string>> ReadCsvRecords(TextReader reader, char separator)
        {
            var record = new List<string>();
            var field = new StringBuilder();
            var inQuotes = false;
            var fieldStarted = false;
            int next;

            while ((next = reader.Read()) != -1)
            {
                var character = (char)next;

                if (inQuotes)
                {
                    if (character != '"')
                    {
                        field.Append(character);
                    }
                    else if (reader.Peek() == '"')
                    {
                        field.Append((char)reader.Read());
                    }
                    else
                    {
                        inQuotes = false;
                    }
                }
                else if (character == '"' && field.Length == 0)
                {
                    inQuotes = true;
                    fieldStarted = true;
                }
                else if (character == separator)
                {
                    record.Add(field.ToString());
                    field.Clear();
                    fieldStarted = true;
                }
                else if (character == '\r' || character == '\n')
                {
                    if (character == '\r' && reader.Peek() == '\n')
                    {
                        reader.Read();
                    }

                    if (fieldStarted || field.Length > 0)
                    {
                        record.Add(field.ToString());
                    }

                    yield return record;
                    record = new List<string>();
                    field.Clear();
                    fieldStarted = false;
                }
                else
                {
                    field.Append(character);
                }
            }

            if (fieldStarted || field.Length > 0)
            {
                record.Add(field.ToString());
                yield return record;
            }
        }

        /// <summary>
        /// The value of one CSV field: a number where <see cref="CsvParseNumbersDuringLoad"/> is set
        /// and the text reads as one, otherwise the text.
        /// </summary>
        private object ParseCsvField(string field)
        {
            double number;
            if (CsvParseNumbersDuringLoad
                && double.TryParse(field, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return number;
            }

            return field;
        }

        #endregion
    }

    /// <summary>
    /// The worksheets of an <see cref="ExcelFile"/>, in their order.
    /// </summary>
    public sealed class ExcelWorksheetCollection : IEnumerable<ExcelWorksheet>
    {
        #region Fields

        private readonly ExcelFile _file;

        private readonly List<ExcelWorksheet> _worksheets = new List<ExcelWorksheet>();

        #endregion

        #region Constructor

        internal ExcelWorksheetCollection(ExcelFile file)
        {
            _file = file;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the worksheet at <paramref name="index"/> (0 is the first).
        /// </summary>
        public ExcelWorksheet this[int index]
        {
            get { return _worksheets[index]; }
        }

        /// <summary>
        /// Gets the worksheet named <paramref name="name"/> (case ignored, as in Excel), or
        /// <see langword="null"/>.
        /// </summary>
        public ExcelWorksheet this[string name]
        {
            get { return _worksheets.FirstOrDefault(w => string.Equals(w.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds an empty worksheet at the end. Excel's rules for sheet names hold: a name that is
        /// already there, or that is not valid, throws <see cref="ArgumentException"/>.
        /// </summary>
        /// <param name="name">The name of the new worksheet.</param>
        /// <returns>The new worksheet.</returns>
        public ExcelWorksheet Add(string name)
        {
            var worksheet = new ExcelWorksheet(_file.Workbook.Worksheets.Add(name));
            _worksheets.Add(worksheet);
            return worksheet;
        }

        /// <inheritdoc />
        public IEnumerator<ExcelWorksheet> GetEnumerator()
        {
            return _worksheets.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
