/*
 * Repository for SystemConfiguration records that finds one record by component ID and key.
 */
namespace QuareVel.SystemConfiguration.PersistenceLayer
{
    using System;
    using System.Linq;

    using QuareVel.DataPersistence;

    public class SystemConfigurationRepository : Repository<ISystemConfigurationContext, SystemConfiguration>
    {
        public SystemConfigurationRepository(UnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public SystemConfiguration GetByName(Guid componentId, string systemConfigurationKey)
        {
            // Keys must match exactly under ordinal comparison, so case matters. With no match the
            // result is the default value, and with several matches the first one returned is
            // taken.
            var result =
            this.Query(sce => sce.ComponentId == componentId && String.CompareOrdinal(sce.Key, systemConfigurationKey) == 0, null).FirstOrDefault();
            return result;
        }
    }
}
