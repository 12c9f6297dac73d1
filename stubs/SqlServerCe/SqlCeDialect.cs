// Stand-in of SQL Server Compact 3.5 (System.Data.SqlServerCe), see README "Stand-ins".
// Rewrites the SQL Server / SQL CE dialect that callers send (EF6's SQL Server generator and the
// project's own SQL) into SQLite's: one SqlCeStatement per statement of the batch.
namespace System.Data.SqlServerCe
{
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Rewrites SQL Server / SQL CE text into SQLite statements.
    /// </summary>
    internal static class SqlCeDialect
    {
        #region Fields

        private const string DateFormat = "rtrim(rtrim(strftime('%Y-%m-%d %H:%M:%f', {0}), '0'), '.')";

        private const string NewGuid = "lower(hex(randomblob(4)) || '-' || hex(randomblob(2)) || '-4' || substr(hex(randomblob(2)), 2) || '-' || substr('89ab', 1 + (abs(random()) % 4), 1) || substr(hex(randomblob(2)), 2) || '-' || hex(randomblob(6)))";

        private static readonly ConcurrentDictionary<string, IList<SqlCeStatement>> Cache = new ConcurrentDictionary<string, IList<SqlCeStatement>>();

        private static readonly string[] TextFunctions = { "UPPER", "LOWER", "LTRIM", "RTRIM", "TRIM", "REPLACE", "SUBSTR", "NCHAR", "CHAR" };

        private static readonly string[] Operators = { "AND", "OR", "NOT", "WHEN", "THEN", "ELSE", "END", "CASE", "IS", "LIKE", "IN", "BETWEEN", "SELECT", "FROM", "WHERE", "AS", "ON", "SET", "VALUES", "ESCAPE", "BY", "HAVING", "UNION", "ALL", "DISTINCT", "TOP", "ASC", "DESC", "JOIN", "EXISTS" };

