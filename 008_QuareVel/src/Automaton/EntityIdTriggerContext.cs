/*
 * Carries an optional entity Guid for a trigger; a null EntityId stands for no entity, and the
 * value is stored without any check.
 */
using System;
using System.Diagnostics.Contracts;

namespace QuareVel.Automaton
{
    public class EntityIdTriggerContext : TriggerContext
    {
        #region propertys
        /// <summary>
        /// Gets id of an entity.
        /// </summary>
        public Guid? EntityId { get; protected set; }
        #endregion
        #region construction and finalization
        public EntityIdTriggerContext(Guid? entityId)
        {
            this.EntityId = entityId;
        }
        #endregion
    }
}
