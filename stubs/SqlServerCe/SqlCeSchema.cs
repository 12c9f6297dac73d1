// Stand-in of SQL Server Compact 3.5 (System.Data.SqlServerCe), see README "Stand-ins".
// Table definitions read from CREATE TABLE (SQL Server's or the SQLite text stored in sqlite_master),
// the schema changes that SQLite makes only by rebuilding a table (ALTER COLUMN, ADD/DROP CONSTRAINT)
// and SQL CE's INFORMATION_SCHEMA views, filled from the stored schema when a statement reads them.
namespace System.Data.SqlServerCe
{
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Data.SQLite;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// A column of a table definition.
    /// </summary>
    internal sealed class SqlCeColumnDefinition
    {
        private const string IdentityMarker = "/*sqlce:identity";

        private static readonly string[] ConstraintWords = { "CONSTRAINT", "PRIMARY", "NOT", "NULL", "UNIQUE", "CHECK", "DEFAULT", "COLLATE", "REFERENCES", "IDENTITY", "ROWGUIDCOL", "SPARSE", "GENERATED", "AS", "FOREIGN" };

        #region Properties

        public string Name { get; set; }

        /// <summary>Gets or sets the SQL Server type name, lower case ("nvarchar").</summary>
        public string TypeName { get; set; }

        /// <summary>Gets or sets the type's arguments ("255", "18,2", "max"), or null.</summary>
        public string TypeArguments { get; set; }

        public bool NotNull { get; set; }

        /// <summary>Gets or sets the default (SQLite text), or null.</summary>
        public string Default { get; set; }

        public bool IsConstantDefault { get; set; }

        public string Collation { get; set; }

        public bool IsIdentity { get; set; }

        public long IdentitySeed { get; set; }

        public long IdentityIncrement { get; set; }

        public bool PrimaryKey { get; set; }

        public string PrimaryKeyName { get; set; }

        public bool Unique { get; set; }

        public string UniqueName { get; set; }

        /// <summary>Gets or sets the other constraints (REFERENCES, CHECK) as SQLite text.</summary>
        public string Rest { get; set; }

