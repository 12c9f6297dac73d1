/*
 * Kinds of combined map: key generation or concatenation.
 */
namespace QuareVel.DataExchange.Map
{
    public enum CombinedMapType
    {
        KeyGeneration,
        Concatenation
    }
}
