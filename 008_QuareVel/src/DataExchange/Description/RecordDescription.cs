using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Xml.Linq;
using QuareVel.DataExchange.Set;
using QuareVel.Exception;
using QuareVel.Extensions;

namespace QuareVel.DataExchange.Description
{
   /// <summary>
   /// Describes one kind of record of a data exchange format: its identifier and its columns.
   /// Read from a RecordDescription element (see <see cref="RecordDescriptionSet"/>) or built from
   /// an entity type's data exchange attributes.
   /// </summary>
   [DebuggerDisplay("Identifier: {Identifier} Columns: {Columns.Count}")]
   public class RecordDescription
   {
      #region Properties

      /// <summary>
      /// Gets the set that holds this record description.
      /// </summary>
      public RecordDescriptionSet RecordDescriptionSet { get; private set; }

      /// <summary>
      /// Gets the identifier of the record, unique within its set.
      /// </summary>
      public string Identifier { get; private set; }

      /// <summary>
      /// Gets the description, the record's name shown to users.
      /// </summary>
      public string Description { get; private set; }

      /// <summary>
      /// Gets the entity type the record was built from, or null for a described record.
      /// </summary>
      public Type EntityType { get; private set; }

      /// <summary>
      /// Gets the columns in their order.
      /// </summary>
      public List<ISupportDataExchangeColumnDescription> Columns { get; private set; }

      #endregion

      #region Constructors

      /// <summary>
      /// Creates an empty record description without identifier or columns.
      /// </summary>
      public RecordDescription(RecordDescriptionSet recordDescriptionSet)
      {
         Contract.Requires<ArgumentNullException>(recordDescriptionSet != null);

         RecordDescriptionSet = recordDescriptionSet;
         Identifier = string.Empty;
         Description = string.Empty;
         Columns = new List<ISupportDataExchangeColumnDescription>();
      }

      /// <summary>
      /// Reads the record description from its element: the attributes Identifier and Description
      /// and one child element per column.
      /// </summary>
      public RecordDescription(RecordDescriptionSet recordDescriptionSet, XElement xmRecordDescription)
         : this(recordDescriptionSet)
      {
         Contract.Requires<ArgumentNullException>(xmRecordDescription != null);

         Identifier = xmRecordDescription.SafeAttribute("Identifier").Value;
         Description = xmRecordDescription.SafeAttribute("Description").Value;
         Columns = LoadColumns(this, xmRecordDescription);
      }

      /// <summary>
      /// Builds the record description of an entity type: one column per field of
      /// <paramref name="entityInformation"/>, numeric types as numeric columns, others as text.
      /// </summary>
      public RecordDescription(RecordDescriptionSet recordDescriptionSet, EntityInformation entityInformation, ushort recordIdentifier)
         : this(recordDescriptionSet)
      {
         Contract.Requires<ArgumentNullException>(entityInformation != null);

         Identifier = recordIdentifier.ToString();
         Description = entityInformation.Type.Name;
         EntityType = entityInformation.Type;
         foreach (var field in entityInformation.EntityFieldTypeInformation)
         {
            Columns.Add(IsNumeric(field.DataType)
                           ? (ISupportDataExchangeColumnDescription)new NumericColumnDescription(this, field)
                           : new TextColumnDescription(this, field));
         }
      }

      #endregion

      #region Methods

      /// <summary>
      /// Gets the column with the given identifier, or null. Identifiers made of digits are
      /// compared as numbers, so "0102" finds the column "102".
      /// </summary>
      public ISupportDataExchangeColumnDescription GetColumnDescriptionByIdentifier(string identifier)
      {
         return Columns.FirstOrDefault(c => AreIdentifiersEqual(c.UniqueFieldIdentifier, identifier));
      }

      /// <summary>
      /// Compares two record or column identifiers; identifiers made of digits are compared as
      /// numbers.
      /// </summary>
      public static bool AreIdentifiersEqual(object identifier, object otherIdentifier)
      {
         var text = Convert.ToString(identifier);
         var otherText = Convert.ToString(otherIdentifier);
         ulong number, otherNumber;

         return string.Equals(text, otherText, StringComparison.Ordinal)
                || (ulong.TryParse(text, out number) && ulong.TryParse(otherText, out otherNumber) && number == otherNumber);
      }

      /// <summary>
      /// Reads the column elements below <paramref name="parent"/>: TextColumn, NumericColumn and
      /// ComplexColumn.
      /// </summary>
      internal static List<ISupportDataExchangeColumnDescription> LoadColumns(RecordDescription recordDescription, XElement parent)
      {
         var columns = new List<ISupportDataExchangeColumnDescription>();
         foreach (var element in parent.Elements())
         {
            switch (element.Name.LocalName)
            {
               case "TextColumn":
                  columns.Add(new TextColumnDescription(recordDescription, element));
                  break;
               case "NumericColumn":
                  columns.Add(new NumericColumnDescription(recordDescription, element));
                  break;
               case "ComplexColumn":
                  columns.Add(new ComplexColumnDescription(recordDescription, element));
                  break;
               default:
                  throw ExceptionFactory.Instance.CreateException<ColumnDescriptionException>(
                     string.Format("Unknown column element {0} in record {1}.", element.Name.LocalName, recordDescription.Identifier));
            }
         }

         return columns;
      }

      private static bool IsNumeric(DataTypes dataType)
      {
         switch (DataTypeHelper.GetPrimitiveType(dataType))
         {
            case DataTypes.Int8:
            case DataTypes.UInt8:
            case DataTypes.Int16:
            case DataTypes.UInt16:
            case DataTypes.Int32:
            case DataTypes.UInt32:
            case DataTypes.Int64:
            case DataTypes.UInt64:
            case DataTypes.Float:
            case DataTypes.Double:
            case DataTypes.Fract16:
               return true;
            default:
               return false;
         }
      }

      #endregion
   }
}
