/*
 * Overwrite options for data exchange, declared with the Flags attribute, with None as 0.
 */
using System;

namespace QuareVel.DataExchange
{
    [Flags]
    public enum DataExchangeOverwriteOptions
    {
        None = 0,
        AlwaysOverwrite = 1,
        UserMoreRecent = 2,
        AlwaysOverwriteNullValues = 3,
        OverwriteNoneNullValueWithNullValue = 4,
        TrimStrings = 5,
    }
}