        private static readonly Dictionary<string, string> DateParts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "yy", "year" }, { "yyyy", "year" }, { "qq", "quarter" }, { "q", "quarter" }, { "mm", "month" }, { "m", "month" },
            { "dy", "dayofyear" }, { "y", "dayofyear" }, { "dd", "day" }, { "d", "day" }, { "wk", "week" }, { "ww", "week" },
            { "dw", "weekday" }, { "hh", "hour" }, { "mi", "minute" }, { "n", "minute" }, { "ss", "second" }, { "s", "second" },
            { "ms", "millisecond" }
        };

        #endregion

        #region Public Methods

        /// <summary>
        /// Rewrites a command text into the SQLite statements that run it.
        /// </summary>
        public static IList<SqlCeStatement> Rewrite(string sql)
        {
            IList<SqlCeStatement> statements;
            if (!Cache.TryGetValue(sql, out statements))
            {
                statements = new Rewriter().Run(sql);
                if (Cache.Count > 4096)
                {
                    Cache.Clear();
                }

                Cache[sql] = statements;
            }

            return statements;
        }

        /// <summary>
        /// The SQLite type that a SQL Server type casts to (its storage class).
        /// </summary>
        public static string StorageType(string typeName)
        {
            switch (typeName.ToLowerInvariant())
            {
                case "bigint":
                case "int":
                case "integer":
                case "smallint":
                case "tinyint":
                case "bit":
                    return "INTEGER";
                case "float":
                case "real":
                    return "REAL";
                case "decimal":
                case "numeric":
                case "money":
                case "smallmoney":
                    // Decimal and money values get SQLite's NUMERIC affinity, so a value with more
                    // significant digits than a double can hold may be stored as a REAL and lose
                    // its exact digits, unlike SQL CE, where these types are exact.
                    return "NUMERIC";
                case "binary":
                case "varbinary":
                case "image":
                case "rowversion":
                case "timestamp":
                    return "BLOB";
                default:
                    return "TEXT";
            }
        }

        /// <summary>
        /// Tells whether a SQL Server type is compared as text (these columns are case-insensitive, as in SQL CE).
        /// </summary>
        public static bool IsCharacterType(string typeName)
        {
            var name = typeName.ToLowerInvariant();
            return name.Contains("char") || name == "text" || name == "ntext" || name == "uniqueidentifier" || name == "sysname" || name == "xml";
        }

        /// <summary>
        /// Writes a date as it is stored (the format of System.Data.SQLite's ISO 8601 dates).
        /// </summary>
        public static string FormatDate(DateTime value)
        {
            return value.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Renders significant nodes separated by single spaces.
        /// </summary>
        public static string RenderSpaced(IEnumerable<SqlNode> nodes)
        {
            return string.Join(" ", nodes.Where(n => n.IsSignificant).Select(n => n.ToString()));
        }

        #endregion

        #region Private Helpers

        private static bool IsDateType(string typeName)
        {
            return typeName.ToLowerInvariant().Contains("date") || typeName.Equals("time", StringComparison.OrdinalIgnoreCase);
        }

        private static string Part(List<SqlNode> argument)
        {
            var name = SqlNode.Render(argument).Trim('\'', '"');
            string canonical;
            return DateParts.TryGetValue(name, out canonical) ? canonical : name.ToLowerInvariant();
        }

        private static string Field(string format, string date)
        {
            return "CAST(strftime('" + format + "', " + date + ") AS INTEGER)";
        }

        private static SqlNode DatePart(string part, string date)
        {
            switch (part)
            {
                case "year": return SqlNode.Raw(Field("%Y", date));
                case "quarter": return SqlNode.Raw("((" + Field("%m", date) + " + 2) / 3)");
                case "month": return SqlNode.Raw(Field("%m", date));
                case "dayofyear": return SqlNode.Raw(Field("%j", date));
                case "day": return SqlNode.Raw(Field("%d", date));
                // SQLite's %W numbers weeks from the first Monday of the year, so with +1 the days
                // before that Monday are week 1. SQL Server, with its default first day, starts
                // weeks on Sunday instead, so a Sunday can fall one week lower here than in SQL
                // Server.
                case "week": return SqlNode.Raw("(" + Field("%W", date) + " + 1)");
                case "weekday": return SqlNode.Raw("(" + Field("%w", date) + " + 1)");
                case "hour": return SqlNode.Raw(Field("%H", date));
                case "minute": return SqlNode.Raw(Field("%M", date));
                case "second": return SqlNode.Raw(Field("%S", date));
                case "millisecond": return SqlNode.Raw("(CAST(round(strftime('%f', " + date + ") * 1000) AS INTEGER) % 1000)");
                default: return null;
            }
        }

        private static SqlNode DateAdd(string part, string number, string date)
        {
            string modifier;
            switch (part)
            {
                case "year": modifier = "(" + number + ") || ' years'"; break;
                case "quarter": modifier = "((" + number + ") * 3) || ' months'"; break;
                // SQLite normalizes an overflowing day instead of clamping it. So DATEADD(month,
                // 1, '2021-01-31') comes out as '2021-03-03', where SQL Server gives '2021-02-28'.
                // Years act the same way: adding one year to 29 February gives 1 March here and 28
                // February in SQL Server.
                case "month": modifier = "(" + number + ") || ' months'"; break;
                case "week": modifier = "((" + number + ") * 7) || ' days'"; break;
                case "day":
                case "dayofyear":
                case "weekday": modifier = "(" + number + ") || ' days'"; break;
                case "hour": modifier = "(" + number + ") || ' hours'"; break;
                case "minute": modifier = "(" + number + ") || ' minutes'"; break;
                case "second": modifier = "(" + number + ") || ' seconds'"; break;
                case "millisecond": modifier = "((" + number + ") / 1000.0) || ' seconds'"; break;
                default: return null;
            }

            return SqlNode.Raw(string.Format(CultureInfo.InvariantCulture, DateFormat, date + ", " + modifier));
        }

        private static SqlNode DateDiff(string part, string start, string end)
        {
            Func<string, double, string> span = (format, factor) => string.Format(
                CultureInfo.InvariantCulture,
                "CAST(round((julianday(strftime('{0}', {2})) - julianday(strftime('{0}', {1}))) * {3}) AS INTEGER)",
                format,
                start,
                end,
                factor);
            switch (part)
            {
                case "year": return SqlNode.Raw("(" + Field("%Y", end) + " - " + Field("%Y", start) + ")");
                case "quarter": return SqlNode.Raw("(((" + Field("%Y", end) + " * 12 + " + Field("%m", end) + " + 2) / 3) - ((" + Field("%Y", start) + " * 12 + " + Field("%m", start) + " + 2) / 3))");
                case "month": return SqlNode.Raw("((" + Field("%Y", end) + " * 12 + " + Field("%m", end) + ") - (" + Field("%Y", start) + " * 12 + " + Field("%m", start) + "))");
                // This divides the whole days between the two dates by 7 and drops the remainder.
                // So a Saturday followed by the next day's Sunday gives 0. SQL Server counts the
                // week boundaries crossed, and gives 1 for the same pair.
                case "week": return SqlNode.Raw("(" + span("%Y-%m-%d", 1) + " / 7)");
                case "day":
                case "dayofyear":
                case "weekday": return SqlNode.Raw(span("%Y-%m-%d", 1));
                case "hour": return SqlNode.Raw(span("%Y-%m-%d %H:00:00", 24));
                case "minute": return SqlNode.Raw(span("%Y-%m-%d %H:%M:00", 1440));
                case "second": return SqlNode.Raw(span("%Y-%m-%d %H:%M:%S", 86400));
                case "millisecond": return SqlNode.Raw(span("%Y-%m-%d %H:%M:%f", 86400000));
                default: return null;
            }
        }

        private static SqlNode Cast(List<SqlNode> expression, List<SqlNode> type)
        {
            var significant = SqlNode.Significant(type);
            var typeName = significant.Count > 0 ? significant[0].Name ?? string.Empty : string.Empty;
            var value = SqlNode.Significant(expression);
            DateTime date;
            if (IsDateType(typeName) && value.Count == 1 && value[0].Kind == SqlNodeKind.String
                && DateTime.TryParse(value[0].Text, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out date))
            {
                return SqlNode.Raw("'" + FormatDate(date) + "'");
            }

            var storage = StorageType(typeName);
            return SqlNode.Raw("CAST(" + SqlNode.Render(expression) + " AS " + storage + ")", storage == "TEXT" && IsCharacterType(typeName));
        }

        private static bool IsOperand(SqlNode node)
        {
            switch (node.Kind)
            {
                case SqlNodeKind.Word:
                    return !node.IsAny(Operators);
                case SqlNodeKind.Symbol:
                    return node.IsSymbol(".");
                default:
                    return true;
            }
        }

        private static bool IsText(List<SqlNode> nodes, int start, int end)
        {
            for (var i = start; i < end; i++)
            {
                var node = nodes[i];
                if (node.Kind == SqlNodeKind.String || node.IsText || (node.Kind == SqlNodeKind.Word && node.IsAny(TextFunctions)))
                {
                    return true;
                }
            }

            return false;
        }

        private static void CollectParameters(IEnumerable<SqlNode> nodes, List<string> names)
        {
            foreach (var node in nodes)
            {
                if (node.Kind == SqlNodeKind.Group)
                {
                    CollectParameters(node.Items, names);
                }
                else if (node.Kind == SqlNodeKind.Parameter && !node.Text.StartsWith("@@", StringComparison.Ordinal) && !names.Contains(node.Text))
                {
                    names.Add(node.Text);
                }
            }
        }

        private static int FindWord(List<SqlNode> nodes, int start, params string[] words)
        {
            for (var i = Math.Max(start, 0); i < nodes.Count; i++)
            {
                if (nodes[i].IsAny(words))
                {
                    return i;
                }
            }

            return -1;
        }

        private static List<List<SqlNode>> Split(List<SqlNode> nodes)
        {
            var statements = new List<List<SqlNode>>();
            var current = new List<SqlNode>();
            SqlNode first = null;
            SqlNode previous = null;
            var valuesSeen = false;
            Action flush = () =>
            {
                if (first != null)
                {
                    statements.Add(current);
                }

                current = new List<SqlNode>();
                first = previous = null;
                valuesSeen = false;
            };

            foreach (var node in nodes)
            {
                if (node.IsSymbol(";"))
                {
                    flush();
                    continue;
                }

                if (first != null && node.Kind == SqlNodeKind.Word && StartsStatement(node, first, previous, valuesSeen))
                {
                    flush();
                }

                current.Add(node);
                if (node.IsSignificant)
                {
                    first = first ?? node;
                    valuesSeen |= node.Is("VALUES");
                    previous = node;
                }
            }

            flush();
            return statements;
        }

        private static bool StartsStatement(SqlNode node, SqlNode first, SqlNode previous, bool valuesSeen)
        {
            if (!first.Is("SET") && previous.IsAny("ON", "OF", "FOR", "INSTEAD", "AFTER", "BEFORE", "UNION", "ALL", "EXCEPT", "INTERSECT", "AS", "INTO", "EXEC", "EXECUTE"))
            {
                return false;
            }

            if (node.Is("SELECT"))
            {
                return !first.Is("INSERT") || valuesSeen;
            }

            if (first.Is("ALTER") && node.IsAny("ALTER", "DROP"))
            {
                return false;
            }

            return node.IsAny("INSERT", "UPDATE", "DELETE", "DECLARE", "CREATE", "ALTER", "DROP", "EXEC", "EXECUTE", "sp_rename");
        }

        #endregion

        /// <summary>
        /// Rewrites one command text (keeps the table variables that its DECLAREs introduce).
        /// </summary>
        private sealed class Rewriter
        {
            private readonly HashSet<string> tableVariables = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            public IList<SqlCeStatement> Run(string sql)
            {
                var output = new List<SqlCeStatement>();
                // Every statement of a multi-statement batch is rewritten and returned for
                // execution. SQL CE itself runs only one statement per command text and rejects
                // batches.
                foreach (var nodes in Split(SqlNode.Parse(sql)))
                {
                    this.RewriteStatement(nodes, output);
                }

                return output;
            }

            #region Statements

            private void RewriteStatement(List<SqlNode> nodes, List<SqlCeStatement> output)
            {
                var significant = SqlNode.Significant(nodes);
                var first = significant[0];
                // SET IDENTITY_INSERT is dropped along with every other SET statement. Explicit
                // values for an INTEGER PRIMARY KEY column are therefore always accepted, while
                // SQL CE rejects them unless IDENTITY_INSERT is ON for that table.
                if (first.Is("SET"))
                {
                    // SET NOCOUNT, SET IDENTITY_INSERT: nothing to do in SQLite
                    return;
                }

                if (first.Is("DECLARE"))
                {
                    if (significant.Count > 1 && significant[1].Kind == SqlNodeKind.Parameter)
                    {
                        this.tableVariables.Add(significant[1].Text);
                    }

                    return;
                }

                var statement = new SqlCeStatement();
                CollectParameters(nodes, statement.Parameters);
                statement.Parameters.RemoveAll(this.tableVariables.Contains);
                if (first.IsAny("EXEC", "EXECUTE") && significant.Count > 1)
                {
                    significant.RemoveAt(0);
                    first = significant[0];
                }

                var second = significant.Count > 1 ? significant[1] : first;
                if (first.Is("sp_rename"))
                {
                    statement.Text = Rename(significant);
                    statement.ChangesSchema = true;
                    output.Add(statement);
                    return;
                }

                if (first.Is("CREATE") && second.Is("TABLE"))
                {
                    this.CreateTable(nodes, output);
                    return;
                }

                if (first.Is("ALTER") && second.Is("TABLE"))
                {
                    this.AlterTable(significant, output);
                    return;
                }

                if (first.Is("CREATE") && FindWord(significant, 1, "INDEX") > 0)
                {
                    CreateIndex(nodes);
                }
                else if (first.Is("DROP") && second.Is("INDEX"))
                {
                    var index = significant.Count > 4 && significant[3].IsSymbol(".") ? significant[4] : significant[2];
                    nodes = new List<SqlNode> { SqlNode.Raw("DROP INDEX " + SqlNode.Quote(index.Name)) };
                }
                else if (first.Is("INSERT"))
                {
                    Insert(nodes);
                }
                else if (first.Is("DELETE") && !second.Is("FROM"))
                {
                    nodes.Insert(nodes.IndexOf(first) + 1, SqlNode.Raw(" FROM"));
                }
                else if (first.Is("SELECT"))
                {
                    this.GeneratedKeys(nodes);
                }

                this.Expressions(nodes, statement);
                statement.Text = SqlNode.Render(nodes);
                statement.ChangesRows = first.IsAny("INSERT", "UPDATE", "DELETE");
                statement.ChangesSchema = first.IsAny("CREATE", "DROP", "ALTER");
                output.Add(statement);
            }

            private static string Rename(List<SqlNode> significant)
            {
                var arguments = significant.Where(n => n.Kind == SqlNodeKind.String).Select(n => n.Text).ToList();
                var names = SqlNode.Significant(SqlNode.Parse(arguments[0])).Where(n => n.Name != null).Select(n => n.Name).ToList();
                if (arguments.Count > 2 && arguments[2].Equals("COLUMN", StringComparison.OrdinalIgnoreCase))
                {
                    return "ALTER TABLE " + SqlNode.Quote(names[names.Count - 2]) + " RENAME COLUMN " + SqlNode.Quote(names[names.Count - 1]) + " TO " + SqlNode.Quote(arguments[1]);
                }

                return "ALTER TABLE " + SqlNode.Quote(names[names.Count - 1]) + " RENAME TO " + SqlNode.Quote(arguments[1]);
            }

            private void CreateTable(List<SqlNode> nodes, List<SqlCeStatement> output)
            {
                var table = SqlCeTableDefinition.Parse(nodes, this.Expressions);
                output.Add(new SqlCeStatement { Text = table.Render(), ChangesSchema = true });
                var identity = table.Columns.FirstOrDefault(c => c.IsIdentity && c.PrimaryKey);
                if (identity != null && identity.IdentitySeed != 1)
                {
                    output.Add(new SqlCeStatement
                    {
                        Text = string.Format(CultureInfo.InvariantCulture, "INSERT INTO sqlite_sequence (name, seq) VALUES ('{0}', {1})", table.Name.Replace("'", "''"), identity.IdentitySeed - 1)
                    });
                }
            }

            private static void CreateIndex(List<SqlNode> nodes)
            {
                nodes.RemoveAll(n => n.IsAny("CLUSTERED", "NONCLUSTERED"));
                var on = FindWord(nodes, 0, "ON");
                var columns = nodes.FindIndex(Math.Max(on, 0), n => n.Kind == SqlNodeKind.Group);
                if (on > 0 && columns > 0)
                {
                    nodes.RemoveRange(columns + 1, nodes.Count - columns - 1);
                }
            }

            private void AlterTable(List<SqlNode> significant, List<SqlCeStatement> output)
            {
                var index = 2;
                var table = SqlNode.LastName(significant, ref index);
                var quoted = SqlNode.Quote(table);
                if (significant[index].Is("WITH"))
                {
                    index += 2;
                }

                var action = significant[index++];
                if (action.IsAny("CHECK", "NOCHECK"))
                {
                    return;
                }

                if (index < significant.Count && significant[index].Is("COLUMN"))
                {
                    index++;
                }

                var rest = significant.GetRange(index, significant.Count - index);
                if (action.Is("ADD"))
                {
                    foreach (var item in SqlNode.SplitCommas(rest))
                    {
                        if (item[0].IsAny("CONSTRAINT", "PRIMARY", "UNIQUE", "FOREIGN", "CHECK"))
                        {
                            var constraint = SqlCeTableConstraint.Parse(item, this.Expressions);
                            output.Add(Rebuild(table, t => t.Add(constraint)));
                            continue;
                        }

                        var column = SqlCeColumnDefinition.Parse(item, this.Expressions);
                        if (column.CanBeAdded)
                        {
                            output.Add(new SqlCeStatement { Text = "ALTER TABLE " + quoted + " ADD COLUMN " + column.Render(), ChangesSchema = true });
                        }
                        else
                        {
                            output.Add(Rebuild(table, t => t.Columns.Add(column)));
                        }
                    }
                }
                else if (action.Is("ALTER"))
                {
                    var column = SqlCeColumnDefinition.Parse(rest, this.Expressions);
                    output.Add(Rebuild(table, t => t.Alter(column)));
                }
                else if (action.Is("DROP") && significant[index - 1].Is("COLUMN"))
                {
                    foreach (var item in SqlNode.SplitCommas(rest))
                    {
                        output.Add(new SqlCeStatement { Text = "ALTER TABLE " + quoted + " DROP COLUMN " + SqlNode.Quote(item[0].Name), ChangesSchema = true });
                    }
                }
                else if (action.Is("DROP"))
                {
                    var name = (rest[0].Is("CONSTRAINT") ? rest[1] : rest[0]).Name;
                    output.Add(Rebuild(table, t => t.DropConstraint(name)));
                }
            }

            private static SqlCeStatement Rebuild(string table, Action<SqlCeTableDefinition> change)
            {
                return new SqlCeStatement { SchemaChange = connection => SqlCeSchema.Rebuild(connection, table, change), ChangesSchema = true };
            }

            private static void Insert(List<SqlNode> nodes)
            {
                var insert = SqlNode.Next(nodes, 0);
                var target = SqlNode.Next(nodes, insert + 1);
                if (!nodes[target].Is("INTO"))
                {
                    nodes.Insert(insert + 1, SqlNode.Raw(" INTO"));
                }

                var output = FindWord(nodes, 0, "OUTPUT");
                if (output < 0)
                {
                    return;
                }

                var end = FindWord(nodes, output, "INTO", "VALUES", "SELECT", "DEFAULT");
                if (nodes[end].Is("INTO"))
                {
                    // OUTPUT … INTO @table: the rows are read back by the SELECT that follows (see GeneratedKeys)
                    nodes.RemoveRange(output, SqlNode.Next(nodes, end + 1) - output + 1);
                    return;
                }

                var columns = nodes.GetRange(output + 1, end - output - 1);
                for (var k = columns.Count - 2; k >= 0; k--)
                {
                    if (string.Equals(columns[k].Name, "inserted", StringComparison.OrdinalIgnoreCase) && columns[k + 1].IsSymbol("."))
                    {
                        columns.RemoveRange(k, 2);
                    }
                }

                nodes.RemoveRange(output, end - output);
                nodes.Add(SqlNode.Raw(" RETURNING " + SqlNode.Render(columns)));
            }

            private void GeneratedKeys(List<SqlNode> nodes)
            {
                var from = FindWord(nodes, 0, "FROM");
                var variable = SqlNode.Next(nodes, from + 1);
                if (from < 0 || variable < 0 || nodes[variable].Kind != SqlNodeKind.Parameter || !this.tableVariables.Contains(nodes[variable].Text))
                {
                    return;
                }

                var join = FindWord(nodes, variable, "JOIN");
                nodes.RemoveRange(variable, join - variable + 1);
                var on = FindWord(nodes, variable, "ON");
                var alias = nodes[SqlNode.Previous(nodes, on)].Name;
                var where = FindWord(nodes, on, "WHERE");
                nodes.RemoveRange(on, (where < 0 ? nodes.Count : where) - on);
                var condition = SqlNode.Quote(alias) + ".rowid = last_insert_rowid()";
                if (where < 0)
                {
                    nodes.Add(SqlNode.Raw(" WHERE " + condition));
                }
                else
                {
                    nodes.Insert(on + 1, SqlNode.Raw(" " + condition + " AND"));
                }
            }

            #endregion

            #region Expressions

            /// <summary>
            /// Rewrites the expressions of a node list and of its groups: names, functions, literals, string
            /// concatenation, TOP and OFFSET/FETCH.
            /// </summary>
            public void Expressions(List<SqlNode> nodes)
            {
                this.Expressions(nodes, new SqlCeStatement());
            }

            private void Expressions(List<SqlNode> nodes, SqlCeStatement statement)
            {
                foreach (var node in nodes.Where(n => n.Kind == SqlNodeKind.Group))
                {
                    this.Expressions(node.Items, statement);
                }

                for (var i = 0; i < nodes.Count; i++)
                {
                    var node = nodes[i];
                    if (node.Kind == SqlNodeKind.Parameter && node.Text.StartsWith("@@", StringComparison.Ordinal))
                    {
                        var name = node.Text.Substring(2).ToUpperInvariant();
                        nodes[i] = name == "ROWCOUNT" ? SqlNode.Raw("changes()") : name == "IDENTITY" ? SqlNode.Raw("last_insert_rowid()") : node;
                        continue;
                    }

                    if (node.Name == null)
                    {
                        continue;
                    }

                    var next = SqlNode.Next(nodes, i + 1);
                    if (next > 0 && nodes[next].IsSymbol("."))
                    {
                        var after = SqlNode.Next(nodes, next + 1);
                        if (after > 0 && nodes[after].Name != null && node.Name.Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase))
                        {
                            var view = nodes[after].Name.ToUpperInvariant();
                            statement.InformationSchemaViews.Add(view);
                            nodes[i] = SqlNode.Raw("temp." + SqlNode.Quote("INFORMATION_SCHEMA_" + view));
                            nodes.RemoveRange(i + 1, after - i);
                        }
                        else if (after > 0 && nodes[after].Name != null && node.Name.Equals("dbo", StringComparison.OrdinalIgnoreCase))
                        {
                            nodes.RemoveRange(i, after - i);
                        }

                        continue;
                    }

                    if (node.Kind != SqlNodeKind.Word)
                    {
                        continue;
                    }

                    if (node.Is("CURRENT_TIMESTAMP"))
                    {
                        nodes[i] = SqlNode.Raw(string.Format(DateFormat, "'now', 'localtime'"));
                    }
                    else if (next > 0 && nodes[next].Kind == SqlNodeKind.Group)
                    {
                        // a table named like a function (INSERT INTO Log (…)) is no call
                        var previous = SqlNode.Previous(nodes, i);
                        var isTable = previous >= 0 && nodes[previous].IsAny("INTO", "UPDATE", "TABLE", "REFERENCES");
                        var replacement = isTable ? null : Function(node.Text.ToUpperInvariant(), nodes[next].Items);
                        if (replacement != null)
                        {
                            nodes[i] = replacement;
                            nodes.RemoveRange(i + 1, next - i);
                        }
                        else if (node.Is("WITH") && nodes[next].Items.All(n => !n.IsSignificant || n.Kind == SqlNodeKind.Word || n.IsSymbol(",")))
                        {
                            // table hints such as WITH (NOLOCK)
                            nodes.RemoveRange(i, next - i + 1);
                            i--;
                        }
                    }
                }

                Concatenation(nodes);
                Limits(nodes);
            }

            private static SqlNode Function(string name, List<SqlNode> items)
            {
                var arguments = SqlNode.SplitCommas(items);
                Func<int, string> argument = index => SqlNode.Render(arguments[index]);
                switch (name)
                {
                    case "GETDATE":
                    case "SYSDATETIME":
                        return SqlNode.Raw(string.Format(DateFormat, "'now', 'localtime'"));
                    case "GETUTCDATE":
                    case "SYSUTCDATETIME":
                        return SqlNode.Raw(string.Format(DateFormat, "'now'"));
                    case "NEWID":
                    case "NEWSEQUENTIALID":
                        return SqlNode.Raw(NewGuid, true);
                    case "SCOPE_IDENTITY":
                        return SqlNode.Raw("last_insert_rowid()");
                    case "LEN":
                        return SqlNode.Raw("length(rtrim(" + argument(0) + "))");
                    case "DATALENGTH":
                        // SQLite's length() counts characters for text, so DATALENGTH(N'abc')
                        // gives 3 here. SQL CE stores only Unicode character types and counts
                        // bytes, so it gives 6 for the same value.
                        return SqlNode.Raw("length(" + argument(0) + ")");
                    case "SUBSTRING":
                        return SqlNode.Raw("substr(" + argument(0) + ", " + argument(1) + ", " + argument(2) + ")", true);
                    case "LEFT":
                        return SqlNode.Raw("substr(" + argument(0) + ", 1, " + argument(1) + ")", true);
                    case "RIGHT":
                        return SqlNode.Raw("(CASE WHEN (" + argument(1) + ") > 0 THEN substr(" + argument(0) + ", -(" + argument(1) + ")) ELSE '' END)", true);
                    case "CHARINDEX":
                        if (arguments.Count > 2)
                        {
                            var found = "instr(substr(" + argument(1) + ", " + argument(2) + "), " + argument(0) + ")";
                            return SqlNode.Raw("(CASE WHEN " + found + " > 0 THEN " + found + " + (" + argument(2) + ") - 1 ELSE 0 END)");
                        }

                        return SqlNode.Raw("instr(" + argument(1) + ", " + argument(0) + ")");
                    case "ISNULL":
                        return SqlNode.Raw("ifnull(" + argument(0) + ", " + argument(1) + ")");
                    case "CEILING":
                        return SqlNode.Raw("ceil(" + argument(0) + ")");
                    case "LOG":
                        return SqlNode.Raw(arguments.Count > 1 ? "log(" + argument(1) + ", " + argument(0) + ")" : "ln(" + argument(0) + ")");
                    case "SQUARE":
                        return SqlNode.Raw("((" + argument(0) + ") * (" + argument(0) + "))");
                    case "ATN2":
                        return SqlNode.Raw("atan2(" + argument(0) + ", " + argument(1) + ")");
                    case "COUNT_BIG":
                        return SqlNode.Raw("count(" + argument(0) + ")");
                    case "YEAR":
                    case "MONTH":
                    case "DAY":
                        return DatePart(name.ToLowerInvariant(), argument(0));
                    case "DATEPART":
                        return DatePart(Part(arguments[0]), argument(1));
                    case "DATEADD":
                        return DateAdd(Part(arguments[0]), argument(1), argument(2));
                    case "DATEDIFF":
                        return DateDiff(Part(arguments[0]), argument(1), argument(2));
                    case "CONVERT":
                        return Cast(arguments[1], arguments[0]);
                    case "CAST":
                        var asIndex = items.FindLastIndex(n => n.Is("AS"));
                        return Cast(items.GetRange(0, asIndex), items.GetRange(asIndex + 1, items.Count - asIndex - 1));
                    default:
                        return null;
                }
            }

            /// <summary>
            /// SQL Server joins strings with +; SQLite with ||. A chain of + whose operands include text
            /// (a string literal, a text function or a cast to text) is a concatenation.
            /// </summary>
            private static void Concatenation(List<SqlNode> nodes)
            {
                var i = 0;
                while (i < nodes.Count)
                {
                    if (!nodes[i].IsSymbol("+"))
                    {
                        i++;
                        continue;
                    }

                    var start = i;
                    while (start > 0 && (!nodes[start - 1].IsSignificant || IsOperand(nodes[start - 1])))
                    {
                        start--;
                    }

                    var pluses = new List<int> { i };
                    var end = i + 1;
                    while (end < nodes.Count && (!nodes[end].IsSignificant || IsOperand(nodes[end]) || nodes[end].IsSymbol("+")))
                    {
                        if (nodes[end].IsSymbol("+"))
                        {
                            pluses.Add(end);
                        }

                        end++;
                    }

                    // If no operand in the chain is a string literal, a text function or a node
                    // marked as text, the + stays. SQLite then adds the operands as numbers, so
                    // two text values give a number, while SQL Server joins them.
                    if (IsText(nodes, start, end))
                    {
                        foreach (var plus in pluses)
                        {
                            nodes[plus] = new SqlNode(SqlNodeKind.Symbol, "||");
                        }
                    }

                    i = end;
                }
            }

            /// <summary>
            /// TOP (n) becomes LIMIT n at the end of its SELECT (wrapped where the SELECT is one operand of a
            /// UNION); OFFSET n ROWS FETCH NEXT m ROWS ONLY becomes LIMIT m OFFSET n.
            /// </summary>
            private static void Limits(List<SqlNode> nodes)
            {
                var select = FindWord(nodes, 0, "SELECT");
                if (select < 0)
                {
                    return;
                }

                var offset = FindWord(nodes, select, "OFFSET");
                var rows = FindWord(nodes, offset, "ROWS", "ROW");
                if (offset > 0 && rows > 0)
                {
                    var skip = SqlNode.Render(nodes.GetRange(offset + 1, rows - offset - 1));
                    var take = "-1";
                    var last = rows;
                    var fetch = SqlNode.Next(nodes, rows + 1);
                    if (fetch > 0 && nodes[fetch].Is("FETCH"))
                    {
                        var count = SqlNode.Next(nodes, fetch + 1) + 1;
                        var fetchRows = FindWord(nodes, count, "ROWS", "ROW");
                        take = SqlNode.Render(nodes.GetRange(count, fetchRows - count));
                        last = FindWord(nodes, fetchRows, "ONLY");
                    }

                    nodes.RemoveRange(offset, last - offset + 1);
                    nodes.Insert(offset, SqlNode.Raw("LIMIT " + take + " OFFSET " + skip));
                }

                var operands = new List<int> { select };
                for (var i = select; i < nodes.Count; i++)
                {
                    if (nodes[i].IsAny("UNION", "EXCEPT", "INTERSECT"))
                    {
                        var operand = FindWord(nodes, i + 1, "SELECT");
                        if (operand > 0)
                        {
                            operands.Add(operand);
                        }
                    }
                }

                for (var k = operands.Count - 1; k >= 0; k--)
                {
                    var start = operands[k];
                    var end = k + 1 < operands.Count ? operands[k + 1] : nodes.Count;
                    while (k + 1 < operands.Count && nodes[SqlNode.Previous(nodes, end)].IsAny("UNION", "ALL", "EXCEPT", "INTERSECT"))
                    {
                        end = SqlNode.Previous(nodes, end);
                    }

                    var top = SqlNode.Next(nodes, start + 1);
                    if (nodes[top].IsAny("DISTINCT", "ALL"))
                    {
                        top = SqlNode.Next(nodes, top + 1);
                    }

                    if (!nodes[top].Is("TOP"))
                    {
                        continue;
                    }

                    var count = SqlNode.Next(nodes, top + 1);
                    var limit = SqlNode.Render(new[] { nodes[count] });
                    var removeTo = count;
                    var percent = SqlNode.Next(nodes, count + 1);
                    // PERCENT is removed and the number is kept as a plain row count, so TOP 10
                    // PERCENT returns at most 10 rows. SQL Server returns 10 percent of the rows
                    // instead.
                    if (nodes[percent].Is("PERCENT"))
                    {
                        removeTo = percent;
                    }

                    nodes.RemoveRange(top, removeTo - top + 1);
                    end -= removeTo - top + 1;
                    while (end > start && !nodes[end - 1].IsSignificant)
                    {
                        end--;
                    }

                    if (operands.Count > 1)
                    {
                        nodes.Insert(end, SqlNode.Raw(" LIMIT " + limit + ")"));
                        nodes.Insert(start, SqlNode.Raw("SELECT * FROM ("));
                    }
                    else
                    {
                        nodes.Insert(end, SqlNode.Raw(" LIMIT " + limit));
                    }
                }
            }

            #endregion
        }
    }
}
