using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using System;
using System.Reflection;

namespace QuareVel.DataExchange
{
    /// <summary>
    /// Utility container which holds information for a column.
    /// </summary>
    public class EntityFieldTypeInformation
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string PropertyName { get; set; }

        /// <summary>
        /// Gets the CLI property informations.
        /// </summary>
        /// <value>
        /// The property info.
        /// </value>
        public PropertyInfo PropertyInfo { get; set; }

        /// <summary>
        /// Gets the unique number.
        /// </summary>
        /// <value>
        /// The unique number.
        /// </value>
        public UInt16 UniqueFieldNumber { get; set; }

        /// <summary>
        /// <para>
        /// The type of the data.
        /// </para>
        /// <para>&#160;</para>
        /// </summary>
        public DataTypes DataType { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is repeatable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is repeatable; otherwise, <c>false</c>.
        /// </value>
        public bool IsRepeatable { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is flag type. A flag type is a non underlying Enumeration with FlagsAttribute defined.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is flag; otherwise, <c>false</c>.
        /// </value>
        public bool IsFlag { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is not intented for writing.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is not intented for writing; otherwise, <c>false</c>.
        /// </value>
        public bool DoNotWrite { get; set; }

        /// <summary>
        /// Gets the maximum length.
        /// </summary>
        /// <value>
        /// The maximum length.
        /// </value>
        public int MaxLength { get; set; }

        /// <summary>
        /// Gets the minimum length.
        /// </summary>
        /// <value>
        /// The minimum length.
        /// </value>
        public int MinLength { get; set; }

            /// <summary>
            /// Gets a value indicating whether this instance is mandatory.
            /// </summary>
            /// <value>
            /// 	<c>true</c> if this instance is mandatory; otherwise, <c>false</c>.
            /// </value>
            public bool IsMandatory { get; set; }

        /// <summary>
        /// Gets or sets the input format.
        /// </summary>
        /// <value>
        /// The input format.
        /// </value>
        public string InputFormat { get; set; }

        /// <summary>
        /// Gets or sets the output format.
        /// </summary>
        /// <value>
        /// The output format.
        /// </value>
        public string OutputFormat { get; set; }
    }
}
