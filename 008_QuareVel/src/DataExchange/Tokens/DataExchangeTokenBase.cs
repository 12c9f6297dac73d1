using System.Diagnostics;
using QuareVel.DataExchange.Description;

namespace QuareVel.DataExchange.Tokens
{
    /// <summary>
    /// One value read from or to be written to a data exchange stream: the identifier of its
    /// column and its data.
    /// </summary>
    [DebuggerDisplay("{UniqueIdentifier}: {Data}")]
    public class DataExchangeTokenBase : ISupportDataExchangeToken
    {
        /// <summary>
        /// Gets or sets the identifier of the token's column.
        /// </summary>
        public string UniqueIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the data, typed after the column's data type where it is known.
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// Gets or sets the description of the token's column, null while the token is unmapped.
        /// </summary>
        public ISupportDataExchangeColumnDescription ColumnDescription { get; set; }
    }
}
