/*
 * Describes a reference to another entity: only the referencing column is stored, as the origin
 * key, and no destination key is set here.
 */
using System.ComponentModel;


namespace QuareVel.DatabaseManagement.Attributes
{
    public class DbReferenceRelationAttribute : DbRelationAttribute
    {
        public DbReferenceRelationAttribute([Localizable(false)]string referencingColumn)
        {
            OriginKey = referencingColumn;
            JoinType = JoinType.ReferenceToOtherEntity;
        }
    }
}
