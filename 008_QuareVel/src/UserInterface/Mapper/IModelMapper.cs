/*
 * Add registers entity and UI property pairs as expressions. The copy methods move values from
 * model to UI or from UI to model, and enumerating the mapper yields its ModelMapItem entries.
 * Entities must be reference types.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace QuareVel.UserInterface.Mapper
{
    public interface IModelMapper<TEntity> : IEnumerable<ModelMapItem<TEntity>> where TEntity : class
    {
        void Add(Expression<Func<TEntity, object>> entityPropertyAccess, object ui, Expression<Func<object>> uiPropertyAccess);

        void CopyModelToUI(ICollection<TEntity> entities);

        void CopyModelToUI(TEntity entity);

        void CopyUIToModel();

        void EnableControl(bool forceEnable, params object[] uis);
    }
}
