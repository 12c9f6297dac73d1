using System;

namespace QuareVel.DatabaseManagement.Attributes
{
    /// <summary>
    /// Marks a property that holds the entity or entities related to this one, and tells how the
    /// two tables join: from the column OriginKey to the column DestinationKey, directly or
    /// through an intermediate table.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public abstract class DbRelationAttribute : Attribute
    {
        /// <summary>
        /// Gets the column on this entity's side of the join.
        /// </summary>
        public string OriginKey { get; protected set; }

        /// <summary>
        /// Gets the column on the related entity's side of the join.
        /// </summary>
        public string DestinationKey { get; protected set; }

        /// <summary>
        /// Gets how the tables join.
        /// </summary>
        public JoinType JoinType { get; protected set; }

        /// <summary>
        /// Gets the table that links the two, for <see cref="Attributes.JoinType.IntermediateTable"/>.
        /// </summary>
        public string IntermediateTable { get; protected set; }

        /// <summary>
        /// Gets the column of the intermediate table that must hold <see cref="JoinConditionValue"/>.
        /// </summary>
        public string JoinConditionColumn { get; protected set; }

        /// <summary>
        /// Gets the value that <see cref="JoinConditionColumn"/> must hold.
        /// </summary>
        public object JoinConditionValue { get; protected set; }
    }
}
