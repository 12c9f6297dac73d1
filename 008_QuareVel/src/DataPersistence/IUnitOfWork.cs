/*
 * Disposable unit of work that exposes Entity Framework ObjectContext options. Entities are added,
 * deleted, refreshed and read per type into ObservableCollections; ValidateBeforeSave passes its
 * errors out as a string, and Save also returns a string.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Data.Entity.Core.Objects;
using System.Linq.Expressions;

namespace QuareVel.DataPersistence
{
    public interface IUnitOfWork : IDisposable
    {
        #region Interface

        ObjectContextOptions ContextOptions { get; }

        bool ValidateBeforeSave(out string validationErrors);

        string Save();

        /// <summary>
        /// Unlike Get and Query, ManagedEntities takes neither a filter nor a navigation includer.
        /// </summary>
        ObservableCollection<TEntity> ManagedEntities<TEntity>() where TEntity : class;

        ObservableCollection<TEntity> Get<TEntity>(NavigationPropertyIncluder navigationPropertyIncluder) where TEntity : class;

        ObservableCollection<TEntity> Query<TEntity>(Expression<Func<TEntity, bool>> filter, NavigationPropertyIncluder navigationPropertyIncluder) where TEntity : class;

        void Add<TEntity>(TEntity entity) where TEntity : class;

        void Delete<TEntity>(TEntity entity) where TEntity : class;

        TEntity Refresh<TEntity>(TEntity entity) where TEntity : class;

        void Refresh<TEntity>() where TEntity : class;

        /// <summary>
        /// RefreshMode decides whether store or client values win for the given entities.
        /// </summary>
        void Refresh(RefreshMode refreshMode, IEnumerable entityCollection);

        void Refresh(RefreshMode refreshMode, object entity);

        #endregion
    }
}
