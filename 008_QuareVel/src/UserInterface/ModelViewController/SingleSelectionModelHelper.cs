/*
 * Keeps one list of entities loaded through an adapter and a single selected entity, and reports
 * changes to the one handler given at construction. Loading, storing, deleting and refreshing each
 * open a DBScope, create a TAdapter by passing that scope to its constructor, load the configured
 * relations and complete the scope on success. The load methods wrap connection and execution
 * failures in ModelException, while Store and Delete wrap only execution failures. Items can be
 * swapped for a filtered copy while UnfilteredItems keeps the list from the last LoadItems. Each
 * assignment to Items first re-points the selection to the reloaded entity with the same primary
 * key, then raises ListLoaded and SelectionChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QuareVel.DatabaseManagement;
using QuareVel.DatabaseManagement.Adapter;
using QuareVel.Exception;
using QuareVel.Extensions;
using QuareVel.Properties;

namespace QuareVel.UserInterface.ModelViewController
{
    public class SingleSelectionModelHelper<TEntity, TAdapter>
        where TEntity : class, new()
        where TAdapter : AdapterBase<TEntity>
    {
        #region Private variables

        /// <summary>
        /// Backing list of Items; after LoadItems it is the same list object as UnfilteredItems
        /// until Filter replaces it with a copy, and ResetFilter makes them share again.
        /// </summary>
        private List<TEntity> filterableItems;
        private TEntity selectedItem;
        /// <summary>
        /// Selection saved by PrepareAddItem; only RestoreItemSelection reads it, so it keeps its
        /// value from one PrepareAddItem call to the next.
        /// </summary>
        private TEntity oldCurrentItem;
        /// <summary>
        /// Holds only the handler passed to the constructor; if that handler is null, the null
        /// checks make every change silent.
        /// </summary>
        private event EventHandler<ModelChangedEventArgs> Changed;

        #endregion Private variables

        #region Public properties

        public string[] AdapterRelationNames { get; private set; }

        public TEntity SelectedItem
        {
            get { return selectedItem; }
            // Raises SelectionChanged on every assignment, even of the same value or null; methods
            // that must not announce a selection change write selectedItem directly.
            set
            {
                selectedItem = value;
                Changed?.Invoke(this, ModelChangedEventArgs.Create(SelectedItem, ChangeType.SelectionChanged));
            }
        }

        public List<TEntity> Items
        {
            get
            {
                return filterableItems;
            }
            private set
            {
                filterableItems = value;
                // Runs before the events so listeners see the selection already moved to the
                // reloaded entity; that re-selection raises its own SelectionChanged, so one
                // assignment can raise SelectionChanged, ListLoaded, SelectionChanged.
                SynchronizeAfterReload();
                if (Changed != null)
                {
                    Changed.Invoke(this, ModelChangedEventArgs.Create(filterableItems, ChangeType.ListLoaded));
                    Changed.Invoke(this, ModelChangedEventArgs.Create(SelectedItem, ChangeType.SelectionChanged));
                }
            }
        }

        public List<TEntity> UnfilteredItems { get; private set; }

        #endregion Public properties

        #region Public functions

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="modelChangedEventHandler">Eventhandler that should be used if models data has changed</param>
        /// <param name="relationsToInclude">database table relations which should by also adapted</param>
        public SingleSelectionModelHelper(EventHandler<ModelChangedEventArgs> modelChangedEventHandler, [System.ComponentModel.Localizable(false)] params string[] relationsToInclude)
        {
            // A call with no relation names leaves AdapterRelationNames as an empty array, which
            // each adapter then receives through LoadWithRelation.
            Changed = modelChangedEventHandler;
            AdapterRelationNames = relationsToInclude;
        }

        /// <summary>
        /// Searches in the reloaded items list and set the selected Item of the models to the corresponnding item in the list if still existing
        /// </summary>
        private void SynchronizeAfterReload()
        {
            // No item of the list is selected
            if (SelectedItem == null)
            {
                return;
            }

            // Build a dictionary for the items list to use the builtin speed of the dictionary search
            Dictionary<object, TEntity> allItems = Items.ToDictionary(e => EntityHelper.GetPrimaryKey(e));

            // get the primary key of the currently selected item because equality will not be recognized
            object selectedItemPrimaryKey = EntityHelper.GetPrimaryKey(SelectedItem);

            // get the same item from the current item prior to reloading items list
            TEntity sameSelectedItem = allItems.GetValueOrDefault(selectedItemPrimaryKey);

            // if the same item still exists in the refreshed items list, assign this corresponding new item to the selected item member
            if (sameSelectedItem != null)
            {
                // Assigning through the property raises SelectionChanged; when no entity has that
                // key, the old instance stays selected although it is no longer in Items.
                // ToDictionary throws ArgumentException if two items share a primary key.
                SelectedItem = sameSelectedItem;
            }
        }

        public void LoadItems(Func<TAdapter, ICollection<TEntity>> loadFunction)
        {
            using (var dbscope = new DBScope())
            {
                try
                {
                    // TAdapter needs a public constructor taking the DBScope; if the result is not
                    // a TAdapter, Items stays unchanged but the scope is still completed.
                    var adapter = Activator.CreateInstance(typeof(TAdapter), dbscope) as TAdapter;

                    if (adapter != null)
                    {
                        adapter.LoadWithRelation(AdapterRelationNames);
                        var itemList = loadFunction(adapter);
                        // Setting Items raises its events before UnfilteredItems is updated, so
                        // handlers still see the previous UnfilteredItems; afterwards both refer
                        // to the same list object.
                        Items = new List<TEntity>(itemList.ToList());
                        UnfilteredItems = Items;
                    }
                    dbscope.Complete();
                }
                catch (ConnectionException e)
                {
                    // Only these two exception types are wrapped; anything else leaves the using
                    // block without Complete and propagates unchanged.
                    throw ExceptionFactory.Instance.CreateException<ModelException>(Resources.DatabaseConnectionFailed, e);
                }
                catch (ExecutionException e)
                {
                    throw ExceptionFactory.Instance.CreateException<ModelException>(Resources.CantLoadRecords, e);
                }
            }
        }

        /// <summary>
        /// Items gets a copy of filteredItems, so later edits to the caller's list do not reach the
        /// model; the re-selection runs first, then clearing the selection raises another
        /// SelectionChanged with null.
        /// </summary>
        public void Filter(List<TEntity> filteredItems)
        {
            Items = new List<TEntity>(filteredItems);
            SelectedItem = null;
        }

        /// <summary>
        /// Items becomes the very UnfilteredItems list, not a copy, so Add and Remove through Items
        /// change UnfilteredItems too until the next Filter.
        /// </summary>
        public void ResetFilter()
        {
            Items = UnfilteredItems;
            SelectedItem = null;
        }

        public void LoadHistoryItems(Func<TAdapter, ICollection<TEntity>> loadFunction, params string[] relationsToLoad)
        {
            using (var dbscope = new DBScope())
            {
                try
                {
                    var adapter = Activator.CreateInstance(typeof(TAdapter), dbscope) as TAdapter;
                    if (adapter != null)
                    {
                        // A null or empty relationsToLoad falls back to AdapterRelationNames.
                        // UnfilteredItems is not updated here, so ResetFilter returns to the list
                        // from the last LoadItems.
                        adapter.LoadWithRelation(relationsToLoad?.Length > 0 ? relationsToLoad : AdapterRelationNames);
                        var itemList = loadFunction(adapter);
                        Items = new List<TEntity>(new List<TEntity>(itemList));
                    }

                    dbscope.Complete();
                }
                catch (ConnectionException e)
                {
                    throw ExceptionFactory.Instance.CreateException<ModelException>(Resources.DatabaseConnectionFailed, e);
                }
                catch (ExecutionException e)
                {
                    throw ExceptionFactory.Instance.CreateException<ModelException>(Resources.CantLoadRecords, e);
                }
            }
        }

        /// <summary>
        /// Stores the old current item and prepares the model for adding a item
        /// </summary>
        public void PrepareAddItem(TEntity newItem)
        {
            // Writes selectedItem directly, so only ItemAdded is raised, not SelectionChanged.
            // Items must already exist or Add throws; the item stays in memory only until Store
            // saves it or CancelAddItem removes it.
            oldCurrentItem = selectedItem;
            Items.Add(newItem);
            selectedItem = newItem;
            Changed?.Invoke(this, ModelChangedEventArgs.Create(SelectedItem, ChangeType.ItemAdded));
        }

        /// <summary>
        /// Removes the prepared item from list and restores the selected item
        /// </summary>
        public void CancelAddItem()
        {
            // The current selection is taken as the prepared item, so the selection must not have
            // changed since PrepareAddItem.
            TEntity prepared = SelectedItem;
            if (prepared != null && Items.Contains(prepared))
            {
                Items.Remove(prepared);
            }
            RestoreItemSelection();
            // If oldCurrentItem was not in Items, nothing was restored and the removed entity
            // would stay selected, so the selection is cleared instead.
            if (prepared != null && SelectedItem == prepared)
            {
                SelectedItem = null;
            }
        }

        /// <summary>
        /// Restores the selected item from stored value
        /// </summary>
        public void RestoreItemSelection()
        {
            // List.Contains is used, so a null oldCurrentItem restores nothing unless the list
            // holds a null element.
            if (Items.Contains(oldCurrentItem))
            {
                SelectedItem = oldCurrentItem;
            }
        }

        public void Store()
        {
            if (SelectedItem != null)
            {
                // Store(SelectedItem) opens its own DBScope inside DoInAdapter, so two scopes are
                // nested; the outer one is completed only if the inner work did not throw.
                using (DBScope scope = new DBScope())
                {
                    Store(SelectedItem);
                    scope.Complete();
                }
            }
        }

        public void Store(TEntity item)
        {
            try
            {
                DoInAdapter((adapter, it) => adapter.Store(it), item);
                if (Items == null)
                {
                    // Setting Items through the property raises ListLoaded and SelectionChanged
                    // for the empty list before the item event below.
                    Items = new List<TEntity>();
                }

                // Items.Contains uses the entity's Equals, and its result decides between
                // ItemAdded and ItemEdited.
                bool newItem = !Items.Contains(item);
                // An entity added with PrepareAddItem is already in Items, so storing it raises
                // ItemEdited rather than ItemAdded.
                if (newItem)
                {
                    Items.Add(item);
                }
                Changed?.Invoke(this, ModelChangedEventArgs.Create(item, newItem ? ChangeType.ItemAdded : ChangeType.ItemEdited));
            }
            catch (ExecutionException e)
            {
                // A ConnectionException is not caught here and propagates unwrapped.
                throw ExceptionFactory.Instance.CreateException<ModelException>(Resources.CantStoreRecord, e);
            }
        }

        public void Delete()
        {
            if (SelectedItem == null)
            {
                return;
            }

            try
            {
                using (DBScope scope = new DBScope())
                {
                    DoInAdapter((adapter, item) => adapter.Delete(item), SelectedItem);
                    scope.Complete();
                }
                // When UnfilteredItems and Items are the same list, as after LoadItems or
                // ResetFilter, one Remove is enough; a second would drop another equal element if
                // one existed.
                if (UnfilteredItems != null && !ReferenceEquals(UnfilteredItems, Items))
                {
                    UnfilteredItems.Remove(SelectedItem);
                }
                Items.Remove(SelectedItem);
                // The event carries the entity while it is still selected; the field is then
                // cleared without raising SelectionChanged.
                Changed?.Invoke(this, ModelChangedEventArgs.Create(selectedItem, ChangeType.ItemDeleted));
                selectedItem = null;
            }
            catch (ExecutionException e)
            {
                throw ExceptionFactory.Instance.CreateException<ModelException>(Resources.CantDeleteRecord, e);
            }
        }

        public void Delete(TEntity entity)
        {
            if (entity == null)
            {
                return;
            }

            try
            {
                using (DBScope scope = new DBScope())
                {
                    DoInAdapter((adapter, item) => adapter.Delete(item), entity);
                    scope.Complete();
                }

                // Unlike Delete(), this removes the entity from Items only; a separate
                // UnfilteredItems list keeps it.
                if (Items != null && Items.Contains(entity))
                {
                    Items.Remove(entity);
                }
                // The event carries entity. The selection is cleared only if entity was selected.
                Changed?.Invoke(this, ModelChangedEventArgs.Create(entity, ChangeType.ItemDeleted));
                if (Equals(selectedItem, entity))
                {
                    selectedItem = null;
                }
            }
            catch (ExecutionException e)
            {
                throw ExceptionFactory.Instance.CreateException<ModelException>(Resources.CantDeleteRecord, e);
            }
        }

        public void MarkItemAsDeleted()
        {
            if (SelectedItem == null)
            {
                return;
            }

            // Saves the selected entity rather than deleting its record; since it is in Items,
            // ItemEdited is raised before the ItemDeleted below. If Store throws, the entity stays
            // in the list.
            Store();

            Items.Remove(SelectedItem);
            Changed?.Invoke(this, ModelChangedEventArgs.Create(selectedItem, ChangeType.ItemDeleted));
            selectedItem = null;
        }

        public void MarkItemAsDeleted(TEntity entity)
        {
            if (entity == null)
            {
                return;
            }

            // If entity was not in Items, Store adds it and raises ItemAdded, and the next line
            // removes it again, so listeners see ItemAdded then ItemDeleted.
            Store(entity);
            Items.Remove(entity);
            Changed?.Invoke(this, ModelChangedEventArgs.Create(entity, ChangeType.ItemDeleted));
            if (Equals(selectedItem, entity))
            {
                selectedItem = null;
            }
        }

        public void DoInAdapter(Action<TAdapter, TEntity> action, TEntity item)
        {
            using (var dbScope = new DBScope())
            {
                // Each call builds a fresh adapter on its own scope; if the instance is not a
                // TAdapter, the action is skipped and the scope is disposed without Complete.
                if (Activator.CreateInstance(typeof(TAdapter), dbScope) is TAdapter adapter)
                {
                    adapter.LoadWithRelation(AdapterRelationNames);
                    action(adapter, item);
                    dbScope.Complete();
                }
            }
        }

        public void RefreshSelectedItems()
        {
            if (SelectedItem == null)
            {
                return;
            }
            using (var scope = new DBScope())
            {
                // RefreshEntity receives the selected instance and no new object is assigned, so
                // the following SelectionChanged carries that same object.
                DoInAdapter((adapter, item) => adapter.RefreshEntity(item), SelectedItem);
                scope.Complete();
            }
            Changed?.Invoke(this, ModelChangedEventArgs.Create(SelectedItem, ChangeType.SelectionChanged));
        }

        #endregion Public functions
    }
}
