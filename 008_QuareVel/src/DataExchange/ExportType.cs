/*
 * Export output forms: serialized string, binary image or token set.
 */
namespace QuareVel.DataExchange
{
    public enum ExportType
    {
        SerializedString,
        BinaryImage,
        DataExchangeTokenSet
    }
}
