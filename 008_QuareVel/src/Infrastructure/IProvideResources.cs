/*
 * Exposes a list of resource managers that supply resources.
 */
using System.Collections.Generic;
using System.Resources;

namespace QuareVel.Infrastructure
{
    public interface IProvideResources
    {
        List<System.Resources.ResourceManager> ResourceProviders { get; }
    }
}
