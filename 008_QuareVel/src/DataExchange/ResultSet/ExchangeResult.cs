/*
 * Exchange outcome: success, failure or warning; Successfully is the default zero.
 */
namespace QuareVel.DataExchange.ResultSet
{
    public enum ExchangeResult
    {
        Successfully,
        Failure,
        Warning
    }
}
