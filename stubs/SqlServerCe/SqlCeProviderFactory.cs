// Stand-in of SQL Server Compact 3.5 (System.Data.SqlServerCe), see README "Stand-ins".
// The ADO.NET provider factory of the invariant name System.Data.SqlServerCe.3.5 (DbProviderFactories).
namespace System.Data.SqlServerCe
{
    using System.Data.Common;

    /// <summary>
    /// Creates the provider's connections, commands and parameters.
    /// </summary>
    public sealed class SqlCeProviderFactory : DbProviderFactory
    {
        /// <summary>
        /// The factory's instance (read by DbProviderFactories).
        /// </summary>
        public static readonly SqlCeProviderFactory Instance = new SqlCeProviderFactory();

        /// <inheritdoc />
        public override DbConnection CreateConnection()
        {
            return new SqlCeConnection();
        }

        /// <inheritdoc />
        public override DbCommand CreateCommand()
        {
            return new SqlCeCommand();
        }

        /// <inheritdoc />
        public override DbParameter CreateParameter()
        {
            return new SqlCeParameter();
        }

        /// <inheritdoc />
        public override DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new DbConnectionStringBuilder();
        }
    }
}
