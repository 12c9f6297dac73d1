using System.Reflection;


namespace QuareVel.Tinnitus.Viewer.WindowsForms
{
    /// <summary>
    /// Structure which is used as row of the bordered table report.
    /// </summary>
    public class TinnitusResultTableRow
    {
        /// <summary>
        /// Gets or sets the frequency.
        /// </summary>
        /// <value>
        /// The frequency.
        /// </value>
        public string Frequency { get; set; }
        /// <summary>
        /// Gets or sets the ear.
        /// </summary>
        /// <value>
        /// The ear.
        /// </value>
        public string Ear { get; set; }
        /// <summary>
        /// Gets or sets the air conduction value left.
        /// </summary>
        /// <value>
        /// The air conduction value left.
        /// </value>
        public string AirConductionValueLeft { get; set; }
        /// <summary>
        /// Gets or sets the air conduction value right.
        /// </summary>
        /// <value>
        /// The air conduction value right.
        /// </value>
        public string AirConductionValueRight { get; set; }
        /// <summary>
        /// Gets or sets the air conduction value.
        /// </summary>
        /// <value>
        /// The air conduction value.
        /// </value>
        public string AirConductionValue { get; set; }
        /// <summary>
        /// Gets or sets the type of the signal.
        /// </summary>
        /// <value>
        /// The type of the signal.
        /// </value>
        public string SignalType { get; set; }


        /// <summary>
        /// Assignes the value of the object to a property.
        /// </summary>
        /// <value>
        /// The <see cref="System.String"/>.
        /// </value>
        /// <param name="propertyName">
        /// Name of the property.
        /// </param>
        public string this[string propertyName]
        {
            // The indexer is set-only and lets table code fill a row by column name. The name is
            // matched case-sensitively against public properties, and an unknown name is silently
            // ignored.
            set
            {
                // A null name throws ArgumentNullException. The name "Item" resolves to this
                // indexer itself.
                PropertyInfo property = GetType().GetProperty(propertyName);
                if (property != null)
                {
                    // This works because every property here is a string. A property of another
                    // type would make SetValue throw.
                    property.SetValue(this, value);
                }
            }
        }
    }
}
