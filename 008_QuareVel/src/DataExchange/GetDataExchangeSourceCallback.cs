/*
 * Callback that returns the source objects for a given data exchange source selector.
 */
using System.Collections.Generic;

namespace QuareVel.DataExchange
{
    public delegate IEnumerable<object> GetDataExchangeSourceCallback(DataExchangeSourceSelector dataExchangeSourceSelector);
}
