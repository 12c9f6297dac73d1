namespace QuareVel.DataExchange.Map
{
    /// <summary>
    /// The mandatory flag is the only member shared by all column map items.
    /// </summary>
    public interface IColumnMapItem
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is mandatory.
        /// </summary>
        bool IsMandatory { get; set; }
    }
}
