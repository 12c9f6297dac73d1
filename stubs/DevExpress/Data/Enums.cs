// Stand-in for the enumerations of DevExpress.Data (DevExpress 13.2, not served): the values that the parts name.
namespace DevExpress.Data
{
    /// <summary>The sort order of a column.</summary>
    public enum ColumnSortOrder { None, Ascending, Descending }

}
