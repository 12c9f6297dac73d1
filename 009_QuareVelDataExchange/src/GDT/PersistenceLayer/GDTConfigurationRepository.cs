/*
 * Gives the GDT configuration a repository over the system configuration context, built on the
 * shared repository base, while refusing lookups by identifier.
 */
using System.Diagnostics.Contracts;
using QuareVel.DataExchange.GDT;
using QuareVel.DataPersistence;
using QuareVel.Exception;

namespace QuareVel.DataExchange.GDT.PersistenceLayer
{
    using System;
    using System.Data.Entity;

    using QuareVel.SystemConfiguration.PersistenceLayer;

    internal class GdtConfigurationRepository : Repository<ISystemConfigurationContext, GdtConfiguration>
    {
        private readonly SystemConfigurationRepository systemConfigurationRepository;

        /// <summary>
        /// The unit of work goes straight to the base constructor, and nothing else is set up here.
        /// </summary>
        public GdtConfigurationRepository(UnitOfWork unitOfWork)
            : base(unitOfWork) {}

        /// <summary>
        /// Every call throws NotSupportedException, created through the exception factory, whatever
        /// Guid is passed.
        /// </summary>
        public GdtConfiguration GetById(Guid id)
        {
            throw ExceptionFactory.Instance.CreateException<NotSupportedException>();
        }
    }
}
