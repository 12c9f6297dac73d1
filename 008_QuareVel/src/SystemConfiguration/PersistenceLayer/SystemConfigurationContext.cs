/*
 * Entity Framework object context for the SystemConfiguration entries, implementing the same
 * context interface as the in-memory variant. Its connection string comes from the database
 * provider factory for the described entity model. Get and Query pass both the entities tracked by
 * the context and the object set to the helper. Save gives new entries an ID before writing, and
 * it logs and then rethrows any failure.
 */
namespace QuareVel.SystemConfiguration.PersistenceLayer
{
    using System;
    using System.Collections.ObjectModel;
    using System.Data.Entity.Core.Objects;
    using System.Linq;
    using System.Linq.Expressions;

    using QuareVel.DatabaseManagement;
    using QuareVel.DataPersistence;
    using QuareVel.Extensions;
    using QuareVel.Logging;

    public class SystemConfigurationContext : ObjectContext, ISystemConfigurationContext
    {
        #region Static Fields

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PersistenceLayer);

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The provider factory builds the connection string from the entity model information.
        /// </summary>
        public SystemConfigurationContext()
            : base(DatabaseProviderFactory.Instance.GetEntityFrameworkConnectionString(new EntityModelInformation("QuareVel.SystemConfiguration.PersistenceLayer", "SystemConfiguration.PersistenceLayer.SystemConfigurationModel", "SystemConfigurationEntities", "BRANODEX.Core")))
        {
            // Lazy loading and proxy creation let navigation properties load on first access
            // through generated proxies.
            this.ContextOptions.LazyLoadingEnabled = true;
            this.ContextOptions.ProxyCreationEnabled = true;

            this.SystemConfigurationEntries = this.CreateObjectSet<SystemConfigurationEntry>();
        }

        #endregion

        #region ISystemConfigurationContext Members

        public IObjectSet<SystemConfigurationEntry> SystemConfigurationEntries { get; private set; }

        #endregion

        #region IUnitOfWork Members

        public bool ValidateBeforeSave(out string validationErrors)
        {
            validationErrors = string.Empty;
            return true;
        }

        public string Save()
        {
            try
            {
                // Entries still holding Guid.Empty get a new Guid before SaveChanges, so callers
                // may add entries without setting Id; existing IDs are kept.
                foreach (var entity in this.AddedAndModifiedEntities<SystemConfigurationEntry>())
                {
                    if (entity.Id == System.Guid.Empty)
                    {
                        entity.Id = System.Guid.NewGuid();
                    }
                }

                string validationErrors;
                // Success returns the empty string; a validation failure returns a message instead
                // of throwing.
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
            catch (Exception exception)
            {
                // The exception is logged with the context type and rethrown with its original
                // stack trace.
                Logger.Error(exception, "Failure while storing data for {0}.", this.GetType());
                throw;
            }
        }

        public ObservableCollection<TEntity> ManagedEntities<TEntity>() where TEntity : class
        {
            return this.AllManagedEntities<TEntity>();
        }

        public ObservableCollection<TEntity> Get<TEntity>(NavigationPropertyIncluder navigationPropertyIncluder = null)
            where TEntity : class
        {
            if (typeof(TEntity) == typeof(SystemConfigurationEntry))
            {
                // Both the tracked entries and the object set go to the helper; any type other
                // than SystemConfigurationEntry throws NotImplementedException.
                return EntityFrameworkHelper.All<TEntity>(this.AllManagedEntities<TEntity>(), (IQueryable<TEntity>)this.SystemConfigurationEntries, navigationPropertyIncluder);
            }

            throw new NotImplementedException();
        }

        public ObservableCollection<TEntity> Query<TEntity>(Expression<Func<TEntity, bool>> filter, NavigationPropertyIncluder navigationPropertyIncluder = null)
            where TEntity : class
        {
            // A filter is required, and as in Get, only SystemConfigurationEntry is supported.
            this.Require(filter != null, "filter != null");

            ObservableCollection<TEntity> queryResultObservable;
            if (typeof(TEntity) == typeof(SystemConfigurationEntry))
            {
                queryResultObservable = EntityFrameworkHelper.Query<TEntity>(this.AllManagedEntities<TEntity>(), (IQueryable<TEntity>)this.SystemConfigurationEntries, filter, navigationPropertyIncluder);
            }
            else
            {
                throw new NotImplementedException();
            }

            return queryResultObservable;
        }

        public void Add<TEntity>(TEntity entity) where TEntity : class
        {
            this.Require(entity != null, "entity != null");

            // Add and Delete ignore entities of other types; nothing reaches the database until
            // Save.
            if (entity is SystemConfigurationEntry)
            {
                this.SystemConfigurationEntries.AddObject(entity as SystemConfigurationEntry);
            }
        }

        public void Delete<TEntity>(TEntity entity) where TEntity : class
        {
            this.Require(entity != null, "entity != null");

            if (entity is SystemConfigurationEntry)
            {
                this.SystemConfigurationEntries.DeleteObject(entity as SystemConfigurationEntry);
            }
        }

        public TEntity Refresh<TEntity>(TEntity entity) where TEntity : class
        {
            this.Require(entity != null, "entity != null");

            return this.RefreshData(entity);
        }

        public void Refresh<TEntity>() where TEntity : class
        {
            // Only SystemConfigurationEntry triggers a refresh of the whole entry set; other types
            // do nothing.
            if (typeof(TEntity) == typeof(SystemConfigurationEntry))
            {
                this.RefreshData(this.SystemConfigurationEntries);
            }
        }

        /// <summary>
        /// These explicit interface implementations pass straight to ObjectContext.Refresh after
        /// the null check, so on the class itself these overloads resolve to the base methods.
        /// </summary>
        void IUnitOfWork.Refresh(RefreshMode refreshMode, System.Collections.IEnumerable collection)
        {
            this.Require(collection != null, "entityCollection != null");

            base.Refresh(refreshMode, collection);
        }

        void IUnitOfWork.Refresh(RefreshMode refreshMode, object entity)
        {
            this.Require(entity != null, "entity != null");

            base.Refresh(refreshMode, entity);
        }

        #endregion

        /// <summary>
        /// Factory that returns the context typed as the interface, so callers depend only on
        /// ISystemConfigurationContext.
        /// </summary>
        public static ISystemConfigurationContext Create()
        {
            return new SystemConfigurationContext();
        }
    }
}
