// Stand-in of SQL Server Compact 3.5 (System.Data.SqlServerCe), see README "Stand-ins".
// A connection to a database file (the .sdf of "Data Source=…;Password=…"), held open in SQLite
// through System.Data.SQLite.
namespace System.Data.SqlServerCe
{
    using System.Data.Common;
    using System.Data.SQLite;
    using System.IO;
    using Transaction = System.Transactions.Transaction;

    /// <summary>
    /// An open connection to a SQL Server Compact database file.
    /// </summary>
    public sealed class SqlCeConnection : DbConnection
    {
        #region Fields

        private string connectionString = string.Empty;

        private SQLiteConnection inner;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlCeConnection"/> class.
        /// </summary>
        public SqlCeConnection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlCeConnection"/> class.
        /// </summary>
        /// <param name="connectionString">"Data Source=file.sdf;Password=…".</param>
        public SqlCeConnection(string connectionString)
        {
            this.ConnectionString = connectionString;
        }

        #endregion

        #region Properties

        /// <inheritdoc />
        public override string ConnectionString
        {
            get
            {
                return this.connectionString;
            }

            set
            {
                if (this.inner != null)
                {
                    throw new InvalidOperationException("The connection string cannot be changed while the connection is open.");
                }

                this.connectionString = value ?? string.Empty;
            }
        }

        /// <inheritdoc />
        public override string Database
        {
            get { return this.DataSource; }
        }

        /// <summary>
        /// Gets the database file.
        /// </summary>
        public override string DataSource
        {
            get { return FileOf(this.connectionString); }
        }

        /// <summary>
        /// Gets the version of SQL Server Compact that this stands in for.
        /// </summary>
        public override string ServerVersion
        {
            get { return "3.5.8080.0"; }
        }

        /// <inheritdoc />
        public override ConnectionState State
        {
            get { return this.inner == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        /// <summary>Gets the SQLite connection while open.</summary>
        internal SQLiteConnection InnerConnection
        {
            get
            {
                if (this.inner == null)
                {
                    throw new InvalidOperationException("The connection is not open.");
                }

                return this.inner;
            }
        }

        /// <summary>Gets or sets the transaction begun on this connection.</summary>
        internal SqlCeTransaction CurrentTransaction { get; set; }

        /// <inheritdoc />
        protected override DbProviderFactory DbProviderFactory
        {
            get { return SqlCeProviderFactory.Instance; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Opens the database file; it must exist (<see cref="SqlCeEngine.CreateDatabase"/> creates it).
        /// </summary>
        public override void Open()
        {
            if (this.inner != null)
            {
                throw new InvalidOperationException("The connection is already open.");
            }

            var file = this.DataSource;
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
            {
                throw new SqlCeException("The database file cannot be found. Check the path to the database. [ Data Source = " + file + " ]", 25046);
            }

            var connection = new SQLiteConnection(InnerConnectionString(file, true));
            try
            {
                connection.Open();
                using (var command = new SQLiteCommand("PRAGMA foreign_keys = ON; PRAGMA temp_store = MEMORY", connection))
                {
                    command.ExecuteNonQuery();
                }
            }
            catch (SQLiteException exception)
            {
                connection.Dispose();
                throw new SqlCeException(exception);
            }

            this.inner = connection;
            this.OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
        }

        /// <inheritdoc />
        public override void Close()
        {
            if (this.inner == null)
            {
                return;
            }

            if (this.CurrentTransaction != null)
            {
                this.CurrentTransaction.Dispose();
            }

            this.inner.Dispose();
            this.inner = null;
            this.OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
        }

        /// <summary>
        /// Begins a transaction.
        /// </summary>
        public new SqlCeTransaction BeginTransaction()
        {
            return (SqlCeTransaction)this.BeginDbTransaction(IsolationLevel.Unspecified);
        }

        /// <summary>
        /// Begins a transaction with the given isolation level.
        /// </summary>
        public new SqlCeTransaction BeginTransaction(IsolationLevel isolationLevel)
        {
            return (SqlCeTransaction)this.BeginDbTransaction(isolationLevel);
        }

        /// <inheritdoc />
        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public override void EnlistTransaction(Transaction transaction)
        {
            this.InnerConnection.EnlistTransaction(transaction);
        }

        /// <summary>
        /// Creates a command on this connection.
        /// </summary>
        public new SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand { Connection = this };
        }

        /// <summary>
        /// The SQLite connection string for a database file.
        /// </summary>
        internal static string InnerConnectionString(string file, bool failIfMissing)
        {
            return new SQLiteConnectionStringBuilder
            {
                DataSource = file,
                FailIfMissing = failIfMissing,
                BinaryGUID = false,
                JournalMode = SQLiteJournalModeEnum.Wal
            }.ConnectionString;
        }

        /// <summary>
        /// The database file named by a connection string ("Data Source", with |DataDirectory| expanded).
        /// </summary>
        internal static string FileOf(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            object value;
            if (!builder.TryGetValue("Data Source", out value) && !builder.TryGetValue("DataSource", out value))
            {
                return string.Empty;
            }

            var file = Convert.ToString(value);
            var dataDirectory = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppDomain.CurrentDomain.BaseDirectory;
            file = file.Replace("|DataDirectory|", dataDirectory.TrimEnd('\\', '/') + Path.DirectorySeparatorChar);
            return Path.DirectorySeparatorChar == '/' ? file.Replace('\\', '/') : file;
        }

        /// <inheritdoc />
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (this.CurrentTransaction != null)
            {
                throw new InvalidOperationException("The connection already has a transaction; parallel transactions are not supported.");
            }

            try
            {
                this.CurrentTransaction = new SqlCeTransaction(this, this.InnerConnection.BeginTransaction(true), isolationLevel);
            }
            catch (SQLiteException exception)
            {
                throw new SqlCeException(exception);
            }

            return this.CurrentTransaction;
        }

        /// <inheritdoc />
        protected override DbCommand CreateDbCommand()
        {
            return this.CreateCommand();
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.Close();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
