using QuareVel.DatabaseManagement;
using QuareVel.DataPersistence;
using QuareVel.Extensions;
using QuareVel.Logging;
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Data.Entity.Core.Objects;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Linq.Expressions;

namespace QuareVel.DpoaeThreshold.PersistenceLayer
{
    /// <summary>
    /// Defines the <see cref="DpoaeThresholdContext" /> class, which abstracts the data access to a data store containing DPOAE threshold test information.
    /// </summary>
    public class DpoaeThresholdContext : ObjectContext, IDpoaeThresholdContext
    {
        /// <summary>
        /// The logger used for this type.
        /// </summary> 
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PersistenceLayer);

        #region Properties
        /// <summary>
        /// Gets or sets the description of the object set containing DPOAE Threshold test information.
        /// </summary>
        /// <value>
        /// The dpoae threshold test informations.
        /// </value>
        public IObjectSet<DpoaeThresholdTestInformation> DpoaeThresholdTestInformation { get; private set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DpoaeThresholdContext" /> class.
        /// </summary>
        public DpoaeThresholdContext()
            : base(DatabaseProviderFactory.Instance.GetEntityFrameworkConnectionString(new EntityModelInformation("QuareVel.DpoaeThreshold.PersistenceLayer", "DpoaeThreshold.PersistenceLayer.DpoaeThresholdTestModel", "DpoaeThresholdEntities", "BRANODEX.Test")))
        {
            //// ensure disabled lazy loading (we will load dependant entities per default)
            ContextOptions.LazyLoadingEnabled = false;
            ////
            //// allow useage of the DynamicProxy created for every POCO class
            ContextOptions.ProxyCreationEnabled = true;

            // The object set is created after the context options are set, so every query through
            // it runs with lazy loading off and proxies on.
            this.DpoaeThresholdTestInformation = CreateObjectSet<DpoaeThresholdTestInformation>();
        }

        /// <summary>
        /// Validates all changed data before the IGenericUnitOfWork stores it to the persistence store.
        /// </summary>
        /// <param name="validationErrors">A string representation of all validation errors.</param>
        /// <returns>True in case of successful validation, otherwise false.</returns>
        public bool ValidateBeforeSave(out string validationErrors)
        {
            // This context validates nothing, so every save passes validation.
            validationErrors = string.Empty;

            return true;
        }

        /// <summary>
        /// Saves all tracked changes.
        /// </summary>
        /// <returns>
        /// An emtpy string when no error occured, an error message otherwise.
        /// </returns>
        /// <exception cref="System.Exception">Any exception occured while validating the IGenericUnitOfWork.</exception>
        public string Save()
        {
            try
            {
                string validationErrors;

                // Timestamps are stamped on every added or modified test record before validation,
                // so a failed validation still leaves them changed in memory.
                foreach (var testInformation in this.AddedAndModifiedEntities<DpoaeThresholdTestInformation>())
                {
                    ////ensure creation and modification date values
                    if (testInformation.Created == null || testInformation.Created == DateTime.MinValue)
                    {
                        testInformation.Created = DateTime.Now;
                    }

                    testInformation.Modified = DateTime.Now;
                }

                // A validation failure comes back as a message string, not an exception; callers
                // have to check for a non-empty result.
                if (this.ValidateBeforeSave(out validationErrors))
                {
                    this.SaveChanges();
                    return string.Empty;
                }
                else
                {
                    return string.Format("Test data not saved due to validation errors: {0}", validationErrors);
                }
            }
            catch (System.Exception exception)
            {
                // The exception is logged here and rethrown unchanged, so callers still see the
                // original failure.
                Logger.Error(exception, "Failure while storing test data for {0}.", this.GetType());
                throw;
            }
        }

        /// <summary>
        /// Returns a collection of all entities managed by the unit of work.
        /// </summary>
        /// <typeparam name="TEntity">Type of entity</typeparam>
        /// <returns>An observable collection of all managed entities.</returns>
        public ObservableCollection<TEntity> ManagedEntities<TEntity>() where TEntity : class
        {
            return this.AllManagedEntities<TEntity>();
        }

        /// <summary>
        /// Gets all entities of the given type stored in the persistence layer.
        /// </summary>
        /// <param name="navigationPropertyIncluder">Object determining which navigational properties should be included while querying the given type.</param>
        /// <typeparam name="TEntity">Type of entity</typeparam>
        /// <returns>All entities of the given type.</returns>
        /// <exception cref="System.NotImplementedException"><typeparamref name="TEntity" /> is a type that is not part of the model.</exception>
        public ObservableCollection<TEntity> Get<TEntity>(NavigationPropertyIncluder navigationPropertyIncluder) where TEntity : class
        {
            // Only DpoaeThresholdTestInformation is part of this model; any other entity type
            // throws NotImplementedException.
            if (typeof(TEntity) == typeof(DpoaeThresholdTestInformation))
            {
                // Entities already tracked by this context are passed in along with the query, so
                // the result can include in-memory entities as well as stored ones.
                return EntityFrameworkHelper.All<TEntity>(this.AllManagedEntities<TEntity>(), (IQueryable<TEntity>)this.DpoaeThresholdTestInformation, navigationPropertyIncluder);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Queries the persistence layer for entities matching the given filter.
        /// </summary>
        /// <param name="filter">The filter expression defining a condition to test each element for.</param>
        /// <param name="navigationPropertyIncluder">Object determining which navigational properties should be included while querying the given type.</param>
        /// <typeparam name="TEntity">Type of entity</typeparam>
        /// <returns>An observable collection of all entities fulfilling the filter expression.</returns>
        /// <exception cref="System.NotImplementedException"><typeparamref name="TEntity" /> is a type that is not part of the model.</exception>
        public ObservableCollection<TEntity> Query<TEntity>(Expression<Func<TEntity, bool>> filter, NavigationPropertyIncluder navigationPropertyIncluder) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(filter != null);

            ObservableCollection<TEntity> entities;
            // The same type gate as Get: this context answers queries only for
            // DpoaeThresholdTestInformation.
            if (typeof(TEntity) == typeof(DpoaeThresholdTestInformation))
            {
                entities = EntityFrameworkHelper.Query<TEntity>(this.AllManagedEntities<TEntity>(), (IQueryable<TEntity>)this.DpoaeThresholdTestInformation, filter, navigationPropertyIncluder);
            }
            else
            {
                throw new NotImplementedException();
            }
            return entities;
        }

        /// <summary>
        /// Adds the given entity to the persistence layer.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <typeparam name="TEntity">Type of entity</typeparam>
        public void Add<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            // Entities of other types are ignored without an error, unlike Get and Query, which
            // throw.
            if (entity is DpoaeThresholdTestInformation)
            {
                this.DpoaeThresholdTestInformation.AddObject(entity as DpoaeThresholdTestInformation);
            }
        }

        /// <summary>
        /// Deletes the given entity from the persistence layer.
        /// </summary>
        /// <param name="entity">The entity</param>
        /// <typeparam name="TEntity">Type of entity</typeparam>
        public void Delete<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            // Entities of other types are ignored without an error, unlike Get and Query, which
            // throw.
            if (entity is DpoaeThresholdTestInformation)
            {
                this.DpoaeThresholdTestInformation.DeleteObject(entity as DpoaeThresholdTestInformation);
            }
        }

