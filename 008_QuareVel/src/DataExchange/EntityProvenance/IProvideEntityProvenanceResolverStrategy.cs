/*
 * Try-pattern lookup that returns a nullable Guid for the requested provenance kind.
 */
using System;

namespace QuareVel.DataExchange.EntityProvenance
{
    public interface IProvideEntityProvenanceResolverStrategy
    {
        bool TryResolve(EntityProvenanceType entityProvenanceType, out Guid? id);
    }
}
