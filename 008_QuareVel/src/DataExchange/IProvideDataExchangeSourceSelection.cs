using System.Collections.Generic;

namespace QuareVel.DataExchange
{
    /// <summary>
    /// Must be implemented by a data provider if the user should be able to select data exchange sources
    /// </summary>
    public interface IProvideDataExchangeSourceSelection
    {
        /// <summary>
        /// The selectors offered to the user; each can be passed to GetDataExchangeSource.
        /// </summary>
        IEnumerable<DataExchangeSourceSelector> DataExchangeSourceSelectors { get; }
    }
}
