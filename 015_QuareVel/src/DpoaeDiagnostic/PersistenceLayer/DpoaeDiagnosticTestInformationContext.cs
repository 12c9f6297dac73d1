/*
 * Entity Framework unit of work for DPOAE diagnostic test records, and the only entity set it
 * exposes. It is built over a connection string from the database provider factory. Save stamps
 * creation and modification times, runs validation, then writes. Get, Query, Add and Delete handle
 * only DpoaeDiagnosticTestInformation: the reads throw NotImplementedException for other types,
 * while Add and Delete ignore them. Create is the factory method that unit-of-work factories call.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Entity.Core.Objects;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Linq.Expressions;
using QuareVel.DatabaseManagement;
using QuareVel.DataPersistence;
using QuareVel.Extensions;
using QuareVel.Logging;

namespace QuareVel.DpoaeDiagnostic.PersistenceLayer
{
    public class DpoaeDiagnosticTestInformationContext : ObjectContext, IDpoaeDiagnosticTestInformationContext
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PersistenceLayer);

        public DpoaeDiagnosticTestInformationContext()
            : base(DatabaseProviderFactory.Instance.GetEntityFrameworkConnectionString(new EntityModelInformation("QuareVel.DpoaeDiagnostic.PersistenceLayer", "DpoaeDiagnostic.PersistenceLayer.DpoaeDiagnosticTestModel", "DpoaeDiagnosticEntities", "BRANODEX.Test")))
        {
            // With lazy loading off, navigation properties stay empty unless loaded explicitly,
            // such as through the NavigationPropertyIncluder arguments.
            ContextOptions.LazyLoadingEnabled = false;
            ContextOptions.ProxyCreationEnabled = true;
            
            DpoaeDiagnosticTestInformation = CreateObjectSet<DpoaeDiagnosticTestInformation>();
        }
        
        public virtual IObjectSet<DpoaeDiagnosticTestInformation> DpoaeDiagnosticTestInformation { get; private set; }

        /// <summary>
        /// Always succeeds with an empty message, so Save always reaches SaveChanges.
        /// </summary>
        public bool ValidateBeforeSave(out string validationErrors)
        {
            validationErrors = string.Empty;
            var allValidationPassed = true;
            return allValidationPassed;
        }
        
        public string Save() 
        {
            try
            {
                // Created is set only when it is missing or equals DateTime.MinValue. Modified is
                // set on every save. Both use local time.
                foreach (var changedTest in this.AddedAndModifiedEntities<DpoaeDiagnosticTestInformation>())
                {
                    if (!changedTest.Created.HasValue || changedTest.Created == System.DateTime.MinValue)
                    {
                        changedTest.Created = DateTime.Now;
                    }

                    changedTest.Modified = DateTime.Now;
                }

                string validationErrors;
                if (ValidateBeforeSave(out validationErrors))
                {
                    SaveChanges();
                    return string.Empty;
                }

                // An empty string means saved, and any other text is the reason nothing was
                // written.
                return string.Format("Test data not saved due to validation errors: {0}", validationErrors);
            }
            catch (System.Exception exception)
            {
                // Logs the failure and rethrows it, so errors from SaveChanges still reach the
                // caller.
                Logger.Error(exception, "Failure while storing test data for {0}.", GetType());
                throw;
            }
        }

        #region IUnitOfWork Members

        public ObservableCollection<TEntity> ManagedEntities<TEntity>() where TEntity : class
        {
            return this.AllManagedEntities<TEntity>();
        }

        public ObservableCollection<TEntity> Get<TEntity>(NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
        {
            // Returns all tracked entities plus the set's contents, including any navigation
            // properties the includer asks for.
            if (typeof(TEntity) == typeof(DpoaeDiagnosticTestInformation))
            {
                return this.AllManagedEntities<TEntity>().All(DpoaeDiagnosticTestInformation as IQueryable<TEntity>, navigationPropertyIncluder);
            }

            throw new System.NotImplementedException();
        }

        public ObservableCollection<TEntity> Query<TEntity>(Expression<Func<TEntity, bool>> filter, NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(filter != null);

            ObservableCollection<TEntity> queryResult;
            if (typeof(TEntity) == typeof(DpoaeDiagnosticTestInformation))
            {
                queryResult = this.AllManagedEntities<TEntity>().Query(DpoaeDiagnosticTestInformation as IQueryable<TEntity>, filter, navigationPropertyIncluder);
            }
            else
            {
                throw new NotImplementedException();
            }

            return queryResult;
        }

        public void Add<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            // Add and Delete pass over entities of any other type without an error.
            if (entity is DpoaeDiagnosticTestInformation)
            {
                DpoaeDiagnosticTestInformation.AddObject(entity as DpoaeDiagnosticTestInformation);
            }
        }
        
        public void Delete<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);
            
            if (entity is DpoaeDiagnosticTestInformation)
            {
                DpoaeDiagnosticTestInformation.DeleteObject(entity as DpoaeDiagnosticTestInformation);
            }
        }

        public TEntity Refresh<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            var refreshedEntity = this.RefreshData(entity);
            return refreshedEntity;
        }

        /// <summary>
        /// Ignores TEntity and always refreshes the DpoaeDiagnosticTestInformation set.
        /// </summary>
        public void Refresh<TEntity>() where TEntity : class
        {
            this.RefreshData(DpoaeDiagnosticTestInformation);
        }

        #endregion
        
        #region Factory Method

        public static IDpoaeDiagnosticTestInformationContext Create()
        {
            return new DpoaeDiagnosticTestInformationContext();
        }

        #endregion

        /// <summary>
        /// Explicit IUnitOfWork members check their argument, then forward to ObjectContext.Refresh
        /// with the given mode.
        /// </summary>
        void IUnitOfWork.Refresh(RefreshMode refreshMode, System.Collections.IEnumerable collection)
        {
            Contract.Requires<System.Exception>(collection != null);
            base.Refresh(refreshMode, collection);
        }

        void IUnitOfWork.Refresh(RefreshMode refreshMode, object entity)
        {
            Contract.Requires<ArgumentNullException>(entity != null);
            base.Refresh(refreshMode, entity);
        }
    }
}
