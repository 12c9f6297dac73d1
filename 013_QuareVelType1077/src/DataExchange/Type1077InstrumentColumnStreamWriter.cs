using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Security;
using QuareVel.Type1077.DataExchange.Column;
using QuareVel.Exception;
using QuareVel.Extensions;
using QuareVel.Logging;
using QuareVel.Type1077.Properties;

namespace QuareVel.Type1077.DataExchange
{
    /// <summary>
    ///     Writes instrument data into a binary stream.
    /// </summary>
    public class Type1077InstrumentColumnStreamWriter
    {
        /// <summary>
        /// Writer is null only after the parameterless constructor, so BaseStream then returns
        /// null.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);

        /// <summary>
        ///     Gets the underlying stream, or null if no binary writer was created.
        /// </summary>
        public Stream BaseStream
        {
            get
            {
                if (Writer != null)
                {
                    return Writer.BaseStream;
                }

                return null;
            }
        }

        protected BinaryWriter Writer { get; set; }

        public Type1077InstrumentColumnStreamWriter()
        {
        }

        public Type1077InstrumentColumnStreamWriter(Stream stream)
        {
            Contract.Requires<ArgumentNullException>(stream != null);

            try
            {
                // BinaryWriter throws ArgumentException for a stream that cannot be written; it is
                // rethrown as InvalidOperationException with the write-protected message.
                Writer = new BinaryWriter(stream);
            }
            catch (ArgumentException e)
            {
                throw
                    ExceptionFactory.Instance.CreateException<InvalidOperationException>(
                        Resources.Type1077StreamWriter_WriteProtectedDestination, e);
            }
        }

        /// <summary>
        ///     Open stream.
        /// </summary>
        public void Open()
        {
        }

        /// <summary>
        ///     Close stream.
        /// </summary>
        public void Close()
        {
            // stream closing/disconnecting shall be handled from outside of this class!
            Writer.Flush();
        }

        /// <summary>
        ///     Converts the given list of <see cref="InstrumentColumn" /> into raw data and writes it into the
        ///     <see cref="Stream" />.
        /// </summary>
        public void Write(IEnumerable<InstrumentColumn> dataFields)
        {
            Contract.Requires<ArgumentNullException>(dataFields != null);

            if (!dataFields.Any())
            {
                return;
            }

            // Fields are concatenated in enumeration order and written in one call, so they reach
            // the stream back to back with no separators.
            var combined = new List<byte>();

            foreach (var f in dataFields)
            {
                // Null entries are skipped rather than failing the whole write.
                if (f == null)
                {
                    continue;
                }

                var rawData = f.ToByteArray();

                Logger.Debug("Created raw data UFN: {0:X4} Length: {1:X4} Complete Raw Data: {2}",
                    f.UniqueFieldIdentifier,
                    f.DataSize,
                    rawData.ToHexArray());

                combined.AddRange(rawData);
            }

            // If every entry was null, nothing is written or flushed.
            if (combined.Any())
            {
                Writer.Write(combined.ToArray());
                Writer.Flush();
            }
        }
    }
}
