/*
 * Describes a back-reference relation: the referenced column is stored as the origin key and the
 * referencing column as the destination key.
 */
using System.ComponentModel;

namespace QuareVel.DatabaseManagement.Attributes
{
    public class DbBackReferenceRelationAttribute : DbRelationAttribute
    {
        public DbBackReferenceRelationAttribute([Localizable(false)] string referencedColumn, [Localizable(false)] string referencingColumn)
        {
            OriginKey = referencedColumn;
            DestinationKey = referencingColumn;
            JoinType = JoinType.BackReferenceFromOtherEntity;
        }
    }
}
