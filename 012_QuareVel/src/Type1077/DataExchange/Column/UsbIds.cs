/*
 * Names USB device identifiers as int values; Ftdi is its only entry.
 */
namespace QuareVel.Type1077.DataExchange.Column
{
    public enum UsbIds : int
    {
        Ftdi = 0x04036001,
    }
}
