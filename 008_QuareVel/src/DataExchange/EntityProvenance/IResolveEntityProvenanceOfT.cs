/*
 * Adds a settable, reference-type Source to the base provenance resolver.
 */
namespace QuareVel.DataExchange.EntityProvenance
{
    public interface IResolveEntityProvenance<T> : IResolveEntityProvenance where T : class
    {
        T Source { get; set; }
    }
}
