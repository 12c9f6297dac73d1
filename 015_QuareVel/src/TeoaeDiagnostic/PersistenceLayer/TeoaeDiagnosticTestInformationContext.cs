using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Data.Entity.Core.Objects;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.DataPersistence;
using QuareVel.Extensions;
using QuareVel.DatabaseManagement;
using QuareVel.Logging;

namespace QuareVel.TeoaeDiagnostic.PersistenceLayer
{
    /// <summary>
    /// The data context for storing TEOAE diagnostic test informations. 
    /// </summary>
    public class TeoaeDiagnosticTestInformationContext : ObjectContext, ITeoaeDiagnosticTestInformationContext
    {
        #region Fields
        /// <summary>
        /// The logger
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PersistenceLayer);
        #endregion


        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="TeoaeDiagnosticTestInformationContext"/> class.
        /// </summary>
        public TeoaeDiagnosticTestInformationContext()
            : base(
                DatabaseProviderFactory.Instance.GetEntityFrameworkConnectionString(
                    new EntityModelInformation(
                        "QuareVel.TeoaeDiagnostic.PersistenceLayer",
                        "TeoaeDiagnostic.PersistenceLayer.TeoaeDiagnosticTestModel",
                        "TeoaeDiagnosticEntities",
                        "BRANODEX.Test")))
        {
            // Lazy loading is off, so related data is available only when it is included
            // explicitly through the navigation property includer.
            ContextOptions.LazyLoadingEnabled = false;
            ContextOptions.ProxyCreationEnabled = true;

            this.TeoaeDiagnosticTestInformation = this.CreateObjectSet<TeoaeDiagnosticTestInformation>();
        }
        #endregion

        /// <summary>
        /// Creates a new context instance.
        /// </summary>
        /// <returns>The new context.</returns>
        public static ITeoaeDiagnosticTestInformationContext Create()
        {
            return new TeoaeDiagnosticTestInformationContext();
        }

        #region Implementation of IEntityFrameworkTestInformationContext
        /// <summary>
        /// Gets or sets the TEOAE diagnostic test information.
        /// </summary>
        /// <value>
        /// The TEOAE diagnostic test information.
        /// </value>
        public IObjectSet<TeoaeDiagnosticTestInformation> TeoaeDiagnosticTestInformation { get; set; }

        /// <summary>
        /// Validates the current unit of work for possible errors before saving.
        /// </summary>
        /// <param name="validationErrors">The error message in case of an error (in non debug mode).</param>
        /// <returns>
        /// 	<c>true</c> if validation is ok; otherwise <c>false</c>.
        /// </returns>
        public bool ValidateBeforeSave(out string validationErrors)
        {
            // check data before saving
            validationErrors = string.Empty;

            return true;
        }

        /// <summary>
        /// Saves this unit of work.
        /// </summary>
        /// <returns>
        /// An empty string if it was successful; otherwise a message with the validation errors.
        /// </returns>
        public string Save()
        {
            try
            {
                string validationErrors;

                // update timestamps
                foreach (var entity in this.AddedAndModifiedEntities<TeoaeDiagnosticTestInformation>())
                {
                    // A missing or MinValue creation time counts as never set; an existing
                    // creation time is kept.
                    if (!entity.Created.HasValue || entity.Created == DateTime.MinValue)
                    {
                        entity.Created = DateTime.Now;
                    }

                    // Modified is renewed on every save of an added or modified entity.
                    entity.Modified = DateTime.Now;
                }

                // A failed validation returns a message and does not throw; in that case nothing
                // is written to the database.
                if (this.ValidateBeforeSave(out validationErrors))
                {
                    this.SaveChanges();

                    return string.Empty;
                }
                else
                {
                    return string.Format("Test data not saved due to validation errors: {0}", validationErrors);
                }
            }
            catch (System.Exception ex)
            {
                // The failure is logged and then rethrown, so callers still see the original
                // exception.
                Logger.Error(ex, "Failure while storing test data for {0}.", this.GetType());

                throw;
            }
        }

        /// <summary>
        /// Gets a collection of all managed entities of the given <typeparamref name="TEntity"/>.
        /// </summary>
        /// <typeparam name="TEntity">The defining entity type.</typeparam>
        /// <returns>An observable collection of managed entities.</returns>
        public ObservableCollection<TEntity> ManagedEntities<TEntity>()
            where TEntity : class
        {
            return this.AllManagedEntities<TEntity>();
        }

