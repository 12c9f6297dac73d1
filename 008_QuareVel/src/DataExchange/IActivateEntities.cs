/*
 * Activates or deactivates one entity or a set of entities, logging into an EventLog passed by
 * reference.
 */
using System.Collections.Generic;

using QuareVel.Events;

namespace QuareVel.DataExchange
{
    public interface IActivateEntities<in TEntity> where TEntity : class
    {
        void ActivateEntity(TEntity entity, ref EventLog eventLog, bool activate = true);
        /// <summary>
        /// deActivateOther defaults to false; for a single entity, activate defaults to true.
        /// </summary>
        void ActivateEntities(IEnumerable<TEntity> entities, ref EventLog eventLog, bool deActivateOther = false);
    }
}
