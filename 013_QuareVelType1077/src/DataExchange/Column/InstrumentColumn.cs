using System;
using System.Collections.Generic;
using QuareVel.DataExchange;

namespace QuareVel.Type1077.DataExchange.Column
{
    /// <summary>
    /// One field to write to an instrument: its unique field number, its data type and its value.
    /// On the wire it is a token of field number (2 bytes), length (2 bytes) and data.
    /// </summary>
    [CLSCompliant(false)]
    [System.Diagnostics.DebuggerDisplay("InstrumentColumn {UniqueFieldIdentifier} {DataType} {Value}")]
    public class InstrumentColumn
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentColumn"/> class.
        /// </summary>
        /// <param name="uniqueFieldIdentifier">The unique field number.</param>
        /// <param name="dataType">The data type on the instrument.</param>
        /// <param name="value">The value.</param>
        public InstrumentColumn(ushort uniqueFieldIdentifier, DataTypes dataType, object value)
        {
            this.UniqueFieldIdentifier = uniqueFieldIdentifier;
            this.DataType = dataType;
            this.Value = value;
            this.Data = DataConverter.GetByteArray(value, dataType);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentColumn"/> class.
        /// </summary>
        /// <param name="uniqueFieldIdentifier">The unique field number.</param>
        /// <param name="dataType">The data type on the instrument.</param>
        /// <param name="value">The value.</param>
        public InstrumentColumn(UniqueFieldNumbers uniqueFieldIdentifier, DataTypes dataType, object value)
            : this((ushort)uniqueFieldIdentifier, dataType, value)
        {
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the unique field number.
        /// </summary>
        public ushort UniqueFieldIdentifier { get; private set; }

        /// <summary>
        /// Gets the data type on the instrument.
        /// </summary>
        public DataTypes DataType { get; private set; }

        /// <summary>
        /// Gets the value.
        /// </summary>
        public object Value { get; private set; }

        /// <summary>
        /// Gets the value as the instrument stores it.
        /// </summary>
        public byte[] Data { get; private set; }

        /// <summary>
        /// Gets the number of data bytes.
        /// </summary>
        public int DataSize
        {
            get { return this.Data.Length; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns the token: field number, length and data.
        /// </summary>
        public byte[] ToByteArray()
        {
            var token = new List<byte>(DataConverter.GetByteArray(this.UniqueFieldIdentifier));
            token.AddRange(DataConverter.GetByteArray((ushort)this.DataSize));
            token.AddRange(this.Data);
            return token.ToArray();
        }

        #endregion
    }
}
