using System;
using System.Collections.ObjectModel;
using System.Data.Entity.Core.Objects;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Linq.Expressions;

using QuareVel.DatabaseManagement;
using QuareVel.DataPersistence;
using QuareVel.Logging;
using QuareVel.Extensions;

using QuareVel.UST.PersistenceLayer;
using QuareVel.Ust;


namespace QuareVel.UST.PersistenceLayer
{
    /// <summary>
    /// Entity Framework object context for the test information entities. It exposes one object
    /// set, and the generic unit-of-work members only act on UstTestInformation.
    /// </summary>
    public class UstTestInformationContext : ObjectContext, IUstTestInformationContext
    {
        /// <summary>
        /// The connection string is built from the model's assembly, resource name and container
        /// name. A mismatch fails when the context is constructed, not when it is first queried.
        /// </summary>
        public UstTestInformationContext () : base (
            DatabaseProviderFactory.Instance.GetEntityFrameworkConnectionString (
                new EntityModelInformation (
                    "QuareVel.UST.PersistenceLayer", 
                    "UST.PersistenceLayer.UstTestModel", 
                    "UstEntities", 
                    "BRANODEX.Test")))
        {
            // With lazy loading off, navigation properties stay empty unless a
            // NavigationPropertyIncluder asks for them in Get or Query.
            ContextOptions.LazyLoadingEnabled = false;
            #region Set to 'true' when using transparent proxy
            ContextOptions.ProxyCreationEnabled = true;
            #endregion  /** Set to 'true' when using transparent proxy **/
            // The object set must be created here because every query, add and delete below goes
            // through it.
            UstTestInformation = this.CreateObjectSet<UstTestInformation>();
        }

        #region IUnitOfWork

        /// <summary>
        /// Gets or sets the underlying object set for the test information entities.
        /// </summary>
        public IObjectSet<UstTestInformation> UstTestInformation { get; set; }


        /// <summary>
        /// Validates the data before saving.
        /// </summary>
        /// <param name="validationErrors">The validation errors which occurred, if any.</param>
        /// <returns>If the model has no validation errors returns true or false otherwise.</returns>
        public bool ValidateBeforeSave (out string validationErrors)
        {
            // No validation yet, return success.
            validationErrors = string.Empty;
            return true;
        }

        /// <summary>
        /// Validates and saves the Ust test data.</summary>
        /// <returns>Errors that occurred, empty string if no problems. Validation errors or persistence layer errors come back as string.</returns>
        public string Save ()
        {
            // Any failure is logged with the context type and then rethrown. Callers get an
            // exception for persistence errors, but a returned string for validation errors.
            try
            {
                // Update date/time information of entities.
                var addedAndModifiedEntities = this.AddedAndModifiedEntities<UstTestInformation> ();
                foreach (var entity in addedAndModifiedEntities)
                {
                    // Created is set only once: when it is missing or still holds the default
                    // DateTime.MinValue. Modified is overwritten on every save of an added or
                    // modified entity.
                    if (entity.Created == null || entity.Created == DateTime.MinValue)
                        entity.Created = DateTime.Now;
                    entity.Modified = (DateTime?) DateTime.Now;
                }

                string validationErrors;
                // ValidateBeforeSave currently always succeeds, so in practice the error string is
                // only returned if it is given real checks later.
                if (ValidateBeforeSave (out validationErrors))
                {
                    // At the end, save the data into the database.
                    this.SaveChanges ();
                    return string.Empty;
                }

                return string.Format ("Test data not saved due to validation errors: {0}", validationErrors);
            }

            catch (System.Exception ex)
            {
                Logger.Error (ex, "Failure while storing test data for {0}.", GetType ());

                throw;
            }
        }


        /// <summary>
        /// Gets all the entities registered to the entity framework regardless of their current state.
        /// </summary>
        /// <typeparam name="TEntity">The type of the entity.</typeparam>
        /// <returns>An enumerable collection of all the entities.</returns>
        public ObservableCollection<TEntity> ManagedEntities<TEntity> () where TEntity : class
        {
            return this.AllManagedEntities<TEntity> ();
        }

