using System.ComponentModel;

namespace QuareVel.Logging
{
    #region ILogger

    /// <summary>
    /// A named logger, as handed out by <see cref="LogFactory"/>.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Gets or sets the revision identifier that is written with each entry.
        /// </summary>
        string RevisionId { get; set; }

        /// <summary>
        /// Gets whether debug entries are written.
        /// </summary>
        bool IsDebugEnabled { get; }

        /// <summary>
        /// Gets whether information entries are written.
        /// </summary>
        bool IsInfoEnabled { get; }

        /// <summary>
        /// Gets whether error entries are written.
        /// </summary>
        bool IsErrorEnabled { get; }

        /// <summary>
        /// Directs the entries of all loggers to the given file.
        /// </summary>
        /// <param name="fileName">The log file</param>
        /// <param name="keepFile">Not used: the entries are appended to an existing file, since the programs that share it (Mira, its print tray, the GDT Assistant) start while another of them runs</param>
        void LogTo(string fileName, bool keepFile);

        /// <summary>
        /// Writes a debug entry.
        /// </summary>
        void Debug([Localizable(false)] string format, params object[] args);

        /// <summary>
        /// Writes a debug entry with an exception.
        /// </summary>
        void Debug(System.Exception exception, [Localizable(false)] string format, params object[] args);

        /// <summary>
        /// Writes an information entry.
        /// </summary>
        void Info([Localizable(false)] string format, params object[] args);

        /// <summary>
        /// Writes an information entry with an exception.
        /// </summary>
        void Info(System.Exception exception, [Localizable(false)] string format, params object[] args);

        /// <summary>
        /// Writes a warning entry.
        /// </summary>
        void Warning([Localizable(false)] string format, params object[] args);

        /// <summary>
        /// Writes a warning entry with an exception.
        /// </summary>
        void Warning(System.Exception exception, [Localizable(false)] string format, params object[] args);

        /// <summary>
        /// Writes an error entry.
        /// </summary>
        void Error([Localizable(false)] string format, params object[] args);

        /// <summary>
        /// Writes an error entry for an exception.
        /// </summary>
        void Error(System.Exception exception);

        /// <summary>
        /// Writes an error entry with an exception.
        /// </summary>
        void Error(System.Exception exception, [Localizable(false)] string format, params object[] args);
    }

    #endregion
}
