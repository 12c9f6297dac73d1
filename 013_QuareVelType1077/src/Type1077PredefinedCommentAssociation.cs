/*
 * Maps the record that ties a predefined comment to an entry by its Guid, marked with its own
 * record identifier, on top of the base record's fields.
 */
using System;
using System.Diagnostics;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.Type1077.DataExchange;
using Column = QuareVel.Type1077.DataExchange.Column;

namespace QuareVel.Type1077
{
   /// <summary>
   /// Record representing an association of a test with a predefined comment.
   /// </summary>
   [DebuggerDisplay("{PrimaryRecordId} {Name}")]
   [DataExchangeRecord(Identifier = Column.RecordIdentifiers.PredefinedCommentAssociation)]
   internal class Type1077PredefinedCommentAssociation : Type1077RecordBase
   {
      /// <summary>
      /// Not nullable, so an unset id reads as Guid.Empty rather than null.
      /// </summary>
      [DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.PredefinedCommentId, DataType = DataTypes.Guid)]
      public Guid PredefinedCommentId { get; set; }
   }
}
