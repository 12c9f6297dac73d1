/*
 * Keeps an in-memory model of entities loaded through an adapter: a filterable list, the full
 * unfiltered list, a selection and a focused item, with changes reported to the one handler given
 * at construction. Each load or write opens a DBScope, creates the adapter by reflection with that
 * scope as its constructor argument, sets its relations and runs a caller-supplied function or
 * action on it. Setting Items re-matches the old selection and focus to the new entities by
 * primary key, then raises ListLoaded and two SelectionChanged events. Store and Delete go through
 * DoInAdapter, which opens its own scope per call, and then patch the lists and raise ItemAdded,
 * ItemEdited, ItemDeleted or SelectionChanged. Filter swaps in a copy of a list and ResetFilter
 * restores the unfiltered one.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using QuareVel.DatabaseManagement;
using QuareVel.DatabaseManagement.Adapter;
using QuareVel.Exception;
using QuareVel.Extensions;
using QuareVel.Properties;

#endregion

namespace QuareVel.UserInterface.ModelViewController
{
    /// <summary>
    /// Contains manipulation methods for collections.
    /// </summary>
    /// <typeparam name="TEntity">Type of the entities.</typeparam>
    /// <typeparam name="TAdapter">Type of the adapter.</typeparam>
    public class MultiSelectionModelHelper<TEntity, TAdapter>
        where TEntity : class,
        new()
        where TAdapter : AdapterBase<TEntity>
    {
        #region Properties

        /// <summary>
        /// Relation names passed to LoadWithRelation by LoadItems and DoInAdapter, and by
        /// LoadHistoryItems when it gets no names of its own; with no constructor arguments this is
        /// an empty array.
        /// </summary>
        public string[] AdapterRelationNames { get; private set; }

        #endregion

        /// <summary>
        /// The handler becomes the only subscriber of the private Changed event; a null handler
        /// means no events are raised at all.
        /// </summary>
        public MultiSelectionModelHelper(
            EventHandler<ModelChangedEventArgs> modelChangedEventHandler,
            [Localizable(false)] params string[] relationsToInclude)
        {
            Changed = modelChangedEventHandler;
            AdapterRelationNames = relationsToInclude;
        }

        #region Overrides

        /// <summary>
        /// The setter raises SelectionChanged; code in this class that must change the selection
        /// silently writes the selectedItems field instead.
        /// </summary>
        public ICollection<TEntity> SelectedItems
        {
            get { return selectedItems; }
            set
            {
                selectedItems = value;
                if (Changed != null)
                {
                    Changed(this, ModelChangedEventArgs.Create(SelectedItems, ChangeType.SelectionChanged));
                }
            }
        }

        /// <summary>
        /// Raises the same SelectionChanged type as SelectedItems, but the event carries a single
        /// entity rather than a collection.
        /// </summary>
        public TEntity FocusedItem
        {
            get { return focusedItem; }
            set
            {
                focusedItem = value;
                if (Changed != null)
                {
                    Changed(this, ModelChangedEventArgs.Create(FocusedItem, ChangeType.SelectionChanged));
                }
            }
        }

        public List<TEntity> UnfilteredItems { get { return unfilteredItems; } private set { unfilteredItems = value; } }

        /// <summary>
        /// Setting Items first stores the list, then synchronizes selection and focus, then clears
        /// them if the list is empty, then raises events; since synchronization also sets the
        /// SelectedItems and FocusedItem properties, one reload can raise SelectionChanged several
        /// times.
        /// </summary>
        public List<TEntity> Items
        {
            get { return filterableItems; }
            private set
            {
                filterableItems = value;
                // Must run after the field assignment because synchronization builds its key
                // lookup from Items.
                SynchronizeItemsAfterReload();

                // Clearing through the fields raises no event here; the three events below then
                // report the null selection and focus.
                if (filterableItems == null || filterableItems.Count == 0)
                {
                    selectedItems = null;
                    focusedItem = null;
                }

                if (Changed != null)
                {
                    Changed(this, ModelChangedEventArgs.Create(filterableItems, ChangeType.ListLoaded));
                    Changed(this, ModelChangedEventArgs.Create(SelectedItems, ChangeType.SelectionChanged));
                    Changed(this, ModelChangedEventArgs.Create(FocusedItem, ChangeType.SelectionChanged));
                }
            }
        }

        /// <summary>
        /// Replaces old selected and focused instances with the new list's instances that share
        /// their primary key, so handlers see the objects the list now holds.
        /// </summary>
        private void SynchronizeItemsAfterReload()
        {
            if (SelectedItems == null && FocusedItem == null)
            {
                return;
            }

            // ToDictionary throws ArgumentException if two entities in the new list share a
            // primary key.
            var newItemsWithCorrespondingKeys = Items.ToDictionary(e => e.GetPrimaryKey());
            if (SelectedItems != null)
            {
                // Null entries are dropped, so the resulting selection may be shorter than the old
                // one.
                var selectedItemsArray = SelectedItems.Where(si => si != null).ToArray();
                for (var index = 0; index < selectedItemsArray.Length; index++)
                {
                    var oldSelectedItem = selectedItemsArray[index];
                    var key = oldSelectedItem.GetPrimaryKey();
                    var correspondingNewItem = newItemsWithCorrespondingKeys.GetValueOrDefault(key);
                    // Example: old selection holds entities with keys A and B and the new list
                    // contains only A; slot 0 gets the new A instance and slot 1 keeps the old B
                    // instance.
                    if (correspondingNewItem != null)
                    {
                        selectedItemsArray[index] = correspondingNewItem;
                    }
                    else if (key is Guid)
                    {
                        // An unmatched entity whose Guid key equals Guid.Empty stays selected and
                        // is appended to both lists, so it remains visible after the reload.
                        var guidKey = key as Guid?;
                        if (guidKey.HasValue && guidKey.Equals(Guid.Empty))
                        {
                            selectedItemsArray[index] = oldSelectedItem;
                            if (!filterableItems.Contains(oldSelectedItem))
                            {
                                filterableItems.Add(oldSelectedItem);
                            }

                            // unfilteredItems may be the same list object as filterableItems, and
                            // the Contains check stops the entity from being added twice.
                            if (!unfilteredItems.Contains(oldSelectedItem))
                            {
                                unfilteredItems.Add(oldSelectedItem);
                            }
                        }
                    }
                }

                // Going through the property raises SelectionChanged with the rebuilt array.
                SelectedItems = selectedItemsArray;
            }

            if (FocusedItem != null)
            {
                // The focus is swapped only on a key match; otherwise the old instance stays
                // focused.
                var focusedKey = focusedItem.GetPrimaryKey();
                var focusedItemCorresponding = newItemsWithCorrespondingKeys.GetValueOrDefault(focusedKey);
                if (focusedItemCorresponding != null)
                {
                    FocusedItem = focusedItemCorresponding;
                }
            }
        }

        #endregion

        #region Load & Save & Delete & Filter

        /// <summary>
        /// Loads collection items.
        /// </summary>
        /// <param name="loadFunction">The function that will load the items.</param>
        public void LoadItems(Func<TAdapter, ICollection<TEntity>> loadFunction)
        {
            using (var scope = new DBScope())
            {
                try
                {
                    // The adapter receives the scope through its constructor, so its work is
                    // committed by scope.Complete below.
                    var adapter = Activator.CreateInstance(typeof(TAdapter), scope) as TAdapter;
                    if (adapter != null)
                    {
                        adapter.LoadWithRelation(AdapterRelationNames);
                        var loadedItems = loadFunction(adapter);
                        // Copying into a new list and assigning Items runs synchronization and
                        // raises events while unfilteredItems still holds the previous list.
                        Items = new List<TEntity>(loadedItems.ToList());

                        // Items and unfilteredItems now refer to one list, so later Add or Remove
                        // calls on Items also change the unfiltered list until Filter installs a
                        // copy.
                        unfilteredItems = Items;
                    }

                    // Reached only when loading succeeded; connection and execution failures are
                    // wrapped into ModelException with a resource message, and other exceptions
                    // pass through unchanged.
                    scope.Complete();
                }
                catch (ConnectionException ex)
                {
                    throw ExceptionFactory.Instance.CreateException<ModelException>(Resources.DatabaseConnectionFailed, ex);
                }
                catch (ExecutionException ex)
                {
                    throw ExceptionFactory.Instance.CreateException<ModelException>(Resources.CantLoadRecords, ex);
                }
            }
        }

        /// <summary>
        /// The copy keeps unfilteredItems separate from the filtered list.
        /// </summary>
        public void Filter(List<TEntity> filteredItems)
        {
            Items = new List<TEntity>(filteredItems);
        }

        public void ResetFilter()
        {
            // Restores the unfiltered list object itself, so Items and unfilteredItems are shared
            // again.
            Items = unfilteredItems;
        }

        /// <summary>
        /// Loads collection items.
        /// </summary>
        /// <param name="loadFunction">The function that will load the items.</param>
        public void LoadHistoryItems(Func<TAdapter, ICollection<TEntity>> loadFunction, params string[] relationsToLoad)
        {
            using (var scope = new DBScope())
            {
                try
                {
                    var adapter = Activator.CreateInstance(typeof(TAdapter), scope) as TAdapter;
                    if (adapter != null)
                    {
                        // Example: with relationsToLoad empty or null the condition is false and
                        // AdapterRelationNames is used instead.
                        adapter.LoadWithRelation(relationsToLoad?.Length > 0 ? relationsToLoad : AdapterRelationNames);
                        var loadedItems = loadFunction(adapter);
                        // Unlike LoadItems, unfilteredItems is not replaced, so ResetFilter
                        // returns to the last LoadItems result.
                        Items = new List<TEntity>(new List<TEntity>(loadedItems));
                    }

                    scope.Complete();
                }
                catch (ConnectionException ex)
                {
                    throw ExceptionFactory.Instance.CreateException<ModelException>(Resources.DatabaseConnectionFailed, ex);
                }
                catch (ExecutionException ex)
                {
                    throw ExceptionFactory.Instance.CreateException<ModelException>(Resources.CantLoadRecords, ex);
                }
            }
        }

        /// <summary>
        /// Selects and focuses the passed value, prepare the item for adding to the database.
        /// </summary>
        /// <param name="newItem">The item to set as focused</param>
        public void PrepareAddItem(TEntity newItem)
        {
            // When Items and filterableItems are the same list, the Contains check below finds the
            // item already added and skips a second add.
            Items.Add(newItem);
            if (!filterableItems.Contains(newItem))
            {
                filterableItems.Add(newItem);
            }
            if (!unfilteredItems.Contains(newItem))
            {
                unfilteredItems.Add(newItem);
            }
            // Selection and focus are set through the fields, so only one ItemAdded event is
            // raised, carrying the new item.
            selectedItems = new[] { newItem };
            focusedItem = newItem;
            if (Changed != null)
            {
                Changed(this, ModelChangedEventArgs.Create(focusedItem, ChangeType.ItemAdded));
            }
        }

        /// <summary>
        /// Cancels the addition of the currently selected item.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2200:RethrowToPreserveStackDetails")]
        public void CancelAddItem()
        {
            // SingleOrDefault throws InvalidOperationException when more than one item is
            // selected.
            var selectedItem = SelectedItems.SingleOrDefault();
            // Selection and focus are cleared only if the item is still in Items; no event is
            // raised on cancel.
            if (selectedItem != null && Items.Contains(selectedItem))
            {
                selectedItems = null;
                focusedItem = null;
                Items.Remove(selectedItem);
            }
            if (selectedItem != null && filterableItems.Contains(selectedItem))
            {
                filterableItems.Remove(selectedItem);
            }
            if (selectedItem != null && unfilteredItems.Contains(selectedItem))
            {
                unfilteredItems.Remove(selectedItem);
            }
        }

        /// <summary>
        /// Stores the focused item.
        /// </summary>
        public void Store()
        {
            // Store with no focused item does nothing; otherwise the store runs inside this outer
            // scope plus the scope DoInAdapter opens.
            if (FocusedItem == null)
            {
                return;
            }

            using (var scope = new DBScope())
            {
                Store(FocusedItem);
                scope.Complete();
            }
        }

        /// <summary>
        /// Stores the specified item.
        /// </summary>
        /// <param name="item">The item to store.</param>
        [SuppressMessage("Microsoft.Usage", "CA2200:RethrowToPreserveStackDetails")]
        public void Store(TEntity item)
        {
            try
            {
                // The adapter stores the item within its own scope; list updates and events follow
                // only if that call does not throw.
                DoInAdapter((TAdapter adapter, TEntity it) => adapter.Store(it), item);

                // Assigning a new empty list goes through the Items setter, which clears selection
                // and focus and raises ListLoaded and SelectionChanged.
                if (Items == null)
                {
                    Items = new List<TEntity>();
                }

                // Contains uses Equals. A miss raises ItemAdded; a hit raises ItemEdited.
                var isNew = !Items.Contains(item);
                if (isNew)
                {
                    Items.Add(item);
                }

                if (Changed != null)
                {
                    var changeType = isNew ? ChangeType.ItemAdded : ChangeType.ItemEdited;
                    Changed(this, ModelChangedEventArgs.Create(item, changeType));
                }
            }
            catch (ExecutionException ex)
            {
                // Only ExecutionException is wrapped; any other exception from the store
                // propagates as is.
                throw ExceptionFactory.Instance.CreateException<ModelException>(Resources.CantStoreRecord, ex);
            }
        }

        /// <summary>
        /// Deletes the selected items from the database
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2200:RethrowToPreserveStackDetails")]
        public void Delete()
        {
            if (SelectedItems == null)
            {
                return;
            }

            try
            {
                // All deletions share one outer scope; if any delete throws, Complete is skipped
                // and the lists below are left unchanged.
                using (var scope = new DBScope())
                {
                    foreach (var selectedItem in SelectedItems)
                    {
                        DoInAdapter((TAdapter adapter, TEntity item) => adapter.Delete(item), selectedItem);
                    }

                    scope.Complete();
                }

                // Items and the unfiltered list are updated here.
                foreach (var selectedItem in SelectedItems)
                {
                    // Lists are patched only after every delete succeeded.
                    if (Items.Contains(selectedItem))
                    {
                        Items.Remove(selectedItem);
                    }

                    // When unfilteredItems is the same list as Items, the item is already gone and
                    // Remove simply returns false.
                    if (unfilteredItems != null)
                    {
                        unfilteredItems.Remove(selectedItem);
                    }
                }

                selectedItems = null;
                focusedItem = null;

                if (Changed != null)
                {
                    // The event carries null because the selection was cleared just above.
                    Changed(this, ModelChangedEventArgs.Create(SelectedItems, ChangeType.SelectionChanged));
                }
            }
            catch (ExecutionException ex)
            {
                throw ExceptionFactory.Instance.CreateException<ModelException>(Resources.CantDeleteRecord, ex);
            }
        }

        /// <summary>
        /// Deletes the specified item from the database.
        /// </summary>
        /// <param name="entity">The item to delete.</param>
        [SuppressMessage("Microsoft.Usage", "CA2200:RethrowToPreserveStackDetails")]
        public void Delete(TEntity entity)
        {
            // A null entity returns at once, with no database call and no event.
            if (entity == null)
            {
                return;
            }

            try
            {
                using (var scope = new DBScope())
                {
                    DoInAdapter((TAdapter adapter, TEntity item) => adapter.Delete(item), entity);

                    scope.Complete();
                }

                if (Items != null && Items.Contains(entity))
                {
                    Items.Remove(entity);
                }

                if (unfilteredItems != null)
                {
                    unfilteredItems.Remove(entity);
                }

                // Selection and focus are cleared even when the deleted entity was not selected,
                // and no SelectionChanged event is raised for this.
                selectedItems = null;
                focusedItem = null;

                if (Changed != null)
                {
                    // The event carries entity.
                    Changed(this, ModelChangedEventArgs.Create(entity, ChangeType.ItemDeleted));
                }
            }
            catch (ExecutionException ex)
            {
                throw ExceptionFactory.Instance.CreateException<ModelException>(Resources.CantDeleteRecord, ex);
            }
        }

        /// <summary>
        /// Starts the passed lambda expression in an adapter.
        /// Passes a database scope to the adapter.
        /// </summary>
        /// <param name="action">The action to invoke on the adapter</param>
        /// <param name="item">The item to pass to the adapter function</param>
        public void DoInAdapter(Action<TAdapter, TEntity> action, TEntity item)
        {
            // Each call creates a fresh adapter bound to its own scope with AdapterRelationNames
            // applied; the scope completes only if the adapter was created and the action did not
            // throw.
            using (var scope = new DBScope())
            {
                var adapter = Activator.CreateInstance(typeof(TAdapter), scope) as TAdapter;
                if (adapter != null)
                {
                    adapter.LoadWithRelation(AdapterRelationNames);
                    action(adapter, item);
                    scope.Complete();
                }
            }
        }

        /// <summary>
        /// Refreshes the selected items.
        /// </summary>
        public void RefreshSelectedItems()
        {
            if (SelectedItems == null)
            {
                return;
            }

            using (var scope = new DBScope())
            {
                // Each entity is refreshed through a separate adapter and scope, all nested in the
                // outer scope.
                foreach (var selectedItem in SelectedItems)
                {
                    DoInAdapter((TAdapter adapter, TEntity item) => adapter.RefreshEntity(item), selectedItem);
                }

                scope.Complete();
            }

            if (Changed != null)
            {
                // Refreshed selected items are reported as ListLoaded, carrying only the selection
                // rather than the whole list.
                Changed(this, ModelChangedEventArgs.Create(SelectedItems, ChangeType.ListLoaded));
            }
        }

        #endregion

        #region Event

        /// <summary>
        /// Occurs when the model has been changed.
        /// </summary>
        private event EventHandler<ModelChangedEventArgs> Changed;

        #endregion

        #region Fields, private

        #region Properties

        /// <summary>
        /// Backing fields; writing them directly changes the model without raising Changed.
        /// </summary>
        private ICollection<TEntity> selectedItems;
        private TEntity focusedItem;
        private List<TEntity> filterableItems;
        private List<TEntity> unfilteredItems;

        #endregion

        #endregion
    }
}
