/*
 * Wraps a caller's stream in an XmlReader for a record map whose source and target descriptions
 * must both have columns. The constructor checks the map and creates the reader. Read moves to the
 * next sibling element named Patients, reads through every remaining node and returns null, so it
 * produces no token sets. Close closes the XmlReader, and Dispose calls Close at most once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;
using System.Text;
using System.Xml;
using QuareVel.DataExchange.Map;
using QuareVel.DataExchange.Tokens;
using QuareVel.Exception;
using QuareVel.Properties;

namespace QuareVel.DataExchange.Stream
{
    /// <summary>
    /// Open and Tokenize have empty bodies, so only the constructor, Read, Close and Dispose act on
    /// the stream.
    /// </summary>
    public class XmlStreamReader : IDataExchangeStreamReader
    {
        #region Private Members

        /// <summary>
        /// Set by Dispose so that a second call does not close the reader again.
        /// </summary>
        private bool instanceDisposed;
        #endregion
        #region Properties

        /// <summary>
        /// Current map.
        /// </summary>
        public RecordMap RecordMap { get; protected set; }

        /// <summary>
        /// Gets or sets the decimal point.
        /// </summary>
        /// <value>The decimal point.</value>
        public string DecimalPoint { get; set; }

        /// <summary>
        /// Gets or sets the line feed.
        /// </summary>
        /// <value>The line feed.</value>
        public string LineFeed { get; set; }

        /// <summary>
        /// Gets the filename.
        /// </summary>	
        /// <value>The filename.</value>
        public string FileName { get; protected set; }

        /// <summary>
        /// Gets the append.
        /// </summary>
        /// <value>The append.</value>
        public bool Append { get; protected set; }

        /// <summary>
        /// Gets the stream.
        /// </summary>
        /// <value>The stream.</value>
        public System.IO.Stream Stream { get; protected set; }

        /// <summary>
        /// Gets the reader.
        /// </summary>
        /// <value>The reader.</value>
        protected XmlReader Reader { get; set; }

        #endregion

        #region Constructors

        private XmlStreamReader()
        {
            LineFeed = Environment.NewLine;
        }


        /// <summary>
        /// Every contract is checked before any state is set. A null map or stream fails with
        /// ArgumentNullException, and a map lacking either record description, or with an empty
        /// column list, fails with InvalidOperationException.
        /// </summary>
        public XmlStreamReader(RecordMap map, System.IO.Stream stream, Encoding encoding = null)
            : this()
        {
            Contract.Requires<ArgumentNullException>(stream != null);
            Contract.Requires<ArgumentNullException>(map != null);
            Contract.Requires<InvalidOperationException>(map.ToRecordDescription != null);
            Contract.Requires<InvalidOperationException>(map.ToRecordDescription.Columns.Count > 0);
            Contract.Requires<InvalidOperationException>(map.FromRecordDescription != null);
            Contract.Requires<InvalidOperationException>(map.FromRecordDescription.Columns.Count > 0);

            RecordMap = map;
            Stream = stream;

            if ((stream is FileStream ) && (Append))
            {
                File.Exists((stream as FileStream).Name);
            }

            try
            {
                // XmlReader.Create with default settings does not close its input on Close, so the
                // caller's stream stays open. An ArgumentException from it is rethrown as
                // DataExchangeWriterException with the WriteProtectedStream message.
                Reader = XmlReader.Create(stream);
            }
            catch (ArgumentException ex)
            {
                throw ExceptionFactory.Instance.CreateException<DataExchangeWriterException>(Resources.WriteProtectedStream, ex);
            }
        }


        public void Open()
        {
        }

        public void Close()
        {
            if (Reader != null)
            {
                try
                {
                    // Failures while closing are wrapped with fixed English messages instead of
                    // resource strings.
                    Reader.Close();
                }
                catch (ObjectDisposedException ex)
                {
                    throw ExceptionFactory.Instance.CreateException<DataExchangeWriterException>(string.Format("Failure while closing the stream. The current writer is closed"), ex);
                }
                catch (IOException ex)
                {
                    throw ExceptionFactory.Instance.CreateException<DataExchangeWriterException>(string.Format("Failure while closing the stream. An I/O error has occurred."), ex);
                }
                catch (EncoderFallbackException ex)
                {
                    throw ExceptionFactory.Instance.CreateException<DataExchangeWriterException>(string.Format("Failure while closing the stream. The current encoding does not support displaying half of a Unicode surrogate pair."), ex);
                }
            }
        }

        public List<DataExchangeTokenSet> Read()
        {
            string typeName = "Patients";

            // ReadToNextSibling looks for the next sibling element with this local name. If none
            // exists, the reader ends on the parent's end tag or at end of input.
            Reader.ReadToNextSibling(typeName);

            // Every remaining node is read without being inspected, leaving the reader at the end
            // of input.
            do
            {
            } while (Reader.Read());

            return null;
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            if (instanceDisposed == false)
            {
                Close();

                instanceDisposed = true;

                GC.SuppressFinalize(this);
            }
        }

        public void Tokenize()
        {
        }
        #endregion
    }
}
