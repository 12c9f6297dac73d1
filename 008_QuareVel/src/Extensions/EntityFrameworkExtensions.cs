using System.Data.Entity.Core.Objects;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using System.Linq.Expressions;
using QuareVel.DataPersistence;
using QuareVel.Logging;
using System.Diagnostics.Contracts;

namespace QuareVel.Extensions
{
    /// <summary>
    /// EF extension methods.
    /// </summary>
    public static class EntityFrameworkExtensions
    {
        #region Methods

        /// <summary>Specifies the related objects to include in the query results.</summary>
        /// <returns>A new <see cref="T:System.Data.Entity.Core.Objects.ObjectQuery`1" /> with the defined query path.</returns>
        /// <param name="source">The source query. The source must be of type <see cref="T:System.Data.Entity.Core.Objects.ObjectQuery`1" />.</param>
        /// <param name="path">A string that specifies the path of related objects to include in the query results. Use a forward slash to specify paths to lower levels.</param>
        /// <typeparam name="TSource">The type of object in the source sequence.</typeparam>
        public static IQueryable<TSource> Include<TSource>(this IQueryable<TSource> source,
            [Localizable(false)] string path)
        {
            // Only an ObjectQuery supports string-path includes; any other IQueryable is returned
            // unchanged, so the include is silently skipped.
            var objectQuery = source as ObjectQuery<TSource>;
            return objectQuery != null ? objectQuery.Include(path) : source;
        }

        /// <summary>
        /// Writes an SQL statement into the trace log.
        /// </summary>
        /// <typeparam name="TSource">Type of data source.</typeparam>
        /// <param name="source">Data source.</param>
        /// <param name="traceLog">Trace log.</param>
        /// <returns>Same source as received in the parameter list.</returns>
        public static IQueryable<TSource> LogSql<TSource>(this IQueryable<TSource> source, ILogger traceLog)
        {
            // Tracing must never break the query pipeline, so every failure is logged and the
            // source still comes back.
            try
            {
                var objectQuery = source as ObjectQuery<TSource>;
                // ToTraceString is only called when debug output is enabled, so the SQL is not
                // generated otherwise.
                if ((objectQuery != null)
                    && (traceLog != null) && (traceLog.IsDebugEnabled))
                {
                    var traceString = objectQuery.ToTraceString();
                    traceLog.Debug(String.Format("SQL trace: {0}", traceString));
                }
            }
            catch (System.Exception ex)
            {
                // With no logger, a tracing failure is swallowed without any trace.
                if (traceLog != null)
                    traceLog.Error(ex, "Failure while tracing SQL.");
            }

            // Returns the same instance unchanged, so this call can sit in the middle of a query
            // chain.
            return source;
        }

        /// <summary>
        /// Saves current <code>ObjectContextOptions</code>.
        /// </summary>
        /// <param name="options">Options to save.</param>
        /// <returns>Persisted options.</returns>
        public static ObjectContextOptionsBackup Save(this ObjectContextOptions options)
        {
            // The backup captures the option values at this moment; changes made to options
            // afterwards are not in it.
            Contract.Requires<ArgumentNullException>(options != null);

            return new ObjectContextOptionsBackup(options);
        }

        /// <summary>
        /// Restore persisted options.
        /// </summary>
        /// <param name="optionsBackup">Options to restore.</param>
        /// <param name="options">Restored options.</param>
        public static void Restore(this ObjectContextOptionsBackup optionsBackup, ref ObjectContextOptions options)
        {
            Contract.Requires<ArgumentNullException>(optionsBackup != null);
            // Values are written into the existing options instance, so the ref parameter is never
            // reassigned.
            Contract.Requires<ArgumentNullException>(options != null);

            optionsBackup.Restore(options);
        }

        /// <summary>
        /// Retrieves all <see cref="ObjectStateEntry"/> instances for a given <paramref name="entityState"/>.
        /// </summary>
        /// <param name="osm"><see cref="ObjectStateManager"/> containing <see cref="ObjectStateEntry"/> instances to use.</param>
        /// <param name="entityState"><see cref="EntityState"/> to select <see cref="ObjectStateEntry"/> instances for.</param>
        /// <returns>Enumerable list of <see cref="ObjectStateEntry"/> instances.</returns>
        public static IEnumerable<ObjectStateEntry> GetObjectStateEntries(this ObjectStateManager osm,
            EntityState entityState)
        {
            Contract.Requires<ArgumentNullException>(osm != null);

            // The EntityState flags may be combined to select several states at once.
            return osm.GetObjectStateEntries(entityState);
        }

