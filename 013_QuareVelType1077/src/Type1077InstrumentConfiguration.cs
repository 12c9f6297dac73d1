/*
 * Maps one instrument-configuration record to properties: each DataExchangeColumn attribute ties a
 * property to a field number and a data type.
 */
using System;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.Type1077.DataExchange.Column;

namespace QuareVel.Type1077
{
    /// <summary>
    /// The settings of an instrument: its name, its timeouts (in seconds), its site and the
    /// tracking system it reports to.
    /// </summary>
    [DataExchangeRecord(Identifier = RecordIdentifiers.InstrumentConfiguration)]
    internal class Type1077InstrumentConfiguration : Type1077RecordBase
    {
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentName, DataType = DataTypes.StringAscii)]
        public string InstrumentName { get; set; }

        /// <summary>
        /// Nullable, so an unset timeout can be told apart from a value; going by the class
        /// summary, values are in seconds, e.g. 30 for half a minute.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.DisplayTimeout, DataType = DataTypes.Int32)]
        public int? DisplayTimeout { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.PowerTimeout, DataType = DataTypes.Int32)]
        public int? PowerTimeout { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentSiteId, DataType = DataTypes.Guid)]
        public Guid? SiteId { get; set; }

        /// <summary>
        /// Declared as DataTypes.String, unlike the ASCII string used for InstrumentName.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentSiteName, DataType = DataTypes.String)]
        public string SiteName { get; set; }

        [DataExchangeColumn(Identifier = UniqueFieldNumbers.InstrumentTrackingSystem, DataType = DataTypes.Int32)]
        public int? TrackingSystem { get; set; }
    }
}
