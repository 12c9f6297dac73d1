/*
 * Column filtering mode: none, white list or black list.
 */
namespace QuareVel.DataExchange
{
    public enum DataExchangeColumnFilterType
    {
        None,
        WhiteList,
        BlackList
    }
}