        /// <summary>
        /// Retrieves all <see cref="ObjectStateEntry"/> instances of a specified type <typeparamref name="TEntity"/> for a given <paramref name="entityState"/>.
        /// </summary>
        /// <typeparam name="TEntity">Entity type for which <see cref="ObjectStateEntry"/> instances should be selected.</typeparam>
        /// <param name="osm"><see cref="ObjectStateManager"/> containing <see cref="ObjectStateEntry"/> instances to use.</param>
        /// <param name="entityState"><see cref="EntityState"/> to select <see cref="ObjectStateEntry"/> instances for.</param>
        /// <returns>Enumerable list of <see cref="ObjectStateEntry"/> instances.</returns>
        public static IEnumerable<ObjectStateEntry> GetObjectStateEntries<TEntity>(this ObjectStateManager osm,
            EntityState entityState)
        {
            Contract.Requires<ArgumentNullException>(osm != null);

            // Materialised with ToList, so later state changes do not alter the returned list.
            // Entries whose Entity is null are excluded by the type test.
            var objectStateEntries =
                osm.GetObjectStateEntries(entityState).Where(entry => (entry.Entity is TEntity)).ToList();

            return objectStateEntries;
        }

        /// <summary>
        /// Retrieves all entities for a given generic type. Include changed, added and removed entities.
        /// </summary>
        /// <typeparam name="TEntity">Entity type.</typeparam>
        /// <param name="context">Object context.</param>
        /// <returns>Enumerable list of entities.</returns>
        public static ObservableCollection<TEntity> AllManagedEntities<TEntity>(this ObjectContext context)
        {
            Contract.Requires<ArgumentNullException>(context != null);

            // Unchanged is included as well, so this covers every tracked entity of the type,
            // deleted ones among them. It is a snapshot that does not follow the context.
            var list = new ObservableCollection<TEntity>(
                context.ObjectStateManager.GetObjectStateEntries<TEntity>(EntityState.Added |
                                                                          EntityState.Deleted | EntityState.Modified |
                                                                          EntityState.Unchanged)
                    .Select(entry => (TEntity)entry.Entity));

            return list;
        }

        /// <summary>
        /// Retrieves all entities for a given generic type and entity set. Include changed, added and removed entities.
        /// </summary>
        /// <typeparam name="TEntity">Entity type.</typeparam>
        /// <param name="context">Object context.</param>
        /// <param name="entityAccessor">Entity accessor.</param>
        /// <returns>Enumerable list of entities.</returns>
        public static ObservableCollection<TEntity> AllManagedEntities<TEntity>(this ObjectContext context,
            MemberExpression entityAccessor)
            where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(context != null);

            ObservableCollection<TEntity> result;
            // With an accessor, the result comes from the resolved object set rather than from the
            // state manager; enumerating it can run a query against the store.
            if (entityAccessor != null)
            {
                var resultObject = EntityFrameworkHelper.GetMemberObject(context, entityAccessor);
                // If the resolved member is not an IObjectSet<TEntity>, the result is an empty
                // collection instead of an exception.
                result = resultObject is IObjectSet<TEntity>
                    ? new ObservableCollection<TEntity>(resultObject as IObjectSet<TEntity>)
                    : new ObservableCollection<TEntity>();
            }
            else
            {
                result = new ObservableCollection<TEntity>(
                    context.ObjectStateManager.GetObjectStateEntries<TEntity>(EntityState.Added |
                                                                              EntityState.Deleted |
                                                                              EntityState.Modified |
                                                                              EntityState.Unchanged)
                        .Select(entry => (TEntity)entry.Entity));

            }

            return result;
        }

        /// <summary>
        /// Retrieves all added and modified entities for a given generic type.
        /// </summary>
        /// <typeparam name="TEntity">Entity type.</typeparam>
        /// <param name="context">Object context.</param>
        /// <returns>Enumerable list of entities.</returns>
        public static IEnumerable<TEntity> AddedAndModifiedEntities<TEntity>(this ObjectContext context)
        {
            Contract.Requires<ArgumentNullException>(context != null);

            // Deferred: the Select is evaluated on enumeration over the list captured here, not
            // over later states.
            var list =
                context.ObjectStateManager.GetObjectStateEntries<TEntity>(EntityState.Added | EntityState.Modified)
                    .Select(entry => (TEntity)entry.Entity);

            return list;
        }

        /// <summary>
        /// Retrieves all modified entities for a given generic type.
        /// </summary>
        /// <typeparam name="TEntity">Entity type.</typeparam>
        /// <param name="context">Object context.</param>
        /// <returns>Enumerable list of entities.</returns>
        public static IEnumerable<TEntity> ModifiedEntities<TEntity>(this ObjectContext context)
        {
            Contract.Requires<ArgumentNullException>(context != null);

            var list = context.ObjectStateManager.GetObjectStateEntries<TEntity>(EntityState.Modified)
                .Select(entry => (TEntity)entry.Entity);

            return list;
        }

        /// <summary>
        /// Retrieves all changed entities for a given generic type.
        /// </summary>
        /// <typeparam name="TEntity">Entity type.</typeparam>
        /// <param name="context">Object context.</param>
        /// <returns>Enumerable list of entities.</returns>
        public static IEnumerable<TEntity> ChangedEntities<TEntity>(this ObjectContext context)
        {
            Contract.Requires<ArgumentNullException>(context != null);

            // Selects the same states as AddedAndModifiedEntities; Deleted entries are not counted
            // as changed.
            var list =
                context.ObjectStateManager.GetObjectStateEntries<TEntity>(EntityState.Modified | EntityState.Added)
                    .Select(entry => (TEntity)entry.Entity);

            return list;
        }

