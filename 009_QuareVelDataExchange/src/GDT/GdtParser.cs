/*
 * Turns a GDT flat-file stream into validated DataExchangeTokenSets in four steps: lines become
 * identifier/data tokens, tokens are grouped into records at each "8000" token, records are mapped
 * onto the "GdtFlatFile" record description with typed values, and mandatory fields are checked.
 * The parser is a process-wide singleton, so its Encoding property is shared state that a caller
 * such as GdtStreamReader.Read sets just before calling Parse. Records of type "6302" also receive
 * a "666" token identifying the request, taken from field "0666" or derived from the patient
 * number in field "3000". An invalid record makes Parse throw after the statistics have been
 * logged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using QuareVel.Extensions;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchange.Properties;
using QuareVel.DataExchange.Set;
using QuareVel.DataExchange.Tokens;
using QuareVel.Exception;
using QuareVel.FileSystem;
using QuareVel.Logging;
using QuareVel.Singleton;

namespace QuareVel.DataExchange.GDT
{
    /// <summary>
    /// Parser for GDT data.
    /// </summary>
    public class GdtParser
    {

        /// <summary>
        /// Path GDT unique identifier for unique request identifier
        /// </summary>
        public const string PathGdtUniqueIdFieldIdentifier = "666";

        #region Fields

        /// <summary>
        /// Fetched once in the constructor; maps a record type (the data of an "8000" token) to its
        /// column descriptions and is used by both the conversion step and the validation step.
        /// </summary>
        private readonly RecordDescriptionSet _recordDescriptionSet;
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);

        #endregion

        #region Properties

        /// <summary>
        /// Gets the singleton instance.
        /// </summary>
        public static GdtParser Instance { get { return Singleton<GdtParser>.Instance; } }

        /// <summary>
        /// Gets or sets the text encoding
        /// </summary>
        public Encoding Encoding { get; set; }

        #endregion

        #region Constructor & Destructor

        /// <summary>
        /// Initializes a new parser
        /// </summary>
        private GdtParser()
        {
            // Create record description set instance
            this._recordDescriptionSet = DataExchangeManager.Instance.GetRecordDescriptionSet("GdtFlatFile");

            // Our default encoding
            this.Encoding = System.Text.Encoding.ASCII;
        }

        #endregion

        #region Parse

        /// <summary>
        /// Each step consumes the previous step's output, so the order is fixed. The result holds
        /// only records whose type has a description; records with unknown types are logged and
        /// left out rather than failing the parse.
        /// </summary>
        public List<DataExchangeTokenSet> Parse(System.IO.Stream stream)
        {
            var startTime = DateTime.Now;

            Logger.Debug("Starting to parse raw data.");

            // Disposing the StreamReader inside Tokenize also closes the stream that was passed
            // in, so the same stream cannot be parsed a second time.
            var tokens = Tokenize(stream, this.Encoding);
            var tokenSets = CreateTokenSets(tokens);
            var dataExchangeTokenSets = CreateDataExchangeTokenSets(tokenSets);
            string validationError;

            // Validation stops at the first invalid record, so validationError carries only that
            // record's message.
            var valid = ValidateDataExchangeTokenSets(dataExchangeTokenSets, out validationError);

            var timeNeeded = DateTime.Now.Subtract(startTime);
            // Written before the validity check, so token and set counts are logged even for data
            // that is then rejected.
            Logger.Info("GDT Raw data has been parsed. [{0}] tokens / [{1}] sets / [{2}] consolidated sets / processing time [{3}] seconds.",
                tokens.Count(),
                tokenSets.Count(),
                dataExchangeTokenSets.Count(),
                timeNeeded.TotalSeconds);

            if (!valid)
            {
                throw ExceptionFactory.Instance.CreateException<InvalidDataException>(string.Format(DataExchangeResources.GdtParser_InvalidGDTData, validationError));
            }

            return dataExchangeTokenSets;
        }

        /// <summary>
        /// Returns a fully built list rather than a lazy sequence, so the later Count() calls in
        /// Parse do not read the stream again.
        /// </summary>
        private static IEnumerable<DataExchangeTokenBase> Tokenize(System.IO.Stream stream, Encoding encoding)
        {
            Contract.Requires<ArgumentNullException>(stream != null);
            var tokens = new List<DataExchangeTokenBase>();

            using (var sr = new StreamReader(stream, encoding))
            {
                // Counts every physical line, including skipped ones, so the numbers in the error
                // messages match the 1-based line numbers of the file.
                uint lineCount = 0;
                while (!sr.EndOfStream)
                {
                    var line = sr.ReadLine();

                    lineCount++;

                    if (string.IsNullOrEmpty(line))
                        continue;

                    // ReadLine strips the line terminator, and the GDT length field counts the two
                    // terminator characters (CR LF), so two are added back. For example,
                    // "0141234ABCDE" has 12 characters, giving a computed size of 14, which
                    // matches its length field "014".
                    int computedFieldSize = line.Length + 2;
                    // A line shorter than 7 characters cannot hold the 3-digit length and the
                    // 4-digit identifier, so it is skipped without logging.
                    if (computedFieldSize < 9)
                        continue;

                    // Requires the first seven characters to be digits: three for the field length
                    // and four for the field identifier.
                    var regex = new Regex(@"^\d{3}\d{4}.*", RegexOptions.Singleline);
                    if (!regex.Match(line).Success)
                    {
                        Logger.Error(@"Skipping line {0} because of invalid data.", lineCount);
                        continue;
                    }
                    var fieldSizeStr = line.Substring(0, 3);
                    var fieldSize = 0;

                    if (!int.TryParse(fieldSizeStr, out fieldSize))
                    {
                        Logger.Error(@"Skipping line number {0} because field size isn't numeric.", lineCount);
                        continue;
                    }

                    if (fieldSize == 0)
                    {
                        Logger.Error(@"Skipping line number {0} because entire field size is zero.", lineCount);
                        continue;
                    }

                    if (fieldSize < 9)
                    {
                        Logger.Error(@"Skipping line number {0} because field size of {1} is not enough.", lineCount, fieldSize);
                        continue;
                    }

                    var uniqueIdentifierStr = line.Substring(3, 4);
                    var uniqueIdentifier = 0;

                    if (!int.TryParse(uniqueIdentifierStr, out uniqueIdentifier))
                        continue;

                    // Check field size
                    if (computedFieldSize != fieldSize)
                    {
                        // A line whose stated length differs from its actual length is dropped, so
                        // a truncated or padded line never produces a token.
                        Logger.Error(@"Skipping line number {0} because field size {1} doesn't match the computed field size.", lineCount, fieldSize, line.Length + 2);
                        continue;
                    }

                    // The data is everything after the seven-character prefix: computed size minus
                    // 7 prefix characters minus 2 terminator characters. In the example above that
                    // is 14 - 9 = 5 characters, "ABCDE". The identifier is kept as its
                    // four-character string, for example "8000".
                    var dataLen = (computedFieldSize - 9);
                    var data = line.Substring(7, dataLen);
                    var token = new DataExchangeTokenBase
                    {
                        UniqueIdentifier = uniqueIdentifierStr, 
                        Data = data
                    };
                    tokens.Add(token);

                }
            }

            return tokens;
        }

        /// <summary>
        /// Creates a collection of token sets from <paramref name="tokens"/>
        /// </summary>
        /// <param name="tokens">Collections of tokenize GDT records</param>
        public static IEnumerable<IEnumerable<DataExchangeTokenBase>> CreateTokenSets(IEnumerable<DataExchangeTokenBase> tokens)
        {
            var tokenSets = new List<IEnumerable<DataExchangeTokenBase>>();

            // Collects tokens that appear before the first "8000" token. This list is never added
            // to tokenSets, so those tokens are dropped.
            List<DataExchangeTokenBase> set = new List<DataExchangeTokenBase>();
            foreach (var token in tokens)
            {
                // Each "8000" token starts a new record, and the token itself becomes that
                // record's first element, so every returned set begins with its record-type token.
                if (String.Compare(token.UniqueIdentifier, "8000") == 0)
                {
                    set = new List<DataExchangeTokenBase>();
                    tokenSets.Add(set);
                }

                if (Logger.IsDebugEnabled && string.Compare(token.UniqueIdentifier, "8000") == 0 && set.Count == 1)
                    Logger.Debug(@"Detected token set with identifier {0} [{1}]", token.UniqueIdentifier, Convert.ToUInt16(token.UniqueIdentifier).ToHex());

                set.Add(token);
            }

            Logger.Debug(@"Detected {0} token set(s)", tokenSets.Count);

            return tokenSets;
        }

        /// <summary>
        /// Converts each raw record into a DataExchangeTokenSet bound to its record description.
        /// Only fields known to that description are kept, and their values are converted to the
        /// declared data types.
        /// </summary>
        private List<DataExchangeTokenSet> CreateDataExchangeTokenSets(IEnumerable<IEnumerable<DataExchangeTokenBase>> tokenSets)
        {
            Contract.Requires<InvalidOperationException>(this._recordDescriptionSet != null);

            var dataExchangeTokenSets = new List<DataExchangeTokenSet>();
            foreach (var tokenSet in tokenSets)
            {
                // Because CreateTokenSets starts every set with an "8000" token, this lookup finds
                // that first token.
                var recordIdentifierToken = tokenSet.FirstOrDefault(token => String.CompareOrdinal(token.UniqueIdentifier, "8000") == 0);
                Contract.Assume(recordIdentifierToken != null, DataExchangeResources.GdtParser_NoRecordIdentifierFound);

                var recordIdentifierValue = recordIdentifierToken.Data as String;
                Contract.Assume(recordIdentifierValue != null, DataExchangeResources.GdtParser_NoRecordValeFound);

                // The data of the "8000" token names the record type, and that name selects the
                // record description.
                var recordDescription = this._recordDescriptionSet[recordIdentifierValue];

                if (recordDescription != null)
                {
                    var tokenSetInstance = new DataExchangeTokenSet(recordDescription);

                    foreach (var token in tokenSet)
                    {
                        if (string.IsNullOrEmpty(token.UniqueIdentifier))
                            continue;

                        // Fields the record description does not list are logged as errors and
                        // dropped; the record itself is still kept.
                        var columnDescription = tokenSetInstance.RecordDescription.GetColumnDescriptionByIdentifier(token.UniqueIdentifier);

                        if (columnDescription != null)
                        {
                            var dataExchangeToken = new DataExchangeTokenBase()
                            {
                                UniqueIdentifier = token.UniqueIdentifier, 
                                ColumnDescription = columnDescription
                            };

                            if (columnDescription is ColumnDescriptionBase)
                            {
                                var columnDescriptionInstance = columnDescription as ColumnDescriptionBase;
                                // Converts the raw string into a value of the column's declared
                                // data type. The converted value, not the raw string, is what
                                // validation and the "6302" handling below see.
                                dataExchangeToken.Data = DataTypeHelper.CreateInstance(columnDescriptionInstance, token.Data);
                                Logger.Debug(@"Created data exchange token [{0}] [{1}] of type {2} containing [{3}]",
                                    dataExchangeToken.UniqueIdentifier,
                                    Convert.ToUInt16(dataExchangeToken.UniqueIdentifier).ToHex(),
                                    columnDescriptionInstance.DataType,
                                    dataExchangeToken.Data != null ? Convert.ToString(dataExchangeToken.Data) : @"<No Data>",
                                    dataExchangeToken.Data != null ? token.Data : @"<No Data>");
                            }
                            else
                            {
                                Logger.Debug(@"Created data exchange token [{0}] [{1}]", dataExchangeToken.UniqueIdentifier, dataExchangeToken.UniqueIdentifier.ToHex(true));
                            }

                            tokenSetInstance.Add(dataExchangeToken);
                        }
                        else
                        {
                            Logger.Error(@"Token [{0}] [{1}] can't be analyzed since it is not included in record description [{2}] [{3}]. Unprocessed data: [{4}]",
                                token.UniqueIdentifier,
                                token.UniqueIdentifier.ToHex(true),
                                tokenSetInstance.RecordDescription.Identifier,
                                tokenSetInstance.RecordDescription.Identifier.ToHex(true),
                                token.Data ?? @"<No Data>");
                        }
                    }

                    // Add unique identifier for request
                    const string recordIdentifier = "8000";
                    // For "6302" records, a "666" token is added so that later processing has a
                    // request identifier.
                    var recordTypeToken = tokenSetInstance.Tokens.FirstOrDefault(t => t.UniqueIdentifier == recordIdentifier);
                    if (recordTypeToken != null && recordTypeToken.Data as string == "6302")
                    {
                        // The constant "666" has three characters, while identifiers produced by
                        // Tokenize always have four digits, so the field itself is searched for as
                        // "0666" on the next line.
                        if (tokenSetInstance.Tokens.FirstOrDefault(t => t.UniqueIdentifier == PathGdtUniqueIdFieldIdentifier) == null)
                        {
                            // Searches the raw token set rather than tokenSetInstance, so the
                            // value is the unconverted string and is found even when "0666" is not
                            // part of the record description.
                            var patientIdToken = tokenSet.FirstOrDefault(t => t.UniqueIdentifier == "0666");
                            if (patientIdToken == null ||
                                patientIdToken.Data == null ||
                                string.IsNullOrEmpty(patientIdToken.Data.ToString()))
                            {
                                // Falls back to the patient number. This token comes from
                                // tokenSetInstance, so it exists only if field "3000" is listed in
                                // the record description.
                                var patientNumberToken = tokenSetInstance.Tokens.FirstOrDefault(t => t.UniqueIdentifier == "3000");
                                if (patientNumberToken == null ||
                                    patientNumberToken.Data == null ||
                                    string.IsNullOrEmpty(patientNumberToken.Data.ToString()))
                                {
                                    throw ExceptionFactory.Instance.CreateException<DataExchangeException>(DataExchangeResources.GdtParser_NoPatientIdInRecord);
                                }
                                // If the converted value of field "3000" is not a string, pid is
                                // null and the else branch throws the same missing-patient-id
                                // exception.
                                var pid = patientNumberToken.Data as string;
                                if (!string.IsNullOrEmpty(pid))
                                {
                                    // MD5 produces 16 bytes, the size a Guid is built from.
                                    // Hashing the patient number means the same number yields the
                                    // same identifier on every parse.
                                    var uniqueId = new Guid(Encryption.MD5Engine.GetMd5HashBinary(pid));
                                    var pathUniqueIdToken = new DataExchangeTokenBase()
                                    {
                                        UniqueIdentifier = PathGdtUniqueIdFieldIdentifier, 
                                        Data = uniqueId
                                    };
                                    tokenSetInstance.Add(pathUniqueIdToken);
                                }
                                else
                                {
                                    throw ExceptionFactory.Instance.CreateException<DataExchangeException>(DataExchangeResources.GdtParser_NoPatientIdInRecord);
                                }
                            }
                            else
                            {
                                var pathUniqueIdToken = new DataExchangeTokenBase()
                                {
                                    UniqueIdentifier = PathGdtUniqueIdFieldIdentifier, 
                                    Data = patientIdToken.Data
                                };
                                tokenSetInstance.Add(pathUniqueIdToken);
                            }
                        }
                    }

                    // Only records whose type was found in the description set reach this line.
                    dataExchangeTokenSets.Add(tokenSetInstance);

                }
                else
                {
                    Logger.Error(@"No GDT record description for [{0}] [{1}] available. Skipping record.", recordIdentifierValue, Convert.ToUInt16(recordIdentifierValue).ToHex());
                }
            }
            return dataExchangeTokenSets;
        }

        /// <summary>
        /// Returns true only when no record fails. validationError stays null for an empty input
        /// and becomes the empty string once a record has passed, and both count as valid.
        /// </summary>
        private bool ValidateDataExchangeTokenSets(IEnumerable<DataExchangeTokenSet> tokenSets, out string validationError)
        {
            Contract.Requires<InvalidOperationException>(this._recordDescriptionSet != null);

            validationError = null;
            foreach (var tokenSet in tokenSets)
            {
                // Validate token set
                if (!this.IsTokenSetValid(tokenSet, out validationError))
                    break;
            }
            return string.IsNullOrEmpty(validationError);
        }

        /// <summary>
        /// Checks every column of the record description, but only mandatory ColumnDescriptionBase
        /// columns can fail. It returns at the first failure, with a message naming that column's
        /// field identifier.
        /// </summary>
        private bool IsTokenSetValid(DataExchangeTokenSet tokenSet, out string validationMessage)
        {
            validationMessage = string.Empty;
            foreach (var columnDescription in tokenSet.RecordDescription.Columns)
            {
                var token = tokenSet.Tokens.FirstOrDefault(t => t.UniqueIdentifier == columnDescription.UniqueFieldIdentifier);
                if (columnDescription is ColumnDescriptionBase)
                {
                    var descriptionInstance = columnDescription as ColumnDescriptionBase;
                    if (descriptionInstance.IsMandatory)
                    {
                        if (token == null)
                        {
                            validationMessage = string.Format(DataExchangeResources.GdtParser_TokenWithUniqueFieldIdIsMissing,
                                                              columnDescription.UniqueFieldIdentifier);
                            return false;
                        }

                        // A present but null value means the conversion in
                        // CreateDataExchangeTokenSets produced nothing for this mandatory field.
                        if (token.Data == null)
                        {
                            validationMessage = string.Format(DataExchangeResources.GdtParser_TokenWithUniqueFieldIdIsInvalid,
                                                              columnDescription.UniqueFieldIdentifier);
                            return false;
                        }

                        // For string columns, an empty string or a value that is not a string is
                        // treated as missing.
                        if (descriptionInstance.DataType == DataTypes.String &&
                        string.IsNullOrEmpty(token.Data as string))
                        {
                            validationMessage = string.Format(DataExchangeResources.GdtParser_TokenWithUniqueFieldIdIsInvalid,
                                                              columnDescription.UniqueFieldIdentifier);
                            return false;
                        }
                    }
                    
                }
            }
            return true;
        }

        #endregion

    }
        
}
