using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace QuareVel.Logging
{
    #region NetTraceLogger

    /// <summary>
    /// The default logger of <see cref="LogFactory"/>: writes through the .NET trace listeners.
    /// The level comes from the trace switch "QuareVel" (app.config, system.diagnostics), Info by default.
    /// </summary>
    public class NetTraceLogger : ILogger
    {
        #region Fields

        /// <summary>
        /// The level switch shared by all loggers.
        /// </summary>
        private static readonly TraceSwitch LevelSwitch = new TraceSwitch("QuareVel", "QuareVel logging", "Info");

        /// <summary>
        /// The listener writing to the log file, once <see cref="LogTo"/> was called.
        /// </summary>
        private static TextWriterTraceListener fileListener;

        /// <summary>
        /// The name of this logger.
        /// </summary>
        private readonly string name;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the logger of the given name.
        /// </summary>
        /// <param name="name">The logger name</param>
        public NetTraceLogger(string name)
        {
            this.name = name;
        }

        #endregion

        #region Properties

        /// <inheritdoc />
        public string RevisionId { get; set; }

        /// <inheritdoc />
        public bool IsDebugEnabled => LevelSwitch.TraceVerbose;

        /// <inheritdoc />
        public bool IsInfoEnabled => LevelSwitch.TraceInfo;

        /// <inheritdoc />
        public bool IsErrorEnabled => LevelSwitch.TraceError;

        #endregion

        #region Methods

        /// <inheritdoc />
        public void LogTo(string fileName, bool keepFile)
        {
            lock (LevelSwitch)
            {
                if (fileListener != null)
                {
                    Trace.Listeners.Remove(fileListener);
                    fileListener.Close();
                }
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
                // Appended to: the programs that share the log file (Mira, its print tray, the GDT
                // Assistant) start and write while another of them runs; each entry (up to 64k
                // characters) is written to it at once, whole.
                fileListener = new TextWriterTraceListener(new StreamWriter(new SharedLogFile(fileName), new UTF8Encoding(false), 65536));
                Trace.Listeners.Add(fileListener);
                Trace.AutoFlush = true;
            }
        }

        /// <inheritdoc />
        public void Debug(string format, params object[] args)
        {
            Write(IsDebugEnabled, "DEBUG", null, format, args);
        }

        /// <inheritdoc />
        public void Debug(System.Exception exception, string format, params object[] args)
        {
            Write(IsDebugEnabled, "DEBUG", exception, format, args);
        }

        /// <inheritdoc />
        public void Info(string format, params object[] args)
        {
            Write(IsInfoEnabled, "INFO", null, format, args);
        }

        /// <inheritdoc />
        public void Info(System.Exception exception, string format, params object[] args)
        {
            Write(IsInfoEnabled, "INFO", exception, format, args);
        }

        /// <inheritdoc />
        public void Warning(string format, params object[] args)
        {
            Write(LevelSwitch.TraceWarning, "WARN", null, format, args);
        }

        /// <inheritdoc />
        public void Warning(System.Exception exception, string format, params object[] args)
        {
            Write(LevelSwitch.TraceWarning, "WARN", exception, format, args);
        }

        /// <inheritdoc />
        public void Error(string format, params object[] args)
        {
            Write(IsErrorEnabled, "ERROR", null, format, args);
        }

        /// <inheritdoc />
        public void Error(System.Exception exception)
        {
            Write(IsErrorEnabled, "ERROR", exception, null);
        }

        /// <inheritdoc />
        public void Error(System.Exception exception, string format, params object[] args)
        {
            Write(IsErrorEnabled, "ERROR", exception, format, args);
        }

        /// <summary>
        /// Writes one entry: time, level, logger name, revision, message and exception.
        /// </summary>
        private void Write(bool enabled, string level, System.Exception exception, string format, params object[] args)
        {
            if (!enabled)
            {
                return;
            }
            string message = format == null || args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args);
            string line = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} {1,-5} [{2}] {3}{4}{5}",
                DateTime.Now, level, name, string.IsNullOrEmpty(RevisionId) ? string.Empty : "(" + RevisionId + ") ", message,
                exception == null ? string.Empty : Environment.NewLine + exception);
            Trace.WriteLine(line);
        }

        #endregion

        #region SharedLogFile

        /// <summary>
        /// The log file, shared with the other programs: each write (an entry of this or of any other
        /// trace source of the program) goes to its end, where they may have written meanwhile, with
        /// the file locked against them (for up to a second) while it is written.
        /// </summary>
        private class SharedLogFile : FileStream
        {
            public SharedLogFile(string fileName)
                : base(fileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite)
            {
            }

            public override void Write(byte[] array, int offset, int count)
            {
                bool locked = false;
                for (int tries = 0; !locked && tries < 1000; tries++)
                {
                    try
                    {
                        Lock(0, 1);
                        locked = true;
                    }
                    catch (IOException)
                    {
                        Thread.Sleep(1);
                    }
                }
                Seek(0, SeekOrigin.End);
                base.Write(array, offset, count);
                base.Flush();
                if (locked)
                {
                    Unlock(0, 1);
                }
            }
        }

        #endregion
    }

    #endregion
}
