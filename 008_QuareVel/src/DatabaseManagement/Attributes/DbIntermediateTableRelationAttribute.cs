/*
 * Describes a relation resolved through an intermediate table. The constructors fill the base
 * attribute's keys, table name and join type. The longer constructor chains to the shorter one and
 * then adds a column and value as an extra join condition.
 */
using System.ComponentModel;

namespace QuareVel.DatabaseManagement.Attributes
{
    public class DbIntermediateTableRelationAttribute : DbRelationAttribute
    {
        public DbIntermediateTableRelationAttribute
            ([Localizable(false)]string entityReferenceColumn, [Localizable(false)]string relatedEntityReferenceColumn, [Localizable(false)]string intermediateTable)
        {
            // Argument order matters: the first column is stored as OriginKey and the second as
            // DestinationKey.
            OriginKey = entityReferenceColumn;
            DestinationKey = relatedEntityReferenceColumn;
            IntermediateTable = intermediateTable;
            JoinType = JoinType.IntermediateTable;
        }

        /// <summary>
        /// Constructor for an intermediate table attribute with an additional join condition. 
        /// </summary>
        /// <param name="entityReferenceColumn"></param>
        /// <param name="relatedEntityReferenceColumn"></param>
        /// <param name="intermediateTable"></param>
        /// <param name="joinConditionColumn"></param>
        /// <param name="joinConditionValue"></param>
        /// <constructor/>
        public DbIntermediateTableRelationAttribute
            (string entityReferenceColumn, string relatedEntityReferenceColumn, string intermediateTable, string joinConditionColumn, object joinConditionValue) :
            this(entityReferenceColumn, relatedEntityReferenceColumn, intermediateTable)
        {
            // These lines run after the chained constructor, so the join condition is the only
            // difference from a plain intermediate-table relation.
            JoinConditionColumn = joinConditionColumn;
            JoinConditionValue = joinConditionValue;
        }
    }
}
