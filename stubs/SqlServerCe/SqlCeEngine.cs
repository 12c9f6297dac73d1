// Stand-in of SQL Server Compact 3.5 (System.Data.SqlServerCe), see README "Stand-ins".
// Creates a new, empty database file (a SQLite file under the .sdf name).
namespace System.Data.SqlServerCe
{
    using System.Data.SQLite;
    using System.IO;

    /// <summary>
    /// Database-level work on a SQL Server Compact file.
    /// </summary>
    public sealed class SqlCeEngine : IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SqlCeEngine"/> class.
        /// </summary>
        /// <param name="connectionString">"Data Source=file.sdf;Password=…".</param>
        public SqlCeEngine(string connectionString)
        {
            this.LocalConnectionString = connectionString;
        }

        /// <summary>
        /// Gets or sets the connection string of the database.
        /// </summary>
        public string LocalConnectionString { get; set; }

        /// <summary>
        /// Creates the database file; it must not exist yet.
        /// </summary>
        public void CreateDatabase()
        {
            var file = SqlCeConnection.FileOf(this.LocalConnectionString);
            if (File.Exists(file))
            {
                throw new SqlCeException("The database file already exists. [ File name = " + file + " ]", 25114);
            }

            try
            {
                using (var connection = new SQLiteConnection(SqlCeConnection.InnerConnectionString(file, false)))
                {
                    connection.Open();
                }
            }
            catch (SQLiteException exception)
            {
                throw new SqlCeException(exception);
            }
        }

        /// <inheritdoc />
        public void Dispose()
        {
        }
    }
}
