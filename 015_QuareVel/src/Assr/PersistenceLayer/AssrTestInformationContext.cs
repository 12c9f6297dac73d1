/*
 * Entity Framework ObjectContext that acts as the unit of work for ASSR test records, exposing one
 * object set of AssrTestInformation. The generic Get, Query, Add, Delete and parameterless Refresh
 * methods act only when the type is AssrTestInformation. For any other type, Get and Query throw
 * NotImplementedException, while Add, Delete and Refresh do nothing. Save stamps Created and
 * Modified on added and modified records, runs ValidateBeforeSave and then calls SaveChanges.
 * Exceptions raised while saving are logged and rethrown.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Data.Entity.Core.Objects;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Linq.Expressions;
using QuareVel.DatabaseManagement;
using QuareVel.DataPersistence;
using QuareVel.Extensions;
using QuareVel.Logging;

namespace QuareVel.Assr.PersistenceLayer
{
    /// <summary>
    /// Entity Framework context holding ASSR test information.
    /// </summary>
    public class AssrTestInformationContext : ObjectContext, IAssrTestInformationContext
    {
        /// <summary>
        /// Shared by all instances and used only to log save failures.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PersistenceLayer);

        /// <summary>
        /// The connection string comes from DatabaseProviderFactory, built from the entity model
        /// description given here.
        /// </summary>
        public AssrTestInformationContext()
            : base(DatabaseProviderFactory.Instance.GetEntityFrameworkConnectionString(
                new EntityModelInformation("QuareVel.Assr.PersistenceLayer", "Assr.PersistenceLayer.AssrTestModel", "AssrEntities", "BRANODEX.Test")))
        {
            // With lazy loading off, reading a navigation property does not fetch related entities
            // from the database; they must be loaded explicitly.
            ContextOptions.LazyLoadingEnabled = false;
            ContextOptions.ProxyCreationEnabled = true;
            // Every query, add and delete in this class goes through this set, so it must exist
            // before any other member is used.
            this.AssrTestInformation = this.CreateObjectSet<AssrTestInformation>();
        }

        public IObjectSet<AssrTestInformation> AssrTestInformation { get; private set; }

        /// <summary>
        /// Matches the delegate that AssrViewModel passes to UnitOfWorkFactory; each call returns a
        /// new, independent context.
        /// </summary>
        public static IAssrTestInformationContext Create()
        {
            return new AssrTestInformationContext();
        }

        /// <summary>
        /// Always passes with an empty message, so Save reaches SaveChanges whenever no exception
        /// occurs.
        /// </summary>
        public bool ValidateBeforeSave(out string validationErrors)
        {
            validationErrors = string.Empty;
            return true;
        }

        public string Save()
        {
            try
            {
                // A Created value that is null or DateTime.MinValue counts as unset and gets the
                // current local time. Modified is overwritten on every save. Example: a new record
                // with Created null gets both stamps from two separate DateTime.Now calls, so the
                // two values can differ slightly.
                foreach (AssrTestInformation testInformation in EntityFrameworkExtensions.AddedAndModifiedEntities<AssrTestInformation>(this))
                {
                    if (!testInformation.Created.HasValue || testInformation.Created.Value == DateTime.MinValue)
                    {
                        testInformation.Created = DateTime.Now;
                    }

                    testInformation.Modified = DateTime.Now;
                }

                string validationErrors;
                if (this.ValidateBeforeSave(out validationErrors))
                {
                    this.SaveChanges();
                    // An empty string means success; a non-empty one means nothing was written.
                    return string.Empty;
                }

                return string.Format("ASSR test data not saved due to validation errors: {0}", validationErrors);
            }
            catch (System.Exception exception)
            {
                Logger.Error(exception, "Failure while storing ASSR data.");
                // The bare throw keeps the original stack trace for callers after logging.
                throw;
            }
        }

        public ObservableCollection<TEntity> ManagedEntities<TEntity>() where TEntity : class
        {
            // Returns entities this context already tracks, without querying the database.
            return EntityFrameworkExtensions.AllManagedEntities<TEntity>(this);
        }

        public ObservableCollection<TEntity> Get<TEntity>(NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
        {
            // The cast through object is needed because the compiler cannot convert
            // IObjectSet<AssrTestInformation> to IQueryable<TEntity> directly; it is valid only
            // because this check proved TEntity is AssrTestInformation.
            if (typeof(TEntity) == typeof(AssrTestInformation))
            {
                return EntityFrameworkHelper.All<TEntity>(
                    EntityFrameworkExtensions.AllManagedEntities<TEntity>(this),
                    (IQueryable<TEntity>)(object)this.AssrTestInformation,
                    navigationPropertyIncluder);
            }

            throw new NotImplementedException();
        }

        public ObservableCollection<TEntity> Query<TEntity>(Expression<Func<TEntity, bool>> filter, NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(filter != null);

            // The same type check and cast as in Get; both the tracked entities and the set are
            // passed to the helper along with the filter.
            if (typeof(TEntity) == typeof(AssrTestInformation))
            {
                return EntityFrameworkHelper.Query<TEntity>(
                    EntityFrameworkExtensions.AllManagedEntities<TEntity>(this),
                    (IQueryable<TEntity>)(object)this.AssrTestInformation,
                    filter,
                    navigationPropertyIncluder);
            }

            throw new NotImplementedException();
        }

        public void Add<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            // Entities of other types are ignored without error.
            if (entity is AssrTestInformation)
            {
                this.AssrTestInformation.AddObject(entity as AssrTestInformation);
            }
        }

        public void Delete<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            if (entity is AssrTestInformation)
            {
                this.AssrTestInformation.DeleteObject(entity as AssrTestInformation);
            }
        }

        public TEntity Refresh<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            // Reloads a single entity through the extension helper and returns the result.
            return EntityFrameworkExtensions.RefreshData<TEntity>(this, entity);
        }

        public void Refresh<TEntity>() where TEntity : class
        {
            if (typeof(TEntity) == typeof(AssrTestInformation))
            {
                // Refreshes the whole AssrTestInformation set, not individual entities.
                EntityFrameworkExtensions.RefreshData<IObjectSet<AssrTestInformation>>(this, this.AssrTestInformation);
            }
        }

        /// <summary>
        /// Explicit interface implementations forward to ObjectContext.Refresh, where refreshMode
        /// decides whether store values or client values win.
        /// </summary>
        void IUnitOfWork.Refresh(RefreshMode refreshMode, IEnumerable entityCollection)
        {
            Contract.Requires<System.Exception>(entityCollection != null);
            base.Refresh(refreshMode, entityCollection);
        }

        void IUnitOfWork.Refresh(RefreshMode refreshMode, object entity)
        {
            Contract.Requires<ArgumentNullException>(entity != null);
            base.Refresh(refreshMode, entity);
        }
    }
}
