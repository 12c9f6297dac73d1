/*
 * Maps the risk indicator association record for data exchange, carrying the indicator's id and an
 * optional value alongside the base record's fields.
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
   /// Record representing an association of a test with a risk indicator.
   /// </summary>
   [DebuggerDisplay("{PrimaryRecordId} {Name}")]
   [DataExchangeRecord(Identifier = Column.RecordIdentifiers.RiskIndicatorAssociationRecord)]
   internal class Type1077RiskIndicatorAssociation : Type1077RecordBase
   {
      /// <summary>
      /// Not nullable, so an unset id reads as Guid.Empty.
      /// </summary>
      [DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.RiskIndicatorId, DataType = DataTypes.Guid)]
      public Guid RiskIndicatorId { get; set; }

      /// <summary>
      /// The field is declared Int8, while the property is a nullable short, which covers a wider
      /// range than one signed byte.
      /// </summary>
      [DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.RiskIndicatorValue, DataType = DataTypes.Int8)]
      public short? RiskIndicatorValue { get; set; }
   }
}
