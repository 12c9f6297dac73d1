/*
 * Entity Framework object context for the Type1077 licence and speech-image tables, exposed
 * through IType1077Context. The constructor builds the connection from an entity-model descriptor
 * and creates one object set per entity type. The generic Get, Query, Add, Delete and Refresh
 * methods pick the matching set by comparing the type argument against the two entity types.
 * Changes stay tracked in the context until Save, which runs ValidateBeforeSave and then
 * SaveChanges. Create is a static factory with the delegate shape a unit-of-work factory takes.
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
using QuareVel.Type1077.Properties;

namespace QuareVel.Type1077.PersistenceLayer
{
    public class Type1077Context : ObjectContext, IType1077Context
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PersistenceLayer);

        /// <summary>
        /// The connection string is resolved by the database provider factory from the four
        /// entity-model names passed here.
        /// </summary>
        public Type1077Context( )
            : base(DatabaseProviderFactory.Instance.GetEntityFrameworkConnectionString(
                new EntityModelInformation("QuareVel.Type1077.PersistenceLayer", 
                                           "PersistenceLayer.Type1077",
                                           "Type1077Entities",
                                           "BRANODEX.Type1077")))
        {
            // Proxies together with lazy loading let navigation properties of loaded entities be
            // fetched on first access, without an explicit include.
            ContextOptions.ProxyCreationEnabled = true;
            ContextOptions.LazyLoadingEnabled = true;

            // Each set is created once here and reused by every method below, so all reads and
            // writes go through the same change tracker.
            Type1077Licenses = CreateObjectSet<Type1077License>();
            Type1077SpeechImages = CreateObjectSet<Type1077SpeechImage>();
        }

        public IObjectSet<Type1077License> Type1077Licenses { get; private set; }
        public IObjectSet<Type1077SpeechImage> Type1077SpeechImages { get; private set; }

        #region Methods

        /// <summary>
        /// Always reports success with an empty error text, so Save never takes its
        /// validation-failure branch as written.
        /// </summary>
        public bool ValidateBeforeSave(out string validationErrors)
        {
            validationErrors = string.Empty;
            return true;
        }

        /// <summary>
        /// Returns an empty string on success, or a formatted message with the validation errors;
        /// database failures are logged and rethrown unchanged rather than turned into a message.
        /// </summary>
        public string Save( )
        {
            try
            {
                string validationErrors;
                if (ValidateBeforeSave(out validationErrors))
                {
                    // Do Changes.
                    SaveChanges( );
                    return string.Empty;
                }
                return string.Format(Resources.Type1077Context_Save_Type_1077_data_not_saved_due_to_validation_errors,
                                     validationErrors);
            }
            catch (System.Exception e)
            {
                Logger.Error(e, "Failure while storing Type 1077 data.");
                throw;
            }
        }

        /// <summary>
        /// Returns the entities of the given type that this context already tracks, without
        /// querying the database.
        /// </summary>
        public ObservableCollection<TEntity> ManagedEntities<TEntity>() where TEntity : class
        {
            return this.AllManagedEntities<TEntity>();
        }

        /// <summary>
        /// Merges the full set for the requested entity type into the tracked-entity collection,
        /// applying the optional includer; any type other than the two entity types throws
        /// NotImplementedException.
        /// </summary>
        public ObservableCollection<TEntity> Get<TEntity>(NavigationPropertyIncluder navigationPropertyIncluder = null) 
            where TEntity : class
        {
            if (typeof(TEntity) == typeof(Type1077SpeechImage))
            {
                return this.AllManagedEntities<TEntity>()
                                            .All((IQueryable<TEntity>)Type1077SpeechImages, navigationPropertyIncluder);
            }
            if (typeof(TEntity) == typeof(Type1077License))
            {
                return this.AllManagedEntities<TEntity>()
                                            .All((IQueryable<TEntity>)Type1077Licenses, navigationPropertyIncluder);
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// Uses the same dispatch as Get, but loads only the entities that match filter; a null
        /// filter fails the contract before any type check.
        /// </summary>
        public ObservableCollection<TEntity> Query<TEntity>(Expression<Func<TEntity, bool>> filter,
                                                           NavigationPropertyIncluder navigationPropertyIncluder = null) 
            where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(filter != null);

            ObservableCollection<TEntity> result;
            if (typeof(TEntity) == typeof(Type1077SpeechImage))
            {
                result = this.AllManagedEntities<TEntity>()
                                            .Query((IQueryable<TEntity>)Type1077SpeechImages, filter, navigationPropertyIncluder);
            }
            else if (typeof(TEntity) == typeof(Type1077License))
            {
                result = this.AllManagedEntities<TEntity>()
                                            .Query((IQueryable<TEntity>)Type1077Licenses, filter, navigationPropertyIncluder);
            }
            else
            {
                throw new NotImplementedException();
            }
            return result;
        }

        /// <summary>
        /// Types other than the two entities are silently ignored, unlike Get and Query, which
        /// throw; the entity is only marked as added and reaches the database on the next Save.
        /// </summary>
        public void Add<TEntity>(TEntity entity) 
            where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            if (entity is Type1077License)
            {
                Type1077Licenses.AddObject(entity as Type1077License);
            }
            else if (entity is Type1077SpeechImage)
            {
                Type1077SpeechImages.AddObject(entity as Type1077SpeechImage);
            }
        }

        /// <summary>
        /// Marks the entity for deletion in its matching set; as in Add, unknown types are ignored,
        /// and nothing is removed until Save.
        /// </summary>
        public void Delete<TEntity>(TEntity entity) 
            where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            if (entity is Type1077License)
            {
                Type1077Licenses.DeleteObject(entity as Type1077License);
            }
            else if (entity is Type1077SpeechImage)
            {
                Type1077SpeechImages.DeleteObject(entity as Type1077SpeechImage);
            }
        }

        public TEntity Refresh<TEntity>(TEntity entity) 
            where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            return this.RefreshData( entity );
        }

        /// <summary>
        /// Reloads every entity of the chosen set; unknown types do nothing.
        /// </summary>
        public void Refresh<TEntity>() 
            where TEntity : class
        {
            if (typeof(TEntity) == typeof(Type1077License))
            {
                this.RefreshData(Type1077Licenses);
            }
            else if (typeof(TEntity) == typeof(Type1077SpeechImage))
            {
                this.RefreshData(Type1077SpeechImages);
            }
        }

        #endregion

        #region IUnitOfWork

        /// <summary>
        /// These explicit interface members pass straight to ObjectContext.Refresh, so the caller
        /// chooses through refreshMode whether store values or client changes win.
        /// </summary>
        void IUnitOfWork.Refresh(RefreshMode refreshMode, 
                                 IEnumerable collection)
        {
            Contract.Requires<System.Exception>(collection != null);

            base.Refresh(refreshMode, collection);
        }

        void IUnitOfWork.Refresh(RefreshMode refreshMode,
                                 Object entity)
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            base.Refresh(refreshMode, entity);
        }

        #endregion



        #region Factory Method

        /// <summary>
        /// The speech importer's default constructor hands this method to UnitOfWorkFactory to
        /// obtain its context.
        /// </summary>
        public static IType1077Context Create()
        {
            return new Type1077Context();
        }

        #endregion Factory Method
    }
}
