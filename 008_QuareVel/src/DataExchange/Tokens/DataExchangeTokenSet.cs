using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using QuareVel.DataExchange.Description;

namespace QuareVel.DataExchange.Tokens
{
    /// <summary>
    /// The tokens of one record, read from or to be written to a data exchange stream, with the
    /// description of that record.
    /// </summary>
    [DebuggerDisplay("Record: {RecordDescription.Identifier} Tokens: {Tokens.Count}")]
    public class DataExchangeTokenSet
    {
        #region Properties

        /// <summary>
        /// Gets the description of the record.
        /// </summary>
        public RecordDescription RecordDescription { get; private set; }

        /// <summary>
        /// Gets the tokens in the order they were added.
        /// </summary>
        public List<DataExchangeTokenBase> Tokens { get; private set; }

        #endregion

        #region Constructor

        public DataExchangeTokenSet(RecordDescription recordDescription)
        {
            Contract.Requires<ArgumentNullException>(recordDescription != null);

            RecordDescription = recordDescription;
            Tokens = new List<DataExchangeTokenBase>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a token; null is ignored.
        /// </summary>
        public void Add(DataExchangeTokenBase token)
        {
            if (token != null)
            {
                Tokens.Add(token);
            }
        }

        #endregion
    }
}
