/*
 * Plugin identity: name, description and fingerprint Guid, plus a settable UnitOfWork Context.
 */
using QuareVel.DataPersistence;

namespace QuareVel.Plugin
{
    public interface IPlugin
    {
        string Name { get; }

        string Description { get; }

        System.Guid Fingerprint { get; }

        UnitOfWork Context
        {
            get;
            set;
        }
    }
}
