using QuareVel.DataExchange.Description;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;

namespace QuareVel.DataExchange
{
    /// <summary>
    /// Utility class for create custom property filters.
    /// </summary>
    public class DataExchangeColumnFilterRule
    {
        #region Private Members

        /// <summary>
        /// Maps a field name to its final allow/deny outcome, already adjusted for FilterType.
        /// </summary>
        private readonly Dictionary<string, bool> _nameFieldCache;

        #endregion Private Members

        #region Public Properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// <para>
        /// The type for filter rule execution.
        /// </para>
        /// <para>&#160;</para>
        /// </summary>
        public DataExchangeColumnFilterType FilterType { get; set; }

        /// <summary>
        /// Gets or sets the filter attribute.
        /// </summary>
        /// <value>
        /// The filter attribute.
        /// </value>
        public Type FilterAttribute { get; set; }

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Initializes a new instance of the <see cref="DataExchangeColumnFilterRule" /> class.
        /// </summary>
        public DataExchangeColumnFilterRule()
        {
            _nameFieldCache = new Dictionary<string, bool>();

            // The default filter
            FilterType = DataExchangeColumnFilterType.BlackList;
            FilterAttribute = typeof(DataExchangeColumnAttribute);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataExchangeColumnFilterRule" /> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="filterType">The filter type.</param>
        /// <param name="filterAttribute">The filter attribute.</param>
        [Localizable(false)]
        public DataExchangeColumnFilterRule(string name, Type filterAttribute, DataExchangeColumnFilterType filterType)
            : this()
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(name));
            Contract.Requires<ArgumentNullException>(filterAttribute != null);

            Name = name;
            FilterAttribute = filterAttribute;
            FilterType = filterType;
        }

        #endregion

        #region DataExchangeColumnFilterRule

        /// <summary>
        /// Add a blacklist or whitelist entry.
        /// </summary>
        /// <param name="name">The name of the attribute you want to filter.</param>
        /// <param name="isAllowed">
        /// if a whitelist filter is specified setting it to true means the given attribute is exported.<br />
        /// If a blacklist filter is specified setting it to true means the given attribute is not exported.
        /// </param>
        /// <returns><see cref="DataExchangeColumnFilterRule"/></returns>
        [Localizable(false)]
        public DataExchangeColumnFilterRule Add(string name, bool isAllowed)
        {
            // The first Add for a name wins. Later calls for the same name are ignored.
            if (!_nameFieldCache.ContainsKey(name))
            {
                bool fieldIsAllowed = isAllowed;

                // Map filter state to white/black list
                switch (this.FilterType)
                {
                    case DataExchangeColumnFilterType.WhiteList:
                        {
                            fieldIsAllowed = isAllowed;
                        }
                        break;
                    case DataExchangeColumnFilterType.BlackList:
                        {
                            // In a blacklist, isAllowed = true means "exclude", so it is stored
                            // inverted. Example: Add("Id", true) stores false.
                            fieldIsAllowed = !isAllowed;
                        }
                        break;
                    default:
                        // For any other FilterType the stored value is the unchanged isAllowed.
                        isAllowed = true;
                        break;
                }

                // Save result
                _nameFieldCache.Add(name, fieldIsAllowed);
            }

            return this;
        }

        /// <summary>
        /// Determines whether [is field allowed] [the specified name].
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>
        ///   <c>true</c> if [is field allowed] [the specified name]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsFieldAllowed(string name)
        {
            // A name that was never added is denied by a whitelist and allowed by a blacklist or
            // any other type.
            bool result = true;
            if (_nameFieldCache.ContainsKey(name))
            {
                result = _nameFieldCache[name];
            }
            else if (FilterType == DataExchangeColumnFilterType.WhiteList)
            {
                result = false;
            }
            else if (FilterType == DataExchangeColumnFilterType.BlackList)
            {
                result = true;
            }

            return result;
        }
        #endregion
    }
}