        /// <summary>
        /// Refreshes the data of the given entity within persistence store and exchanges the contained navigational properties.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <typeparam name="TEntity">Type of entity</typeparam>
        /// <returns>The replacement for the given entity with current data from persistence store.</returns>
        public TEntity Refresh<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            // The returned instance may be a different object from the one passed in, so callers
            // must use the return value.
            TEntity refreshedEntity = this.RefreshData<TEntity>(entity);
            return refreshedEntity;
        }

        /// <summary>
        /// Refreshes the data of the given entity within persistence store.
        /// </summary>
        /// <typeparam name="TEntity">Type of entity</typeparam>
        public void Refresh<TEntity>() where TEntity : class
        {
            // The type argument is ignored; this always refreshes the
            // DpoaeThresholdTestInformation set.
            this.RefreshData<IObjectSet<DpoaeThresholdTestInformation>>(this.DpoaeThresholdTestInformation);
        }

        /// <summary>
        /// creates an instance of type <see cref="IDpoaeThresholdContext" /> as dependency inversion to the implementation
        /// </summary>
        /// <returns>returns an implementation of type <see cref="IDpoaeThresholdContext" /></returns>
        public static IDpoaeThresholdContext Create()
        {
            return new DpoaeThresholdContext();
        }

        /// <summary>
        /// Refreshes the given collection of entities with the given refresh mode.
        /// </summary>
        /// <param name="refreshMode">The refresh mode.</param>
        /// <param name="collection">The entity collection.</param>
        void IUnitOfWork.Refresh(RefreshMode refreshMode, IEnumerable collection)
        {
            // This is an explicit interface implementation that hands the call straight to the
            // ObjectContext refresh.
            base.Refresh(refreshMode, collection);
        }

        /// <summary>
        /// Refreshes the given entity with the given refresh mode.
        /// </summary>
        /// <param name="refreshMode">The refresh mode.</param>
        /// <param name="entity">The entity.</param>
        void IUnitOfWork.Refresh(RefreshMode refreshMode, object entity)
        {
            base.Refresh(refreshMode, entity);
        }
    }
}
