// Stand-in of GemBox.Spreadsheet (ExcelWorksheet, its cells, rows and columns), see README "Stand-ins".
// Each type hands on to ClosedXML's worksheet; indexes count from 0 here and from 1 in ClosedXML.
namespace GemBox.Spreadsheet
{
    using System.Collections.Generic;
    using System.Linq;
    using ClosedXML.Excel;

    /// <summary>
    /// A worksheet of an <see cref="ExcelFile"/>.
    /// </summary>
    public sealed class ExcelWorksheet
    {
        #region Fields

        private readonly HashSet<int> _columnsToFit = new HashSet<int>();

        #endregion

        #region Constructor

        internal ExcelWorksheet(IXLWorksheet worksheet)
        {
            Worksheet = worksheet;
            Cells = new CellRange(worksheet, null);
            Rows = new ExcelRowCollection(worksheet);
            Columns = new ExcelColumnCollection(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the name of the worksheet.
        /// </summary>
        public string Name
        {
            get { return Worksheet.Name; }
        }

        /// <summary>
        /// Gets the cells of the worksheet, <c>Cells[row, column]</c>.
        /// </summary>
        public CellRange Cells { get; private set; }

        /// <summary>
        /// Gets the rows of the worksheet, from the first to the last one that holds a value.
        /// </summary>
        public ExcelRowCollection Rows { get; private set; }

        /// <summary>
        /// Gets the columns of the worksheet.
        /// </summary>
        public ExcelColumnCollection Columns { get; private set; }

        internal IXLWorksheet Worksheet { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Marks a column whose width is fitted to its content when the file is saved.
        /// </summary>
        internal void FitColumnOnSave(int index)
        {
            _columnsToFit.Add(index);
        }

        /// <summary>
        /// Fits the marked columns to the content they hold now.
        /// </summary>
        internal void FitColumns()
        {
            foreach (var index in _columnsToFit)
            {
                Worksheet.Column(index + 1).AdjustToContents();
            }

            _columnsToFit.Clear();
        }

        #endregion
    }

    /// <summary>
    /// The cells of a worksheet (<c>[row, column]</c>) or of one of its rows (<c>[column]</c>).
    /// </summary>
    public sealed class CellRange
    {
        #region Fields

        private readonly IXLWorksheet _worksheet;

        private readonly int? _row;

        #endregion

        #region Constructor

        internal CellRange(IXLWorksheet worksheet, int? row)
        {
            _worksheet = worksheet;
            _row = row;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the cell at <paramref name="row"/> and <paramref name="column"/> of the worksheet.
        /// </summary>
        public ExcelCell this[int row, int column]
        {
            get { return new ExcelCell(_worksheet.Cell(row + 1, column + 1)); }
        }

        /// <summary>
        /// Gets the cell in <paramref name="column"/> of the row.
        /// </summary>
        public ExcelCell this[int column]
        {
            get { return this[_row ?? 0, column]; }
        }

        /// <summary>
        /// Gets the index of the last column that holds a value in the row (in the worksheet for the
        /// worksheet's cells), or -1 when there is none.
        /// </summary>
        public int LastColumnIndex
        {
            get
            {
                if (_row.HasValue)
                {
                    var lastCell = _worksheet.Row(_row.Value + 1).LastCellUsed();
                    return lastCell == null ? -1 : lastCell.Address.ColumnNumber - 1;
                }

                var lastColumn = _worksheet.LastColumnUsed();
                return lastColumn == null ? -1 : lastColumn.ColumnNumber() - 1;
            }
        }

        #endregion
    }

    /// <summary>
    /// The rows of a worksheet.
    /// </summary>
    public sealed class ExcelRowCollection : IEnumerable<ExcelRow>
    {
        #region Fields

        private readonly IXLWorksheet _worksheet;

        #endregion

        #region Constructor

        internal ExcelRowCollection(IXLWorksheet worksheet)
        {
            _worksheet = worksheet;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the number of rows, up to the last one that holds a value.
        /// </summary>
        public int Count
        {
            get
            {
                var lastRow = _worksheet.LastRowUsed();
                return lastRow == null ? 0 : lastRow.RowNumber();
            }
        }

        /// <summary>
        /// Gets the row at <paramref name="index"/> (0 is the first).
        /// </summary>
        public ExcelRow this[int index]
        {
            get { return new ExcelRow(_worksheet, index); }
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        public IEnumerator<ExcelRow> GetEnumerator()
        {
            return Enumerable.Range(0, Count).Select(index => this[index]).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }

    /// <summary>
    /// A row of a worksheet.
    /// </summary>
    public sealed class ExcelRow
    {
        #region Fields

        private readonly IXLWorksheet _worksheet;

        private readonly int _index;

        #endregion

        #region Constructor

        internal ExcelRow(IXLWorksheet worksheet, int index)
        {
            _worksheet = worksheet;
            _index = index;
            Cells = new CellRange(worksheet, index);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the cells of the row, <c>Cells[column]</c>.
        /// </summary>
        public CellRange Cells { get; private set; }

        /// <summary>
        /// Gets the cells of the row from the first column to the last one that holds a value.
        /// </summary>
        public IList<ExcelCell> AllocatedCells
        {
            get { return Enumerable.Range(0, Cells.LastColumnIndex + 1).Select(column => Cells[column]).ToList(); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Deletes the row; the rows below it move up by one.
        /// </summary>
        public void Delete()
        {
            _worksheet.Row(_index + 1).Delete();
        }

        #endregion
    }

    /// <summary>
    /// The columns of a worksheet.
    /// </summary>
    public sealed class ExcelColumnCollection
    {
        #region Fields

        private readonly ExcelWorksheet _worksheet;

        #endregion

        #region Constructor

        internal ExcelColumnCollection(ExcelWorksheet worksheet)
        {
            _worksheet = worksheet;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the column at <paramref name="index"/> (0 is the first).
        /// </summary>
        public ExcelColumn this[int index]
        {
            get { return new ExcelColumn(_worksheet, index); }
        }

        #endregion
    }

    /// <summary>
    /// A column of a worksheet.
    /// </summary>
    public sealed class ExcelColumn
    {
        #region Fields

        private readonly ExcelWorksheet _worksheet;

        private readonly int _index;

        #endregion

        #region Constructor

        internal ExcelColumn(ExcelWorksheet worksheet, int index)
        {
            _worksheet = worksheet;
            _index = index;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fits the width of the column to its content. ClosedXML measures every cell of the column
        /// each time, so the fitting is done once, when the file is saved, to the content it then holds.
        /// </summary>
        public void AutoFit()
        {
            _worksheet.FitColumnOnSave(_index);
        }

        #endregion
    }
}
