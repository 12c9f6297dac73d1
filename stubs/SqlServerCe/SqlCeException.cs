// Stand-in of SQL Server Compact 3.5 (System.Data.SqlServerCe), see README "Stand-ins".
// The error that the engine reports; SQLite's errors are handed on as this.
namespace System.Data.SqlServerCe
{
    using System.Data.Common;
    using System.Data.SQLite;
    using System.Runtime.Serialization;

    /// <summary>
    /// An error reported by SQL Server Compact.
    /// </summary>
    [Serializable]
    public sealed class SqlCeException : DbException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SqlCeException"/> class.
        /// </summary>
        public SqlCeException(string message, int nativeError = 0)
            : base(message)
        {
            this.NativeError = nativeError;
        }

        internal SqlCeException(SQLiteException exception)
            : base(exception.Message, exception)
        {
            this.NativeError = exception.ErrorCode;
        }

        private SqlCeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Gets the engine's error number.
        /// </summary>
        public int NativeError { get; private set; }
    }
}
