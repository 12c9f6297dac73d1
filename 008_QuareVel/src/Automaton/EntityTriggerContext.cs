namespace QuareVel.Automaton
{
    /// <summary>
    /// Carries one entity, or one collection of entities, with a trigger.
    /// </summary>
    public class EntityTriggerContext<TEntity> : TriggerContext
    {
        #region propertys

        /// <summary>
        /// Gets the entity.
        /// </summary>
        public TEntity Entity { get; protected set; }

        #endregion

        #region construction and finalization

        public EntityTriggerContext(TEntity entity)
        {
            this.Entity = entity;
        }

        #endregion
    }
}
