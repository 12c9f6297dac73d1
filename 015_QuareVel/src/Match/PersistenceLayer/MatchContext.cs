namespace QuareVel.Match.PersistenceLayer
{
    using System;
    using System.Collections.ObjectModel;
    using System.Data.Entity.Core.Objects;
    using System.Linq;
    using System.Linq.Expressions;
    using DataPersistence;
    using DatabaseManagement;
    using Extensions;
    using Logging;

    /// <summary>
    /// Entity context of the "Match the image" test data.
    /// </summary>
    public class MatchContext : ObjectContext, IMatchContext
    {
        /// <summary>
        /// The logger
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PersistenceLayer);

        /// <summary>
        /// Initializes a new instance of the <see cref="MatchContext"/> class.
        /// </summary>
        public MatchContext() :
            base(DatabaseProviderFactory.Instance.GetEntityFrameworkConnectionString(
                new EntityModelInformation("QuareVel.Match.PersistenceLayer", "Match.PersistenceLayer.MatchTestModel", "MatchEntities", "BRANODEX.Test")))
        {
            // Related data is never fetched implicitly; navigation properties must be requested
            // through a NavigationPropertyIncluder.
            this.ContextOptions.LazyLoadingEnabled = false;

            // force using proxies
            this.ContextOptions.ProxyCreationEnabled = true;

            // The object set is created after the options are set so it uses proxy creation.
            this.MatchTestInformation = this.CreateObjectSet<MatchTestInformation>();
        }

        /// <summary>
        /// Gets or sets the test information.
        /// </summary>
        /// <value>The test information.</value>
        public IObjectSet<MatchTestInformation> MatchTestInformation { get; set; }

        /// <summary>
        /// Validates before save.
        /// </summary>
        /// <param name="validationErrors">The validation errors.</param>
        /// <returns></returns>
        public bool ValidateBeforeSave(out string validationErrors)
        {
            // No checks are made here, so Save always goes on to SaveChanges.
            validationErrors = string.Empty;
            return true;
        }

        /// <summary>
        /// Saves .
        /// </summary>
        /// <returns>Empty string or error message.</returns>
        public string Save()
        {
            try
            {
                foreach (var item in this.AddedAndModifiedEntities<MatchTestInformation>())
                {
                    // Created is set only once, for entities that have no real creation time yet,
                    // so later saves keep the first value.
                    if (item.Created == null || item.Created == DateTime.MinValue)
                    {
                        item.Created = DateTime.Now;
                    }

                    // Modified is updated on every save of an added or changed entity, using local
                    // time.
                    item.Modified = DateTime.Now;
                }

                string error;
                if (this.ValidateBeforeSave(out error))
                {
                    this.SaveChanges();
                    return string.Empty;
                }

                return string.Format(
                    "Test data not saved due to validation errors: {0}",
                    error);
            }
            catch (Exception exception)
            {
                // Failures are logged with the context type and then rethrown so the caller still
                // sees the exception.
                Logger.Error(
                    exception,
                    "Failure while storing test data for {0}.",
                    this.GetType());

                throw;
            }
        }

        /// <summary>
        /// Manageds the entities.
        /// </summary>
        /// <typeparam name="TEntity">The type of the entity.</typeparam>
        /// <returns></returns>
        public ObservableCollection<TEntity> ManagedEntities<TEntity>() where TEntity : class
        {
            return this.AllManagedEntities<TEntity>();
        }

        /// <summary>
        /// Gets the specified navigation property includer.
        /// </summary>
        /// <typeparam name="TEntity">The type of the entity.</typeparam>
        /// <param name="navigationPropertyIncluder">The navigation property includer.</param>
        /// <returns></returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public ObservableCollection<TEntity> Get<TEntity>(NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
        {
            if (typeof(TEntity) == typeof(MatchTestInformation))
            {
                // Only MatchTestInformation is served by this context; any other entity type
                // throws.
                return EntityFrameworkHelper.All(this.AllManagedEntities<TEntity>(), (IQueryable<TEntity>)this.MatchTestInformation, navigationPropertyIncluder);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Queries the specified filter.
        /// </summary>
        /// <typeparam name="TEntity">The type of the entity.</typeparam>
        /// <param name="filter">The filter.</param>
        /// <param name="navigationPropertyIncluder">The navigation property includer.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">filter</exception>
        /// <exception cref="System.NotImplementedException"></exception>
        public ObservableCollection<TEntity> Query<TEntity>(Expression<Func<TEntity, bool>> filter, NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
        {
            if (filter == null)
            {
                throw new ArgumentNullException("filter");
            }

            if (typeof(TEntity) == typeof(MatchTestInformation))
            {
                // Both the tracked entities and the store query are passed in, so the filter
                // applies to entities already in memory as well as to the database.
                return EntityFrameworkHelper.Query(this.AllManagedEntities<TEntity>(), (IQueryable<TEntity>)this.MatchTestInformation, filter, navigationPropertyIncluder);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Adds the specified entity.
        /// </summary>
        /// <typeparam name="TEntity">The type of the entity.</typeparam>
        /// <param name="entity">The entity.</param>
        /// <exception cref="System.ArgumentNullException">entity</exception>
        public void Add<TEntity>(TEntity entity) where TEntity : class
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            // Entities of other types are ignored silently here and in Delete, unlike Get and
            // Query, which throw.
            if (entity is MatchTestInformation)
            {
                this.MatchTestInformation.AddObject(entity as MatchTestInformation);
            }
        }

        /// <summary>
        /// Deletes the specified entity.
        /// </summary>
        /// <typeparam name="TEntity">The type of the entity.</typeparam>
        /// <param name="entity">The entity.</param>
        /// <exception cref="System.ArgumentNullException">entity</exception>
        public void Delete<TEntity>(TEntity entity) where TEntity : class
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            if (entity is MatchTestInformation)
            {
                this.MatchTestInformation.DeleteObject(entity as MatchTestInformation);
            }
        }

        /// <summary>
        /// Refreshes the specified given entity from the database.
        /// </summary>
        /// <typeparam name="TEntity">The type of the entity.</typeparam>
        /// <param name="entity">the entity</param>
        /// <returns>The entity.</returns>
        public TEntity Refresh<TEntity>(TEntity entity) where TEntity : class
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            // The entity returned may be a different instance from the one passed in, so callers
            // should use the return value.
            var refreshedEntity = this.RefreshData(entity);
            return refreshedEntity;
        }

        /// <summary>
        /// Refreshes all data of given type.
        /// </summary>
        /// <typeparam name="TEntity">The type of the entity.</typeparam>
        public void Refresh<TEntity>() where TEntity : class
        {
            // refresh all updated entities
            this.RefreshData(this.MatchTestInformation);
        }

        /// <summary>
        /// Create DbContext
        /// </summary>
        /// <returns>the context</returns>
        public static IMatchContext Create()
        {
            return new MatchContext();
        }

        #region IUnitOfWork Members

        /// <summary>
        /// Refreshes all entities from the given collection.
        /// </summary>
        /// <param name="refreshMode">This enumeration provides the choice of ClientWins or StoreWins.</param>
        /// <param name="collection">The collection of entities.</param>
        void IUnitOfWork.Refresh(RefreshMode refreshMode, System.Collections.IEnumerable collection)
        {
            // A null collection is rejected before the base refresh, with a general exception
            // rather than ArgumentNullException.
            if (collection == null)
                throw new Exception("entityCollection != null");

            base.Refresh(refreshMode, collection);
        }

        /// <summary>
        /// Refreshes the specified entity from the database.
        /// </summary>
        /// <param name="refreshMode">The refresh mode.</param>
        /// <param name="entity">The entity.</param>
        void IUnitOfWork.Refresh(RefreshMode refreshMode, object entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            base.Refresh(refreshMode, entity);
        }
        #endregion
    }
}
