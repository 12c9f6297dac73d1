/*
 * Event data carrying the id and signature of an exchanged entity; both values are fixed at
 * construction and read-only afterwards.
 */
using System;

namespace QuareVel.DataExchange
{
    /// <summary>
    ///  Event Args implementation transferring the entity id involved in a task of <see cref="QuareVel.Automaton.IAutomatonTask"/> 
    /// </summary>
    public class EntityExchangedEventArgs : EventArgs
    {
        /// <summary>
        /// Neither Guid is checked, so Guid.Empty is accepted for either value.
        /// </summary>
        public EntityExchangedEventArgs(Guid entityId, Guid entitySignature)
        {
            EntityId = entityId;
            EntitySignature = entitySignature;
        }

        /// <summary>
        /// Gets the entity id of the exchanged entity
        /// </summary>
        public Guid EntityId { get; private set; }

        /// <summary>
        /// Gets the entity signature of the exchanged entity
        /// </summary>
        public Guid EntitySignature { get; private set; }
    }
}
