using QuareVel.DataPersistence;
using System.Data.Entity.Core.Objects;

namespace QuareVel.SystemConfiguration.PersistenceLayer
{
    /// <summary>
    /// Defines Context for System Configuration persistence.
    /// </summary>
    public interface ISystemConfigurationContext : IUnitOfWork
    {
        /// <summary>
        /// Gets the system configuration entries.
        /// </summary>
        /// <value>
        /// The system configuration entries.
        /// </value>
        IObjectSet<SystemConfigurationEntry> SystemConfigurationEntries { get; }
    }
}
