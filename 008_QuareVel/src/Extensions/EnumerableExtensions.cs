using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Collections.ObjectModel;

using QuareVel.Exception;
using QuareVel.Logging;

namespace QuareVel.Extensions
{
    public static class EnumerableExtensions
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.Core);

        /// <summary>
        /// Distincts the enumerable by the key selector
        /// </summary>
        /// <typeparam name="TSource">The type of the source</typeparam>
        /// <typeparam name="TKey">The type of the key</typeparam>
        /// <param name="source">The source</param>
        /// <param name="keySelector">The key selector</param>
        /// <returns>Returns a distinct list</returns>
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source,
            Func<TSource, TKey> keySelector)
        {
            // Keeps the first element for each key, in source order, and drops later duplicates.
            // Nothing runs until the result is enumerated, and each enumeration starts with an
            // empty key set.
            var knownKeys = new HashSet<TKey>();
            foreach (var element in source)
            {
                if (knownKeys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }

        /// <summary>
        /// Iterates the enumerable and executes the action on every item
        /// </summary>
        /// <typeparam name="T">The type of the item</typeparam>
        /// <param name="enumerable">The enumerable</param>
        /// <param name="action">The action</param>
        public static void ForEach<T>(this IEnumerable<T> enumerable, Action<T> action)
        {
            // Runs at once, unlike DistinctBy.
            foreach (var item in enumerable)
            {
                action(item);
            }
        }

        /// <summary>
        /// Gets the match comparisons from the first to the second enumerable
        /// This match is important to determine where equal items were found.
        /// Additionally, missing items will be reported with only one entry. 
        /// Items in the second enumerable with no correspondance in the first enumerable are
        /// reported as well.
        /// </summary>
        /// <typeparam name="TItem">The type of the item in both enumerables</typeparam>
        /// <typeparam name="TIdentifier">The identifier to test whether items match</typeparam>
        /// <param name="enumerable1">The first enumerable</param>
        /// <param name="enumerable2">The second enumerable</param>
        /// <param name="identifierSelector">The selector to return an identifier</param>
        public static IEnumerable<EnumerableMatchComparison<TItem, TIdentifier>> GetMatchComparison<TItem, TIdentifier>(
            this IEnumerable<TItem> enumerable1, 
            IEnumerable<TItem> enumerable2, 
            Func<TItem, TIdentifier> identifierSelector)
            where TItem : class
        {
            // Throws ArgumentException if two items in enumerable2 share an identifier. As an
            // iterator, this only happens on the first MoveNext, not when the method is called.
            var dictionary2 = enumerable2.ToDictionary(identifierSelector);
            var allKeys = new HashSet<TIdentifier>();

            // load the items of the first list
            foreach (var item in enumerable1)
            {
                var identifier = identifierSelector(item);
                // Null when the identifier is absent from enumerable2.
                var item2 = dictionary2.GetValueOrDefault(identifier);

                // Duplicates in enumerable1 each still yield their own entry. The set only serves
                // to skip matched items in the second pass.
                allKeys.Add(identifier);

                yield return new EnumerableMatchComparison<TItem, TIdentifier>(item, item2, identifier);
            }

            // Second pass over enumerable2, which is read twice in total, so it must yield the
            // same items both times. Example: first [A,B], second [B,C] gives (A,null), (B,B),
            // (null,C).
            foreach (var item in enumerable2)
            {
                var key = identifierSelector(item);
                if (allKeys.Contains(key))
                {
                    continue;
                }

                yield return new EnumerableMatchComparison<TItem, TIdentifier>(null, item, key);
            }
        }

        public static BindingList<T> ToBindingList<T>(this IEnumerable<T> source)
        {
            var list = new BindingList<T>();
            // A null source gives an empty list rather than throwing.
            if (source != null)
            {
                foreach (var item in source)
                {
                    list.Add(item);
                }
            }

            return list;
        }

        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
        {
            var observableCollection = new ObservableCollection<T>();

            IEnumerable<T> list = null;
            // A query is materialised once with ToList so its execution time can be logged. Other
            // sources are enumerated directly.
            if ((source as IQueryable<T>) != null)
            {
                var start = DateTime.Now;
                list = source.ToList();
                Logger.Debug("Translated to ObservableCollection<{0}> in {1} ms.", typeof(T), DateTime.Now.Subtract(start).TotalMilliseconds);
            }
            else
            {
                list = source;
            }

            // A null source gives an empty collection.
            if (list != null)
            {
                foreach (var item in list)
                {
                    observableCollection.Add(item);
                }
            }

            return observableCollection;
        }

        public static void AddRange<T>(this ObservableCollection<T> source, IEnumerable<T> data)
        {
            if (data == null)
            {
                return;
            }

            // Each Add raises its own CollectionChanged event. Null data is ignored.
            foreach (var item in data)
            {
                source.Add(item);
            }
        }
    }
}
