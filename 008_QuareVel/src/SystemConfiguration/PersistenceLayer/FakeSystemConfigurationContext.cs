/*
 * Implements the system configuration context without a database. Entries live in a FakeObjectSet
 * created by the constructor, and only SystemConfigurationEntry is handled. Saving and validation
 * always succeed without doing anything, so code that uses the unit of work can run while its
 * entries are inspected directly in the set.
 */
namespace QuareVel.SystemConfiguration.PersistenceLayer
{
    using System;
    using System.Collections.ObjectModel;
    using System.Data.Entity.Core.Objects;
    using System.Linq;
    using System.Linq.Expressions;

    using QuareVel.DataPersistence;
    using QuareVel.Extensions;
    using QuareVel.UnitTest;

    public class FakeSystemConfigurationContext : ISystemConfigurationContext
    {
        #region Constructors and Destructors

        public FakeSystemConfigurationContext()
        {
            this.SystemConfigurationEntries = new FakeObjectSet<SystemConfigurationEntry>();
        }

        #endregion

        #region ISystemConfigurationContext Members

        public IObjectSet<SystemConfigurationEntry> SystemConfigurationEntries { get; private set; }

        #endregion

        #region IUnitOfWork Members

        /// <summary>
        /// This property is never assigned, so it stays null.
        /// </summary>
        public ObjectContextOptions ContextOptions { get; private set; }

        public bool ValidateBeforeSave(out string validationErrors)
        {
            validationErrors = string.Empty;
            return true;
        }

        /// <summary>
        /// Nothing is persisted; the empty string is also what the database-backed context returns
        /// on success.
        /// </summary>
        public string Save()
        {
            return string.Empty;
        }

        public ObservableCollection<TEntity> ManagedEntities<TEntity>() where TEntity : class
        {
            // Returns a new observable collection of the set's entries for
            // SystemConfigurationEntry and null for every other type.
            if (typeof(TEntity) == typeof(SystemConfigurationEntry))
            {
                return SystemConfigurationEntries.ToObservableCollection() as ObservableCollection<TEntity>;
            }

            return null;
        }

        public ObservableCollection<TEntity> Get<TEntity>(NavigationPropertyIncluder navigationPropertyIncluder)
            where TEntity : class
        {
            if (typeof(TEntity) == typeof(SystemConfigurationEntry))
            {
                // No entities are tracked here, so null is passed where the database-backed
                // context hands over its managed entities.
                return EntityFrameworkHelper.All<TEntity>(null, (IQueryable<TEntity>)this.SystemConfigurationEntries, navigationPropertyIncluder);
            }

            throw new NotImplementedException();
        }

        public ObservableCollection<TEntity> Query<TEntity>(Expression<Func<TEntity, bool>> filter, NavigationPropertyIncluder navigationPropertyIncluder)
            where TEntity : class
        {
            this.Require(filter != null, "filter != null");

            ObservableCollection<TEntity> queryResultObservable;
            if (typeof(TEntity) == typeof(SystemConfigurationEntry))
            {
                queryResultObservable = EntityFrameworkHelper.Query<TEntity>(null, (IQueryable<TEntity>)this.SystemConfigurationEntries, filter, navigationPropertyIncluder);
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

            // Entities of other types are silently ignored, both here and in Delete.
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

            // There is nothing to reload from, so the entity is returned as given.
            return entity;
        }

        public void Refresh<TEntity>() where TEntity : class
        {
            // For the SystemConfiguration type the entry set is passed to the single-entity
            // Refresh, which returns it unchanged; other types do nothing.
            if (typeof(TEntity) == typeof(SystemConfiguration))
            {
                this.Refresh<IObjectSet<SystemConfigurationEntry>>(this.SystemConfigurationEntries);
            }
        }

        public void Refresh(RefreshMode refreshMode, System.Collections.IEnumerable entityCollection)
        {
            // The null check runs before the NotImplementedException, so a null argument fails the
            // precondition first.
            this.Require(entityCollection != null, "entityCollection != null");
            throw new NotImplementedException();
        }

        public void Refresh(RefreshMode refreshMode, object entity)
        {
            this.Require(entity != null, "entity != null");
            throw new NotImplementedException();
        }

        #endregion

        /// <summary>
        /// No resources are held; suppressing finalization is all Dispose does.
        /// </summary>
        public void Dispose()
        {
            // nothing to do here
            GC.SuppressFinalize(this);
        }
    }
}
