using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.Type1077.DataExchange;
using Column = QuareVel.Type1077.DataExchange.Column;

namespace QuareVel.Type1077
{
    /// <summary>
    /// Hardware specific location.
    /// </summary>
    [DataExchangeRecord(Identifier = Column.RecordIdentifiers.Type1077LocationType)]
    [System.Diagnostics.DebuggerDisplay("{PrimaryRecordId} {Name}")]
    internal class Type1077LocationType : Type1077RecordBase
    {
        /// <summary>
        /// The name of the location. Allowed characters are: all characters.
        /// </summary>
        [DataExchangeColumn(Identifier = Column.UniqueFieldNumbers.LocationName, DataType = DataTypes.String)]
        public string Name { get; set; }
    }
}
