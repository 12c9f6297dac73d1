/*
 * Reader contract with Open and Close, and a Read that returns token sets as a list.
 */
using System.Collections.Generic;

using QuareVel.DataExchange.Tokens;

namespace QuareVel.DataExchange.Stream
{
    public interface IDataExchangeStreamReader
    {
        void Open();

        void Close();

        List<DataExchangeTokenSet> Read();
    }
}
