using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchange.Set;
using QuareVel.DataExchange.Tokens;
using QuareVel.Exception;
using QuareVel.Singleton;
using QuareVel.Type1077.DataExchange.Column;
using QuareVel.Type1077.Properties;

namespace QuareVel.Type1077.DataExchange
{
    /// <summary>
    /// Reads a data stream of the Type1077 instruments (as <see cref="Type1077StreamReader"/> hands
    /// it on): tokens of field number (2 bytes), length (2 bytes) and data, lowest byte first, up to
    /// the end field 0xFFFF. The sync field 0x6000 starts a record and the field 0x6001 holds its
    /// identifier, by which <see cref="RecordDescriptionSet"/> describes it.
    /// </summary>
    public class DataImportLexer
    {
        #region Constants

        private const ushort SyncField = (ushort)UniqueFieldNumbers.Sync;
        private const ushort RecordIdentifierField = (ushort)UniqueFieldNumbers.RecordIdentifier;
        private const ushort EndField = (ushort)UniqueFieldNumbers.EndOfFlash;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the lexer shared by the readers.
        /// </summary>
        public static DataImportLexer Instance
        {
            get { return Singleton<DataImportLexer>.Instance; }
        }

        /// <summary>
        /// Gets or sets the descriptions of the records that <see cref="Parse"/> reads; records
        /// without a description are skipped.
        /// </summary>
        public RecordDescriptionSet RecordDescriptionSet { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the tokens of the stream, from its current position; the stream stays open.
        /// </summary>
        /// <exception cref="InvalidOperationException">A token runs past the end of the data.</exception>
        public static IEnumerable<InstrumentToken> Tokenize(Stream stream)
        {
            Contract.Requires<ArgumentNullException>(stream != null);

            var buffer = new MemoryStream();
            stream.CopyTo(buffer);
            var rawData = buffer.ToArray();
            var tokens = new List<InstrumentToken>();
            var offset = 0;
            while (offset + 4 <= rawData.Length)
            {
                var uniqueFieldNumber = DataConverter.ToUInt16(rawData, offset);
                var length = DataConverter.ToUInt16(rawData, offset + 2);
                if (uniqueFieldNumber == EndField)
                {
                    break;
                }

                if (offset + 4 + length > rawData.Length)
                {
                    throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(Resources.DataImportLexer_Tokenize_The_instrument_contains_invalid_flash_data_);
                }

                var data = new byte[length];
                Array.Copy(rawData, offset + 4, data, 0, length);
                tokens.Add(new InstrumentToken(uniqueFieldNumber.ToString(), data));
                offset += 4 + length;
            }

            return tokens;
        }

        /// <summary>
        /// Reads the records of the stream as token sets: per described record one token per field
        /// that its description has, the data read in the column's data type.
        /// </summary>
        public List<DataExchangeTokenSet> Parse(Stream stream)
        {
            Contract.Requires<ArgumentNullException>(stream != null);

            var tokenSets = new List<DataExchangeTokenSet>();
            var record = new List<InstrumentToken>();
            foreach (var token in Tokenize(stream))
            {
                if (token.UniqueFieldIdentifier == SyncField.ToString() && record.Any())
                {
                    AddTokenSet(tokenSets, record);
                    record = new List<InstrumentToken>();
                }

                record.Add(token);
            }

            AddTokenSet(tokenSets, record);
            return tokenSets;
        }

        /// <summary>
        /// Adds the token set of a record, if the record has a description.
        /// </summary>
        private void AddTokenSet(List<DataExchangeTokenSet> tokenSets, List<InstrumentToken> record)
        {
            var identifier = record.FirstOrDefault(t => t.UniqueFieldIdentifier == RecordIdentifierField.ToString() && t.Length >= 2);
            var recordDescription = identifier == null || RecordDescriptionSet == null ? null : RecordDescriptionSet[DataConverter.ToUInt16(identifier.Data, 0).ToString()];
            if (recordDescription == null)
            {
                return;
            }

            var tokenSet = new DataExchangeTokenSet(recordDescription);
            foreach (var token in record)
            {
                var column = recordDescription.GetColumnDescriptionByIdentifier(token.UniqueFieldIdentifier) as ColumnDescriptionBase;
                if (column != null)
                {
                    tokenSet.Add(new DataExchangeTokenBase { UniqueIdentifier = token.UniqueFieldIdentifier, Data = DataConverter.GetValue(column.DataType, token.Data), ColumnDescription = column });
                }
            }

            tokenSets.Add(tokenSet);
        }

        #endregion
    }
}
