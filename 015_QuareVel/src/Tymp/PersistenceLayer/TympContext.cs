/*
 * Entity Framework ObjectContext that serves as the unit of work for tympanometry test records
 * only. Save stamps Created and Modified on pending records before writing them. Get, Query, Add,
 * Delete and the Refresh overloads all act on the single TympTestInformation object set. The
 * static Create method is the factory for callers that need an ITympContext.
 */
namespace QuareVel.Tymp.PersistenceLayer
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
	
	public class TympContext : ObjectContext, ITympContext, IUnitOfWork
	{
		private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PersistenceLayer);

		/// <summary>
		/// The connection string is resolved from the model information once, at construction;
		/// unlike the tinnitus context, no context options are changed here.
		/// </summary>
		public TympContext()
			: base(DatabaseProviderFactory.Instance.GetEntityFrameworkConnectionString(new EntityModelInformation("QuareVel.Tymp.PersistenceLayer", "Tymp.PersistenceLayer.TympTestModel", "TympEntities", "BRANODEX.Test")))
		{
			// lazy init of the entity sets
			this.TympTestInformation = this.CreateObjectSet<TympTestInformation>();
		}
	
		/// <summary>
		/// The setter is private, so the set created in the constructor is the only one this
		/// context ever uses.
		/// </summary>
		public IObjectSet<TympTestInformation> TympTestInformation { get; private set; }
	
		/// <summary>
		/// Returns true with an empty message, so Save proceeds directly to SaveChanges.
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
				foreach(var t in this.AddedAndModifiedEntities<TympTestInformation>())
				{
					// A record without Created, or with DateTime.MinValue, gets both timestamps; a
					// record that already has Created keeps it, and only Modified is set to the
					// current local time.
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
				// A non-empty result means nothing was saved; the empty string returned above
				// means success.
				return string.Format("Test data not saved due to validation errors: {0}", validationError);
			}
			catch(Exception ex)
			{
				// Logged with the concrete context type, then rethrown unchanged so the caller
				// still sees the failure.
				Logger.Error(ex, "Failure while storing test data for {0}.", this.GetType());
				throw;
			}
		}

        public ObservableCollection<TEntity> ManagedEntities<TEntity>() where TEntity : class
        {
            return (this as ObjectContext).AllManagedEntities<TEntity>();
        }

        /// <summary>
        /// The includer parameter has no default here, so every caller must pass an argument for
        /// it.
        /// </summary>
        public ObservableCollection<TEntity> Get<TEntity>(NavigationPropertyIncluder navigationPropertyIncluder) where TEntity : class
        {
            // Any type other than TympTestInformation throws NotImplementedException; in this
            // branch the cast to IQueryable<TEntity> is valid.
            if (typeof(TEntity) == typeof(TympTestInformation))
            {
                return this.AllManagedEntities<TEntity>().All((IQueryable<TEntity>)this.TympTestInformation, navigationPropertyIncluder);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Applies the same type rule as Get, and the includer must again be passed explicitly.
        /// </summary>
        public ObservableCollection<TEntity> Query<TEntity>(Expression<Func<TEntity, bool>> filter, NavigationPropertyIncluder navigationPropertyIncluder) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(filter != null);
            ObservableCollection<TEntity> result;

            if (typeof(TEntity) == typeof(TympTestInformation))
            {
                result = this.AllManagedEntities<TEntity>().Query((IQueryable<TEntity>)this.TympTestInformation, filter, navigationPropertyIncluder);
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

            // Other entity types are skipped without an error, while Get and Query throw for them.
            if (entity is TympTestInformation)
            {
                this.TympTestInformation.AddObject(entity as TympTestInformation);
            }
        }

        public void Delete<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            if (entity is TympTestInformation)
            {
                this.TympTestInformation.DeleteObject(entity as TympTestInformation);
            }
        }

        public TEntity Refresh<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            var result = this.RefreshData<TEntity>(entity);

            return result;
        }

        /// <summary>
        /// TEntity is ignored; the whole tymp object set is refreshed.
        /// </summary>
        public void Refresh<TEntity>() where TEntity : class
        {
            this.RefreshData(this.TympTestInformation);
        }

        /// <summary>
        /// Explicit interface members are not visible through this, so the call below binds to
        /// ObjectContext.Refresh and cannot recurse.
        /// </summary>
        void IUnitOfWork.Refresh(RefreshMode refreshMode, IEnumerable collection)
        {
            Contract.Requires<Exception>(collection != null);

            this.Refresh(refreshMode, collection);
        }

        /// <summary>
        /// Same binding as above, for a single entity.
        /// </summary>
        void IUnitOfWork.Refresh(RefreshMode refreshMode, object entity)
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            this.Refresh(refreshMode, entity);
        }

        /// <summary>
        /// Returned as the interface so that it can serve as a unit-of-work factory.
        /// </summary>
        public static ITympContext Create()
		{
			return new TympContext();
		}	
  	}
}
