/*
 * Provenance kinds to resolve: site, facility and location type, numbered 0 to 2.
 */
namespace QuareVel.DataExchange.EntityProvenance
{
    public enum EntityProvenanceType
    {
        SiteId = 0,
        FacilityId = 1,
        LocationTypeId = 2
    }
}
