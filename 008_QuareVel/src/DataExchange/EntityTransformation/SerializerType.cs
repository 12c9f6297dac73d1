/*
 * Serializer choice: standard or compressed.
 */
namespace QuareVel.DataExchange.EntityTransformation
{
    public enum SerializerType
    {
        Standard,
        Compressed
    }
}
