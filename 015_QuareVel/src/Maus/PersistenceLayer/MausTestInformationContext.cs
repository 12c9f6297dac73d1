/*
 * Entity Framework ObjectContext that serves as the unit of work for MAUS test records. It
 * connects through a connection string that the DatabaseProviderFactory builds from the entity
 * model information. Its generic methods serve only the MausTestInformation set: Get and Query
 * throw NotImplementedException for other types, while Add and Delete ignore them. Save stamps
 * creation and modification times on added or modified records, runs validation, calls
 * SaveChanges, and logs and rethrows any exception. Create returns a new context on each call.
 */
namespace QuareVel.Maus.PersistenceLayer
{
    using System;
    using System.Collections;
    using System.Collections.ObjectModel;
    using System.Data.Entity.Core.Objects;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using System.Linq.Expressions;
    using QuareVel.DatabaseManagement;
    using QuareVel.DataPersistence;
    using QuareVel.Extensions;
    using QuareVel.Logging;

    /// <summary>
    /// MAUS test information context.
    /// </summary>
    public class MausTestInformationContext : ObjectContext, IMausTestInformationContext
    {
        /// <summary>
        /// The logger.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(typeof(MausTestInformation));

        /// <summary>
        /// Initializes a new instance of the <see cref="MausTestInformationContext"/> class.
        /// </summary>
        public MausTestInformationContext()
            : base(DatabaseProviderFactory.Instance.GetEntityFrameworkConnectionString(new EntityModelInformation("QuareVel.Maus.PersistenceLayer", "Maus.PersistenceLayer.MausTestModel", "MausEntities", "BRANODEX.Test")))
        {
            // With lazy loading off, related data is not fetched when a navigation property is
            // read; it can be pulled in through the NavigationPropertyIncluder passed to Get or
            // Query.
            this.ContextOptions.LazyLoadingEnabled = false;
            this.ContextOptions.ProxyCreationEnabled = true;

            // The object set is created once per context and backs the queries, adds and deletes
            // below.
            this.MausTestInformation = this.CreateObjectSet<MausTestInformation>();
        }

        /// <summary>
        /// Gets or sets the MAUS test information.
        /// </summary>
        /// <value>The MAUS test information.</value>
        public IObjectSet<MausTestInformation> MausTestInformation { get; set; }

        /// <inheritdoc/>
        public bool ValidateBeforeSave(out string validationErrors)
        {
            // Reports no errors for any input, so Save always goes on to SaveChanges.
            validationErrors = string.Empty;
            return true;
        }

        /// <inheritdoc/>
        public string Save()
        {
            try
            {
                // Created is set only when it is missing or DateTime.MinValue, so an existing
                // creation time survives later edits. Modified is set on every save, and both use
                // local time.
                foreach (var newEntity in this.AddedAndModifiedEntities<MausTestInformation>())
                {
                    if (newEntity.Created == null || newEntity.Created == DateTime.MinValue)
                    {
                        newEntity.Created = DateTime.Now;
                    }

                    newEntity.Modified = DateTime.Now;
                }

                string validationErrors;
                if (this.ValidateBeforeSave(out validationErrors))
                {
                    this.SaveChanges();
                }
                else
                {
                    // A validation failure returns this message instead of throwing, and nothing
                    // is written.
                    return string.Format("Maus test data not saved due to validation errors: {0}", validationErrors);
                }

                // An empty string tells the caller that the save succeeded.
                return string.Empty;
            }
            catch (Exception ex)
            {
                // The failure is logged with its exception and rethrown with throw, so the caller
                // sees the original stack trace.
                Logger.Error(ex, "Failure while storing Maus data.");
                throw;
            }
        }

        /// <inheritdoc/>
        public ObservableCollection<TEntity> ManagedEntities<TEntity>() where TEntity : class
        {
            return this.AllManagedEntities<TEntity>();
        }

        /// <inheritdoc/>
        public ObservableCollection<TEntity> Get<TEntity>(NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
        {
            if (typeof(TEntity) == typeof(MausTestInformation))
            {
                // Combines the entities this context already tracks with the MAUS object set; the
                // cast is valid because of the type check above.
                return EntityFrameworkHelper.All(this.AllManagedEntities<TEntity>(), (IQueryable<TEntity>)this.MausTestInformation, navigationPropertyIncluder);
            }

            throw new NotImplementedException();
        }

        /// <inheritdoc/>
        public ObservableCollection<TEntity> Query<TEntity>(Expression<Func<TEntity, bool>> filter, NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
        {
            // A null filter fails the contract before any type check is made.
            Contract.Requires<ArgumentNullException>(filter != null);

            ObservableCollection<TEntity> foundInstances;
            if (typeof(TEntity) == typeof(MausTestInformation))
            {
                foundInstances = EntityFrameworkHelper.Query(this.AllManagedEntities<TEntity>(), (IQueryable<TEntity>)this.MausTestInformation, filter, navigationPropertyIncluder);
            }
            else
            {
                throw new NotImplementedException();
            }

            return foundInstances;
        }

        /// <inheritdoc/>
        public void Add<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            // Entities of other types are silently ignored here and in Delete, unlike Get and
            // Query, which throw.
            if (entity is MausTestInformation)
            {
                this.MausTestInformation.AddObject(entity as MausTestInformation);
            }
        }

        /// <inheritdoc/>
        public void Delete<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            if (entity is MausTestInformation)
            {
                this.MausTestInformation.DeleteObject(entity as MausTestInformation);
            }
        }

        /// <inheritdoc/>
        public TEntity Refresh<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            var returnValue = this.RefreshData(entity);

            return returnValue;
        }

        /// <inheritdoc/>
        public void Refresh<TEntity>() where TEntity : class
        {
            // Refreshes the whole MAUS set, whatever TEntity is.
            this.RefreshData(this.MausTestInformation);
        }

        /// <summary>
        /// Creates this instance.
        /// </summary>
        /// <returns>The instance.</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "The connection has to stay open.")]
        public static IMausTestInformationContext Create()
        {
            return new MausTestInformationContext();
        }

        #region IUnitOfWork implementation

        /// <summary>
        /// Refreshes ObjecContect with collection of entities.
        /// </summary>
        /// <param name="refreshMode">Refresh mode.</param>
        /// <param name="collection">Collection.</param>
        void IUnitOfWork.Refresh(RefreshMode refreshMode, IEnumerable collection)
        {
            // A null collection fails with a plain Exception rather than ArgumentNullException.
            Contract.Requires<Exception>(collection != null);

            // Both explicit IUnitOfWork refresh methods pass straight through to
            // ObjectContext.Refresh with the caller's refresh mode.
            base.Refresh(refreshMode, collection);
        }

        /// <summary>
        /// Refreshes context with object.
        /// </summary>
        /// <param name="refreshMode">Refresh mode.</param>
        /// <param name="entity">Entity.</param>
        void IUnitOfWork.Refresh(RefreshMode refreshMode, object entity)
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            base.Refresh(refreshMode, entity);
        }

        #endregion
    }
}
