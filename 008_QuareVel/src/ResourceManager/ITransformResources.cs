/*
 * Contract that transforms a resource stream for a given language, with an EventLog passed
 * alongside.
 */
using QuareVel.Events;
using System.IO;

namespace QuareVel.ResourceManager
{
    public interface ITransformResources
    {
        void Transform(string language, Stream resourceStream, EventLog eventLog);
    }
}
