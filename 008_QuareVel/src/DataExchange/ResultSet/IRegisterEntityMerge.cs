/*
 * Records source and target entity pairs by Guid and looks up a reference Guid for each type.
 */
using System;

namespace QuareVel.DataExchange.ResultSet
{
    public interface IRegisterEntityMerge<in TEntity>
    {
        void RegisterEntityImport(Guid sourceId, TEntity source, Guid targetId, TEntity target);

        Guid GetReference(Type entityType, Guid sourceId);
    }
}