        /// <summary>
        /// Gets a collection of all entities.
        /// </summary>
        /// <typeparam name="TEntity">The defining entity type.</typeparam>
        /// <param name="navigationPropertyIncluder">The navigation property includer.</param>
        /// <returns>An observable collection of entities.</returns>
        public ObservableCollection<TEntity> Get<TEntity>(NavigationPropertyIncluder navigationPropertyIncluder = null)
            where TEntity : class
        {
            // This context handles only the TEOAE diagnostic entity; any other type throws
            // NotImplementedException.
            if (typeof(TEntity) == typeof(TeoaeDiagnosticTestInformation))
            {
                return this.AllManagedEntities<TEntity>().All((IQueryable<TEntity>)this.TeoaeDiagnosticTestInformation, navigationPropertyIncluder);
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets a collection entities matching the given filter.
        /// </summary>
        /// <typeparam name="TEntity">The defining entity type.</typeparam>
        /// <param name="filter">The filter.</param>
        /// <param name="navigationPropertyIncluder">The navigation property includer.</param>
        /// <returns>An observable collection of entities.</returns>
        public ObservableCollection<TEntity> Query<TEntity>(System.Linq.Expressions.Expression<Func<TEntity, bool>> filter, NavigationPropertyIncluder navigationPropertyIncluder = null)
            where TEntity : class
        {
            // A null filter breaks the contract and raises ArgumentNullException.
            Contract.Requires<System.ArgumentNullException>(filter != null, "filter != null");
            ObservableCollection<TEntity> observableCollection;

            if (typeof(TEntity) == typeof(TeoaeDiagnosticTestInformation))
            {
                // The cast is valid only because the type check above has matched TEntity to the
                // object set's element type.
                observableCollection = this.AllManagedEntities<TEntity>().Query((IQueryable<TEntity>)this.TeoaeDiagnosticTestInformation, filter, navigationPropertyIncluder);
            }
            else
            {
                throw new NotImplementedException();
            }

            return observableCollection;
        }

        /// <summary>
        /// Refreshes the given collection of entities.
        /// </summary>
        /// <param name="refreshMode">The refresh mode.</param>
        /// <param name="collection">The entity collection.</param>
        void IUnitOfWork.Refresh(RefreshMode refreshMode, IEnumerable collection)
        {
            Contract.Requires<System.Exception>(collection != null, "entityCollection != null");
            base.Refresh(refreshMode, collection);
        }

        /// <summary>
        /// Refreshes the given entity.
        /// </summary>
        /// <param name="refreshMode">The refresh mode.</param>
        /// <param name="entity">The entity.</param>
        void IUnitOfWork.Refresh(RefreshMode refreshMode, object entity)
        {
            Contract.Requires<ArgumentNullException>(entity != null, "entity != null");
            base.Refresh(refreshMode, entity);
        }
        #endregion

        #region Implementation of IUnitOfWork
        /// <summary>
        /// Adds an entity to the data model.
        /// </summary>
        /// <typeparam name="TEntity">The type of the entity.</typeparam>
        /// <param name="entity">The entity.</param>
        public void Add<TEntity>(TEntity entity)
            where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

            // Entities of other types are silently ignored, with no exception.
            if (entity is TeoaeDiagnosticTestInformation)
            {
                this.TeoaeDiagnosticTestInformation.AddObject(entity as TeoaeDiagnosticTestInformation);
            }
        }

        /// <summary>
        /// Deletes an entity from the data model.
        /// </summary>
        /// <typeparam name="TEntity">The type of the entity.</typeparam>
        /// <param name="entity">The entity.</param>
        public void Delete<TEntity>(TEntity entity)
            where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

            // Entities of other types are silently ignored, with no exception.
            if (entity is TeoaeDiagnosticTestInformation)
            {
                this.TeoaeDiagnosticTestInformation.DeleteObject(entity as TeoaeDiagnosticTestInformation);
            }
        }

        /// <summary>
        /// Refreshes the specified entity.
        /// </summary>
        /// <typeparam name="TEntity">The type of the entity.</typeparam>
        /// <param name="entity">The entity to refresh.</param>
        /// <returns>
        /// The refreshed entity.
        /// </returns>
        public TEntity Refresh<TEntity>(TEntity entity)
            where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null, "entity != null");
            TEntity refreshedEntity;

            refreshedEntity = this.RefreshData(entity);

            return refreshedEntity;
        }
        /// <summary>
        /// Refresh entities of the type <typeparamref name="TEntity"/>
        /// </summary>
        /// <typeparam name="TEntity">The type of the entity </typeparam>
        public void Refresh<TEntity>()
            where TEntity : class
        {
            // The type argument is not used; the TEOAE object set is always refreshed.
            this.RefreshData(this.TeoaeDiagnosticTestInformation);
        }
        #endregion
    }
}