        /// <summary>
        /// Retrieves all added entities for a given generic type.
        /// </summary>
        /// <typeparam name="TEntity">Entity type.</typeparam>
        /// <param name="context">Object context.</param>
        /// <returns>Enumerable list of entities.</returns>
        public static IEnumerable<TEntity> AddedEntities<TEntity>(this ObjectContext context)
        {
            Contract.Requires<ArgumentNullException>(context != null);

            var list = context.ObjectStateManager.GetObjectStateEntries<TEntity>(EntityState.Added)
                .Select(entry => (TEntity)entry.Entity);

            return list;
        }

        /// <summary>
        /// Retrieves all deleted entities for a given generic type.
        /// </summary>
        /// <typeparam name="TEntity">Entity type.</typeparam>
        /// <param name="context">Object context.</param>
        /// <returns>Enumerable list of entities.</returns>
        public static IEnumerable<TEntity> DeletedEntities<TEntity>(this ObjectContext context)
        {
            Contract.Requires<ArgumentNullException>(context != null);

            var list = context.ObjectStateManager.GetObjectStateEntries<TEntity>(EntityState.Deleted)
                .Select(entry => (TEntity)entry.Entity);

            return list;
        }

        /// <summary>
        /// Refreshes an entity with fresh data from the underlying store.
        /// </summary>
        /// <typeparam name="TEntity">Entity type.</typeparam>
        /// <param name="context">Object context.</param>
        /// <param name="entity">Entity to refresh.</param>
        /// <returns>Refreshed entity.</returns>
        /// <remarks>This will override client-side changes!</remarks>
        public static TEntity RefreshData<TEntity>(this ObjectContext context, TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(context != null);
            Contract.Requires<ArgumentNullException>(entity != null);

            // StoreWins overwrites local property changes with database values, so pending edits
            // to this entity are lost.
            context.Refresh(RefreshMode.StoreWins, entity);
            return entity;
        }

        /// <summary>
        /// Refreshes an entity collection with fresh data from the underlying store.
        /// </summary>
        /// <typeparam name="TEntity">Entity type.</typeparam>
        /// <param name="context">Object context.</param>
        /// <param name="entities">Entities to refresh.</param>
        /// <returns>Enumerable list of refreshed entities.</returns>
        /// <remarks>This will override client-side changes!</remarks>
        public static IEnumerable<TEntity> RefreshData<TEntity>(this ObjectContext context, IEnumerable<TEntity> entities)
            where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(context != null);
            Contract.Requires<ArgumentNullException>(entities != null);

            // Refreshes every entity in the sequence in a single call; the caller's sequence is
            // returned as it is.
            context.Refresh(RefreshMode.StoreWins, entities);
            return entities;
        }

        /// <summary>
        /// Refreshes an entity collection with fresh data from the underlying store.
        /// </summary>
        /// <param name="context">Object context.</param>
        /// <param name="optimisticConcurrencyException">Exception to be handled.</param>
        public static void RefreshConcurrentEntities(this ObjectContext context, OptimisticConcurrencyException optimisticConcurrencyException)
        {
            // No null check on the exception itself, so a null exception throws here.
            var conflictingChanges = optimisticConcurrencyException.StateEntries;
            if ((conflictingChanges != null) && conflictingChanges.Any())
            {
                foreach (var entry in conflictingChanges)
                {
                    // Entries without an entity are skipped; each conflicting entity takes the
                    // store values, which discards the local changes that conflicted.
                    if ((entry != null) && (entry.Entity != null))
                    {
                        context.Refresh(RefreshMode.StoreWins, entry.Entity);
                    }
                }
            }
        }

        /// <summary>
        /// Get entity set from entity.
        /// </summary>
        /// <param name="context">Entity context.</param>
        /// <param name="entity">Entity.</param>
        /// <returns>Entity set from entity.</returns>
        public static EntitySetBase GetEntitySet(this ObjectContext context, object entity)
        {
            Contract.Requires<ArgumentNullException>(context != null);
            Contract.Requires<ArgumentNullException>(entity != null);

            EntitySetBase result = null;
            // Searches only the conceptual model of the default container.
            var container = context.MetadataWorkspace.GetEntityContainer(context.DefaultContainerName, DataSpace.CSpace);
            // Resolves a proxy type to the mapped entity type; a plain entity type is used as it
            // is.
            var entityType = ObjectContext.GetObjectType(entity.GetType());
            if (entityType != null)
            {
                // Single throws unless exactly one entity set has that element type name, both for
                // no match and for several.
                result = container.BaseEntitySets.Single(es => es.ElementType.Name == (entityType.Name));
            }

            return result;
        }

        #endregion
    }
}
