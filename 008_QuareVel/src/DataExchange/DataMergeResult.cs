using System;
using System.Diagnostics.Contracts;

namespace QuareVel.DataExchange
{
    /// <summary>
    /// Couples old merged entity and resulting merge entity.
    /// </summary>
    public class DataMergeResult
    {
        /// <summary>
        /// Gets the type of the merge entity.
        /// </summary>
        /// <value>
        /// The type of the merge entity.
        /// </value>
        public Type MergeEntityType { get; private set; }

        /// <summary>
        /// Gets the source entity id.
        /// </summary>
        /// <value>
        /// The source entity id.
        /// </value>
        public Guid SourceEntityId { get; private set; }

        /// <summary>
        /// Gets the merge entity id.
        /// </summary>
        /// <value>
        /// The merge entity id.
        /// </value>
        public Guid MergeEntityId { get; private set; }

        /// <summary>
        /// Gets the source entity.
        /// </summary>
        /// <value>
        /// The source entity.
        /// </value>
        public Object SourceEntity { get; private set; }

        /// <summary>
        /// Gets the merged entity.
        /// </summary>
        /// <value>
        /// The merged entity.
        /// </value>
        public Object MergedEntity { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataMergeResult" /> class.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="sourceEntity"/> ist null.
        /// or
        /// <paramref name="mergedEntity"/> ist null.
        /// </exception>
        /// <param name="sourceId">The source entity id.</param>
        /// <param name="sourceEntity">The source entity.</param>
        /// <param name="mergeId">The merge entity id.</param>
        /// <param name="mergedEntity">The merged entity.</param>
        public DataMergeResult(Guid sourceId, Object sourceEntity, Guid mergeId, Object mergedEntity)
        {
            Contract.Requires<ArgumentNullException>(sourceEntity != null);
            Contract.Requires<ArgumentNullException>(mergedEntity != null);

            SourceEntity = sourceEntity;
            SourceEntityId = sourceId;
            MergedEntity = mergedEntity;
            MergeEntityId = mergeId;

            // Taken from the source entity only. The merged entity's type is not checked against
            // it.
            MergeEntityType = sourceEntity.GetType();
        }
    }
}
