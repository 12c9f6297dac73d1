/*
 * Entity Framework ObjectContext that serves as the unit of work for tinnitus test records only.
 * Save stamps Created and Modified on pending records before writing them. Get, Query, Add, Delete
 * and the Refresh overloads all work on the single TinnitusTestInformation object set. The static
 * Create method is the factory that the tinnitus plugin and view model hand to UnitOfWorkFactory.
 */
namespace QuareVel.Tinnitus.PersistenceLayer
{
	using System;
	using System.Collections;
	using System.Diagnostics.Contracts;
	using System.Collections.ObjectModel;
	using System.Data.Entity;
	using System.Data.Entity.Core.Metadata.Edm;
	using System.Data.Entity.Core.Objects;
	using System.Linq;
	using System.Linq.Expressions;
	using QuareVel.DatabaseManagement;
	using QuareVel.DataPersistence;
	using QuareVel.Extensions;
	using QuareVel.Logging;

	public class TinnitusTestInformationContext : ObjectContext, ITinnitusTestInformationContext, IUnitOfWork
	{
		private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PersistenceLayer);

		/// <summary>
		/// The Entity Framework connection string is resolved from the model information once, when
		/// the context is built.
		/// </summary>
		public TinnitusTestInformationContext()
			: base(DatabaseProviderFactory.Instance.GetEntityFrameworkConnectionString(new EntityModelInformation("QuareVel.Tinnitus.PersistenceLayer", "Tinnitus.PersistenceLayer.TinnitusTestModel", "TinnitusEntities", "BRANODEX.Test")))
		{
            // Set the options
            this.ContextOptions.LazyLoadingEnabled = false;
            // With lazy loading off, related entities are not fetched when a navigation property
            // is read, so they have to be loaded explicitly.
            this.ContextOptions.ProxyCreationEnabled = true;

			// lazy init of the entity sets
			this.TinnitusTestInformation = this.CreateObjectSet<TinnitusTestInformation>();
		}

		/// <summary>
		/// Created in the constructor, so every query and change below goes through this set.
		/// </summary>
		public IObjectSet<TinnitusTestInformation> TinnitusTestInformation { get; set; }
	
		/// <summary>
		/// Returns true with an empty message, so Save goes straight on to SaveChanges.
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
				// By default only HistoryTrackingTable derived entities get created and modified set automatically.
				// Force every one to get updated.
				foreach(var t in this.AddedAndModifiedEntities<TinnitusTestInformation>())
				{
					// A record whose Created is unset or equal to DateTime.MinValue gets both
					// stamps; a record that already has Created keeps it, and only Modified moves
					// to the current local time.
					if(t.Created == null || t.Created == DateTime.MinValue)
						t.Created = DateTime.Now;
					
					t.Modified = DateTime.Now;
				}

				string validationError;
				if (this.ValidateBeforeSave(out validationError))
                {
					this.SaveChanges();	
					return string.Empty;
				}
				// A non-empty return means nothing was written; the empty string returned above
				// means the save succeeded.
				return string.Format("Test data not saved due to validation errors: {0}", validationError);
			}
			catch(Exception ex)
			{
				// The failure is logged with the concrete context type and rethrown with its
				// original stack, so callers still receive the exception.
				Logger.Error(ex, "Failure while storing test data for {0}.", this.GetType());
				throw;
			}
		}

        public ObservableCollection<TEntity> ManagedEntities<TEntity>() where TEntity : class
        {
            return (this as ObjectContext).AllManagedEntities<TEntity>();
        }

        public ObservableCollection<TEntity> Get<TEntity>(NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
        {
            // Only TinnitusTestInformation is served, and any other type throws
            // NotImplementedException; the cast holds because in this branch TEntity is that type.
            if (typeof(TEntity) == typeof(TinnitusTestInformation))
            {
                return this.AllManagedEntities<TEntity>().All((IQueryable<TEntity>)this.TinnitusTestInformation, navigationPropertyIncluder);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        public ObservableCollection<TEntity> Query<TEntity>(Expression<Func<TEntity, bool>> filter, NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(filter != null);
            ObservableCollection<TEntity> result;

            // Same type rule as Get: the filter runs only against the tinnitus set.
            if (typeof(TEntity) == typeof(TinnitusTestInformation))
            {
                result = this.AllManagedEntities<TEntity>().Query((IQueryable<TEntity>)this.TinnitusTestInformation, filter, navigationPropertyIncluder);
            }
            else
            {
                throw new NotImplementedException();
            }

            return result;
        }

        public void Add<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            // Entities of any other type are ignored without an error, unlike Get and Query, which
            // throw.
            if (entity is TinnitusTestInformation)
            {
                this.TinnitusTestInformation.AddObject(entity as TinnitusTestInformation);
            }
        }

        public void Delete<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            if (entity is TinnitusTestInformation)
            {
                this.TinnitusTestInformation.DeleteObject(entity as TinnitusTestInformation);
            }
        }

        public TEntity Refresh<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            var result = this.RefreshData<TEntity>(entity);

            return result;
        }

        /// <summary>
        /// TEntity is not used; the whole tinnitus object set is refreshed whatever type is given.
        /// </summary>
        public void Refresh<TEntity>() where TEntity : class
        {
            this.RefreshData(this.TinnitusTestInformation);
        }

        /// <summary>
        /// An explicit interface member can't be reached through this, so the call below binds to
        /// ObjectContext.Refresh and does not loop back here.
        /// </summary>
        void IUnitOfWork.Refresh(RefreshMode refreshMode, IEnumerable collection)
        {
            Contract.Requires<Exception>(collection != null);

            this.Refresh(refreshMode, collection);
        }

        /// <summary>
        /// As above, ObjectContext.Refresh for a single entity does the work.
        /// </summary>
        void IUnitOfWork.Refresh(RefreshMode refreshMode, object entity)
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            this.Refresh(refreshMode, entity);
        }

        /// <summary>
        /// Returned as the interface type so that UnitOfWorkFactory can use it as a context
        /// factory.
        /// </summary>
        public static ITinnitusTestInformationContext Create()
		{
			return new TinnitusTestInformationContext();
		}	
  	}
}
