// Stand-in of SQL Server Compact 3.5 (System.Data.SqlServerCe), see README "Stand-ins".
// A command: its SQL Server / SQL CE text is rewritten for SQLite (SqlCeDialect) and run statement by
// statement on the connection's SQLite connection, inside its transaction.
namespace System.Data.SqlServerCe
{
    using System.Data.Common;
    using System.Data.SQLite;
    using System.Linq;

    /// <summary>
    /// A SQL statement (or batch) to run against a SQL Server Compact database.
    /// </summary>
    public sealed class SqlCeCommand : DbCommand, ICloneable
    {
        #region Fields

        private readonly SqlCeParameterCollection parameters = new SqlCeParameterCollection();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlCeCommand"/> class.
        /// </summary>
        public SqlCeCommand()
        {
            this.CommandText = string.Empty;
            this.CommandType = CommandType.Text;
            this.UpdatedRowSource = UpdateRowSource.Both;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlCeCommand"/> class.
        /// </summary>
        public SqlCeCommand(string commandText)
            : this()
        {
            this.CommandText = commandText;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlCeCommand"/> class.
        /// </summary>
        public SqlCeCommand(string commandText, SqlCeConnection connection)
            : this(commandText)
        {
            this.Connection = connection;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlCeCommand"/> class.
        /// </summary>
        public SqlCeCommand(string commandText, SqlCeConnection connection, SqlCeTransaction transaction)
            : this(commandText, connection)
        {
            this.Transaction = transaction;
        }

        #endregion

        #region Properties

        /// <inheritdoc />
        public override string CommandText { get; set; }

        /// <inheritdoc />
        public override int CommandTimeout { get; set; }

        /// <summary>
        /// Gets or sets the command type: Text, or TableDirect (the text names a table).
        /// </summary>
        public override CommandType CommandType { get; set; }

        /// <summary>
        /// Gets or sets the connection.
        /// </summary>
        public new SqlCeConnection Connection { get; set; }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        public new SqlCeParameterCollection Parameters
        {
            get { return this.parameters; }
        }

        /// <summary>
        /// Gets or sets the transaction (commands run in their connection's transaction in any case).
        /// </summary>
        public new SqlCeTransaction Transaction { get; set; }

        /// <inheritdoc />
        public override bool DesignTimeVisible { get; set; }

        /// <inheritdoc />
        public override UpdateRowSource UpdatedRowSource { get; set; }

        /// <summary>
        /// Gets or sets the CLR types of the result columns that EF expects (from its command tree).
        /// </summary>
        internal Type[] ResultTypes { get; set; }

        /// <inheritdoc />
        protected override DbConnection DbConnection
        {
            get { return this.Connection; }
            set { this.Connection = (SqlCeConnection)value; }
        }

        /// <inheritdoc />
        protected override DbParameterCollection DbParameterCollection
        {
            get { return this.parameters; }
        }

        /// <inheritdoc />
        protected override DbTransaction DbTransaction
        {
            get { return this.Transaction; }
            set { this.Transaction = (SqlCeTransaction)value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs the command and returns the number of rows changed (-1 when it changes none by INSERT,
        /// UPDATE or DELETE).
        /// </summary>
        public override int ExecuteNonQuery()
        {
            int changed;
            using (var reader = this.Execute(CommandBehavior.Default, out changed))
            {
                return changed;
            }
        }

        /// <summary>
        /// Runs the command and returns the first column of the first row of its last result.
        /// </summary>
        public override object ExecuteScalar()
        {
            int changed;
            using (var reader = this.Execute(CommandBehavior.Default, out changed))
            {
                return reader != null && reader.FieldCount > 0 && reader.Read() ? reader.GetValue(0) : null;
            }
        }

        /// <summary>
        /// Runs the command and reads the result of its last statement.
        /// </summary>
        public new SqlCeDataReader ExecuteReader()
        {
            return (SqlCeDataReader)this.ExecuteDbDataReader(CommandBehavior.Default);
        }

        /// <inheritdoc />
        public override void Prepare()
        {
        }

        /// <inheritdoc />
        public override void Cancel()
        {
        }

        /// <inheritdoc />
        public object Clone()
        {
            var clone = new SqlCeCommand(this.CommandText, this.Connection, this.Transaction)
            {
                CommandType = this.CommandType,
                CommandTimeout = this.CommandTimeout,
                UpdatedRowSource = this.UpdatedRowSource,
                ResultTypes = this.ResultTypes
            };
            foreach (SqlCeParameter parameter in this.parameters)
            {
                clone.Parameters.Add((SqlCeParameter)parameter.Clone());
            }

            return clone;
        }

        /// <inheritdoc />
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            int changed;
            return this.Execute(behavior, out changed) ?? this.Empty(behavior);
        }

        /// <inheritdoc />
        protected override DbParameter CreateDbParameter()
        {
            return new SqlCeParameter();
        }

        private SqlCeDataReader Execute(CommandBehavior behavior, out int changed)
        {
            if (this.Connection == null || this.Connection.State != ConnectionState.Open)
            {
                throw new InvalidOperationException("ExecuteReader requires an open and available Connection. The connection's current state is closed.");
            }

            var text = this.CommandType == CommandType.TableDirect ? "SELECT * FROM [" + this.CommandText + "]" : this.CommandText;
            var statements = SqlCeDialect.Rewrite(text);
            var inner = this.Connection.InnerConnection;
            changed = -1;
            try
            {
                for (var i = 0; i < statements.Count; i++)
                {
                    var statement = statements[i];
                    if (statement.SchemaChange != null)
                    {
                        statement.SchemaChange(this.Connection);
                        continue;
                    }

                    if (statement.InformationSchemaViews.Count > 0)
                    {
                        SqlCeSchema.FillInformationSchema(inner, statement.InformationSchemaViews);
                    }

                    var values = statement.Parameters.Select(name => new { Name = name, Index = this.parameters.IndexOf(name) }).ToList();
                    var missing = values.FirstOrDefault(v => v.Index < 0);
                    if (missing != null)
                    {
                        throw new SqlCeException("A parameter is missing. [ Parameter ordinal = " + (values.IndexOf(missing) + 1) + ", Parameter name = " + missing.Name + " ]", 25900);
                    }

                    var command = new SQLiteCommand(statement.Text, inner);
                    foreach (var value in values)
                    {
                        command.Parameters.AddWithValue(value.Name, ((SqlCeParameter)this.parameters[value.Index]).BoundValue());
                    }

                    if (i == statements.Count - 1)
                    {
                        SQLiteDataReader reader;
                        try
                        {
                            reader = command.ExecuteReader(behavior & ~(CommandBehavior.CloseConnection | CommandBehavior.SequentialAccess));
                        }
                        catch
                        {
                            command.Dispose();
                            throw;
                        }

                        if (statement.ChangesRows)
                        {
                            changed = Math.Max(changed, 0) + reader.RecordsAffected;
                        }

                        if (statement.ChangesSchema)
                        {
                            SqlCeSchema.Changed();
                        }

                        return new SqlCeDataReader(this.Connection, command, reader, this.ResultTypes, behavior);
                    }

                    using (command)
                    {
                        var count = command.ExecuteNonQuery();
                        changed = statement.ChangesRows ? Math.Max(changed, 0) + count : changed;
                    }

                    if (statement.ChangesSchema)
                    {
                        SqlCeSchema.Changed();
                    }
                }
            }
            catch (SQLiteException exception)
            {
                throw new SqlCeException(exception);
            }

            return null;
        }

        private SqlCeDataReader Empty(CommandBehavior behavior)
        {
            var command = new SQLiteCommand("SELECT NULL WHERE 0", this.Connection.InnerConnection);
            return new SqlCeDataReader(this.Connection, command, command.ExecuteReader(), null, behavior);
        }

        #endregion
    }
}
