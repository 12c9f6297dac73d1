using System.Collections.Generic;
using System.Linq;
using QuareVel.Extensions;

namespace QuareVel.DataPersistence
{
    /// <summary>
    /// Defines a class that stores the propertie names that shall be included via eager loading when querying entities.
    /// </summary>
    public class NavigationPropertyIncluder
    {
        #region Private Fields
        /// <summary>
        /// Names are kept in the order added, and duplicates are not removed.
        /// </summary>
        private readonly List<string> _navigationPropertyIncludes = new List<string>();
        #endregion Private Fields

        #region Public Methods
        /// <summary>
        /// Adds a navigation property to the includes.
        /// </summary>
        /// <param name="navigationProperty">Name of the navigation property.</param>
        /// <returns>This instance.</returns>
        public NavigationPropertyIncluder Include(string navigationProperty)
        {
            // The name is not checked here; blank names are skipped later when the includes are
            // applied.
            _navigationPropertyIncludes.Add(navigationProperty);
            return this;
        }

        /// <summary>
        /// Applies all includes to the incoming query and returns the modified query.
        /// </summary>
        /// <typeparam name="TEntity">The type of the entity.</typeparam>
        /// <param name="queryable">The incoming query.</param>
        /// <returns>The modified query.</returns>
        public IQueryable<TEntity> ApplyIncludes<TEntity>(IQueryable<TEntity> queryable)
        {
            // A null query gives null back rather than throwing, so callers must check the result.
            if (queryable == null) return null;

            var modifiedQueryable = queryable;
            foreach (var include in _navigationPropertyIncludes)
            {
                // Blank or whitespace names are ignored so that an empty entry cannot reach the
                // Include call.
                if (!string.IsNullOrWhiteSpace(include))
                {
                    // Each Include returns a new query, so the result has to be reassigned for the
                    // includes to accumulate.
                    modifiedQueryable = modifiedQueryable.Include(include);
                }
            }

            return modifiedQueryable;
        }

        /// <summary>
        /// Creates a new instance of the NavigationPropertyIncluder type.
        /// </summary>
        /// <returns>A new instance.</returns>
        public static NavigationPropertyIncluder Create()
        {
            return new NavigationPropertyIncluder();
        }
        #endregion Public Methods
    }
}
