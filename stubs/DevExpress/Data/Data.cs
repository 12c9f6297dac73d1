// Stand-in for DevExpress.Data (DevExpress 13.2, not served): the sort order of a column and the selection change
// of a view.
namespace DevExpress.Data
{
    /// <summary>The sort order of a column.</summary>
    public enum ColumnSortOrder { None, Ascending, Descending }

    /// <summary>The selection changed.</summary>
    public class SelectionChangedEventArgs : System.EventArgs
    {
    }

    /// <summary>Handles a selection change.</summary>
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}
