/*
 * Entity Framework ObjectContext for PtaTestInformation records that also serves as their unit of
 * work. The constructor builds its connection string from an entity-model description, turns lazy
 * loading off and creates the one object set. Get, Query, Add and Delete act only when the entity
 * type is PtaTestInformation. Save stamps Created and Modified on pending added or modified
 * records, then validates and calls SaveChanges, and it reports a validation failure as a returned
 * message instead of an exception.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Entity.Core.Objects;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Linq.Expressions;

using QuareVel.DatabaseManagement;
using QuareVel.Logging;
using QuareVel.Extensions;
using QuareVel.DataPersistence;

using QuareVel.PTA;

namespace QuareVel.PTA.PersistenceLayer
{
    public class PtaTestInformationContext : ObjectContext, IPtaTestInformationContext
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PersistenceLayer);

        public PtaTestInformationContext()
            : base(DatabaseProviderFactory.Instance.GetEntityFrameworkConnectionString(
                   new EntityModelInformation("QuareVel.Pta.PersistenceLayer",
                                              "Pta.PersistenceLayer.PtaTestModel",
                                              "PtaEntities",
                                              "BRANODEX.Test")))
        {
            // With lazy loading off, navigation properties of loaded entities stay unloaded until
            // they are loaded explicitly. Proxy creation stays on, so Entity Framework may build
            // proxy types for entities with virtual members.
            ContextOptions.LazyLoadingEnabled = false;
            ContextOptions.ProxyCreationEnabled = true;

            // Set in the constructor, so PtaTestInformation is non-null for every method below.
            PtaTestInformation = CreateObjectSet<PtaTestInformation>();
        }


        #region ObjectSets
        public IObjectSet<PtaTestInformation> PtaTestInformation { get; set; }
        #endregion


        public bool ValidateBeforeSave(out string validationErrors)
        {
            validationErrors = string.Empty;

            return true;
        }

        public string Save()
        {
            try
            {
                // Timestamps use local time. Created is set only while it is null or
                // DateTime.MinValue, so a record saved again keeps its first Created, while
                // Modified moves forward on each save.
                foreach (var entity in this.AddedAndModifiedEntities<PtaTestInformation>())
                {
                    if (entity.Created == null || entity.Created == DateTime.MinValue)
                        entity.Created = DateTime.Now;
                    entity.Modified = DateTime.Now;
                }

                string validationErrors;
                // ValidateBeforeSave as written always returns true with an empty message. Every
                // call that gets here therefore goes on to SaveChanges and returns an empty
                // string, and an empty result means success.
                if (ValidateBeforeSave(out validationErrors))
                {
                    SaveChanges();

                    return string.Empty;
                }

                return string.Format("Test data not saved due to validation errors: {0}", validationErrors);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while storing test data for {0}.", this.GetType());
                // The rethrow keeps the original stack trace, so logging here does not swallow the
                // failure.
                throw;
            }
        }


        public ObservableCollection<TEntity> ManagedEntities<TEntity>() where TEntity : class
        {
            return this.AllManagedEntities<TEntity>();
        }

        public ObservableCollection<TEntity> Get<TEntity>(NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
        {
            // Only PtaTestInformation is supported; any other type argument throws
            // NotImplementedException.
            if (typeof(TEntity) == typeof(PtaTestInformation))
            {
                return EntityFrameworkHelper.All(this.AllManagedEntities<TEntity>(), PtaTestInformation as IQueryable<TEntity>, navigationPropertyIncluder);
            }
            throw new NotImplementedException();
        }

        public ObservableCollection<TEntity> Query<TEntity>(Expression<Func<TEntity, bool>> filter, NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(filter != null);

            ObservableCollection<TEntity> entities;

            if (typeof(TEntity) == typeof(PtaTestInformation))
            {
                entities = EntityFrameworkHelper.Query(this.AllManagedEntities<TEntity>(), PtaTestInformation as IQueryable<TEntity>, filter, navigationPropertyIncluder);
            }
            else
            {
                throw new NotImplementedException();
            }

            return entities;
        }

        public void Add<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            // Entities of other types are ignored without error. The object is only marked as
            // added, and nothing reaches the database until Save.
            if (entity is PtaTestInformation)
            {
                PtaTestInformation.AddObject(entity as PtaTestInformation);
            }
        }

        public void Delete<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            if (entity is PtaTestInformation)
            {
                PtaTestInformation.DeleteObject(entity as PtaTestInformation);
            }
        }

        public TEntity Refresh<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            TEntity refreshEntity = this.RefreshData(entity);

            return refreshEntity;
        }

        /// <summary>
        /// TEntity is not consulted: this always refreshes the whole PtaTestInformation set.
        /// </summary>
        public void Refresh<TEntity>() where TEntity : class
        {
            this.RefreshData(PtaTestInformation);
        }

        /// <summary>
        /// Explicit IUnitOfWork members check their argument as a Code Contracts precondition, then
        /// defer to ObjectContext.Refresh with the given RefreshMode.
        /// </summary>
        void IUnitOfWork.Refresh(RefreshMode refreshMode, System.Collections.IEnumerable collection)
        {
            Contract.Requires<System.Exception>(collection != null);
            base.Refresh(refreshMode, collection);
        }

        void IUnitOfWork.Refresh(RefreshMode refreshMode, Object entity)
        {
            Contract.Requires<ArgumentNullException>(entity != null);
            base.Refresh(refreshMode, entity);
        }


        /// <summary>
        /// Factory that returns the context through its interface; each call gives a new context
        /// with its own tracked entities.
        /// </summary>
        public static IPtaTestInformationContext Create()
        {
            return new PtaTestInformationContext();
        }
    }
}
