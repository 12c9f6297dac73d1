using System;
using System.Collections.ObjectModel;
using System.Diagnostics.Contracts;
using System.Linq.Expressions;
using System.Threading.Tasks;
using QuareVel.Exception;

namespace QuareVel.DataPersistence
{
    /// <summary>
    /// Defines a repository which provides an interface to the underlying storage.
    /// </summary>
    /// <typeparam name="TUnitOfWork">The type of the UnitOfWork.</typeparam>
    /// <typeparam name="TEntity">The type of the entity.</typeparam>
    public class Repository<TUnitOfWork, TEntity> : IRepository<TEntity>
        where TUnitOfWork : class, IUnitOfWork
        where TEntity : class
    {
        #region Private Fields
        private readonly Expression<Func<TUnitOfWork, object>> _entityPropertyAccessor;
        #endregion Private Fields

        #region Constructors
        /// <summary>
        /// Creates a new instance of the Repository type for the given unit of work.
        /// </summary>
        /// <param name="unitOfWork">The <see cref="UnitOfWork"/> instance.</param>
        public Repository(UnitOfWork unitOfWork)
        {
            Contract.Requires<ArgumentNullException>(unitOfWork != null);

            Context = unitOfWork;
        }

        /// <summary>
        /// Creates a new instance of the Repository type for the given unit of work.
        /// </summary>
        /// <param name="unitOfWork">The <see cref="UnitOfWork"/> instance.</param>
        /// <param name="entityPropertyAccessor">The accessor for the entity collection.</param>
        public Repository(UnitOfWork unitOfWork, Expression<Func<TUnitOfWork, object>> entityPropertyAccessor)
            : this(unitOfWork)
        {
            // Repeats the check and assignment of the chained constructor; the only new work is
            // storing the accessor.
            Contract.Requires<ArgumentNullException>(unitOfWork != null);

            Context = unitOfWork;
            // May be null; All then falls back to the overload without an accessor.
            _entityPropertyAccessor = entityPropertyAccessor;
        }
        #endregion Constructors

        #region Interface Implementations

        #region IRepository<TEntity>
        /// <summary>
        /// Gets the <see cref="UnitOfWork"/> instance.
        /// </summary>
        public UnitOfWork Context
        {
            get;
            private set;
        }

        /// <summary>
        /// Adds an item to the context instance.
        /// </summary>
        /// <param name="entity">The item to add.</param>
        public void Add(TEntity entity)
        {
            Contract.Requires<ArgumentNullException>(entity != null);
            Contract.Assume(Context != null);

            // Contract checks may not be present at run time, so null is also checked here
            // explicitly.
            if (Context == null) throw ExceptionFactory.Instance.CreateException<InvalidOperationException>();
            // A null entity is silently ignored when the contract check does not run.
            if (entity == null) return;

            Context.Add<TUnitOfWork, TEntity>(entity);
        }

        /// <summary>
        /// Deletes an item to from the context instance.
        /// </summary>
        /// <param name="entity">The item to delete.</param>
        public void Delete(TEntity entity)
        {
            Contract.Requires<ArgumentNullException>(entity != null);
            Contract.Assume(Context != null);

            if (Context == null) throw ExceptionFactory.Instance.CreateException<InvalidOperationException>();
            if (entity == null) return;

            Context.Delete<TUnitOfWork, TEntity>(entity);
        }

        /// <summary>
        /// Performs a query using the given filter.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="navigationPropertyIncluder">Specifies the navigation properties which shall be eager loaded.</param>
        /// <returns>The query result.</returns>
        public ObservableCollection<TEntity> Query(Expression<Func<TEntity, bool>> filter, NavigationPropertyIncluder navigationPropertyIncluder = null)
        {
            Contract.Requires<ArgumentNullException>(filter != null);
            Contract.Assume(Context != null);

            if (Context == null) throw ExceptionFactory.Instance.CreateException<InvalidOperationException>();

            // Requires rejects a null filter, so the GetAll branch is reached only when contract
            // checks do not run.
            return filter == null
                ? this.Context.GetAll<TUnitOfWork, TEntity>(navigationPropertyIncluder)
                : this.Context.Get<TUnitOfWork, TEntity>(filter, navigationPropertyIncluder);
        }

        /// <summary>
        /// Performs an asynchronous query using the given filter.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="navigationPropertyIncluder">Specifies the navigation properties which shall be eager loaded.</param>
        /// <returns>The query result.</returns>
        public async Task<ObservableCollection<TEntity>> QueryAsync(
            Expression<Func<TEntity, bool>> filter,
            NavigationPropertyIncluder navigationPropertyIncluder = null)
        {
            // Unlike Query, a null filter is allowed here and returns all entities.
            Contract.Assume(Context != null);
            if (Context == null) throw ExceptionFactory.Instance.CreateException<InvalidOperationException>();

            // The work runs synchronously on the calling thread; the method only wraps the result
            // in a task.
            return filter == null
                ? this.Context.GetAll<TUnitOfWork, TEntity>(navigationPropertyIncluder)
                : this.Context.Get<TUnitOfWork, TEntity>(filter, navigationPropertyIncluder);
        }

        /// <summary>
        /// Queries all items.
        /// </summary>
        /// <param name="navigationPropertyIncluder">Specifies the navigation properties which shall be eager loaded.</param>
        /// <returns>All items.</returns>
        public ObservableCollection<TEntity> All(NavigationPropertyIncluder navigationPropertyIncluder = null)
        {
            // The accessor is passed on when it was given in the constructor; otherwise the
            // entities are loaded by type alone.
            return _entityPropertyAccessor != null
                       ? this.Context.GetAll<TUnitOfWork, TEntity>(_entityPropertyAccessor, navigationPropertyIncluder)
                       : this.Context.GetAll<TUnitOfWork, TEntity>(navigationPropertyIncluder);
        }

        /// <summary>
        /// Returns all entities which are already loaded into context.
        /// </summary>
        /// <returns>All managed entities.</returns>
        public ObservableCollection<TEntity> ManagedEntities()
        {
            return this.Context.ManagedEntities<TUnitOfWork, TEntity>();
        }

        /// <summary>
        /// Refreshes all entities.
        /// </summary>
        /// <remarks>All unsaved changes in the context are lost so be careful when using this method.</remarks>
        public void Refresh()
        {
            Contract.Assume(Context != null);
            if (Context == null) throw ExceptionFactory.Instance.CreateException<InvalidOperationException>();

            Context.Refresh<TUnitOfWork, TEntity>();
        }

        /// <summary>
        /// Refreshes the given entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        public TEntity Refresh(TEntity entity)
        {
            Contract.Requires<ArgumentNullException>(entity != null);
            Contract.Assume(Context != null);
            if (Context == null) throw ExceptionFactory.Instance.CreateException<InvalidOperationException>();

            // When contract checks do not run, a null entity returns null without touching the
            // context.
            if (entity == null) return default(TEntity);

            Context.Refresh<TUnitOfWork, TEntity>(entity);
            return entity;
        }
        #endregion IRepository<TEntity>

        #endregion Interface Implementations
    }
}
