/*
 * Entity Framework ObjectContext that acts as the unit of work for SunTestInformation rows, the
 * only entity set it exposes. Reads go through Get and Query, which pass both already-tracked
 * entities and the database set to EntityFrameworkHelper. Writes go through Add and Delete and are
 * committed by Save, which timestamps pending entities before calling SaveChanges. Any other
 * entity type makes Get and Query throw NotImplementedException and is ignored by Add and Delete.
 */
namespace QuareVel.Sun.PersistenceLayer
{
    #region Using Directives

    using QuareVel.DatabaseManagement;
    using QuareVel.Extensions;
    using QuareVel.DataPersistence;
    using QuareVel.Logging;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using System.Linq.Expressions;

    #endregion Using Directives

    public class SunTestInformationContext : ObjectContext, ISunTestInformationContext
    {
        #region Constructors

        /// <summary>
        /// The connection string is resolved by DatabaseProviderFactory from the entity model
        /// description passed here.
        /// </summary>
        public SunTestInformationContext()
            : base(DatabaseProviderFactory.Instance.GetEntityFrameworkConnectionString(
                   new EntityModelInformation("QuareVel.Sun.PersistenceLayer", "Sun.PersistenceLayer.SunTestModel", "SunEntities", "BRANODEX.Test")))
        {
            // With lazy loading off, reading a navigation property does not query the database, so
            // related data must be loaded explicitly.
            ContextOptions.LazyLoadingEnabled = false;
            ContextOptions.ProxyCreationEnabled = true;

            // Get, Query, Add, Delete and both Refresh overloads all use this set, so it must
            // exist before any of them is called.
            this.SunTestInformation = CreateObjectSet<SunTestInformation>();
        }

        #endregion Constructors

        #region Public Properties

        public IObjectSet<SunTestInformation> SunTestInformation
        {
            get;
            set;
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Returns true with an empty message on every call, so Save always reaches SaveChanges.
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
                // Only added and modified entities are stamped. Created is set once, while null or
                // still DateTime.MinValue, and Modified is reset to the current local time on
                // every save.
                foreach (SunTestInformation sunTestInformation in this.AddedAndModifiedEntities<SunTestInformation>())
                {
                    if (sunTestInformation.Created == null || sunTestInformation.Created == DateTime.MinValue)
                    {
                        sunTestInformation.Created = DateTime.Now;
                    }

                    sunTestInformation.Modified = DateTime.Now;
                }

                string message;

                // An empty return signals that changes were written, while a non-empty one carries
                // the validation message instead of throwing.
                if (this.ValidateBeforeSave(out message))
                {
                    SaveChanges();

                    return string.Empty;
                }

                return string.Format("Test data not saved due to validation errors: {0}", message);

            }
            catch (Exception exception)
            {
                // The failure is logged with the context type and rethrown with its original stack
                // trace, and the timestamps already set stay on the tracked entities.
                Logger.Error(exception, "Failure while storing test data for {0}.", this.GetType());
                throw;
            }
        }

        public ObservableCollection<TEntity> ManagedEntities<TEntity>() where TEntity : class
        {
            return this.AllManagedEntities<TEntity>();
        }

        public ObservableCollection<TEntity> Get<TEntity>(NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
        {
            // Only SunTestInformation is served, and other types throw NotImplementedException.
            if (typeof(TEntity) == typeof(SunTestInformation))
            {
                return EntityFrameworkHelper.All<TEntity>(this.AllManagedEntities<TEntity>(), (IQueryable<TEntity>)this.SunTestInformation, navigationPropertyIncluder);
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// Queries the entity by using a LINQ expression.
        /// </summary>
        /// <typeparam name="TEntity">Type of entity to query.</typeparam>
        /// <param name="filter">Filter expression.</param>
        /// <param name="navigationPropertyIncluder">Navigation properties to include.</param>
        public ObservableCollection<TEntity> Query<TEntity>(
            Expression<Func<TEntity, bool>> filter,
            NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(filter != null, "filter != null");

            ObservableCollection<TEntity> resultCollection;

            if (typeof(TEntity) == typeof(SunTestInformation))
            {
                resultCollection = EntityFrameworkHelper.Query<TEntity>(this.AllManagedEntities<TEntity>(), (IQueryable<TEntity>)this.SunTestInformation, filter, navigationPropertyIncluder);
            }
            else
            {
                throw new NotImplementedException();
            }

            return resultCollection;
        }

        /// <summary>
        /// Both explicit implementations check their argument for null and then forward to
        /// ObjectContext.Refresh.
        /// </summary>
        void IUnitOfWork.Refresh(RefreshMode refreshMode, IEnumerable collection)
        {
            Contract.Requires<Exception>(collection != null, "entityCollection != null");

            Refresh(refreshMode, collection);
        }

        void IUnitOfWork.Refresh(RefreshMode refreshMode, object entity)
        {
            Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

            Refresh(refreshMode, entity);
        }

        public void Add<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>((object)entity != null, "entity != null");

            // Entities of any other type are ignored without error.
            if ((object)entity is SunTestInformation)
            {
                this.SunTestInformation.AddObject((SunTestInformation)(object)entity);
            }
        }

        public void Delete<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>((object)entity != null, "entity != null");

            // As in Add, other types are ignored, and the deletion is committed only by Save.
            if ((object)entity is SunTestInformation)
            {
                this.SunTestInformation.DeleteObject((SunTestInformation)(object)entity);
            }
        }

        public TEntity Refresh<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

            TEntity returnedEntity = this.RefreshData<TEntity>(entity);

            return returnedEntity;
        }

        /// <summary>
        /// TEntity is not used, so the whole SunTestInformation set is always refreshed.
        /// </summary>
        public void Refresh<TEntity>() where TEntity : class
        {
            this.RefreshData<IObjectSet<SunTestInformation>>(this.SunTestInformation);
        }

        #endregion Public Methods

        #region Public Static Methods

        /// <summary>
        /// Returned through the interface so callers, such as the view model's unit-of-work
        /// factory, depend only on ISunTestInformationContext.
        /// </summary>
        public static ISunTestInformationContext Create()
        {
            return new SunTestInformationContext();
        }

        #endregion Public Static Methods

        #region Private Static Fields

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PersistenceLayer);

        #endregion Private Static Fields
    }
}
