/*
 * Kinds of list or model change, with ItemAdded as the zero default.
 */
namespace QuareVel.UserInterface.ModelViewController
{
    public enum ChangeType
    {
        ItemAdded,
        ItemEdited,
        ItemDeleted,   
        SelectionChanged,
        ListLoaded,
        Refresh
    }
}
