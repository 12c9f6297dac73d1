/*
 * Base for strategies that hold an ordered set of provenance resolvers and ask them in turn for an
 * entity's id. Resolvers are stored as plain objects keyed by an increasing counter, so the sorted
 * list keeps registration order; ApplyResolverParameter hands a source object to each resolver of
 * the matching generic type, and TryResolve returns the first successful answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuareVel.DataExchange.EntityProvenance
{
    public abstract class EntityProvenanceProviderStrategyBase : IProvideEntityProvenanceResolverStrategy
    {
        #region implementation
        protected SortedList<int, object> Resolvers;
        #endregion
        #region implementation

        protected EntityProvenanceProviderStrategyBase()
        {
            this.Resolvers = new SortedList<int, object>();
            this._nextFreeOrderNumberOfProviders = 0;
        }
        public void Add(object resolver)
        {
            lock (this._strategyChangeLocker)
            {
                // Keys come from the counter, so even the same resolver added twice gets two slots
                // and is asked twice.
                this.Resolvers.Add(this._nextFreeOrderNumberOfProviders, resolver);
                this._nextFreeOrderNumberOfProviders++;
            }
        }
        public void ApplyResolverParameter<T>(T parameter) where T : class
        {
            if (this.Resolvers == null || !this.Resolvers.Any())
                return;
            foreach (var resolver in this.Resolvers)
            {
                // Only resolvers implementing IResolveEntityProvenance<T> for this T receive the
                // parameter; all others are left unchanged.
                var concreteResolver = resolver.Value as IResolveEntityProvenance<T>;
                if (concreteResolver != null)
                    concreteResolver.Source = parameter;
            }
        }

        public bool TryResolve(EntityProvenanceType entityProvenanceType, out Guid? id)
        {
            id = null;
            var resolved = false;

            // resolver-list null or empty, return false
            if (this.Resolvers == null || !this.Resolvers.Any())
                return false;

            // go through all resolvers
            foreach (var resolver in this.Resolvers.Values)
            {
                // Objects without IResolveEntityProvenance are skipped; the loop stops at the
                // first resolver whose TryResolve returns true, so earlier registrations take
                // precedence.
                var concreteResolver = resolver as IResolveEntityProvenance;

                // resolver not null
                // resolver able to resolve selected entity
                // resolver could resolve
                // break - we are ready
                if (concreteResolver == null || !concreteResolver.TryResolve(entityProvenanceType, out id)) continue;
                resolved = true;
                break;
            }

            // return resolved
            return resolved;
        }
        #endregion
        #region privates
        private readonly object _strategyChangeLocker = new object();
        private int _nextFreeOrderNumberOfProviders;
        #endregion
    }
}
