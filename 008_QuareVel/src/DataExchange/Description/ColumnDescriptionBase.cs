using System;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Xml.Linq;
using QuareVel.Exception;
using QuareVel.Extensions;

namespace QuareVel.DataExchange.Description
{
   /// <summary>
   /// A column of a record description that holds one value: its identifier, data type and
   /// formats. Read from a column element of a record description document (see
   /// <see cref="QuareVel.DataExchange.Set.RecordDescriptionSet"/>) or from the
   /// <see cref="DataExchangeColumnAttribute"/> of an entity property.
   /// </summary>
   [DebuggerDisplay("Identifier: {UniqueFieldIdentifier} DataType: {DataType}")]
   public abstract class ColumnDescriptionBase : ISupportDataExchangeColumnDescription
   {
      #region Properties

      /// <summary>
      /// Gets the record description that holds this column.
      /// </summary>
      public RecordDescription RecordDescription { get; private set; }

      /// <summary>
      /// Gets the identifier of the column, unique within its record description.
      /// </summary>
      public string UniqueFieldIdentifier { get; private set; }

      /// <summary>
      /// Gets or sets the name of the entity property the column stands for.
      /// </summary>
      public string PropertyName { get; set; }

      /// <summary>
      /// Gets or sets the description, the column's name shown to users.
      /// </summary>
      public string Description { get; set; }

      /// <summary>
      /// Gets the data type of the column's values.
      /// </summary>
      public DataTypes DataType { get; private set; }

      /// <summary>
      /// Gets a value indicating whether a record must hold this column.
      /// </summary>
      public bool IsMandatory { get; private set; }

      /// <summary>
      /// Gets the format of the values read, e.g. "ddMMyyyy" for a date.
      /// </summary>
      public string InputFormat { get; private set; }

      /// <summary>
      /// Gets the composite format of the values written, e.g. "{0:ddMMyyyy}".
      /// </summary>
      public string Format { get; private set; }

      #endregion

      #region Constructors

      /// <summary>
      /// Reads the column from its element: the attributes Identifier (required), DataType (a
      /// <see cref="DataTypes"/> name, String when missing), Description, PropertyName,
      /// IsMandatory, InputFormat and Format.
      /// </summary>
      protected ColumnDescriptionBase(RecordDescription recordDescription, XElement xmColumnDescription)
      {
         Contract.Requires<ArgumentNullException>(recordDescription != null);
         Contract.Requires<ArgumentNullException>(xmColumnDescription != null);

         RecordDescription = recordDescription;
         UniqueFieldIdentifier = xmColumnDescription.SafeAttribute("Identifier").Value;
         if (string.IsNullOrEmpty(UniqueFieldIdentifier))
         {
            throw ExceptionFactory.Instance.CreateException<ColumnDescriptionException>(string.Format("A column of record {0} has no identifier.", recordDescription.Identifier));
         }

         var dataType = xmColumnDescription.SafeAttribute("DataType").Value;
         DataType = string.IsNullOrEmpty(dataType) ? DataTypes.String : (DataTypes)Enum.Parse(typeof(DataTypes), dataType, true);
         Description = xmColumnDescription.SafeAttribute("Description").Value;
         PropertyName = xmColumnDescription.SafeAttribute("PropertyName").Value;
         IsMandatory = string.Equals(xmColumnDescription.SafeAttribute("IsMandatory").Value, "true", StringComparison.OrdinalIgnoreCase);
         InputFormat = xmColumnDescription.SafeAttribute("InputFormat").Value;
         Format = xmColumnDescription.SafeAttribute("Format").Value;
      }

      /// <summary>
      /// Takes the column from an entity property's <see cref="DataExchangeColumnAttribute"/>; the
      /// identifier is the attribute's field number.
      /// </summary>
      protected ColumnDescriptionBase(RecordDescription recordDescription, EntityFieldTypeInformation entityFieldTypeInformation)
      {
         Contract.Requires<ArgumentNullException>(recordDescription != null);
         Contract.Requires<ArgumentNullException>(entityFieldTypeInformation != null);

         RecordDescription = recordDescription;
         UniqueFieldIdentifier = entityFieldTypeInformation.UniqueFieldNumber.ToString();
         PropertyName = entityFieldTypeInformation.PropertyName;
         Description = entityFieldTypeInformation.PropertyName;
         DataType = entityFieldTypeInformation.DataType;
         IsMandatory = entityFieldTypeInformation.IsMandatory;
         InputFormat = entityFieldTypeInformation.InputFormat;
         Format = entityFieldTypeInformation.OutputFormat;
      }

      #endregion
   }
}