        /// <summary>Gets a value indicating whether SQLite's ALTER TABLE … ADD COLUMN can add the column.</summary>
        public bool CanBeAdded
        {
            get { return !this.IsIdentity && !this.PrimaryKey && !this.Unique && (this.Default == null ? !this.NotNull : this.IsConstantDefault); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads a column definition (SQL Server's or the stored SQLite one).
        /// </summary>
        public static SqlCeColumnDefinition Parse(List<SqlNode> item, Action<List<SqlNode>> rewrite)
        {
            var s = SqlNode.Significant(item);
            var column = new SqlCeColumnDefinition { Name = s[0].Name };
            var i = 1;
            var type = new List<string>();
            while (i < s.Count && s[i].Name != null && !s[i].IsAny(ConstraintWords))
            {
                type.Add(s[i++].Name);
            }

            column.TypeName = string.Join(" ", type).ToLowerInvariant();
            if (i < s.Count && s[i].Kind == SqlNodeKind.Group)
            {
                column.TypeArguments = SqlNode.Render(s[i++].Items).Replace(" ", string.Empty).ToLowerInvariant();
            }

            string pending = null;
            var rest = new List<SqlNode>();
            while (i < s.Count)
            {
                var node = s[i++];
                if (node.Is("CONSTRAINT"))
                {
                    pending = s[i++].Name;
                }
                else if (node.Is("PRIMARY"))
                {
                    column.PrimaryKey = true;
                    column.PrimaryKeyName = pending;
                    pending = null;
                    i++;
                    while (i < s.Count && s[i].IsAny("ASC", "DESC", "CLUSTERED", "NONCLUSTERED", "AUTOINCREMENT"))
                    {
                        i++;
                    }
                }
                else if (node.Is("UNIQUE"))
                {
                    column.Unique = true;
                    column.UniqueName = pending;
                    pending = null;
                    while (i < s.Count && s[i].IsAny("CLUSTERED", "NONCLUSTERED"))
                    {
                        i++;
                    }
                }
                else if (node.Is("NOT") && i < s.Count && s[i].Is("NULL"))
                {
                    column.NotNull = true;
                    i++;
                }
                else if (node.Is("NOT") && i < s.Count && s[i].Is("FOR"))
                {
                    i += 2;
                }
                else if (node.Is("NULL") || node.IsAny("ROWGUIDCOL", "SPARSE"))
                {
                }
                else if (node.Is("IDENTITY"))
                {
                    column.IsIdentity = true;
                    column.IdentitySeed = column.IdentityIncrement = 1;
                    if (i < s.Count && s[i].Kind == SqlNodeKind.Group)
                    {
                        var arguments = SqlNode.SplitCommas(s[i++].Items).Select(SqlNode.Render).ToList();
                        column.IdentitySeed = long.Parse(arguments[0], CultureInfo.InvariantCulture);
                        column.IdentityIncrement = arguments.Count > 1 ? long.Parse(arguments[1], CultureInfo.InvariantCulture) : 1;
                    }
                }
                else if (node.Is("DEFAULT"))
                {
                    var value = new List<SqlNode> { s[i++] };
                    if ((value[0].IsSymbol("-") || value[0].IsSymbol("+") || value[0].Kind == SqlNodeKind.Word) && i < s.Count && (s[i].Kind == SqlNodeKind.Number || s[i].Kind == SqlNodeKind.Group))
                    {
                        value.Add(s[i++]);
                    }

                    column.IsConstantDefault = value.All(n => n.Kind != SqlNodeKind.Word || n.Is("NULL"))
                        && value.All(n => n.Kind != SqlNodeKind.Group || n.Items.Where(x => x.IsSignificant).All(x => x.Kind == SqlNodeKind.String || x.Kind == SqlNodeKind.Number));
                    rewrite(value);
                    column.Default = value.Count == 1 && value[0].Kind == SqlNodeKind.Raw ? "(" + value[0] + ")" : SqlCeDialect.RenderSpaced(value);
                    pending = null;
                }
                else if (node.Is("COLLATE"))
                {
                    column.Collation = s[i++].Name;
                }
                else
                {
                    if (pending != null)
                    {
                        rest.Add(SqlNode.Raw("CONSTRAINT " + SqlNode.Quote(pending)));
                        pending = null;
                    }

                    rest.Add(node);
                }
            }

            rewrite(rest);
            column.Rest = SqlCeDialect.RenderSpaced(rest);
            var marker = item.FirstOrDefault(n => n.Kind == SqlNodeKind.Comment && n.Text.StartsWith(IdentityMarker, StringComparison.Ordinal));
            if (marker != null)
            {
                var parts = marker.Text.Substring(IdentityMarker.Length).TrimEnd('*', '/').Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                column.IsIdentity = true;
                column.TypeName = parts[0];
                column.IdentitySeed = long.Parse(parts[1], CultureInfo.InvariantCulture);
                column.IdentityIncrement = long.Parse(parts[2], CultureInfo.InvariantCulture);
            }

            return column;
        }

        /// <summary>
        /// Writes the column as SQLite text. An identity column that is the whole primary key becomes
        /// SQLite's INTEGER PRIMARY KEY AUTOINCREMENT (the marker comment keeps its SQL Server type).
        /// </summary>
        public string Render()
        {
            var rowId = this.IsIdentity && this.PrimaryKey;
            var text = SqlNode.Quote(this.Name) + " ";
            if (rowId)
            {
                text += string.Format(CultureInfo.InvariantCulture, "INTEGER {0} {1} {2} {3}*/", IdentityMarker, this.TypeName, this.IdentitySeed, this.IdentityIncrement);
            }
            else
            {
                text += this.TypeName + (this.TypeArguments != null && this.TypeArguments != "max" ? "(" + this.TypeArguments + ")" : string.Empty);
            }

            if (this.PrimaryKey)
            {
                text += (this.PrimaryKeyName != null ? " CONSTRAINT " + SqlNode.Quote(this.PrimaryKeyName) : string.Empty) + " PRIMARY KEY" + (rowId ? " AUTOINCREMENT" : string.Empty);
            }

            if (this.NotNull || this.PrimaryKey)
            {
                text += " NOT NULL";
            }

            if (this.Unique)
            {
                text += (this.UniqueName != null ? " CONSTRAINT " + SqlNode.Quote(this.UniqueName) : string.Empty) + " UNIQUE";
            }

            if (this.Default != null)
            {
                text += " DEFAULT " + this.Default;
            }

            var caseSensitive = this.Collation != null && (this.Collation.IndexOf("_CS", StringComparison.OrdinalIgnoreCase) >= 0 || this.Collation.Equals("BINARY", StringComparison.OrdinalIgnoreCase));
            if (caseSensitive || this.Collation != null || SqlCeDialect.IsCharacterType(this.TypeName))
            {
                text += caseSensitive ? " COLLATE BINARY" : " COLLATE NOCASE";
            }

            return this.Rest.Length > 0 ? text + " " + this.Rest : text;
        }

        #endregion
    }

    /// <summary>
    /// A table constraint (PRIMARY KEY, UNIQUE, FOREIGN KEY, CHECK).
    /// </summary>
    internal sealed class SqlCeTableConstraint
    {
        public string Name { get; set; }

        /// <summary>Gets or sets "PRIMARY KEY", "UNIQUE", "FOREIGN KEY" or "CHECK".</summary>
        public string Kind { get; set; }

        public List<string> Columns { get; } = new List<string>();

        /// <summary>Gets or sets what follows the column list (REFERENCES …, the CHECK expression) as SQLite text.</summary>
        public string Rest { get; set; }

        public static SqlCeTableConstraint Parse(List<SqlNode> item, Action<List<SqlNode>> rewrite)
        {
            var s = SqlNode.Significant(item);
            var constraint = new SqlCeTableConstraint();
            var i = 0;
            if (s[i].Is("CONSTRAINT"))
            {
                constraint.Name = s[i + 1].Name;
                i += 2;
            }

            constraint.Kind = s[i].Is("UNIQUE") || s[i].Is("CHECK") ? s[i++].Text.ToUpperInvariant() : s[i].Text.ToUpperInvariant() + " KEY";
            i += constraint.Kind.EndsWith("KEY", StringComparison.Ordinal) ? 2 : 0;
            while (i < s.Count && s[i].IsAny("CLUSTERED", "NONCLUSTERED"))
            {
                i++;
            }

            if (constraint.Kind != "CHECK")
            {
                constraint.Columns.AddRange(SqlNode.SplitCommas(s[i++].Items).Select(c => SqlNode.Significant(c)[0].Name));
            }

            var rest = constraint.Kind == "FOREIGN KEY" || constraint.Kind == "CHECK" ? s.GetRange(i, s.Count - i) : new List<SqlNode>();
            rewrite(rest);
            constraint.Rest = SqlCeDialect.RenderSpaced(rest);
            return constraint;
        }

        public string Render()
        {
            var text = (this.Name != null ? "CONSTRAINT " + SqlNode.Quote(this.Name) + " " : string.Empty) + this.Kind;
            if (this.Columns.Count > 0)
            {
                text += " (" + string.Join(", ", this.Columns.Select(SqlNode.Quote)) + ")";
            }

            return this.Rest.Length > 0 ? text + " " + this.Rest : text;
        }
    }

    /// <summary>
    /// A table: its columns and table constraints.
    /// </summary>
    internal sealed class SqlCeTableDefinition
    {
        public string Name { get; set; }

        public List<SqlCeColumnDefinition> Columns { get; } = new List<SqlCeColumnDefinition>();

        public List<SqlCeTableConstraint> Constraints { get; } = new List<SqlCeTableConstraint>();

        /// <summary>
        /// Reads a CREATE TABLE statement.
        /// </summary>
        public static SqlCeTableDefinition Parse(List<SqlNode> nodes, Action<List<SqlNode>> rewrite)
        {
            var s = SqlNode.Significant(nodes);
            var index = s[2].Is("IF") ? 5 : 2;
            var table = new SqlCeTableDefinition { Name = SqlNode.LastName(s, ref index) };
            foreach (var item in SqlNode.SplitCommas(s[index].Items))
            {
                var significant = SqlNode.Significant(item);
                if (significant.Count == 0)
                {
                    continue;
                }

                if (significant[0].IsAny("CONSTRAINT", "PRIMARY", "UNIQUE", "FOREIGN", "CHECK"))
                {
                    table.Add(SqlCeTableConstraint.Parse(item, rewrite));
                }
                else
                {
                    table.Columns.Add(SqlCeColumnDefinition.Parse(item, rewrite));
                }
            }

            var identity = table.Columns.FirstOrDefault(c => c.IsIdentity);
            // An identity column is marked as the primary key here when the table declares none.
            // SQL Server Compact never adds a primary key on its own. So this stub lists a primary
            // key index "PK__" plus the table name in INFORMATION_SCHEMA.INDEXES for such a table.
            // After the table is rendered and stored, a later ADD CONSTRAINT … PRIMARY KEY on it
            // throws "already has a primary key" in Add.
            if (identity != null && !table.Columns.Any(c => c.PrimaryKey) && !table.Constraints.Any(c => c.Kind == "PRIMARY KEY"))
            {
                identity.PrimaryKey = true;
            }

            return table;
        }

        public SqlCeColumnDefinition Column(string name)
        {
            return this.Columns.FirstOrDefault(c => c.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Adds a table constraint; a primary key on the identity column alone stays on the column.
        /// </summary>
        public void Add(SqlCeTableConstraint constraint)
        {
            if (constraint.Kind == "PRIMARY KEY")
            {
                if (this.Columns.Any(c => c.PrimaryKey) || this.Constraints.Any(c => c.Kind == "PRIMARY KEY"))
                {
                    throw new SqlCeException("The table " + this.Name + " already has a primary key.");
                }

                foreach (var column in constraint.Columns.Select(this.Column).Where(c => c != null))
                {
                    column.NotNull = true;
                }

                var identity = constraint.Columns.Count == 1 ? this.Column(constraint.Columns[0]) : null;
                if (identity != null && identity.IsIdentity)
                {
                    identity.PrimaryKey = true;
                    identity.PrimaryKeyName = constraint.Name;
                    return;
                }
            }

            this.Constraints.Add(constraint);
        }

        /// <summary>
        /// ALTER COLUMN: the new type and nullability; the column's constraints and identity stay.
        /// </summary>
        public void Alter(SqlCeColumnDefinition column)
        {
            var old = this.Column(column.Name);
            if (old == null)
            {
                throw new SqlCeException("The column name is not valid. [ Node name (if any) = ,Column name = " + column.Name + " ]");
            }

            old.TypeName = column.TypeName;
            old.TypeArguments = column.TypeArguments;
            old.NotNull = column.NotNull;
            old.Collation = column.Collation;
            old.Default = column.Default ?? old.Default;
        }

        public void DropConstraint(string name)
        {
            Func<string, bool> named = n => n != null && n.Equals(name, StringComparison.OrdinalIgnoreCase);
            var found = this.Constraints.RemoveAll(c => named(c.Name)) > 0;
            foreach (var column in this.Columns)
            {
                if (named(column.PrimaryKeyName))
                {
                    column.PrimaryKey = false;
                    column.PrimaryKeyName = null;
                    found = true;
                }

                if (named(column.UniqueName))
                {
                    column.Unique = false;
                    column.UniqueName = null;
                    found = true;
                }
            }

            if (!found)
            {
                throw new SqlCeException("The constraint specified is not valid. [ Constraint name = " + name + " ]");
            }
        }

        public string Render()
        {
            var items = this.Columns.Select(c => c.Render()).Concat(this.Constraints.Select(c => c.Render()));
            return "CREATE TABLE " + SqlNode.Quote(this.Name) + " (\n  " + string.Join(",\n  ", items) + ")";
        }
    }

    /// <summary>
    /// Schema work on a connection: table rebuilds, the INFORMATION_SCHEMA views, identity columns.
    /// </summary>
    internal static class SqlCeSchema
    {
        private const string Copy = "temp.\"__sqlce_rebuild\"";

        private static readonly ConcurrentDictionary<string, SqlCeTableDefinition> ParsedTables = new ConcurrentDictionary<string, SqlCeTableDefinition>();

        private static readonly ConcurrentDictionary<string, string> IdentityTypes = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        private const string Tables = "FROM sqlite_master AS m WHERE m.type = 'table' AND m.name NOT LIKE 'sqlite%' AND m.name NOT LIKE '\\_\\_sqlce%' ESCAPE '\\'";

        /// <summary>
        /// Only these eight columns of INFORMATION_SCHEMA.INDEXES are filled. SQL Server Compact's
        /// INDEXES view has further columns, such as CLUSTERED, NULLS and CARDINALITY.
        /// </summary>
        private const string IndexColumns = "TABLE_CATALOG nvarchar, TABLE_SCHEMA nvarchar, TABLE_NAME nvarchar, INDEX_NAME nvarchar, PRIMARY_KEY bit, UNIQUE bit, ORDINAL_POSITION int, COLUMN_NAME nvarchar";

        /// <summary>
        /// INFORMATION_SCHEMA.TABLES and .COLUMNS as views over SQLite's schema (identity columns, declared
        /// INTEGER, by the SQL Server type in their marker comment); INDEXES is filled from the table definitions.
        /// </summary>
        private static readonly Dictionary<string, string> Views = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "TABLES", "SELECT NULL AS TABLE_CATALOG, NULL AS TABLE_SCHEMA, m.name COLLATE NOCASE AS TABLE_NAME, 'TABLE' COLLATE NOCASE AS TABLE_TYPE, NULL AS DESCRIPTION " + Tables },
            {
                "COLUMNS",
                "WITH c AS (SELECT m.name AS t, p.cid, p.name, p.type, p.\"notnull\", p.dflt_value, p.pk, "
                + "CASE WHEN p.pk = 1 AND p.type = 'INTEGER' AND instr(m.sql, '/*sqlce:identity ') > 0 THEN substr(m.sql, instr(m.sql, '/*sqlce:identity ') + 17) END AS identity "
                + Tables.Replace("WHERE", ", pragma_table_info(m.name) AS p WHERE") + "), "
                + "d AS (SELECT c.*, lower(CASE WHEN identity IS NOT NULL THEN substr(identity, 1, instr(identity, ' ') - 1) ELSE rtrim(substr(type, 1, instr(type || '(', '(') - 1)) END) AS dt, "
                + "CASE WHEN identity IS NOT NULL THEN substr(identity, instr(identity, ' ') + 1) END AS seeds, CASE WHEN instr(type, '(') > 0 THEN substr(type, instr(type, '(') + 1) END AS args FROM c) "
                + "SELECT NULL AS TABLE_CATALOG, NULL AS TABLE_SCHEMA, t COLLATE NOCASE AS TABLE_NAME, name COLLATE NOCASE AS COLUMN_NAME, cid + 1 AS ORDINAL_POSITION, "
                + "dflt_value IS NOT NULL AS COLUMN_HASDEFAULT, dflt_value AS COLUMN_DEFAULT, CASE WHEN \"notnull\" OR pk > 0 THEN 'NO' ELSE 'YES' END COLLATE NOCASE AS IS_NULLABLE, "
                + "(CASE dt WHEN 'integer' THEN 'int' ELSE dt END) COLLATE NOCASE AS DATA_TYPE, "
                + "CASE WHEN dt IN ('ntext', 'text', 'image') THEN 536870911 WHEN (dt LIKE '%char' OR dt LIKE '%binary') AND args NOT LIKE 'max%' THEN CAST(args AS INTEGER) END AS CHARACTER_MAXIMUM_LENGTH, "
                + "CASE WHEN dt IN ('decimal', 'numeric') THEN CAST(args AS INTEGER) END AS NUMERIC_PRECISION, "
                + "CASE WHEN dt IN ('decimal', 'numeric') THEN CAST(CASE WHEN instr(args, ',') > 0 THEN substr(args, instr(args, ',') + 1) ELSE 0 END AS INTEGER) END AS NUMERIC_SCALE, "
                + "CAST(seeds AS INTEGER) AS AUTOINC_SEED, CASE WHEN seeds IS NOT NULL THEN CAST(substr(seeds, instr(seeds, ' ') + 1) AS INTEGER) END AS AUTOINC_INCREMENT FROM d"
            }
        };

        /// <summary>
        /// Forgets what is known of the schema (after a statement that changed it).
        /// </summary>
        public static void Changed()
        {
            IdentityTypes.Clear();
        }

        /// <summary>
        /// The SQL Server type of an identity column that SQLite declares INTEGER ("int" when not known).
        /// </summary>
        public static string IdentityType(SQLiteConnection connection, string table, string column)
        {
            return IdentityTypes.GetOrAdd(connection.FileName + "|" + table + "|" + column, key =>
            {
                var definition = Load(connection, table);
                var found = definition == null ? null : definition.Column(column);
                return found != null && found.IsIdentity ? found.TypeName : "int";
            });
        }

        /// <summary>
        /// Rebuilds a table with a changed definition, keeping its rows and indexes (SQLite's way to alter
        /// columns and constraints). Foreign keys are checked at the end of the transaction.
        /// </summary>
        public static void Rebuild(SqlCeConnection connection, string tableName, Action<SqlCeTableDefinition> change)
        {
            var inner = connection.InnerConnection;
            var table = Load(inner, tableName);
            if (table == null)
            {
                throw new SqlCeException("The specified table does not exist. [ " + tableName + " ]");
            }

            var oldColumns = table.Columns.Select(c => c.Name).ToList();
            change(table);
            var indexes = Query(inner, "SELECT sql FROM sqlite_master WHERE type = 'index' AND sql IS NOT NULL AND tbl_name = @table COLLATE NOCASE", table.Name).Select(r => (string)r[0]).ToList();
            var common = string.Join(", ", table.Columns.Where(c => oldColumns.Contains(c.Name, StringComparer.OrdinalIgnoreCase)).Select(c => SqlNode.Quote(c.Name)));
            var quoted = SqlNode.Quote(table.Name);
            var transaction = connection.CurrentTransaction == null ? inner.BeginTransaction() : null;
            try
            {
                Execute(inner, "PRAGMA defer_foreign_keys = ON");
                Execute(inner, "DROP TABLE IF EXISTS " + Copy);
                Execute(inner, "CREATE TEMP TABLE \"__sqlce_rebuild\" AS SELECT * FROM " + quoted);
                Execute(inner, "DROP TABLE " + quoted);
                Execute(inner, table.Render());
                Execute(inner, "INSERT INTO " + quoted + " (" + common + ") SELECT " + common + " FROM " + Copy);
                Execute(inner, "DROP TABLE " + Copy);
                foreach (var index in indexes)
                {
                    var columns = SqlNode.Significant(SqlNode.Parse(index)).Last(n => n.Kind == SqlNodeKind.Group).Items;
                    if (SqlNode.SplitCommas(columns).All(c => table.Column(SqlNode.Significant(c)[0].Name) != null))
                    {
                        Execute(inner, index);
                    }
                }

                if (transaction != null)
                {
                    transaction.Commit();
                }
            }
            finally
            {
                if (transaction != null)
                {
                    transaction.Dispose();
                }

                Changed();
            }
        }

        /// <summary>
        /// Makes the temporary views and tables that stand for the INFORMATION_SCHEMA views a statement reads.
        /// </summary>
        public static void FillInformationSchema(SQLiteConnection connection, IEnumerable<string> views)
        {
            foreach (var view in views)
            {
                string select;
                if (Views.TryGetValue(view, out select))
                {
                    // The TABLES and COLUMNS views made here have only the columns named in their
                    // SELECT. SQL Server Compact's views have more, such as TABLE_GUID,
                    // DATE_CREATED and DATE_MODIFIED in TABLES.
                    Execute(connection, "CREATE TEMP VIEW IF NOT EXISTS " + SqlNode.Quote("INFORMATION_SCHEMA_" + view) + " AS " + select);
                    continue;
                }

                if (!view.Equals("INDEXES", StringComparison.OrdinalIgnoreCase))
                {
                    // Any view other than TABLES, COLUMNS and INDEXES throws as a missing table in
                    // this stub. SQL Server Compact also has KEY_COLUMN_USAGE, TABLE_CONSTRAINTS,
                    // REFERENTIAL_CONSTRAINTS and PROVIDER_TYPES.
                    throw new SqlCeException("The specified table does not exist. [ INFORMATION_SCHEMA." + view + " ]");
                }

                // the indexes of the primary keys and unique constraints carry their constraint names, which
                // SQLite does not keep: the rows come from the table definitions, all in one statement
                var tables = Query(connection, "SELECT sql " + Tables + " ORDER BY m.name", null)
                    .Select(r => ParsedTables.GetOrAdd((string)r[0], sql => SqlCeTableDefinition.Parse(SqlNode.Parse(sql), n => { }))).ToList();
                var name = "temp." + SqlNode.Quote("INFORMATION_SCHEMA_" + view);
                var columns = IndexColumns.Split(',').Select(c => c.Trim().Split(' ')).ToList();
                Execute(connection, "SAVEPOINT sqlce_information_schema");
                Execute(connection, "CREATE TEMP TABLE IF NOT EXISTS " + SqlNode.Quote("INFORMATION_SCHEMA_" + view) + " (" + string.Join(", ", columns.Select(c => SqlNode.Quote(c[0]) + " " + c[1] + (c[1] == "nvarchar" ? " COLLATE NOCASE" : string.Empty))) + ")");
                Execute(connection, "DELETE FROM " + name);
                Execute(connection, "INSERT INTO " + name + " " + Values(Rows(connection, tables), columns.Count));
                Execute(connection, "RELEASE sqlce_information_schema");
            }
        }

        private static string Values(IEnumerable<object[]> rows, int count)
        {
            var values = new StringBuilder();
            foreach (var row in rows)
            {
                values.Append(values.Length > 0 ? ",(" : "VALUES (");
                for (var i = 0; i < count; i++)
                {
                    var value = i < row.Length ? row[i] : null;
                    values.Append(i > 0 ? "," : string.Empty);
                    if (value == null)
                    {
                        values.Append("NULL");
                    }
                    else if (value is string)
                    {
                        values.Append('\'').Append(((string)value).Replace("'", "''")).Append('\'');
                    }
                    else
                    {
                        values.Append(value is bool ? ((bool)value ? "1" : "0") : Convert.ToString(value, CultureInfo.InvariantCulture));
                    }
                }

                values.Append(')');
            }

            return values.Length > 0 ? values.ToString() : "SELECT " + string.Join(", ", Enumerable.Repeat("NULL", count)) + " WHERE 0";
        }

        private static IEnumerable<object[]> Rows(SQLiteConnection connection, List<SqlCeTableDefinition> tables)
        {
            var rows = new List<object[]>();
            foreach (var table in tables)
            {
                var keys = table.Columns.Where(c => c.PrimaryKey).Select(c => new { c.PrimaryKeyName, Columns = new List<string> { c.Name } })
                    .Concat(table.Constraints.Where(c => c.Kind == "PRIMARY KEY").Select(c => new { PrimaryKeyName = c.Name, c.Columns }));
                foreach (var key in keys)
                {
                    rows.AddRange(key.Columns.Select((c, i) => new object[] { null, null, table.Name, key.PrimaryKeyName ?? "PK__" + table.Name, true, true, i + 1, c }));
                }

                var uniques = table.Columns.Where(c => c.Unique).Select(c => new { Name = c.UniqueName ?? "UQ__" + table.Name + "__" + c.Name, Columns = new List<string> { c.Name } })
                    .Concat(table.Constraints.Where(c => c.Kind == "UNIQUE").Select(c => new { Name = c.Name ?? "UQ__" + table.Name + "__" + c.Columns[0], c.Columns }));
                foreach (var unique in uniques)
                {
                    rows.AddRange(unique.Columns.Select((c, i) => new object[] { null, null, table.Name, unique.Name, false, true, i + 1, c }));
                }
            }

            foreach (var index in Query(connection, "SELECT tbl_name, sql FROM sqlite_master WHERE type = 'index' AND sql IS NOT NULL", null))
            {
                var s = SqlNode.Significant(SqlNode.Parse((string)index[1]));
                var at = s.FindIndex(n => n.Is("INDEX")) + 1;
                at += s[at].Is("IF") ? 3 : 0;
                var name = SqlNode.LastName(s, ref at);
                var columns = SqlNode.SplitCommas(s.Last(n => n.Kind == SqlNodeKind.Group).Items).Select(c => SqlNode.Significant(c)[0].Name);
                rows.AddRange(columns.Select((c, i) => new object[] { null, null, index[0], name, false, s[1].Is("UNIQUE"), i + 1, c }));
            }

            return rows;
        }

        private static SqlCeTableDefinition Load(SQLiteConnection connection, string table)
        {
            var sql = Query(connection, "SELECT sql FROM sqlite_master WHERE type = 'table' AND name = @table COLLATE NOCASE", table).Select(r => (string)r[0]).FirstOrDefault();
            return sql == null ? null : SqlCeTableDefinition.Parse(SqlNode.Parse(sql), n => { });
        }

        private static List<object[]> Query(SQLiteConnection connection, string sql, string table)
        {
            var rows = new List<object[]>();
            using (var command = new SQLiteCommand(sql, connection))
            {
                if (table != null)
                {
                    command.Parameters.AddWithValue("@table", table);
                }

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                }
            }

            return rows;
        }

        private static void Execute(SQLiteConnection connection, string sql)
        {
            using (var command = new SQLiteCommand(sql, connection))
            {
                command.ExecuteNonQuery();
            }
        }
    }
}
