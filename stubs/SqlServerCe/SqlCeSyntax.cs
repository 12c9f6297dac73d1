// Stand-in of SQL Server Compact 3.5 (System.Data.SqlServerCe), see README "Stand-ins".
// The SQL text that callers send is cut into tokens and parenthesised groups here; SqlCeDialect
// rewrites that tree from the SQL Server / SQL CE dialect into SQLite's.
namespace System.Data.SqlServerCe
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// The kinds of the nodes of a parsed SQL text.
    /// </summary>
    internal enum SqlNodeKind
    {
        Space,
        Comment,
        Word,
        Quoted,
        String,
        Number,
        Blob,
        Parameter,
        Symbol,
        Group,
        Raw
    }

    /// <summary>
    /// One token of a SQL text, or a parenthesised group of nodes, or rewritten SQLite text.
    /// </summary>
    internal sealed class SqlNode
    {
        #region Constructors

        public SqlNode(SqlNodeKind kind, string text)
        {
            this.Kind = kind;
            this.Text = text;
        }

        public SqlNode(List<SqlNode> items)
        {
            this.Kind = SqlNodeKind.Group;
            this.Items = items;
        }

        #endregion

        #region Properties

        /// <summary>Gets the kind of the node.</summary>
        public SqlNodeKind Kind { get; private set; }

        /// <summary>Gets the text: source text, the name of a quoted identifier, the value of a string, SQLite text of a raw node.</summary>
        public string Text { get; private set; }

        /// <summary>Gets the nodes inside a group.</summary>
        public List<SqlNode> Items { get; private set; }

        /// <summary>Gets or sets a value indicating whether a raw node yields text (for string concatenation).</summary>
        public bool IsText { get; set; }

        /// <summary>Gets a value indicating whether the node is neither white space nor a comment.</summary>
        public bool IsSignificant
        {
            get { return this.Kind != SqlNodeKind.Space && this.Kind != SqlNodeKind.Comment; }
        }

        /// <summary>Gets the identifier that a word or quoted identifier names, else null.</summary>
        public string Name
        {
            get { return this.Kind == SqlNodeKind.Word || this.Kind == SqlNodeKind.Quoted ? this.Text : null; }
        }

        #endregion

        #region Methods

        public static SqlNode Raw(string text, bool isText = false)
        {
            return new SqlNode(SqlNodeKind.Raw, text) { IsText = isText };
        }

        /// <summary>Tells whether the node is the given key word (not quoted).</summary>
        public bool Is(string word)
        {
            return this.Kind == SqlNodeKind.Word && string.Equals(this.Text, word, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Tells whether the node is one of the given key words (not quoted).</summary>
        public bool IsAny(params string[] words)
        {
            return this.Kind == SqlNodeKind.Word && words.Any(w => string.Equals(this.Text, w, StringComparison.OrdinalIgnoreCase));
        }

        public bool IsSymbol(string symbol)
        {
            return this.Kind == SqlNodeKind.Symbol && this.Text == symbol;
        }

        /// <summary>Writes the node as SQLite text.</summary>
        public void Render(StringBuilder builder)
        {
            switch (this.Kind)
            {
                case SqlNodeKind.Quoted:
                    builder.Append(Quote(this.Text));
                    break;
                case SqlNodeKind.String:
                    builder.Append('\'').Append(this.Text.Replace("'", "''")).Append('\'');
                    break;
                case SqlNodeKind.Blob:
                    builder.Append("X'").Append(this.Text).Append('\'');
                    break;
                case SqlNodeKind.Group:
                    builder.Append('(');
                    foreach (var item in this.Items)
                    {
                        item.Render(builder);
                    }

                    builder.Append(')');
                    break;
                default:
                    builder.Append(this.Text);
                    break;
            }
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            this.Render(builder);
            return builder.ToString();
        }

        #endregion

        #region Static Helpers

        /// <summary>Quotes an identifier for SQLite.</summary>
        public static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>Writes nodes as SQLite text.</summary>
        public static string Render(IEnumerable<SqlNode> nodes)
        {
            var builder = new StringBuilder();
            foreach (var node in nodes)
            {
                node.Render(builder);
            }

            return builder.ToString().Trim();
        }

        /// <summary>Cuts a SQL text into tokens and parenthesised groups.</summary>
        public static List<SqlNode> Parse(string sql)
        {
            var tokens = Tokenize(sql);
            var index = 0;
            return Build(tokens, ref index, false);
        }

        /// <summary>The significant nodes of a list.</summary>
        public static List<SqlNode> Significant(IEnumerable<SqlNode> nodes)
        {
            return nodes.Where(n => n.IsSignificant).ToList();
        }

        /// <summary>Index of the next significant node from start on, or -1.</summary>
        public static int Next(List<SqlNode> nodes, int start)
        {
            for (var i = start; i < nodes.Count; i++)
            {
                if (nodes[i].IsSignificant)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>Index of the previous significant node before start, or -1.</summary>
        public static int Previous(List<SqlNode> nodes, int start)
        {
            for (var i = start - 1; i >= 0; i--)
            {
                if (nodes[i].IsSignificant)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>Splits the nodes of a group at its top-level commas.</summary>
        public static List<List<SqlNode>> SplitCommas(List<SqlNode> nodes)
        {
            var parts = new List<List<SqlNode>> { new List<SqlNode>() };
            foreach (var node in nodes)
            {
                if (node.IsSymbol(","))
                {
                    parts.Add(new List<SqlNode>());
                }
                else
                {
                    parts[parts.Count - 1].Add(node);
                }
            }

            return parts;
        }

        /// <summary>The last part of a possibly qualified name ([dbo].[T] gives T).</summary>
        public static string LastName(List<SqlNode> nodes, ref int index)
        {
            string name = null;
            while (index < nodes.Count && nodes[index].Name != null)
            {
                name = nodes[index].Name;
                if (index + 1 < nodes.Count && nodes[index + 1].IsSymbol("."))
                {
                    index += 2;
                }
                else
                {
                    index++;
                    break;
                }
            }

            return name;
        }

        private static List<SqlNode> Build(List<SqlNode> tokens, ref int index, bool inGroup)
        {
            var nodes = new List<SqlNode>();
            while (index < tokens.Count)
            {
                var token = tokens[index++];
                if (token.IsSymbol("("))
                {
                    nodes.Add(new SqlNode(Build(tokens, ref index, true)));
                }
                else if (token.IsSymbol(")") && inGroup)
                {
                    return nodes;
                }
                else
                {
                    nodes.Add(token);
                }
            }

            return nodes;
        }

        private static List<SqlNode> Tokenize(string sql)
        {
            var tokens = new List<SqlNode>();
            var i = 0;
            while (i < sql.Length)
            {
                var c = sql[i];
                var start = i;
                if (char.IsWhiteSpace(c))
                {
                    while (i < sql.Length && char.IsWhiteSpace(sql[i]))
                    {
                        i++;
                    }

                    tokens.Add(new SqlNode(SqlNodeKind.Space, sql.Substring(start, i - start)));
                }
                else if (c == '-' && At(sql, i + 1) == '-')
                {
                    while (i < sql.Length && sql[i] != '\n')
                    {
                        i++;
                    }

                    tokens.Add(new SqlNode(SqlNodeKind.Comment, sql.Substring(start, i - start)));
                }
                else if (c == '/' && At(sql, i + 1) == '*')
                {
                    var end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? sql.Length : end + 2;
                    tokens.Add(new SqlNode(SqlNodeKind.Comment, sql.Substring(start, i - start)));
                }
                else if (c == '[' || c == '"' || c == '`')
                {
                    var close = c == '[' ? ']' : c;
                    tokens.Add(new SqlNode(SqlNodeKind.Quoted, ReadDelimited(sql, ref i, close)));
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && At(sql, i + 1) == '\''))
                {
                    if (c != '\'')
                    {
                        i++;
                    }

                    tokens.Add(new SqlNode(SqlNodeKind.String, ReadDelimited(sql, ref i, '\'')));
                }
                else if (c == '0' && (At(sql, i + 1) == 'x' || At(sql, i + 1) == 'X'))
                {
                    i += 2;
                    while (i < sql.Length && Uri.IsHexDigit(sql[i]))
                    {
                        i++;
                    }

                    tokens.Add(new SqlNode(SqlNodeKind.Blob, sql.Substring(start + 2, i - start - 2)));
                }
                else if (char.IsDigit(c) || (c == '.' && char.IsDigit(At(sql, i + 1))))
                {
                    while (i < sql.Length && (char.IsDigit(sql[i]) || sql[i] == '.'))
                    {
                        i++;
                    }

                    if (i < sql.Length && (sql[i] == 'e' || sql[i] == 'E') && (char.IsDigit(At(sql, i + 1)) || ((At(sql, i + 1) == '-' || At(sql, i + 1) == '+') && char.IsDigit(At(sql, i + 2)))))
                    {
                        i += 2;
                        while (i < sql.Length && char.IsDigit(sql[i]))
                        {
                            i++;
                        }
                    }

                    tokens.Add(new SqlNode(SqlNodeKind.Number, sql.Substring(start, i - start)));
                }
                else if (c == '@')
                {
                    i++;
                    while (i < sql.Length && (IsWordChar(sql[i]) || sql[i] == '@'))
                    {
                        i++;
                    }

                    tokens.Add(new SqlNode(SqlNodeKind.Parameter, sql.Substring(start, i - start)));
                }
                else if (IsWordChar(c))
                {
                    while (i < sql.Length && IsWordChar(sql[i]))
                    {
                        i++;
                    }

                    tokens.Add(new SqlNode(SqlNodeKind.Word, sql.Substring(start, i - start)));
                }
                else
                {
                    var pair = i + 1 < sql.Length ? sql.Substring(i, 2) : null;
                    var length = pair == "<>" || pair == "!=" || pair == "<=" || pair == ">=" || pair == "||" || pair == "!<" || pair == "!>" ? 2 : 1;
                    tokens.Add(new SqlNode(SqlNodeKind.Symbol, sql.Substring(i, length)));
                    i += length;
                }
            }

            return tokens;
        }

        private static string ReadDelimited(string sql, ref int i, char close)
        {
            var value = new StringBuilder();
            i++;
            while (i < sql.Length)
            {
                if (sql[i] == close)
                {
                    if (At(sql, i + 1) == close)
                    {
                        value.Append(close);
                        i += 2;
                        continue;
                    }

                    i++;
                    break;
                }

                value.Append(sql[i++]);
            }

            return value.ToString();
        }

        private static char At(string text, int index)
        {
            return index < text.Length ? text[index] : '\0';
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$';
        }

        #endregion
    }

    /// <summary>
    /// One SQLite statement that a command runs, or a schema change that is carried out in code.
    /// </summary>
    internal sealed class SqlCeStatement
    {
        /// <summary>Gets or sets the SQLite text (null for a schema change in code).</summary>
        public string Text { get; set; }

        /// <summary>Gets or sets the schema change that SQLite cannot make by one statement (rebuilds the table).</summary>
        public Action<SqlCeConnection> SchemaChange { get; set; }

        /// <summary>Gets the names of the parameters that the statement uses, as written.</summary>
        public List<string> Parameters { get; } = new List<string>();

        /// <summary>Gets the INFORMATION_SCHEMA views that the statement reads.</summary>
        public HashSet<string> InformationSchemaViews { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Gets or sets a value indicating whether the statement changes rows (its count is returned).</summary>
        public bool ChangesRows { get; set; }

        /// <summary>Gets or sets a value indicating whether the statement changes the schema.</summary>
        public bool ChangesSchema { get; set; }
    }
}
