// Stand-in of SQL Server Compact 3.5 (System.Data.SqlServerCe), see README "Stand-ins".
// EF6 provider services for the invariant name System.Data.SqlServerCe.3.5: EF6's own SQL Server
// provider (EntityFramework.SqlServer) makes the SQL text and parameters of each command tree; the
// command that runs them is a SqlCeCommand, which rewrites the text for SQLite.
namespace System.Data.SqlServerCe
{
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.Entity.Core.Common;
    using System.Data.Entity.Core.Common.CommandTrees;
    using System.Data.Entity.Core.Metadata.Edm;
    using System.Data.Entity.SqlServer;
    using System.Linq;

    /// <summary>
    /// The Entity Framework provider of SQL Server Compact 3.5.
    /// </summary>
    public sealed class SqlCeProviderServices : DbProviderServices
    {
        /// <summary>
        /// The provider's instance (read by Entity Framework).
        /// </summary>
        public static readonly SqlCeProviderServices Instance = new SqlCeProviderServices();

        /// <summary>
        /// The SQL Server version whose SQL the generator writes (OFFSET/FETCH for paging).
        /// </summary>
        private const string ServerManifestToken = "2012";

        private SqlCeProviderServices()
        {
        }

        /// <inheritdoc />
        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var serverCommand = SqlProviderServices.Instance.CreateCommandDefinition(providerManifest, commandTree).CreateCommand();
            var text = serverCommand.CommandText;
            foreach (var schema in Schemas(commandTree.MetadataWorkspace))
            {
                text = text.Replace("[" + schema.Replace("]", "]]") + "].[", "[");
            }

            var command = new SqlCeCommand(text) { CommandType = serverCommand.CommandType, ResultTypes = ResultTypes(commandTree) };
            foreach (DbParameter parameter in serverCommand.Parameters)
            {
                command.Parameters.Add(new SqlCeParameter
                {
                    ParameterName = parameter.ParameterName,
                    DbType = parameter.DbType,
                    Direction = parameter.Direction,
                    IsNullable = parameter.IsNullable,
                    Size = parameter.Size,
                    Value = parameter.Value
                });
            }

            return this.CreateCommandDefinition(command);
        }

        /// <inheritdoc />
        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return "3.5";
        }

        /// <summary>
        /// The store types and functions are SQL Server's (a superset of SQL CE's).
        /// </summary>
        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return SqlProviderServices.Instance.GetProviderManifest(ServerManifestToken);
        }

        /// <summary>
        /// The schema names that the SQL Server generator puts before table names (SQL CE has none).
        /// </summary>
        private static IEnumerable<string> Schemas(MetadataWorkspace workspace)
        {
            ItemCollection collection;
            if (!workspace.TryGetItemCollection(DataSpace.SSpace, out collection))
            {
                return Enumerable.Empty<string>();
            }

            var containers = workspace.GetItems<EntityContainer>(DataSpace.SSpace);
            return containers.Select(c => c.Name)
                .Concat(containers.SelectMany(c => c.BaseEntitySets).Select(s => s.Schema))
                .Where(s => !string.IsNullOrEmpty(s))
                .Distinct();
        }

        /// <summary>
        /// The CLR types of the columns that a query or a modification with server-generated values returns.
        /// </summary>
        private static Type[] ResultTypes(DbCommandTree commandTree)
        {
            TypeUsage rows = null;
            if (commandTree is DbQueryCommandTree)
            {
                var collection = ((DbQueryCommandTree)commandTree).Query.ResultType.EdmType as CollectionType;
                rows = collection == null ? null : collection.TypeUsage;
            }
            else if (commandTree is DbInsertCommandTree && ((DbInsertCommandTree)commandTree).Returning != null)
            {
                rows = ((DbInsertCommandTree)commandTree).Returning.ResultType;
            }
            else if (commandTree is DbUpdateCommandTree && ((DbUpdateCommandTree)commandTree).Returning != null)
            {
                rows = ((DbUpdateCommandTree)commandTree).Returning.ResultType;
            }

            var row = rows == null ? null : rows.EdmType as RowType;
            return row == null ? null : row.Properties.Select(p => p.TypeUsage.EdmType is PrimitiveType ? ((PrimitiveType)p.TypeUsage.EdmType).ClrEquivalentType : null).ToArray();
        }
    }
}
