/*
 * Exports a site, facility or location, each given by Guid and each taking an entity prefix, as a
 * DataExchangeEntity.
 */
using QuareVel.DataExchange;

namespace QuareVel.Infrastructure
{
    public interface ISupportSiteFacilityManagement
    {
        DataExchangeEntity ExportSite(System.Guid siteId, string entityPrefix);

        DataExchangeEntity ExportFacility(System.Guid facilityId, string entityPrefix);

        DataExchangeEntity ExportLocation(System.Guid locationId, string entityPrefix);
    }
}
