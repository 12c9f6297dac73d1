/*
 * Generic growable container for package elements, backed by a protected list that is created only
 * on the first Add. Count, Any and Clear all tolerate the list still being null, so an empty
 * package behaves the same whether it was never filled or was cleared. All members are virtual so
 * derived packages can change storage or counting.
 */
using System.Collections.Generic;
using System.Linq;

namespace QuareVel.Communication
{
    public class DataPackage<T>
    {
        #region propertys
        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <value>
        /// The items.
        /// </value>
        public virtual List<T> Elements
        {
            get
            {
                // Returns the internal list itself, not a copy, so callers see and can change the
                // package's contents; it is null until the first Add.
                return this.Items;
            }
        }
        /// <summary>
        /// Adds the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        public virtual void Add(T item)
        {
            if (this.Items == null)
                this.Items = new List<T>();
            this.Items.Add(item);
        }
        /// <summary>
        /// Adds the specified items.
        /// </summary>
        /// <param name="items">The items.</param>
        public virtual void Add(T[] items)
        {
            if (this.Items == null)
                this.Items = new List<T>();
            // AddRange copies the array's elements; a null array throws ArgumentNullException
            // after the list has already been created.
            this.Items.AddRange(items);
        }
        /// <summary>
        /// Adds the specified items.
        /// </summary>
        /// <param name="items">The items.</param>
        public virtual void Add(List<T> items)
        {
            if (this.Items == null)
                this.Items = new List<T>();
            this.Items.AddRange(items);
        }
        /// <summary>
        /// Clears this instance.
        /// </summary>
        public virtual void Clear()
        {
            // Clear empties but keeps the list, so Elements returns an empty list rather than null
            // afterwards.
            if (this.Items != null)
                this.Items.Clear();
        }
        /// <summary>
        /// Counts this instance.
        /// </summary>
        /// <returns>the number of items</returns>
        public virtual int Count()
        {
            if (this.Items != null)
                return this.Items.Count;
            return 0;
        }
        /// <summary>
        /// Determines whether this instance has any items.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance has any items; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool Any()
        {
            return this.Items != null && this.Items.Any();
        }

        #endregion

        #region privates
        // ReSharper disable once InconsistentNaming
        /// <summary>
        /// The items
        /// </summary>
        protected List<T> Items;
        #endregion
    }
}
