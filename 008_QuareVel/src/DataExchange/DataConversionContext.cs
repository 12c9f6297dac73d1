using System.Reflection;

namespace QuareVel.DataExchange
{
    /// <summary>
    /// Tells <see cref="DataConversionHelper"/> how to convert a value: how the source value is
    /// read and which property the converted value is meant for.
    /// </summary>
    public class DataConversionContext
    {
        #region Inner Types

        /// <summary>
        /// The settings of one side of a conversion.
        /// </summary>
        public class DataConversionSettings
        {
            /// <summary>
            /// Gets or sets the property of this side. On the target side the value is converted
            /// to the type of this property.
            /// </summary>
            public PropertyInfo PropertyInfo { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether leading and trailing spaces of a text value
            /// are removed before it is converted.
            /// </summary>
            public bool TrimSpaces { get; set; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the settings of the value to convert.
        /// </summary>
        public DataConversionSettings SourceSettings { get; private set; }

        /// <summary>
        /// Gets the settings of the converted value.
        /// </summary>
        public DataConversionSettings TargetSettings { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DataConversionContext"/> class.
        /// </summary>
        public DataConversionContext()
        {
            SourceSettings = new DataConversionSettings();
            TargetSettings = new DataConversionSettings();
        }

        #endregion
    }
}
