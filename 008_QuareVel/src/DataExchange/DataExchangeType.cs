/*
 * Direction of a data exchange: export or import.
 */
namespace QuareVel.DataExchange
{
    public enum DataExchangeType
    {
        Export,
        Import
    }
}
