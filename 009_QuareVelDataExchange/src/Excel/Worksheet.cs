#region Using

using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using QuareVel.Exception;
using QuareVel.Logging;

#endregion

namespace QuareVel.DataExchange.Excel
{
    internal class Worksheet
    {
        #region Fields

        /// <summary>
        /// The rows are kept sparse and keyed by row identifier, and each row maps a Column to its
        /// Cell.
        /// </summary>
        private readonly Dictionary<int, Dictionary<Column, Cell>> _worksheet;

        private readonly ColumnRegistry _columnRegistry;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new <see cref="Worksheet"/> instance.
        /// </summary>
        /// <param name="identifier">
        /// The <see cref="Worksheet">worksheet's</see> identifier.
        /// </param>
        /// <param name="name">
        /// The <see cref="Worksheet">worksheet's</see> name.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// If <paramref name="identifier"/> is <see langword="null"/>.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// If <paramref name="identifier"/> is <see cref="string.Empty"/>.
        /// </exception>
        public Worksheet(string identifier, string name)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(identifier));

            Identifier = identifier;
            Name = name;

            _worksheet = new Dictionary<int, Dictionary<Column, Cell>>();
            _columnRegistry = new ColumnRegistry();
        }

        #endregion

        #region Properties

        public string Identifier { get; private set; }

        public string Name { get; private set; }

        public int ColumnCount
        {
            get { return _columnRegistry.ColumnCount; }
        }

        public int RowCount
        {
            // This counts the rows that exist, not the highest identifier, so any gap in the
            // identifiers makes later rows unreachable by index.
            get { return _worksheet.Keys.Count; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds the specified <see cref="Cell"/> to this <see cref="Worksheet"/>.
        /// </summary>
        /// <param name="rowIdentifier">
        /// The specified <see cref="Cell"/>'s row identifier.
        /// </param>
        /// <param name="column">
        /// The specified <see cref="Cell"/>'s <see cref="Column"/>.
        /// </param>
        /// <param name="cell">
        /// The <see cref="Cell"/> to add.
        /// </param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// If <paramref name="rowIdentifier"/> is smaller then zero.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// If <paramref name="column"/> is <see langword="null"/>.
        /// </exception>
        public void Add(int rowIdentifier, Column column, Cell cell)
        {
            Contract.Requires<ArgumentOutOfRangeException>(rowIdentifier >= 0);
            Contract.Requires<ArgumentNullException>(column != null);

            // The row is created here first, so the TryGetValue below always succeeds.
            if (_worksheet.ContainsKey(rowIdentifier) == false)
            {
                _worksheet.Add(rowIdentifier, new Dictionary<Column, Cell>());
            }

            // Columns are registered by FullIdentifier the first time they are seen, so the header
            // holds every column used in any row.
            if (_columnRegistry.Contains(column.FullIdentifier) == false)
            {
                _columnRegistry.Add(column);
            }

            Dictionary<Column, Cell> row = null;
            if (_worksheet.TryGetValue(rowIdentifier, out row))
            {
                // Writing the same row and column again replaces the earlier cell, so the last
                // value written wins.
                if (row.ContainsKey(column))
                {
                    row[column] = cell;
                }
                else
                {
                    row.Add(column, cell);
                }
            }
        }

        /// <summary>
        /// Gets the row identified by the specified <paramref name="rowIdentifier"/>.
        /// </summary>
        /// <param name="rowIdentifier">
        /// The whole-number row identifier.
        /// </param>
        /// <returns>
        /// The row or <see langword="null"/> if the row could not be found.
        /// </returns>
        public Dictionary<Column, Cell> GetRow(int rowIdentifier)
        {
            Dictionary<Column, Cell> row = null;
            _worksheet.TryGetValue(rowIdentifier, out row);

            return row;
        }

        /// <summary>
        /// Gets all <see cref="Column"/>s registered with the <see cref="Worksheet"/>.
        /// </summary>
        /// <value>An array containing all <see cref="Column"/>s registered.</value>
        public Column[] GetAllColumns()
        {
            return _columnRegistry.GetAllColumns();
        }

        /// <summary>
        /// Gets the value (contained by the <see cref="Cell"/>) identified by the specified <paramref name="rowNumber"/> and the specified <paramref name="column"/>
        /// </summary>
        /// <param name="rowNumber">
        /// The <see cref="Cell"/> row identifier.
        /// </param>
        /// <param name="column">
        /// The <see cref="Cell"/>'s <see cref="Column"/>.
        /// </param>
        /// <returns>
        /// The value or <see langword="null"/> if no <see cref="Cell"/> or the <see cref="Cell"/>'s value could be identified.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// If <paramref name="rowNumber"/> is smaller then zero.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// If <paramref name="column"/> is <see langword="null"/>.
        /// </exception>
        public object GetValue(int rowNumber, Column column)
        {
            Contract.Requires<ArgumentOutOfRangeException>(rowNumber >= 0);
            Contract.Requires<ArgumentNullException>(column != null);

            object value = null;

            Dictionary<Column, Cell> row = null;
            Cell cell;
            // A missing row or a missing cell both give null, which leaves that Excel cell empty.
            if (_worksheet.TryGetValue(rowNumber, out row) && row.TryGetValue(column, out cell))
            {
                value = cell.Value;
            }

            return value;
        }

        #endregion
    }
}
