// Stand-in of SQL Server Compact 3.5 (System.Data.SqlServerCe), see README "Stand-ins".
// A local transaction, carried out by SQLite's (deferred) transaction on the connection.
namespace System.Data.SqlServerCe
{
    using System.Data.Common;
    using System.Data.SQLite;

    /// <summary>
    /// A transaction on a <see cref="SqlCeConnection"/>.
    /// </summary>
    public sealed class SqlCeTransaction : DbTransaction
    {
        private readonly SqlCeConnection connection;

        private readonly IsolationLevel isolationLevel;

        private SQLiteTransaction inner;

        internal SqlCeTransaction(SqlCeConnection connection, SQLiteTransaction inner, IsolationLevel isolationLevel)
        {
            this.connection = connection;
            this.inner = inner;
            this.isolationLevel = isolationLevel == IsolationLevel.Unspecified ? IsolationLevel.ReadCommitted : isolationLevel;
        }

        /// <summary>
        /// Gets the connection of the transaction (still after commit or rollback, so that it can be closed).
        /// </summary>
        public new SqlCeConnection Connection
        {
            get { return this.connection; }
        }

        /// <inheritdoc />
        public override IsolationLevel IsolationLevel
        {
            get { return this.isolationLevel; }
        }

        /// <inheritdoc />
        protected override DbConnection DbConnection
        {
            get { return this.Connection; }
        }

        /// <inheritdoc />
        public override void Commit()
        {
            this.End(true);
        }

        /// <inheritdoc />
        public override void Rollback()
        {
            this.End(false);
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.inner != null)
            {
                this.End(false);
            }

            base.Dispose(disposing);
        }

        private void End(bool commit)
        {
            if (this.inner == null)
            {
                throw new InvalidOperationException("The transaction has already been committed or rolled back.");
            }

            try
            {
                if (commit)
                {
                    this.inner.Commit();
                }
                else
                {
                    this.inner.Rollback();
                }
            }
            catch (SQLiteException exception)
            {
                throw new SqlCeException(exception);
            }
            finally
            {
                this.inner.Dispose();
                this.inner = null;
                this.connection.CurrentTransaction = null;
            }
        }
    }
}
