/*
 * An Entity Framework ObjectContext holding a single object set of ReflexTestInformation, exposed
 * through the IReflexTestInformationContext unit-of-work interface. Its generic members check
 * TEntity at run time and act only for ReflexTestInformation: Get and Query throw
 * NotImplementedException for other types, while Add, Delete and the parameterless Refresh do
 * nothing for them. Save first stamps the timestamps on added and modified entities, then
 * validates, then calls SaveChanges. It returns an empty string on success or a message when
 * validation fails. Any exception is logged and rethrown. Create is the factory passed to
 * UnitOfWorkFactory by ReflexViewModel.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Objects;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Linq.Expressions;
using QuareVel.DatabaseManagement;
using QuareVel.DataPersistence;
using QuareVel.Extensions;
using QuareVel.Logging;
using QuareVel.Reflex;

namespace QuareVel.Reflex.PersistenceLayer
{
    public class ReflexTestInformationContext : ObjectContext, IReflexTestInformationContext
    {
        #region Public Properties
        public IObjectSet<ReflexTestInformation> ReflexTestInformation { get; private set; }
        #endregion
        #region Construction

        /// <summary>
        /// The connection string comes from DatabaseProviderFactory, built from the model and
        /// entity container names in EntityModelInformation.
        /// </summary>
        public ReflexTestInformationContext()
            : base(DatabaseProviderFactory.Instance.GetEntityFrameworkConnectionString(new EntityModelInformation("QuareVel.Reflex.PersistenceLayer", "Reflex.PersistenceLayer.ReflexTestModel", "ReflexEntities", "BRANODEX.Test")))
        {
            // With lazy loading off, related entities are not fetched when a navigation property
            // is read; Get and Query accept a NavigationPropertyIncluder for that purpose.
            ContextOptions.LazyLoadingEnabled = false;
            ContextOptions.ProxyCreationEnabled = true;
            ReflexTestInformation = CreateObjectSet<ReflexTestInformation>();
        }

        #endregion


        #region IAudiologyTestInformationContext Implementation
        #region Validation and Saving

        /// <summary>
        /// As written this always succeeds with an empty message, so Save reaches SaveChanges
        /// whenever the stamping loop completes.
        /// </summary>
        public bool ValidateBeforeSave(out string validationErrors)
        {
            validationErrors = string.Empty;

            return true;
        }

        private static readonly QuareVel.Logging.ILogger Logger = LogFactory.Instance.Create(Log.PersistenceLayer);

        public string Save()
        {
            try
            {
                string validationErrors;
                // For each added or modified entity, a Created value that is null or
                // DateTime.MinValue is set to the current local time, so an earlier creation time
                // is kept. Modified is overwritten on every save.
                foreach (var testInformationBase in this.AddedAndModifiedEntities<ReflexTestInformation>())
                {
                    if (!testInformationBase.Created.HasValue || testInformationBase.Created == DateTime.MinValue)
                        testInformationBase.Created = DateTime.Now;
                    testInformationBase.Modified = DateTime.Now;
                }
                // Validation runs after the stamping, so a validator sees the new Created and
                // Modified values.
                if (ValidateBeforeSave(out validationErrors))
                {
                    this.SaveChanges();
                    return String.Empty;
                }
                return
                    String.Format("Reflex test data not saved due to validation errors: {0}", validationErrors);
            }
            catch (System.Exception exception)
            {
                // The error is logged and then rethrown with a bare throw, so the caller still
                // gets the original exception and stack trace.
                Logger.Error(exception, "Failure while storing Reflex data.");
                throw;
            }
                
        }

        /// <summary>
        /// Delegates to the AllManagedEntities extension, which gives the ReflexTestInformation
        /// entities this context already tracks.
        /// </summary>
        public ObservableCollection<TEntity> ManagedEntities<TEntity>() where TEntity : class
        {
            return this.AllManagedEntities<TEntity>();
        }

        public ObservableCollection<TEntity> Get<TEntity>(NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
        {
            // Passes both the tracked entities and the object set, cast to IQueryable, to
            // EntityFrameworkHelper.All, which builds the returned collection.
            if (typeof(TEntity) == typeof(QuareVel.Reflex.ReflexTestInformation))
                return EntityFrameworkHelper.All<TEntity>(this.AllManagedEntities<TEntity>(), this.ReflexTestInformation as IQueryable<TEntity>, navigationPropertyIncluder);
            throw new NotImplementedException();
        }

        public ObservableCollection<TEntity> Query<TEntity>(Expression<Func<TEntity, bool>> filter, NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
        {
            // A null filter fails the contract with ArgumentNullException before any query is
            // built.
            Contract.Requires<ArgumentNullException>(filter != null, "filter != null");

            ObservableCollection<TEntity> query;

            if (typeof(TEntity) == typeof(QuareVel.Reflex.ReflexTestInformation))
                query = EntityFrameworkHelper.Query<TEntity>(this.AllManagedEntities<TEntity>(), this.ReflexTestInformation as IQueryable<TEntity>, filter, navigationPropertyIncluder);
            else
                throw new NotImplementedException();

            return query;
        }

        public void Add<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

            // Entities of any other type are ignored without an error.
            if (entity is QuareVel.Reflex.ReflexTestInformation)
                this.ReflexTestInformation.AddObject(entity as QuareVel.Reflex.ReflexTestInformation);
        }

        public void Delete<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

            if (entity is QuareVel.Reflex.ReflexTestInformation)
                this.ReflexTestInformation.DeleteObject(entity as QuareVel.Reflex.ReflexTestInformation);
        }

        public TEntity Refresh<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

            // Delegates to the RefreshData extension and returns the entity that it gives back.
            var refreshedEntity = this.RefreshData<TEntity>(entity);

            return refreshedEntity;
        }

        public void Refresh<TEntity>() where TEntity : class
        {
            // Reloads the whole ReflexTestInformation set; any other type argument does nothing.
            if (typeof(TEntity) == typeof(QuareVel.Reflex.ReflexTestInformation))
                this.RefreshData(this.ReflexTestInformation);
        }
        #endregion

        /// <summary>
        /// Used as the delegate given to UnitOfWorkFactory, so each unit of work gets a new context
        /// with its own connection.
        /// </summary>
        public static IReflexTestInformationContext Create()
        {
            return new ReflexTestInformationContext();
        }
        #endregion

        /// <summary>
        /// Explicit IUnitOfWork members that check their argument and then forward to
        /// ObjectContext.Refresh with the caller's RefreshMode.
        /// </summary>
        void IUnitOfWork.Refresh(RefreshMode refreshMode, System.Collections.IEnumerable collection)
        {
            Contract.Requires<System.Exception>(collection != null, "entityCollection != null");
            base.Refresh(refreshMode, collection);
        }

        void IUnitOfWork.Refresh(RefreshMode refreshMode, object entity)
        {
            Contract.Requires<ArgumentNullException>(entity != null, "entity != null");
            base.Refresh(refreshMode, entity);
        }
    }
}
