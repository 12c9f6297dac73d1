/*
 * Import storage strategy: optimistic or pessimistic.
 */
namespace QuareVel.DataExchange
{
    public enum ImportStoreStrategy
    {
        Optimistic,
        Pessimistic
    }
}
