/*
 * Holds one row from GetMatchComparison: the shared identifier plus the item under it in each
 * enumerable, where either item can be null.
 */
namespace QuareVel.Extensions
{
    public class EnumerableMatchComparison<TItem, TIdentifier> where TItem : class
    {
        /// <summary>
        /// Internal, so outside the assembly rows come only from GetMatchComparison.
        /// </summary>
        internal EnumerableMatchComparison(TItem item1, TItem item2, TIdentifier identifier)
        {
            ItemInFirstEnumerable = item1;
            ItemInSecondEnumerable = item2;
            Identifier = identifier;
        }

        public TIdentifier Identifier { get; private set; }

        public TItem ItemInFirstEnumerable { get; private set; }

        public TItem ItemInSecondEnumerable { get; private set; }
    }
}
