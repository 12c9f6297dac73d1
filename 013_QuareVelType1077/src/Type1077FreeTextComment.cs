using System.Diagnostics;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.Type1077.DataExchange;

namespace QuareVel.Type1077
{
   /// <summary>
   /// Record representing a free text comment.
   /// </summary>
   [DebuggerDisplay("{PrimaryRecordId} {Name}")]
   [DataExchangeRecord(Identifier = Column.RecordIdentifiers.Completed)]
   internal class Type1077FreeTextComment : Type1077RecordBase
   {
      /// <summary>
      /// The record is registered under the Completed identifier, not a comment identifier.
      /// </summary>
      [DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.CommentBaseText, DataType = DataTypes.String)]
      public string BaseText { get; set; } 
   }
}
