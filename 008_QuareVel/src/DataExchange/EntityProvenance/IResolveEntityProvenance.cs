/*
 * Resolves a provenance kind to a nullable Guid and reports success as the bool result.
 */
using System;

namespace QuareVel.DataExchange.EntityProvenance
{
    public interface IResolveEntityProvenance
    {
        bool TryResolve(EntityProvenanceType provenanceType, out Guid? id);
    }
}
