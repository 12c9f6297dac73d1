/*
 * Repository for one class entity type on a UnitOfWork Context, offering add, delete, refresh and
 * queries that return collections.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;

namespace QuareVel.DataPersistence
{
    public interface IRepository<TEntity> where TEntity : class
    {
        UnitOfWork Context { get; }

        void Add(TEntity entity);
        void Delete(TEntity entity);

        TEntity Refresh(TEntity entity);
        void Refresh();

        /// <summary>
        /// The filter is an expression tree; the includer is optional and defaults to null.
        /// </summary>
        ObservableCollection<TEntity> Query(Expression<Func<TEntity, bool>> filter, NavigationPropertyIncluder navigationPropertyIncluder = null);
        ObservableCollection<TEntity> All(NavigationPropertyIncluder navigationPropertyIncluder = null);
    }
}
