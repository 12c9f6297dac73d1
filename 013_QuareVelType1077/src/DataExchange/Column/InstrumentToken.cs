using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.ComponentModel;

namespace QuareVel.Type1077.DataExchange.Column
{
    /// <summary>
    /// Identifies an InstrumentToken by its identifier (DBSFieldID), Length and Data
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("InstrumentToken {UniqueFieldIdentifier} Length {Length} Data {RawData}")]
    public class InstrumentToken
    {
        /// <summary>
        /// The Identifier of the token
        /// </summary>
        public string UniqueFieldIdentifier { get; set; }

        /// <summary>
        /// An identifierdescription for documentation purposes only
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The length of the (uninterpreted) data of the token
        /// </summary>
        public int Length { get; set; }

        /// <summary>
        /// The (uninterpreted) data
        /// </summary>
        public byte[] Data { get; set; }

        /// <summary>
        /// Gets or sets the raw data made of identifier, length and data
        /// </summary>
        public byte[] RawData
        { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public InstrumentToken()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="uniqueFieldIdentifier"></param>
        /// <param name="data"></param>
        public InstrumentToken([Localizable(false)] string uniqueFieldIdentifier, byte[] data)
        {
            #region input validation

            Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(uniqueFieldIdentifier));

            #endregion


            this.UniqueFieldIdentifier = uniqueFieldIdentifier;
            this.Data = data;
            // Data must not be null. Its length must fit in a ushort (0–65535), or
            // Convert.ToUInt16 throws OverflowException.
            this.Length = data.Length;
            // The identifier must be a decimal number from 0 to 65535, otherwise Convert.ToUInt16
            // throws FormatException or OverflowException.
            var rawDataFieldID = Convert.ToUInt16(this.UniqueFieldIdentifier);
            var rawDataLength = Convert.ToUInt16(this.Length);
            List<byte> byteArray = new List<byte>();
            byteArray.AddRange(DataExchange.DataConverter.GetByteArray(rawDataFieldID));
            byteArray.AddRange(DataExchange.DataConverter.GetByteArray(rawDataLength));
            byteArray.AddRange(data);
            // RawData is 2 bytes of identifier, 2 bytes of length, then the data, so 10 data bytes
            // give 14 bytes. It is built only here, and setting the properties later does not
            // update it.
            this.RawData = byteArray.ToArray();
        }


    }
}
