using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity.Core.Objects;
using System.Linq;
using QuareVel.DataPersistence;
using QuareVel.DatabaseManagement;
using QuareVel.DataExchange.Description;
using QuareVel.Extensions;
using QuareVel.Logging;
using QuareVel.Type1077.DataExchange;
using Log = QuareVel.Logging.Log;

namespace QuareVel.Magic.Screen.PersistenceLayer
{
    /// <summary>
    /// Entity Framework object context that handles only MagicScreenTestInformation. Generic
    /// members throw NotSupportedException for other types, or ignore them in Add and Delete.
    /// </summary>
    public class MagicScreenContext : ObjectContext, IMagicScreenContext
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PersistenceLayer);

        public MagicScreenContext()
            : base(DatabaseProviderFactory.Instance.GetEntityFrameworkConnectionString(
                new EntityModelInformation(
                    "QuareVel.Magic.Screen.PersistenceLayer",
                    "Magic.Screen.PersistenceLayer.MagicScreenTestModel",
                    "MagicScreenEntities",
                    "BRANODEX.Test")))
        {
            // Related data is never loaded implicitly. Callers must request it through a
            // NavigationPropertyIncluder.
            ContextOptions.LazyLoadingEnabled = false;

            // enable caching of proxy types (always use PocoProxies)
            ContextOptions.ProxyCreationEnabled = true;

            // Must be created in the constructor, because Get, Query, Add, Delete and Refresh all
            // use this set.
            MagicScreenTestInformation = CreateObjectSet<MagicScreenTestInformation>();
        }

        /// <summary>
        /// An object set for the MAGIC screen test entity
        /// </summary>
        public IObjectSet<MagicScreenTestInformation> MagicScreenTestInformation { get; set; }

        #region IUnitOfWork Members

        /// <summary>
        /// Validate the entities before saving.
        /// The method returns always true as we depend on the database for model
        /// correctness.
        /// </summary>
        public bool ValidateBeforeSave(out string validationErrors)
        {
            // Always succeeds, so the error-string return in Save cannot currently be reached
            // through this path.
            validationErrors = string.Empty;
            return true;
        }

        /// <summary>
        /// Save the current object state with the data persistence layer
        /// currently updated the modified time stamp for newly created or
        /// modified entities.
        /// </summary>
        /// <returns></returns>
        public string Save()
        {
            try
            {
                // Time stamps are set before SaveChanges so they are written in the same save.
                // Created is filled only when it is unset, so edits keep the original value.
                foreach (var entity in this.AddedAndModifiedEntities<MagicScreenTestInformation>())
                {
                    // update the create time stamp for newly added entities
                    if (entity.Created == null || entity.Created == DateTime.MinValue)
                    {
                        entity.Created = DateTime.Now;
                    }

                    // update the modified timestamp for added and update entities
                    entity.Modified = DateTime.Now;
                }

                string validationErrors;
                if (ValidateBeforeSave(out validationErrors))
                {
                    SaveChanges();
                    return string.Empty;
                }

                // db validation errors
                return string.Format("Test data not saved due to validation errors: {0}", validationErrors);
            }
            catch (System.Exception ex)
            {
                // Logged and then rethrown, so callers still see the original exception.
                Logger.Error(ex, "Failure while storing test data for {0}.", GetType());
                throw;
            }
        }

        /// <summary>
        /// Return all object within the managed entities of a concrete type
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <returns></returns>
        public ObservableCollection<TEntity> ManagedEntities<TEntity>() where TEntity : class
        {
            return this.AllManagedEntities<TEntity>();
        }


        /// <summary>
        /// Return all objects within the data storage layer and integrate them with the
        /// managed entity layer (e.g. for already existing and loaded elements).
        /// The managed entity layer is always taken into consideration prior to loading
        /// the entity via its persistence layer to avoid incompatible model states within
        /// different entity instances.
        /// </summary>
        public ObservableCollection<TEntity> Get<TEntity>(NavigationPropertyIncluder navigationPropertyIncluder = null)
            where TEntity : class
        {
            // Only already-tracked entities and the test set are merged. This keeps one instance
            // per row inside this context.
            if (typeof(TEntity) == typeof(MagicScreenTestInformation))
            {
                return EntityFrameworkHelper.All(this.AllManagedEntities<TEntity>(), MagicScreenTestInformation as IQueryable<TEntity>,
                    navigationPropertyIncluder);
            }

            throw new NotSupportedException();
        }


        /// <summary>
        /// Query all object within the data storage layer and integrate them with the
        /// managed entity layer (e.g. for already existing and loaded elements).
        /// The managed entity layer is always taken into consideration prior to loading
        /// the entity via its persistence layer to avoid incompatible model states within
        /// different entity instances.
        /// </summary>
        public ObservableCollection<TEntity> Query<TEntity>(System.Linq.Expressions.Expression<Func<TEntity, bool>> filter, NavigationPropertyIncluder navigationPropertyIncluder = null)
            where TEntity : class
        {
            ObservableCollection<TEntity> result;
            if (typeof(TEntity) == typeof(MagicScreenTestInformation))
            {
                result = EntityFrameworkHelper.Query(this.AllManagedEntities<TEntity>(), MagicScreenTestInformation as IQueryable<TEntity>,
                    filter, navigationPropertyIncluder);
            }
            else
            {
                throw new NotSupportedException();
            }

            return result;
        }

        /// <summary>
        /// Add an entity to the data storage layer (only if it is not already existing)
        /// </summary>
        public void Add<TEntity>(TEntity entity) where TEntity : class
        {
            if (entity is MagicScreenTestInformation)
            {
                // Entities of other types are ignored without any error.
                MagicScreenTestInformation.AddObject(entity as MagicScreenTestInformation);
            }
        }

        /// <summary>
        /// Delete an entity from the data storage layer
        /// </summary>
        public void Delete<TEntity>(TEntity entity) where TEntity : class
        {
            if (entity is MagicScreenTestInformation)
            {
                MagicScreenTestInformation.DeleteObject(entity as MagicScreenTestInformation);
            }
        }


        /// <summary>
        /// Refresh the entity from database overriding existing changes
        /// </summary>
        public TEntity Refresh<TEntity>(TEntity entity) where TEntity : class
        {
            var result = this.RefreshData(entity);
            return result;
        }

        /// <summary>
        /// Refresh entities from database for a given entity type.
        /// </summary>
        public void Refresh<TEntity>() where TEntity : class
        {
            // The type argument is not used. This always refreshes the MAGIC screen test set.
            this.RefreshData(MagicScreenTestInformation);
        }

        #endregion

        /// <summary>
        /// Create an instance of the data persistence layer
        /// </summary>
        /// <returns>data persistence layer instance</returns>
        public static IMagicScreenContext Create()
        {
            return new MagicScreenContext();
        }

        #region IUnitOfWork  Refresh

        /// <summary>
        /// Refresh supplied collection.
        /// </summary>
        void IUnitOfWork.Refresh(RefreshMode refreshMode, IEnumerable collection)
        {
            base.Refresh(refreshMode, collection);
        }

        /// <summary>
        /// Refresh supplied object.
        /// </summary>
        void IUnitOfWork.Refresh(RefreshMode refreshMode, object entity)
        {
            base.Refresh(refreshMode, entity);
        }

        #endregion UOW Refresh
    }
}
