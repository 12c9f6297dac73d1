/*
 * Provides the Entity Framework ObjectContext behind IResourceContext for ResourceTranslation
 * rows. The constructor gets its connection string from DatabaseProviderFactory and binds the
 * ResourceTranslations object set to this context. Add and Delete only stage changes in that set;
 * Save writes them with SaveChanges, logs any failure and rethrows it. Reads in Get and Query pass
 * the set as an IQueryable to the AllManagedEntities extensions, and the Refresh overloads reload
 * state from the store.
 */
using System;
using QuareVel.DataPersistence;
using System.Data.Entity.Core.Objects;
using QuareVel.DatabaseManagement;
using QuareVel.Extensions;
using QuareVel.Logging;

namespace QuareVel.ResourceManager.PersistenceLayer
{
    /// <summary>
    /// A context class using the EF 6.0 database first development appraoch.
    /// </summary>
    public class ResourceContext : ObjectContext, IResourceContext
    {
        /// <summary>
        /// One logger shared by all instances; Save uses it to record failures before rethrowing.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PersistenceLayer);

        public ResourceContext()
            : base(DatabaseProviderFactory.Instance.GetEntityFrameworkConnectionString(new EntityModelInformation("QuareVel.ResourceManager.PersistenceLayer", "ResourceManager.PersistenceLayer.ResourceEntities", "ResourceEntities", "BRANODEX.Core")))
        {
            // Created through CreateObjectSet so tracked changes belong to this context and are
            // written by its SaveChanges.
            this.ResourceTranslations = this.CreateObjectSet<ResourceTranslation>();
        }

        public IObjectSet<ResourceTranslation> ResourceTranslations { get; private set; }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <param name="validationErrors">A string containing the occured validation errors. If no error has occured, <see cref="String.Empty"/> will be returned.</param>
        public bool ValidateBeforeSave(out string validationErrors)
        {
            // Reports no errors and always succeeds, so Save always goes on to SaveChanges.
            validationErrors = string.Empty;
            return true;
        }

        /// <summary>
        /// Saves the changes to the database.
        /// </summary>
        /// <returns>
        /// If the changes can be saved successfully, then <see cref="String.Empty"/> will be returned.
        /// If not, the validation errors (in plain text) will be returned.
        /// </returns>
        public string Save()
        {
            try
            {
                string validationErrors;

                if (this.ValidateBeforeSave(out validationErrors))
                {
                    // Writes every change staged through Add and Delete since the last save.
                    this.SaveChanges();
                    return string.Empty;
                }
                return $"Test data not saved due to validation errors: {validationErrors}";
            }
            catch (System.Exception ex)
            {
                // Logs the concrete context type with the exception; the bare throw then keeps the
                // original stack trace for the caller.
                Logger.Error(ex, "Failure while storing test data for {0}.", GetType());
                throw;
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<TEntity> ManagedEntities<TEntity>() where TEntity : class
        {
            // Returns what the AllManagedEntities extension yields for TEntity, without a type
            // check here.
            return this.AllManagedEntities<TEntity>();
        }

        public System.Collections.ObjectModel.ObservableCollection<TEntity> Get<TEntity>(NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
        {
            if (typeof(TEntity) == typeof(ResourceTranslation))
            {
                // The object set is also an IQueryable, so the cast passes the live set to the All
                // extension together with the optional navigation includer.
                return this.AllManagedEntities<TEntity>().All(this.ResourceTranslations as System.Linq.IQueryable<TEntity>, navigationPropertyIncluder);
            }
            throw new NotImplementedException();
        }

        public System.Collections.ObjectModel.ObservableCollection<TEntity> Query<TEntity>(System.Linq.Expressions.Expression<Func<TEntity, bool>> filter, NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
        {
            // The filter is required; a null one fails the contract with ArgumentNullException.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(filter != null);

            System.Collections.ObjectModel.ObservableCollection<TEntity> result;

            if (typeof(TEntity) == typeof(ResourceTranslation))
            {
                // Applies the filter through the Query extension on the object set, so only
                // matching ResourceTranslation rows are returned.
                result = this.AllManagedEntities<TEntity>().Query(this.ResourceTranslations as System.Linq.IQueryable<TEntity>, filter, navigationPropertyIncluder);
            }
            else
            {
                throw new NotImplementedException();
            }
            return result;
        }

        public void Add<TEntity>(TEntity entity) where TEntity : class
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(entity != null);

            if (entity is ResourceTranslation)
            {
                // Only stages the insert; nothing reaches the database until Save. Entities of
                // other types are ignored.
                this.ResourceTranslations.AddObject(entity as ResourceTranslation);
            }
        }

        public void Delete<TEntity>(TEntity entity) where TEntity : class
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(entity != null);

            if (entity is ResourceTranslation)
            {
                // Marks the entity for deletion, applied on the next Save; other entity types are
                // ignored.
                this.ResourceTranslations.DeleteObject(entity as ResourceTranslation);
            }
        }

        public TEntity Refresh<TEntity>(TEntity entity) where TEntity : class
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(entity != null);

            // Delegates to the RefreshData extension and returns its result to the caller.
            return this.RefreshData(entity);
        }

        public void Refresh<TEntity>() where TEntity : class
        {
            // Refreshes the ResourceTranslations set whatever TEntity is, as it is the only set
            // this context exposes.
            this.RefreshData(this.ResourceTranslations);
        }

        /// <summary>
        /// Explicit implementation, so this contract check runs only for calls made through
        /// IUnitOfWork; calls on a ResourceContext variable go straight to the public
        /// ObjectContext.Refresh.
        /// </summary>
        void IUnitOfWork.Refresh(RefreshMode refreshMode, System.Collections.IEnumerable collection)
        {
            System.Diagnostics.Contracts.Contract.Requires<System.Exception>(collection != null);

            // RefreshMode decides whether store values (StoreWins) or local changes (ClientWins)
            // are kept for each entity in the collection.
            base.Refresh(refreshMode, collection);
        }

        void IUnitOfWork.Refresh(RefreshMode refreshMode, object entity)
        {
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(entity != null);

            // Reloads one tracked entity from the store using the given RefreshMode.
            base.Refresh(refreshMode, entity);
        }

        /// <summary>
        /// Create a <see cref="ResourceContext"/> to work on.
        /// </summary>
        /// <returns>A ready to use <see cref="ResourceContext"/>.</returns>
        public static IResourceContext Create()
        {
            // Each call opens a new context with its own connection string and change tracking.
            return new ResourceContext();
        }
    }
}
