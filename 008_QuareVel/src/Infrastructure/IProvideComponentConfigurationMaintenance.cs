/*
 * Runs module configuration maintenance at an integer level, logging to an EventLog.
 */
using QuareVel.Events;

namespace QuareVel.Infrastructure
{
    public interface IProvideComponentConfigurationMaintenance
    {
        void PerformModuleConfigurationMaintenance(int level, EventLog eventLog);
    }
}
