using QuareVel.SystemConfiguration;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace QuareVel.DataExchange.Description
{
   /// <summary>
   ///    Attribute for record descriptions.
   /// </summary>
   [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
   [SuppressMessage("Microsoft.Design", "CA1019:DefineAccessorsForAttributeArguments")]
   public class DataExchangeRecordAttribute : Attribute
   {
       #region Fields

       /// <summary>
       /// Readonly, so only constructors set it; the parameterless constructor leaves it at
       /// default(DataExchangeSystem) rather than assigning a value.
       /// </summary>
       private readonly DataExchangeSystem _dataExchangeSystem;
       private object _identifier;
       #endregion

       #region Properties

       /// <summary>
       ///    Identifies the record for a specific communication interface.  
       ///    The <see cref="RecordDescription.Identifier" /> is unique
       ///    among <b>all</b> record descriptions that are available
       ///    in one specific `data exchange interface`
       /// </summary>
      public object Identifier
      {
         get { return _identifier; }
         set
         {
            // Same conversion as DataExchangeColumnAttribute.Identifier, so record and column
            // identifiers given as enums end up as uint. A negative or oversized underlying value
            // throws OverflowException.
            if (value is Enum)
            {
               _identifier = Convert.ToUInt32(value);
            }
            else
            {
               _identifier = value;
            }
         }
      }

      /// <summary>
      ///    Identifies a specific data model of <see cref="QuareVel.UserProgram.IPresentationEntity" />
      ///    being used for a specific communication interface.
      ///    The <see cref="EntitySignature" /> is unique
      ///    within a single user program!
      /// </summary>
      [Localizable(false)]
      public string EntitySignature { get; set; }

      /// <summary>
      ///    Identifies the currently targeted data exchange system
      /// </summary>
      public DataExchangeSystem DataExchangeSystem => _dataExchangeSystem;

       #endregion

      #region Constructor

      /// <summary>
      ///    Construct default data exchange record attribute
      /// </summary>
      public DataExchangeRecordAttribute()
      {
      }

      /// <summary>
      ///    Construct default data exchange record attribute
      /// </summary>
      /// <param name="dataExchangeSystem"></param>
      public DataExchangeRecordAttribute(DataExchangeSystem dataExchangeSystem)
      {
          _dataExchangeSystem = dataExchangeSystem;
      }

      /// <summary>
      ///    Construct default data exchange record attribute
      /// </summary>
      /// <param name="dataExchangeSystem"></param>
      /// <param name="identifier"></param>
      public DataExchangeRecordAttribute(DataExchangeSystem dataExchangeSystem, [Localizable(false)] object identifier)
      {
          _dataExchangeSystem = dataExchangeSystem;
          // Assigned through the property so the enum conversion applies.
          Identifier = identifier;
      }

      #endregion
   }
}
