/*
 * Lists the command request kinds, using int values.
 */
namespace QuareVel.Type1077.DataPackage
{
    public enum CommandRequestType
    {
        /// <summary>
        /// Request is zero, so it is the enum's default value.
        /// </summary>
        Request = 0x0000,
        Acknowledged = 0x0001,
        NotAcknowledged = 0x0002,
        Abort = 0x0003,
        InstrumentShutdown = 0x5555
    }
}
