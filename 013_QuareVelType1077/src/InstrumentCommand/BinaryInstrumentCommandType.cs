/*
 * Tells whether a binary instrument command sends or receives data.
 */
namespace QuareVel.Type1077.InstrumentCommand
{
    public enum BinaryInstrumentCommandType
    {
        SendingDataCommand,
        ReceivingDataCommand,
    }
}
