/*
 * Order of relation processing: top level only, top down or bottom up.
 */
namespace QuareVel.DatabaseManagement.Adapter
{
    public enum ProcessRelationHierarchy
    {
        OnlyTopLevel,
        TopToBottom,
        BottomToTop
    }
}
