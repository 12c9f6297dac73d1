using QuareVel.SystemConfiguration;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

namespace QuareVel.DataExchange.Description
{
   /// <summary>
   ///    Attribute for column descriptions.
   /// </summary>
   [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
   [SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
   public class DataExchangeColumnAttribute : Attribute
   {
      #region Constants

      /// <summary>
      /// Sentinel for columns with no explicit order number. Because it is long.MaxValue, such
      /// columns come after every numbered column when sorted ascending by OrderNumber.
      /// </summary>
      public static long OrderNumberUndefined = long.MaxValue;

      #endregion

      #region Fields

      private object _identifier;
      #endregion
      #region Properties

      /// <summary>
      ///    Identifies the targeted data exchange system
      /// </summary>
      public DataExchangeSystem DataExchangeSystem { get; set; }

      /// <summary>
      ///    The identifier of the column (or field).  
      ///    
      ///    It must be a unique identifier of the column or it will lead to
      ///       undefined behaviour.  Typical unique identifiers are:
      /// 
      ///       - European article number (EAN)
      ///       - International Standard Book Number (ISBN)
      ///       - Universal Product Code (UPC)
      ///       - Stock Keeping Unit (SKU)
      /// 
      ///    The unique identifier must be consistent over all interfaces.  
      ///    The same column must have the same identifier in all interfaces.
      /// </summary>
      [Localizable(false)]
      public object Identifier
      {
         get
         {
            return _identifier;
         }
         set
         {
            // Enum identifiers are stored as their numeric value boxed as uint. For example, a
            // member with value 7 becomes 7u, so members of different enum types with equal values
            // give equal identifiers. An underlying value that is negative or above uint.MaxValue
            // makes Convert.ToUInt32 throw OverflowException from this setter.
            if (value is Enum)
            {
               _identifier = Convert.ToUInt32(value);
            }
            else
            {
               // Any other value, including null, is kept as given, so a string "7" and an enum
               // member with value 7 are different identifiers.
               _identifier = value;
            }
         }
      }

      /// <summary>
      ///    Information about whether or not this column
      ///    is mandatory
      /// </summary>
      public bool IsMandatory { get; set; }

      /// <summary>
      ///    Information about whether or not this column 
      ///    is readonly.
      /// </summary>
      public bool IsReadOnly { get; set; }

      /// <summary>
      ///    If <see cref="DataType" /> equals <see cref="DataTypes.String" />
      ///    then this property denotes minimum length that a string
      ///    value must possess in order to be valid
      /// </summary>
      public int MinLength { get; set; }

      /// <summary>
      ///    If <see cref="DataType" /> equals <see cref="DataTypes.String" />
      ///    then this property denotes maximum length that a string
      ///    value must possess in order to be valid.
      /// </summary>
      public int MaxLength { get; set; }

      /// <summary>
      ///    Data exchange format of this column
      /// 
      ///    This format is used when the column is exported
      /// </summary>
      public string ExportFormat { get; set; }

      /// <summary>
      ///    Data exchange format of this column
      /// 
      ///    This format is used when the column is imported
      /// </summary>
      public string ImportFormat { get; set; }

      /// <summary>
      ///    Flag whether or not this column needs to be terminated
      /// </summary>
      public bool NeedsTermination { get; set; }

      /// <summary>
      ///    Flag whether or not this column is a flag (bit).  In that case,
      ///    all zeros are imported as 0 and all non-zero values are 
      ///    imported as 1
      /// </summary>
      public bool IsFlag { get; set; }

      /// <summary>
      ///    Flag whether or not this column is skipped during export
      /// </summary>
      public bool DoNotWrite { get; set; }

      /// <summary>
      ///    The expected data type of this column
      /// </summary>
      public DataTypes DataType { get; set; }

      /// <summary>
      ///    Flag whether or not this column is repeasted multiple times
      ///    throughout a file
      /// </summary>
      public bool IsRepeatable { get; set; }

      /// <summary>
      ///    Number of this column, which is used for export
      /// </summary>
      public long OrderNumber { get; set; }

      #endregion

      #region Constructors

      /// <summary>
      ///    Construct default column attribute
      /// </summary>
      public DataExchangeColumnAttribute()
      {
         DataExchangeSystem = DataExchangeSystem.Empty;
         // Goes through the setter; null is not an Enum and is stored unchanged. MinLength,
         // MaxLength and DataType are not assigned here and keep their default values.
         Identifier = null;
         IsReadOnly = false;
         IsMandatory = false;
         IsFlag = false;
         DoNotWrite = false;
         // Leaves the column unordered until OrderNumber is set, for example through a named
         // attribute argument.
         OrderNumber = OrderNumberUndefined;
      }

      /// <summary>
      ///    Construct column attribute for given identifier
      /// </summary>
      public DataExchangeColumnAttribute([Localizable(false)] object identifier)
         : this()
      {
         // Runs after this(), so it replaces the null default; null is accepted here, unlike in
         // the three-argument constructor.
         Identifier = identifier;
      }

      /// <summary>
      ///    Construct column attribute for given data exchange system, given identifier
      ///    and given data type
      /// </summary>
      /// <param name="dataExchangeSystem"></param>
      /// <param name="identifier"></param>
      /// <param name="dataType"></param>
      public DataExchangeColumnAttribute(DataExchangeSystem dataExchangeSystem, object identifier,
         DataTypes dataType) : this()
      {
         // Only this constructor rejects a null identifier.
         Contract.Requires<ArgumentNullException>(identifier != null);
         DataExchangeSystem = dataExchangeSystem;
         // Goes through the setter, so enum identifiers are converted to uint as in the property.
         Identifier = identifier;
         DataType = dataType;
      }

      #endregion
   }
}
