/*
 * Supplies all entities as an ObservableCollection, or one entity by Guid, through out parameters.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;

namespace QuareVel.Infrastructure
{
    public interface IProvideDataSource<T>
    {
        void Get(out ObservableCollection<T> entities);

        void Get(Guid id, out T entity);
    }
}
