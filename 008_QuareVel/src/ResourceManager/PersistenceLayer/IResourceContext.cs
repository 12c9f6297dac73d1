using QuareVel.DataPersistence;
using System.Data.Entity.Core.Objects;

namespace QuareVel.ResourceManager.PersistenceLayer
{
    /// <summary>
    /// Defines Context for Resource Translation persistence.
    /// </summary>
    public interface IResourceContext : IUnitOfWork
    {
        /// <summary>
        /// Gets the resource translations.
        /// </summary>
        /// <value>
        /// The resource translations.
        /// </value>
        IObjectSet<ResourceTranslation> ResourceTranslations { get; }
    }
}
