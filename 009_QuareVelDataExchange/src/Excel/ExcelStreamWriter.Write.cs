/*
 * Appends one exchange entity per Write call as a new worksheet row. For every item of the record
 * map it finds the target column description. It then takes the value either from the entity
 * through a mapped column or from a fixed literal, formats it with FormatColumn, and stores it
 * with SetCellValue, or element by element with SetCellValueForArray when the value is an array.
 * Each column is guarded on its own, so a failing column is logged and the rest of the row is
 * still written. Writing typed entities through WriteEntity is not supported.
 */
#region Using

using System;
using System.Diagnostics.Contracts;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchange.Map;
using QuareVel.Events;
using QuareVel.Exception;
using Resources = QuareVel.DataExchange.Properties.DataExchangeResources;

#endregion

namespace QuareVel.DataExchange.Excel
{
    /// <summary>
    /// Writes exchange records into a worksheet of an <see cref="GemBox.Spreadsheet.ExcelFile"/>:
    /// the entity writing half.
    /// </summary>
    internal partial class ExcelStreamWriter
    {
        #region IDataExchangeStreamWriter Members

        /// <summary>
        /// Writes <paramref name="dataExchangeEntity"/> as the next row of the worksheet: one cell
        /// per column of the map's target record, an array value one cell per element. A column
        /// that fails is logged and left empty.
        /// </summary>
        public void Write(DataExchangeEntity dataExchangeEntity)
        {
            Contract.Requires<ArgumentNullException>(dataExchangeEntity != null);

            // RowCount is read once before the loop, so every cell of this entity lands in the
            // same new row, just after the last used one.
            var rowNumber = _worksheet.RowCount;
            foreach (var columnMapItem in RecordMap.Columns)
            {
                var columnMap = columnMapItem as ColumnMapItem;
                var literal = columnMapItem as LiteralMapItem;
                // A literal item carries no column description of its own, so it is looked up in
                // the target record by its ToColumnName.
                var columnDescription = columnMap != null
                                            ? columnMap.ToColumnDescription
                                            : RecordMap.ToRecordDescription.GetColumnDescriptionByIdentifier(literal != null ? literal.ToColumnName : null);
                // Map items without a target column are skipped, and their cell stays empty.
                if (columnDescription == null)
                {
                    continue;
                }

                try
                {
                    var value = columnMap != null ? columnMap.GetDestinationValue(dataExchangeEntity) : literal.Literal;
                    // A string is not an Array, so it takes the single-cell path; only real arrays
                    // spread over several cells.
                    var array = value as Array;
                    if (array == null)
                    {
                        SetCellValue(rowNumber, columnDescription, FormatColumn(columnDescription, value));
                    }
                    else if (_worksheet.ColumnCount + array.Length > MaximumNumberOfWorksheetColumns)
                    {
                        // The whole array is dropped, not cut short. With 250 used columns and 10
                        // elements, the sum 260 is compared to the maximum, and if it is above it
                        // only this warning is written.
                        EventLogHelper.Add(_eventLog, EventSeverity.Warning,
                                           string.Format(Resources.ExcelStreamWriter_TooManyElementsInColumn, columnDescription.UniqueFieldIdentifier, array.Length, MaximumNumberOfWorksheetColumns), null);
                    }
                    else
                    {
                        // Each element is formatted on its own and passed its index, which
                        // SetCellValueForArray uses to place it.
                        for (var arrayNumber = 0; arrayNumber < array.Length; arrayNumber++)
                        {
                            SetCellValueForArray(rowNumber, columnDescription, FormatColumn(columnDescription, array.GetValue(arrayNumber)), arrayNumber);
                        }
                    }
                }
                catch (System.Exception exception)
                {
                    // The exception is caught per column, so one failure neither aborts the row
                    // nor stops the loop over the remaining map items.
                    Logger.Error(exception, "Failure while exporting column {0} to worksheet {1}.", columnDescription.UniqueFieldIdentifier, _worksheet.Identifier);
                    EventLogHelper.Add(_eventLog, EventSeverity.Error,
                                       string.Format(Resources.ExcelStreamWriter_ErrorWhileExchangingFields, columnDescription.UniqueFieldIdentifier, _worksheet.Identifier, exception.Message), exception);
                }
            }
        }

        public void WriteEntity<T>(T entity)
        {
            // WriteEntity always throws, whatever the entity; only Write is supported.
            throw ExceptionFactory.Instance.CreateException<NotSupportedException>();
        }

        #endregion
    }
}
