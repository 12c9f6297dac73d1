using System.Diagnostics.Contracts;
using System.Linq;
using System.Text;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchange.Map;
using QuareVel.DataExchange.Properties;
using QuareVel.DataExchange.Set;
using QuareVel.DataExchange.Stream;
using QuareVel.DataExchange.Tokens;
using QuareVel.Exception;
using QuareVel.FileSystem;
using QuareVel.Properties;

namespace QuareVel.DataExchange.GDT
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;

    internal class GdtStreamWriter : IDataExchangeStreamWriter, IDisposable
    {
        /// <summary>
        ///     Referenz auf den exportierten Data-Stream.
        /// </summary>
        private readonly Stream _exportStream;

        /// <summary>
        ///     <see cref="Encoding" />
        /// </summary>
        private readonly Encoding _encoding;

        private readonly GdtEncoding? _gdtEncoding;

        /// <summary>
        ///     Member, der anzeigt, ob die Instanz bereits freigegeben wurde.
        /// </summary>
        private bool instanceDisposed;

        /// <summary>
        ///     Die Konstruktor-Methode.
        /// </summary>
        /// <param name="map">Das Mapping von Datenbeschreibung zu Datenbeschreibung</param>
        /// <param name="stream">Der <see cref="Stream" />, der die Daten schreiben kann</param>
        /// <param name="gdtEncoding">Die zu verwendende <see cref="GdtEncoding" />-Methode</param>
        /// <exception cref="ArgumentNullException">
        ///     Wird geworfen, wenn die
        ///     Argumente <paramref name="map" /> oder <paramref name="stream" /> null sind.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        ///     Tritt auf, wenn die <paramref name="map" /> nicht vorgaben
        ///     befolgt.
        /// </exception>
        public GdtStreamWriter(RecordMap map, Stream stream, GdtEncoding? gdtEncoding = null)
        {
            // Both record descriptions must exist and have columns, because
            // Write(DataExchangeEntity) relies on them without checking again.
            Contract.Requires<ArgumentNullException>(stream != null, @"stream != null");
            Contract.Requires<ArgumentNullException>(map != null, @"map != null");
            Contract.Requires<InvalidOperationException>(map.ToRecordDescription != null,
                @"map.ToRecordDescription != null");
            Contract.Requires<InvalidOperationException>(map.ToRecordDescription.Columns.Count > 0,
                @"map.ToRecordDescription.Columns.Count > 0");
            Contract.Requires<InvalidOperationException>(
                map.FromRecordDescription != null,
                @"map.FromRecordDescription != null");
            Contract.Requires<InvalidOperationException>(map.FromRecordDescription.Columns.Count > 0,
                @"map.FromRecordDescription.Columns.Count > 0");
            this.RecordMap = map;
            this.RecordDescription = map.ToRecordDescription;
            this._exportStream = stream;
            // GDT lines end with CR LF on every platform; every line length adds Separator.Length,
            // and the fixed header offset 13 relies on these 2 characters.
            this.Separator = "\r\n";
            this._gdtEncoding = gdtEncoding;
            this._encoding = GdtConfigurationHelper.GetEncoding(gdtEncoding);

            try
            {
                // StreamWriter throws ArgumentException for a stream that cannot be written; that
                // exception is wrapped as DataExchangeException.
                this.Writer = new StreamWriter(this._exportStream, this._encoding);
            }
            catch (ArgumentException argumentException)
            {
                throw
                    ExceptionFactory.Instance.CreateException<DataExchangeException>(
                        DataExchangeResources.GdtStreamWriter_GdtStreamWriter_OpeningFailure,
                        argumentException);
            }
        }

        public RecordDescription RecordDescription { get; protected set; }

        public RecordMap RecordMap { get; protected set; }

        /// <summary>
        ///     Gets or sets Writer.
        /// </summary>
        protected StreamWriter Writer { get; set; }

        /// <summary>
        ///     Gets or sets the name of the file this stream is writing to.
        /// </summary>
        public string FileName { get; protected set; }

        /// <summary>
        ///     Ermöglicht das Abfragen oder Setzen des Spaltentrennzeichens.
        /// </summary>
        public string Separator { get; set; }

        /// <summary>
        /// Prüft ob ein <paramref name="recordDescription"/> bearbeitet wird.
        /// </summary>
        /// <param name="recordDescription">Die zu bearbeitende <see cref="RecordDescription"/>.</param>
        /// <returns>True wenn unterstützt, false bei fehlender Unterstützung der <paramref name="recordDescription"/>.</returns>
        public bool ContainsRecordDescription(RecordDescription recordDescription)
        {
            Contract.Requires<ArgumentNullException>(recordDescription != null, @"recordDescription != null");
            if (recordDescription != null && this.RecordDescription != null)
            {
                // Two descriptions match only when their Identifier values are equal.
                return this.RecordDescription.Identifier.Equals(recordDescription.Identifier);
            }

            return false;
        }

        /// <summary>
        ///     Öffnet die Datei / das <see cref="Stream" /> zum Schreiben. Das muss <c>vor der ersten Nutzung</c> des
        ///     Datenstroms erfolgen, sonst
        ///     können keine Daten geschrieben werden.
        /// </summary>
        /// <exception cref="QuareVel.DataExchange.Set.DataExchangeSetException">Wird geworfen, wenn die
        ///     <see cref="FileStream" /> nicht verwendbar ist.
        /// </exception>
        public void Open()
        {
            // Open creates nothing. It only checks that the target file still exists when the
            // writer wraps a FileStream; any other stream passes.
            if (this.Writer != null && this.Writer.BaseStream is FileStream)
            {
                var fileStream = this.Writer.BaseStream as FileStream;
                if (fileStream == null || !fileStream.Name.DoesFileExist())
                {
                    throw
                        ExceptionFactory.Instance.CreateException<DataExchangeSetException>(
                            string.Format(
                                DataExchangeResources.GdtStreamWriter_AccessToFileDenied,
                                fileStream != null ? fileStream.Name : "?"));
                }
            }
        }

        /// <summary>
        ///     Schließt die Datei / das <see cref="Stream" />.
        /// </summary>
        public void Close()
        {
            if (this.Writer != null && this.Writer.BaseStream != null)
            {
                try
                {
                    this.Writer.Flush();
                    // Closing the StreamWriter also closes the export stream, so the writer owns
                    // the stream passed in.
                    this.Writer.Close();
                }
                catch (global::System.Exception ex)
                {
                    // Flush or close failures surface as DataExchangeWriterException.
                    throw ExceptionFactory.Instance.CreateException<DataExchangeWriterException>(
                        string.Format(
                            Properties.DataExchangeResources.GdtStreamWriter_FailureWhileClosingGDTFile,
                            FileName), ex);
                }
            }
        }

        /// <summary>
        ///     Schreibt die Daten in das Zielverzeichnis.
        /// </summary>
        /// <param name="recordDescription">Die Durchführungsbeschreibung</param>
        /// <param name="dataExchangeTokenSet">Das zu schreibende <see cref="DataExchangeTokenSet" /></param>
        /// <exception cref="ArgumentNullException">
        ///     Wird geworfen, wenn eines der Argumente
        ///     <paramref name="recordDescription" /> oder <paramref name="dataExchangeTokenSet" /> null ist.
        /// </exception>
        public void Write(RecordDescription recordDescription, DataExchangeTokenSet dataExchangeTokenSet)
        {
            Contract.Requires<ArgumentNullException>(recordDescription != null, @"recordDescription != null");
            Contract.Requires<ArgumentNullException>(dataExchangeTokenSet != null, @"dataExchangeTokenSet != null");
        }

        /// <summary>
        ///     Schreibt die Daten in das Zielverzeichnis.
        /// </summary>
        /// <param name="recordDescription">Die Durchführungsbeschreibung</param>
        /// <param name="dataExchangeTokenSets">Das Array mit den zu schreibenden <see cref="DataExchangeTokenSet" />s</param>
        /// <exception cref="ArgumentNullException">
        ///     Wird geworfen, wenn eines der Argumente
        ///     <paramref name="recordDescription" /> oder <paramref name="dataExchangeTokenSets" /> null ist.
        /// </exception>
        public void Write(RecordDescription recordDescription, DataExchangeTokenSet[] dataExchangeTokenSets)
        {
            Contract.Requires<ArgumentNullException>(recordDescription != null, @"recordDescription != null");
            Contract.Requires<ArgumentNullException>(dataExchangeTokenSets != null, @"dataExchangeTokenSets != null");
        }

        /// <summary>
        ///     Schreibt die Daten in das Zielverzeichnis.
        /// </summary>
        /// <param name="dataExchangeEntity">Die Durchführungsinformationen.</param>
        /// <param name="map">Das Datenaustausch-Mapping.</param>
        /// <exception cref="NotSupportedException">Wird immer geworfen.</exception>
        public void Write(DataExchangeEntity dataExchangeEntity, RecordMap map)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        ///     Schreibt die Daten in das Zielverzeichnis.
        /// </summary>
        /// <param name="dataExchangeEntity">Die Durchführungsinformationen.</param>
        public void Write(DataExchangeEntity dataExchangeEntity)
        {
            Contract.Requires<ArgumentNullException>(dataExchangeEntity != null, @"dataExchangeEntity != null");
            Contract.Assume(this.RecordMap != null, @"this.RecordMap != null");
            Contract.Assume(this.RecordMap.ToRecordDescription != null, @"this.RecordMap.ToRecordDescription != null");
            Contract.Assume(this.RecordMap.ToRecordDescription.Columns.Count > 0,
                @"this.RecordMap.ToRecordDescription.Columns.Count > 0");
            Contract.Assume(this.RecordMap.FromRecordDescription != null,
                @"this.RecordMap.FromRecordDescription != null");
            Contract.Assume(this.RecordMap.FromRecordDescription.Columns.Count > 0,
                @"this.RecordMap.FromRecordDescription.Columns.Count > 0");

            // A null entity returns without writing anything.
            if (dataExchangeEntity == null)
            {
                return;
            }

            // hier werden die GDT-Zeilen zusammengebaut
            // eine Linie besteht immer aus:
            // Länge-der-Linie (LenLine: 3 Stellen)
            // Feldkennung     (Feek:    4 Stellen)
            // Inhalt          (Inhalt:  <x>Zeichen)
            // Zeilenende      (Separator)
            var completeStream = new StringBuilder();
            // Lines are written in ToRecordDescription column order. The first column must yield
            // the 13-character line that the header inserts rely on.
            foreach (ISupportDataExchangeColumnDescription gdtLine in this.RecordMap.ToRecordDescription.Columns)
            {
                string sourceColumnDescription = gdtLine.UniqueFieldIdentifier;
                // komplexe Spalten werden nicht geschrieben
                if (!(gdtLine is ComplexColumnDescription))
                {
                    // get the ColumnMapItem from this.RecordMap
                    var columnMapItem = this.RecordMap.Columns
                        .OfType<ColumnMapItem>().FirstOrDefault(c => c.FullToColumnIdentifier == sourceColumnDescription);

                    // The first ColumnMapItem matched by FullToColumnIdentifier wins; any later
                    // duplicates are ignored.
                    if (columnMapItem != null)
                    {
                        var singleLineBuilder = new StringBuilder();
                        var singleLine = FormatColumn(gdtLine, columnMapItem.GetDestinationValue(dataExchangeEntity));

                        if (singleLine != null)
                        {
                            singleLineBuilder.AppendFormat("{0}", singleLine);

                            // FormatColumn never returns null, so an empty formatted value is what
                            // drops a field. Fields with no value produce no line at all.
                            if (singleLineBuilder.Length > 0)
                            {
                                // The unique field identifier is written verbatim as the field ID
                                // between the length and the content.
                                singleLineBuilder.Insert(0, $"{sourceColumnDescription}");
                                singleLineBuilder.AppendFormat("{0}", Separator);
                                // The line length counts the 3 digits being inserted here. For
                                // example, field "3101", content "Muster" and "\r\n" give 12
                                // characters plus 3, so the prefix is "015". The count is in
                                // characters of the string, not encoded bytes.
                                singleLineBuilder.Insert(0, $"{singleLineBuilder.Length + 3:000}");
                                completeStream.Append(singleLineBuilder.ToString());
                            }
                        }
                    }

                    // A literal value is used only when no ColumnMapItem matches. The match here
                    // is on ToColumnName, not on the full identifier.
                    if (columnMapItem == null)
                    {
                        LiteralMapItem literalMapItem = null;
                        literalMapItem = this.RecordMap.Columns.OfType<LiteralMapItem>()
                            .FirstOrDefault(c => c.ToColumnName == sourceColumnDescription);

                        if (literalMapItem != null)
                        {
                            var singleLineBuilder = new StringBuilder();
                            var singleLine = FormatColumn(gdtLine, literalMapItem.Literal);

                            if (singleLine != null)
                            {
                                singleLineBuilder.AppendFormat("{0}", singleLine);

                                if (singleLineBuilder.Length > 0)
                                {
                                    singleLineBuilder.Insert(0, $"{sourceColumnDescription}");
                                    singleLineBuilder.AppendFormat("{0}", Separator);
                                    singleLineBuilder.Insert(0, $"{singleLineBuilder.Length + 3:000}");
                                    completeStream.Append(singleLineBuilder);
                                }
                            }
                        }
                    }
                }
            }

            {
                // The 9206 line is written only when an encoding was passed to the constructor.
                // With null, _encoding still comes from GetEncoding(null) but the header names no
                // character set.
                if (this._gdtEncoding != null)
                {
                    // Im Header wird der Zeichensatz der GDT-Records angegeben,
                    // direkt unter dem Satzbeginn.
                    int encodingNumber = GdtConfigurationHelper.GetEncodingNumber(this._gdtEncoding);

                    // Encoding number 2 writes no 9206 line; every other number adds one.
                    if (encodingNumber != (int)GdtEncoding.Cp437)
                    {
                        // Feld 9206: Zeichensatz
                        var characterSetLine = new StringBuilder();
                        // This line follows the same rule. For example, field 9206 with number 3
                        // and "\r\n" makes 7 characters plus 3, giving "010".
                        characterSetLine.AppendFormat("{0:0000}{1}{2}", (int)GdtFieldIdentifiers.VerwendeterZeichensatz, encodingNumber, Separator);
                        // gibt die Länge an, Länge von Feldkennung, Inhalt incl Trennzeichen und Zeilenende
                        characterSetLine.Insert(0, $"{characterSetLine.Length + 3:000}");

                        // Inserting at character 13 places the 9206 line directly after the first
                        // record line. This assumes that line is exactly 13 characters: 3 length
                        // digits, 4 field digits, 4 content characters and a 2-character
                        // Separator. The buffer needs at least 13 characters, otherwise
                        // StringBuilder.Insert throws ArgumentOutOfRangeException.
                        completeStream.Insert(13, characterSetLine);
                    }
                }

                // Satzlänge (Feld 8100): Länge-der-Linie, Feldkennung und 5-stelliger Inhalt
                int contentLengthWithoutEncoding = 12 + Separator.Length;

                // The record length is the whole buffer plus this line. For example, a
                // 200-character buffer gives "0148100" + "00214". Lengths above 99999 print more
                // digits because "00000" only sets a minimum width.
                string beginningOfFile =
                    $"{contentLengthWithoutEncoding:000}{(int)GdtFieldIdentifiers.Satzlaenge:0000}{completeStream.Length + contentLengthWithoutEncoding:00000}{Separator}";
                // This also inserts at 13, ahead of any 9206 line, so the final order is first
                // line, 8100, 9206, then the remaining fields. The record length must be computed
                // before this insert but after the 9206 insert so that it includes that line.
                completeStream.Insert(13, beginningOfFile);
                Write(completeStream.ToString());
            }
        }

        /// <summary>
        ///     Schreibt eine <paramref name="entity" /> in das <see cref="FileStream" />.
        /// </summary>
        /// <typeparam name="T">
        ///     Die <see cref="Type" /> der <paramref name="entity" />.
        /// </typeparam>
        /// <param name="entity">Die Entität, die geschrieben werden soll.</param>
        /// <exception cref="NotSupportedException">
        ///     Wird immer geworfen.
        /// </exception>
        public void WriteEntity<T>(T entity)
        {
            throw new NotSupportedException();
        }

        #region IDisposable Members

        /// <summary>
        ///     Cleanup-Method when instance is disposed.
        /// </summary>
        public void Dispose()
        {
            // If Close throws, the instance stays undisposed, so a later Dispose tries Close
            // again.
            if (!this.instanceDisposed)
            {
                this.Close();
                this.instanceDisposed = true;
                GC.SuppressFinalize(this);
            }
        }

        #endregion

        /// <summary>
        /// Erzeugt eine neue <see cref="GdtStreamWriter"/>-Instanz.
        /// </summary>
        /// <param name="map">Die zu verwendede <see cref="QuareVel.DataExchange.Map.RecordMap"/>.</param>
        /// <param name="suffix">Der Suffix, der beim Erstellen der Datei verwendet wird.</param>
        /// <returns>Gibt im Erfolgsfall die erstellte <see cref="GdtStreamWriter"/>-Instanz zurück.</returns>
        /// <exception cref="InvalidOperationException">Wird geworfen wenn die Konfiguration fehlt oder
        /// ungültig ist.</exception>
        /// <exception cref="IOException">Wird geworfen wenn das Schreiben der Datei fehlschlägt.</exception>
        public static GdtStreamWriter Create(RecordMap map, string suffix = "GDT")
        {
            // Configuration
            GdtConfigurationManager gdtConfigurationManager = new GdtConfigurationManager();
            GdtConfiguration config = gdtConfigurationManager.Configuration;

            // A missing or invalid configuration fails before any file is created.
            if (config == null || !config.IsValid())
            {
                throw
                    ExceptionFactory.Instance.CreateException<InvalidOperationException>(
                        AppResources.Gdt_MissingOrInvalidConfiguration);
            }

            // The file name begins with the receiver ID, then the sender ID, as the GDT standard
            // names a file "<receiver><sender>".
            Stream stream = CreateStream(config.Folder, config.ReceiverId, config.SenderId, suffix);
            return new GdtStreamWriter(map, stream, config.EEncoding);
        }

        /// <summary>
        /// Erstellt einen beschreibbaren <see cref="Stream"/>.
        /// </summary>
        /// <param name="folderName">Das Verzeichnis, in dem die Datei erstellt wird.</param>
        /// <param name="receiverId">Die Empfänger-Kennung im Dateinamen.</param>
        /// <param name="senderId">Die Sender-Kennung im Dateinamen.</param>
        /// <param name="suffix">Suffix der erstellt werden soll</param>
        /// <returns>Liefert den <see cref="Stream"/> zurück.</returns>
        /// <exception cref="InvalidOperationException">Wird geworfen, wenn keine freie Dateinummer vorhanden,
        /// das Verzeichnis nicht verwendbar ist oder die Datei bereits existiert.</exception>
        private static Stream CreateStream(
            string folderName,
            string receiverId, string senderId, string suffix = "GDT")
        {
            Contract.Requires<ArgumentNullException>(receiverId != null, @"receiverId != null");
            Contract.Requires<ArgumentNullException>(senderId != null, @"senderId != null");

            // The file name is the receiverId argument, then senderId, then the suffix.
            string filePathName = Path.Combine(folderName, $"{receiverId}{senderId}.{suffix}");
            var index = 0;

            // The numbered fallbacks ".000" to ".999" are tried in order. When ".999" also exists,
            // the name ".1000" is built and the method throws.
            while (filePathName.DoesFileExist())
            {
                filePathName = Path.Combine(folderName, $"{receiverId}{senderId}.{index:000}");
                if (index > 999)
                {
                    throw
                        ExceptionFactory.Instance.CreateException<InvalidOperationException>(
                            DataExchangeResources.GdtStreamWriter_NoFreeGDTFileNumber);
                }

                index++;
            }

            Stream stream = null;

            if (!filePathName.DoesFileExist())
            {
                // The folder must already exist; it is not created here.
                if (Path.GetDirectoryName(filePathName).DoesFolderExist())
                {
                    // FileMode.Create truncates a file that appears after the existence check.
                    stream = new FileStream(filePathName, FileMode.Create);
                }
                else
                {
                    throw
                        ExceptionFactory.Instance.CreateException<InvalidOperationException>(
                            string.Format(DataExchangeResources.GdtStreamWriter_UnusableFolder,
                                Path.GetDirectoryName(filePathName)));
                }
            }
            else
            {
                throw
                    ExceptionFactory.Instance.CreateException<InvalidOperationException>(
                        string.Format(DataExchangeResources.GdtStreamWriter_FileExists, filePathName));
            }

            return stream;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters",
            MessageId = "QuareVel.Exception.ExceptionFactory.CreateException(System.String,System.Exception)", Justification = "Für DEBUG zweck." )]
        private void Write(string data)
        {
            try
            {
                // Null or empty data writes nothing and raises no error.
                if (!string.IsNullOrEmpty(data))
                {
                    // The text is converted from Encoding.Default into the export encoding and
                    // back to a string before the StreamWriter encodes it again. Characters that
                    // either encoding cannot represent are replaced by its fallback character at
                    // this step.
                    byte[] winDefaultEncodedByte = Encoding.Default.GetBytes(data);

                    byte[] exportEncoding = System.Text.Encoding.Convert(
                        Encoding.Default, this._encoding, winDefaultEncodedByte);

                    string s = this._encoding.GetString(exportEncoding);

                    this.Writer.Write(s);
                }
            }
            catch (ObjectDisposedException ode)
            {
                throw
                    ExceptionFactory.Instance.CreateException<DataExchangeWriterException>(
                        string.Format(
                            Resources.FlatFileStreamWriter_WriteException_FlushOrBufferFull,
                            this.FileName), ode);
            }
            catch (NotSupportedException e)
            {
                throw
                    ExceptionFactory.Instance.CreateException<DataExchangeWriterException>(
                        string.Format(
                            Resources.FlatFileStreamWriter_WriteException_EndOfStream, this.FileName), e);
            }
            catch (IOException ioe)
            {
                throw
                    ExceptionFactory.Instance.CreateException<DataExchangeWriterException>(
                        string.Format(
                            Resources.FlatFileStreamWriter_WriteException_IoFailure, this.FileName), ioe);
            }
        }

        /// <summary>
        /// Wrapper zur Formatierung und Umwandlung von Werten aus der Datenbank in das GDT-Format.
        /// </summary>
        /// <param name="supportDataExchangeColumnDescription"><see cref="ISupportDataExchangeColumnDescription"/></param>
        /// <param name="columnValue">Der zu formatierende Wert.</param>
        /// <returns>Liefert eine formatierten Wert zurück.</returns>
        private static object FormatColumn(ISupportDataExchangeColumnDescription supportDataExchangeColumnDescription, object columnValue)
        {
            var value = new StringBuilder();
            // For text columns, a null or non-string value becomes empty, so the field is dropped.
            if (supportDataExchangeColumnDescription is TextColumnDescription)
            {
                var s = columnValue as string;

                if (!string.IsNullOrEmpty(s))
                {
                    value.AppendFormat("{0}", s);
                }
                else
                {
                    value.AppendFormat("{0}", string.Empty);
                }
            }
            else
            {
                // Other values are formatted with the current culture; null formats as empty and
                // is dropped.
                value.AppendFormat("{0}", columnValue);
            }

            return value.ToString();
        }
    }
}
