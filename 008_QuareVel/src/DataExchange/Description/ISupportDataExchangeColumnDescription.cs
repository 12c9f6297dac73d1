namespace QuareVel.DataExchange.Description
{
    public interface ISupportDataExchangeColumnDescription
    {

        /// <summary>
        /// The only member without a setter; PropertyName and Description can be changed by
        /// callers.
        /// </summary>
        string UniqueFieldIdentifier { get; }

        /// <summary>
        /// Gets or sets the name of the field.
        /// </summary>
        string PropertyName { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        string Description { get; set; }
    }
}
