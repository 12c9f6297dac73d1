using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

namespace QuareVel.Extensions
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Gets a value of the value is contained. Otherwise, creates a new one
        /// </summary>
        /// <typeparam name="TKey">The type of the key</typeparam>
        /// <typeparam name="TValue">The type of the value</typeparam>
        /// <param name="dictionary">The dictionary</param>
        /// <param name="key">The key</param>
        [SuppressMessage("ReSharper", "PossibleMultipleEnumeration")]
        public static TValue GetOrCreateValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, 
            TKey key) where TValue : class, new ()
        {
            // Only the dictionary is checked; the key goes to the dictionary unchecked.
            Contract.Requires<ArgumentNullException>(dictionary != null);

            TValue existingValue;

            // The created value is stored, so later calls with the same key return that same
            // instance.
            if (!dictionary.TryGetValue(key, out existingValue))
            {
                existingValue = new TValue();
                dictionary.Add(key, existingValue);
            }

            return existingValue;
        }

        /// <summary>
        /// Adds a new entry or performs overwrite if entry exists
        /// </summary>
        /// <typeparam name="TKey">The type of the key</typeparam>
        /// <typeparam name="TValue">The type of the value</typeparam>
        /// <param name="dictionary">The dictionary</param>
        /// <param name="key">The key</param>
        /// <param name="value">The new value</param>
        public static void AddOrOverwriteEntry<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, 
            TKey key, TValue value)
        {
            Contract.Requires<ArgumentNullException>(dictionary != null);

            TValue existingValue;

            // After either branch the key maps to the new value, and any previous value is
            // replaced.
            if (!dictionary.TryGetValue(key, out existingValue))
            {
                dictionary.Add(key, value);
            }
            else
            {
                dictionary[key] = value;
            }
        }

        /// <summary>
        /// Gets the value or default
        /// </summary>
        /// <typeparam name="TKey">The type of the key</typeparam>
        /// <typeparam name="TValue">The type of the value</typeparam>
        /// <param name="dictionary">The dictionary</param>
        /// <param name="key">The key</param>
        [SuppressMessage("ReSharper", "PossibleMultipleEnumeration")]
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary,
            TKey key)
        {
            // Passes default(TValue), which is null for reference types and zero for numbers, so a
            // stored default cannot be told apart from a missing key.
            return dictionary.GetValueOrDefault(key, default(TValue));
        }

        /// <summary>
        /// Gets the value or default
        /// </summary>
        /// <typeparam name="TKey">The type of the key</typeparam>
        /// <typeparam name="TValue">The type of the value</typeparam>
        /// <param name="dictionary">The dictionary</param>
        /// <param name="key">The key</param>
        /// <param name="defaultValue">The default value</param>
        [SuppressMessage("ReSharper", "PossibleMultipleEnumeration")]
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary,
            TKey key, TValue defaultValue)
        {
            Contract.Requires<ArgumentNullException>(dictionary != null);

            TValue value;

            // A missing key returns defaultValue without adding it to the dictionary.
            if (!dictionary.TryGetValue(key, out value))
            {
                return defaultValue;
            }

            return value;
        }
    }
}
