/*
 * Provides an Entity Framework ObjectContext that acts as the unit of work for TEOAE quick test
 * records, exposing one object set. Save stamps creation and modification times on added or
 * modified records, then runs validation, which always passes, then calls SaveChanges. Any
 * exception is logged and rethrown. The generic Get and Query methods support only
 * TeoaeQuickTestInformation and throw NotImplementedException for any other type. Add and Delete
 * silently ignore other types.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Linq.Expressions;

using QuareVel.AudiologyTest;
using QuareVel.DataPersistence;
using QuareVel.DatabaseManagement;
using QuareVel.Extensions;
using QuareVel.Logging;

namespace QuareVel.TeoaeQuick.PersistenceLayer
{
    public class TeoaeQuickContext : ObjectContext, ITeoaeQuickContext
    {
        /// <summary>
        /// Static, so every context instance writes to the same persistence-layer logger.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PersistenceLayer);

        /// <summary>
        /// The connection string comes from the database provider factory for the given model
        /// information. The object set is created here so it exists before any query or Add call.
        /// </summary>
        public TeoaeQuickContext()
            : base(DatabaseProviderFactory.Instance.GetEntityFrameworkConnectionString(
                new EntityModelInformation(
                    "QuareVel.TeoaeQuick.PersistenceLayer",
                    "TeoaeQuick.PersistenceLayer.TeoaeQuickTestModel", "TeoaeQuickEntities", "BRANODEX.Test")))
        {
            TeoaeQuickTestInformation = CreateObjectSet<TeoaeQuickTestInformation>();
        }

        /// <summary>
        ///     Represents the teoae quick test info database table.
        /// </summary>
        public IObjectSet<TeoaeQuickTestInformation> TeoaeQuickTestInformation { get; private set; }

        /// <summary>
        /// Always reports success with empty error text, so the validation branch in Save is never
        /// taken as written.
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
                foreach (var addedEntity in this.AddedAndModifiedEntities<TeoaeQuickTestInformation>())
                {
                    // Created is filled only when it is null or DateTime.MinValue, so a modified
                    // record keeps its original creation time. For example, a new record with
                    // Created null gets Now for both fields, while an edited record only gets a
                    // new Modified.
                    if (!addedEntity.Created.HasValue || addedEntity.Created == DateTime.MinValue)
                        addedEntity.Created = DateTime.Now;

                    addedEntity.Modified = DateTime.Now;
                }

                string validationErrors;
                // On failure, this returns the message without calling SaveChanges. An empty
                // string from Save means the changes were stored.
                if (!this.ValidateBeforeSave(out validationErrors))
                    return string.Format("Test data not saved due to validation errors: {0}",
                        validationErrors);


                SaveChanges();

                return string.Empty;
            }
            catch (System.Exception exception)
            {
                // Logs the concrete context type. The bare throw then rethrows the same exception
                // with its original stack trace.
                Logger.Error(exception, "Failure while storing test data for {0}.", GetType());
                throw;
            }
        }

        public ObservableCollection<TEntity> ManagedEntities<TEntity>() where TEntity : class
        {
            return this.AllManagedEntities<TEntity>();
        }

        public ObservableCollection<TEntity> Get<TEntity>(
            NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
        {
            // The cast to IQueryable<TEntity> is valid only because this branch runs when TEntity
            // is exactly TeoaeQuickTestInformation.
            if (typeof (TEntity) == typeof (TeoaeQuickTestInformation))
            {
                return EntityFrameworkHelper.All(
                    this.AllManagedEntities<TEntity>(),
                    TeoaeQuickTestInformation as IQueryable<TEntity>, navigationPropertyIncluder);
            }

            throw new NotImplementedException();
        }

        public ObservableCollection<TEntity> Query<TEntity>(Expression<Func<TEntity, bool>> filter,
            NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
        {
            // A null filter violates the contract and is reported as ArgumentNullException.
            Contract.Requires<ArgumentNullException>(filter != null, "filter != null");

            ObservableCollection<TEntity> retValue;

            if (typeof (TEntity) == typeof (TeoaeQuickTestInformation))
            {
                retValue = EntityFrameworkHelper.Query(this.AllManagedEntities<TEntity>(),
                        TeoaeQuickTestInformation as IQueryable<TEntity>, filter,
                        navigationPropertyIncluder);
            }
            else
            {
                throw new NotImplementedException();
            }

            return retValue;
        }

        public void Add<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

            // Entities of any other type are dropped without error, unlike Get and Query, which
            // throw.
            if (entity is TeoaeQuickTestInformation)
            {
                TeoaeQuickTestInformation.AddObject(entity as TeoaeQuickTestInformation);
            }
        }

        public void Delete<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

            if (entity is TeoaeQuickTestInformation)
            {
                TeoaeQuickTestInformation.DeleteObject(entity as TeoaeQuickTestInformation);
            }
        }

        public TEntity Refresh<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

            var retValue = this.RefreshData<TEntity>(entity);

            return retValue;
        }

        public void Refresh<TEntity>() where TEntity : class
        {
            // The type parameter is ignored; this always reloads the whole
            // TeoaeQuickTestInformation set.
            this.RefreshData(TeoaeQuickTestInformation);
        }

        /// <summary>
        /// Static factory matching the delegate that UnitOfWorkFactory&lt;ITeoaeQuickContext&gt;
        /// takes, as used by the view model's default constructor.
        /// </summary>
        public static ITeoaeQuickContext Create()
        {
            return new TeoaeQuickContext();
        }

        /// <summary>
        /// The unqualified Refresh call binds to ObjectContext's public Refresh, not to this
        /// explicit interface member, so it does not recurse.
        /// </summary>
        void IUnitOfWork.Refresh(RefreshMode refreshMode, object entity)
        {
            Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

            Refresh(refreshMode, entity);
        }

        void IUnitOfWork.Refresh(RefreshMode refreshMode, System.Collections.IEnumerable collection)
        {
            Contract.Requires<System.Exception>(collection != null, "entityCollection != null");

            Refresh(refreshMode, collection);
        }
    }
}
