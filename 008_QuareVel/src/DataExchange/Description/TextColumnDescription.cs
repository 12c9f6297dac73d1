/*
 * Describes a column whose values are exchanged as text, built either from an XML column
 * description or from an entity field's type information. Both constructors hand their arguments
 * straight to ColumnDescriptionBase, which holds all the behaviour.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Xml.Linq;

namespace QuareVel.DataExchange.Description
{
   /// <summary>
   /// A column whose values are exchanged as text; dates and other values are written with the
   /// column's format.
   /// </summary>
   [DebuggerDisplay("Identifier: {UniqueFieldIdentifier} DataType: {DataType}")]
   public class TextColumnDescription : ColumnDescriptionBase
   {
      #region Constructors

      public TextColumnDescription(RecordDescription recordDescription, XElement xmColumnDescription)
         : base(recordDescription, xmColumnDescription)
      {
         // These preconditions make a null record description or XML element fail with
         // ArgumentNullException, matching the checks of the type-information constructor below.
         Contract.Requires<ArgumentNullException>(recordDescription != null);
         Contract.Requires<ArgumentNullException>(xmColumnDescription != null);
      }

      public TextColumnDescription(RecordDescription recordDescription, EntityFieldTypeInformation entityFieldTypeInformation)
         : base(recordDescription, entityFieldTypeInformation)
      {
         Contract.Requires<ArgumentNullException>(recordDescription != null);
         Contract.Requires<ArgumentNullException>(entityFieldTypeInformation != null);
      }

      #endregion
   }
}
