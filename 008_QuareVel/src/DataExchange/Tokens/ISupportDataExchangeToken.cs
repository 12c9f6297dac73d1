/*
 * A token: a read-only unique identifier string and an untyped data object.
 */
namespace QuareVel.DataExchange.Tokens
{
    public interface ISupportDataExchangeToken
    {
        string UniqueIdentifier { get; }

        object Data { get; }
    }
}
