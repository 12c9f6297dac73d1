/*
 * Implements the unit of work for Magic audio test records on an Entity Framework ObjectContext
 * with a single object set. The generic IUnitOfWork methods handle only MagicAudioTestInformation.
 * Reads of any other type throw NotSupportedException, while adds and deletes of other types are
 * skipped without error. Save stamps times on added and modified records, validates, then commits
 * with SaveChanges, logging and rethrowing any failure. New contexts come from the static Create,
 * which MagicAudioViewModel passes to its factory.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Linq.Expressions;
using QuareVel.DatabaseManagement;
using QuareVel.Extensions;
using QuareVel.Logging;
using System.Data.Entity.Core.Objects;
using QuareVel.DataPersistence;

namespace QuareVel.Magic.Audio.PersistenceLayer
{
    public class MagicAudioContext : ObjectContext, IMagicAudioContext, IUnitOfWork, IDisposable
    {
        #region Logger

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PersistenceLayer);

        #endregion

        #region Constructors

        /// <summary>
        /// The connection string comes from the shared database provider factory, built from this
        /// entity model's description.
        /// </summary>
        public MagicAudioContext()
            : base(DatabaseProviderFactory.Instance.GetEntityFrameworkConnectionString(new EntityModelInformation("QuareVel.Magic.Audio.PersistenceLayer", "Magic.Audio.PersistenceLayer.MagicAudioTestModel", "MagicAudioEntities", "BRANODEX.Test")))
        {
            // Lazy loading is off, so navigation properties are not filled on access; proxy
            // creation stays on.
            ContextOptions.LazyLoadingEnabled = false;
            ContextOptions.ProxyCreationEnabled = true;

            MagicAudioTestInformation = CreateObjectSet<MagicAudioTestInformation>();
        }

        #endregion

        public IObjectSet<MagicAudioTestInformation> MagicAudioTestInformation { get; set; }

        #region IUnitOfWork interface

        public bool ValidateBeforeSave(out string validationErrors)
        {
            validationErrors = string.Empty;
            return true;
        }

        public string Save()
        {
            try
            {
                // Created is set only when it is null or DateTime.MinValue, so creation times
                // survive edits, while Modified is set on every save. Each DateTime.Now call is
                // separate, so a new record's two stamps can differ slightly.
                foreach (var entity in this.AddedAndModifiedEntities<MagicAudioTestInformation>())
                {
                    if (entity.Created == null || entity.Created == DateTime.MinValue)
                        entity.Created = DateTime.Now;
                    entity.Modified = DateTime.Now;
                }

                // Returns an empty string on success or a message containing the validation
                // errors. A failed validation does not throw, so callers must check the returned
                // text.
                if (ValidateBeforeSave(out var validationErrors))
                {
                    this.SaveChanges();
                    return string.Empty;
                }
                else
                    return $"Test data not saved due to validation errors: {validationErrors}";
            }
            catch (System.Exception exception)
            {
                // The exception is logged with the concrete context type and rethrown with throw,
                // which keeps the original stack trace.
                Logger.Error(exception, "Failure while storing test data for {0}.", GetType());
                throw;
            }
        }

        public ObservableCollection<TEntity> ManagedEntities<TEntity>() where TEntity : class
        {
            return this.AllManagedEntities<TEntity>();
        }

        public ObservableCollection<TEntity> Get<TEntity>(NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
        {
            // Only MagicAudioTestInformation is served; any other TEntity throws
            // NotSupportedException. The managed collection is filled from the object set.
            if (typeof(TEntity) == typeof(MagicAudioTestInformation))
            {
                return this.AllManagedEntities<TEntity>().All((IQueryable<TEntity>)MagicAudioTestInformation, navigationPropertyIncluder);
            }
            else
                throw new NotSupportedException();
        }

        public ObservableCollection<TEntity> Query<TEntity>(Expression<Func<TEntity, bool>> filter, NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
        {
            // A null filter fails the contract check. As in Get, any type other than
            // MagicAudioTestInformation throws NotSupportedException.
            Contract.Requires<ArgumentNullException>(filter != null);

            ObservableCollection<TEntity> collection;
            if (typeof(TEntity) == typeof(MagicAudioTestInformation))
            {
                collection = this.AllManagedEntities<TEntity>().Query((IQueryable<TEntity>)MagicAudioTestInformation, filter, navigationPropertyIncluder);
            }
            else
                throw new NotSupportedException();
            return collection;
        }

        public void Add<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            // An entity of another type is ignored without error, unlike Get and Query.
            if (entity is MagicAudioTestInformation)
            {
                MagicAudioTestInformation.AddObject(entity as MagicAudioTestInformation);
            }
        }

        public void Delete<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            if (entity is MagicAudioTestInformation)
            {
                MagicAudioTestInformation.DeleteObject(entity as MagicAudioTestInformation);
            }
        }

        public TEntity Refresh<TEntity>(TEntity entity)
            where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            var refreshedEntity = this.RefreshData(entity);
            return refreshedEntity;
        }

        /// <summary>
        /// TEntity is not used: this always reloads the MagicAudioTestInformation set.
        /// </summary>
        public void Refresh<TEntity>()
            where TEntity : class
        {
            this.RefreshData(MagicAudioTestInformation);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Both explicit overloads run a null check and then pass to ObjectContext.Refresh.
        /// RefreshMode decides whether store values or local changes win.
        /// </summary>
        void IUnitOfWork.Refresh(RefreshMode refreshMode, object entity)
        {
            Contract.Requires<ArgumentNullException>(entity != null, "entity != null");
            base.Refresh(refreshMode, entity);
        }

        void IUnitOfWork.Refresh(RefreshMode refreshMode, System.Collections.IEnumerable collection)
        {
            Contract.Requires<System.Exception>(collection != null, "entityCollection != null");
            base.Refresh(refreshMode, collection);
        }


        /// <summary>
        /// Each call returns a new, separate context. UnitOfWorkFactory receives this method as its
        /// delegate.
        /// </summary>
        public static IMagicAudioContext Create()
        {
            return new MagicAudioContext();
        }

        #endregion
    }
}
