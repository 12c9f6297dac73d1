using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;
using System.Text;
using QuareVel.DataExchange.Properties;
using QuareVel.DataExchange.Tokens;
using QuareVel.Exception;
using QuareVel.FileSystem;
using QuareVel.Logging;
using QuareVel.DataExchange.Stream;


namespace QuareVel.DataExchange.GDT
{
    /// <summary>
    /// A simple stream reader for GDT files.
    /// </summary>
    class GdtStreamReader : IDataExchangeStreamReader
    {

        #region Fields

        private readonly Encoding encoding;
        private System.IO.Stream fileStream;
        private static readonly ILogger Logger = LogFactory.Instance.Create("GdtStreamReader");

        #endregion


        #region Properties

        /// <summary>
        /// Gets the file name
        /// </summary>
        public string FileName { get; protected set; }

        #endregion

        #region Constructor & Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GdtStreamReader"/> class using the specified file name and the default text encoding.
        /// </summary>
        /// <param name="fileName">Name of the file</param>
        /// <param name="encoding">Text encoding to use for reading the GDT file</param>
        /// <returns>the created GDT stream reader instance</returns>
        public GdtStreamReader(string fileName, Encoding encoding)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(fileName));
            Contract.Requires<ArgumentNullException>(encoding != null);

            this.FileName = fileName;
            this.encoding = encoding;
        }

        #endregion

        #region Open / Close Stream

        /// <summary>
        /// Opens the stream for reading.
        /// </summary>
        public void Open()
        {
            Contract.Assume(FileName != null);
            // The existence check runs before opening so a missing file reports its name rather
            // than a generic I/O error.
            Contract.Assert(FileSystemHelper.DoesFileExist(this.FileName), String.Format(DataExchangeResources.GdtStreamReader_FileDoesNotExist, this.FileName));
            try
            {
                // FileMode.Open opens an existing file only and never creates one.
                this.fileStream = File.Open(this.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                Contract.Assume(this.fileStream != null);
            }
            catch (System.Exception e)
            {
                throw ExceptionFactory.Instance.CreateException<DataExchangeException>(String.Format(DataExchangeResources.GdtStreamReader_CantOpenFile, this.FileName), e);
            }
        }

        /// <summary>
        /// Closes the stream.
        /// </summary>
        public void Close()
        {
            // A stream already closed, for instance by the parser's reader disposal, reports
            // CanRead as false and is skipped.
            if (this.fileStream != null && this.fileStream.CanRead)
            {
                try
                {
                    this.fileStream.Flush();
                    this.fileStream.Close();
                }
                //GDT/07492/2013-11-19: often ObjectDisposedException is raised, added new exception handling
                catch (ObjectDisposedException)
                {
                }
                catch (System.Exception e)
                {
                    throw ExceptionFactory.Instance.CreateException<DataExchangeException>(String.Format(DataExchangeResources.GdtStreamReader_CantCloseFile, this.FileName), e);
                }
            }
        }

        #endregion

        #region Read

        /// <summary>
        /// Reads a GDT files and parses it to token set
        /// </summary>
        /// <returns>a collection of parsed <see cref="DataExchangeTokenSet"/>s</returns>
        public List<DataExchangeTokenSet> Read()
        {
            var tokenSets = new List<DataExchangeTokenSet>();
            Logger.Debug(@"Starting parsing GDT file {0}", this.FileName);
            // The parser is a shared singleton, so this sets the encoding for every caller;
            // concurrent reads with different encodings would affect each other.
            GdtParser.Instance.Encoding = this.encoding;
            // Parse closes the stream when done, so Read works only once per Open.
            tokenSets = GdtParser.Instance.Parse(this.fileStream);
            Logger.Debug(@"Completed parsing GDT file {0}", this.FileName);
            return tokenSets;
        }

        #endregion

        #region Factory Methods

        /// <summary>
        /// Creates a GDT stream reader instance from a GDT file using fileName.
        /// </summary>
        /// <param name="fileName">filename of a GDT file</param>
        /// <returns>the created GDT stream reader instance</returns>
        public static GdtStreamReader Create(string fileName)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(fileName));

            var gdtConfigurationManager = new GdtConfigurationManager();
            var gdtConfiguration = gdtConfigurationManager.Configuration;

            // A missing or invalid configuration fails before any file is touched, because the
            // encoding comes from it.
            if (gdtConfiguration == null || !gdtConfiguration.IsValid())
            {
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(DataExchangeResources.Gdt_ConfigurationMissingOrInvalid);
            }


            // Get encoding
            var encoding = GdtConfigurationHelper.GetEncoding(gdtConfiguration.EEncoding);

            // create instance
            return new GdtStreamReader(fileName, encoding);
        }

        #endregion

    }
}
