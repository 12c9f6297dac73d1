/*
 * Maps a free text comment record for data exchange: the record attribute sets the record
 * identifier, and the debugger display shows the primary record id and name.
 */
using System.Diagnostics;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.Type1077.DataExchange;
using Column = QuareVel.Type1077.DataExchange.Column;

namespace QuareVel.Type1077
{
   /// <summary>
   /// Record representing a free text comment.
   /// </summary>
   [DebuggerDisplay("{PrimaryRecordId} {Name}")]
   [DataExchangeRecord(Identifier = Column.RecordIdentifiers.FreeTextCommentRecord)]
   internal class Type1077FreeTextComment : Type1077RecordBase
   {
      /// <summary>
      /// The only field this class adds to the base record, declared with the string data type.
      /// </summary>
      [DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.CommentBaseText, DataType = DataTypes.String)]
      public string BaseText { get; set; } 
   }
}
