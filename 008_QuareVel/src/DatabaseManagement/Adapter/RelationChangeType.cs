/*
 * Relation change kinds; None is the default zero.
 */
namespace QuareVel.DatabaseManagement.Adapter
{
    public enum RelationChangeType
    {
        None, 
        Removed, 
        Added, 
        ValueModified
    }
}