        /// <summary>
        /// Gets all the entities of a given type.
        /// </summary>
        /// <typeparam name="TEntity">The type of the entity.</typeparam>
        /// <param name="navigationPropertyIncluder">The navigation property includer.</param>
        /// <returns>An enumerable collection of all the entities.</returns>
        public ObservableCollection<TEntity> Get<TEntity> (NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
        {
            // Only UstTestInformation is supported. Any other entity type throws
            // NotImplementedException instead of returning an empty collection.
            if (typeof (TEntity) == typeof (UstTestInformation))
                return EntityFrameworkHelper.All<TEntity> (
                    this.AllManagedEntities<TEntity> (), 
                   (IQueryable<TEntity>) this.UstTestInformation, 
                    navigationPropertyIncluder);

            // Other entity types are not supported and fail here.
            throw new NotImplementedException ();
        }

        /// <summary>
        /// Queries for a set of entities of a given type that fulfill the given condition.
        /// </summary>
        /// <typeparam name="TEntity">The type of the entity.</typeparam>
        /// <param name="filter">The filter condition.</param>
        /// <param name="navigationPropertyIncluder">The navigation property includer.</param>
        /// <returns>A collection of entities that fulfill the filter condition.</returns>
        public ObservableCollection<TEntity> Query<TEntity> (Expression<Func<TEntity, bool>> filter, NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
        {
            // Query merges entities already tracked by the context with the filtered database
            // query, so unsaved additions can appear in the result.
            Contract.Requires<ArgumentNullException> (filter != null, "filter != null");

            ObservableCollection<TEntity> query;
            if (typeof (TEntity) == typeof (UstTestInformation))
                query = EntityFrameworkHelper.Query (this.AllManagedEntities<TEntity> (), (IQueryable<TEntity>) UstTestInformation, filter, navigationPropertyIncluder);
            else
                throw new NotImplementedException ();

            return query;
        }

        #region /**           Entity life cycle management         **/


        /// <summary>
        /// Adds an entity of a given type to the database.
        /// </summary>
        /// <typeparam name="TEntity">The type of entity.</typeparam>
        /// <param name="entity">The entity to from the database.</param>
        public void Add<TEntity> (TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException> (entity != null, "entity != null");

            // Entities of any other type are silently ignored, so no error is raised and nothing
            // is added.
            if (entity is UstTestInformation)
                this.UstTestInformation.AddObject (entity as UstTestInformation);
        }

        /// <summary>
        /// Deletes an entity of a given type from the database.
        /// </summary>
        /// <typeparam name="TEntity">The type of the entity.</typeparam>
        /// <param name="entity">The entity to be deleted from the database.</param>
        public void Delete<TEntity> (TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException> (entity != null, "entity != null");

            // As with Add, an entity of another type is silently ignored.
            if (entity is UstTestInformation)
                this.UstTestInformation.DeleteObject (entity as UstTestInformation);
        }

        /// <summary>
        /// Refreshes the specified entity.For the reverse of what this method does see <see cref="Save"/>
        /// </summary>
        /// <typeparam name="TEntity">The type of the entity.</typeparam>
        /// <param name="entity">The entity.</param>
        /// <returns>Returns a new instance of the entity as it exists in the database; the returned object is the same as the passed in object.</returns>
        public TEntity Refresh<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException> (entity != null, "entity != null");

            // The entity is reloaded from the database into the tracked instance. Local unsaved
            // changes to it are replaced.
            var refreshedSelectedItem =
                this.RefreshData (entity);

            return refreshedSelectedItem;
        }

        /// <summary>
        /// Refreshes the specified entity.For the reverse of what this method does see <see cref="Save"/>
        /// </summary>
        /// <typeparam name="TEntity">The type of the entity.</typeparam>
        public void Refresh<TEntity>() where TEntity : class
        {
            // The generic argument is not used. This always refreshes the whole UstTestInformation
            // set.
            this.RefreshData (
                (UstTestInformation == null) ?
                    default(ObjectSet<UstTestInformation>) :
                    UstTestInformation);
        }

        #endregion /**        Entity life management end           **/
        #endregion /** IUnitOfWork **/

        #region Create
        /// <summary>
        /// Creates a new test information context.
        /// </summary>
        /// <returns>The new context.</returns>
        public static IUstTestInformationContext Create ()
        {
            return new UstTestInformationContext ();
        }
        #endregion /**      Create     **/

        #region Fields
        private static readonly ILogger Logger = LogFactory.Instance.Create (Log.PersistenceLayer);
        #endregion /**      Fields     **/

        #region IUnitOfWork
        /// <summary>
        /// Explicit interface implementations forward to ObjectContext.Refresh with the caller's
        /// refresh mode.
        /// </summary>
        void IUnitOfWork.Refresh(RefreshMode refreshMode, System.Collections.IEnumerable collection)
        {
            // This contract throws a plain Exception, unlike the ArgumentNullException used
            // elsewhere, so a catch block for ArgumentNullException will not see it.
            Contract.Requires<System.Exception> (collection != null, "entityCollection != null");

            this.Refresh (refreshMode, collection);
        }

        void IUnitOfWork.Refresh(RefreshMode refreshMode, object entity)
        {
            Contract.Requires<ArgumentNullException> (entity != null, "entity != null");

            this.Refresh (refreshMode, entity);
        }
        #endregion /** IUnitOfWork end **/
    }
}
