using System;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using QuareVel.DataExchange.Description;

namespace QuareVel.DataExchange.Map
{
   /// <summary>
   /// Maps a column of the source record to a column of the target record.
   /// </summary>
   [DebuggerDisplay("{FullFromColumnIdentifier} -> {FullToColumnIdentifier}")]
   public class ColumnMapItem : IColumnMapItem
   {
      #region Properties

      /// <summary>
      /// Gets the map that holds this item.
      /// </summary>
      public RecordMap RecordMap { get; private set; }

      /// <summary>
      /// Gets the full identifier of the source column: the name under which the exported data
      /// exchange entity answers its value, e.g. "Patient.ContactOfPatient.Surname".
      /// </summary>
      public string FullFromColumnIdentifier { get; private set; }

      /// <summary>
      /// Gets the full identifier of the target column.
      /// </summary>
      public string FullToColumnIdentifier { get; private set; }

      /// <summary>
      /// Gets the description of the target column, or null when the target record has none.
      /// </summary>
      public ISupportDataExchangeColumnDescription ToColumnDescription
      {
         get { return RecordMap.ToRecordDescription == null ? null : RecordMap.ToRecordDescription.GetColumnDescriptionByIdentifier(FullToColumnIdentifier); }
      }

      /// <summary>
      /// Gets or sets a value indicating whether the target column must get a value.
      /// </summary>
      public bool IsMandatory { get; set; }

      #endregion

      #region Constructor

      public ColumnMapItem(RecordMap recordMap, string fullFromColumnIdentifier, string fullToColumnIdentifier)
      {
         Contract.Requires<ArgumentNullException>(recordMap != null);

         RecordMap = recordMap;
         FullFromColumnIdentifier = fullFromColumnIdentifier;
         FullToColumnIdentifier = fullToColumnIdentifier;
      }

      #endregion

      #region Methods

      /// <summary>
      /// Reads the source column's value from <paramref name="dataExchangeEntity"/> and makes it
      /// the value of the target column: a text column gets text in the column's format (null
      /// stays null), other columns get the value as it is.
      /// </summary>
      public object GetDestinationValue(DataExchangeEntity dataExchangeEntity)
      {
         Contract.Requires<ArgumentNullException>(dataExchangeEntity != null);

         var value = dataExchangeEntity[FullFromColumnIdentifier];
         var textColumn = ToColumnDescription as TextColumnDescription;
         if (textColumn == null || value == null)
         {
            return value;
         }

         object text;
         return DataConversionHelper.TryConvertValue(value, typeof(string), textColumn.Format, out text) ? text : null;
      }

      #endregion
   }
}
