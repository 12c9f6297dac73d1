/*
 * Provides SQL Server data access through a single shared instance: it opens a connection and
 * begins a transaction at a settable isolation level, then commits, rolls back and closes it. It
 * also creates SqlCommand and SqlParameter objects, builds ADO.NET connection strings from
 * registry values, builds Entity Framework connection strings, and checks whether an index exists.
 * The expected sequence is to set ConnectionString, call GetOpenTransaction, create commands with
 * GetDbCommand(text, transaction), then CommitTransaction or RollbackTransaction, and finally
 * CloseConnection. SqlExceptions are wrapped through ExceptionFactory into ConnectionException or
 * ExecutionException, while other exceptions are logged and rethrown unchanged. Before any
 * connection string is logged, HidePassword masks its password.
 */
namespace QuareVel.DatabaseManagement.SQLServer
{
    #region Using Directives

    using System;
    using System.Data;
    using System.Data.Common;
    using System.Data.Entity.Core.EntityClient;
    using System.Data.SqlClient;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Globalization;
    using System.IO;
    using System.Text;

    using Microsoft.Win32;

    using QuareVel.DataPersistence;
    using QuareVel.Exception;
    using QuareVel.Logging;
    using QuareVel.Plugin;
    using QuareVel.RegistryManagement;
    using QuareVel.Singleton;

    #endregion

    /// <summary>
    /// Implements both the database provider and the plugin contracts. The constructor is private,
    /// so code outside the class reaches the object only through Instance.
    /// </summary>
    public sealed class DatabaseProvider : IDatabaseProvider, IPlugin
    {
        #region Constructors and Destructors

        /// <summary>
        /// ReadCommitted is the starting isolation level. GetOpenTransaction reads IsolationLevel
        /// each time it is called, so a later change affects only transactions opened after it.
        /// </summary>
        private DatabaseProvider()
        {
            this.IsolationLevel = IsolationLevel.ReadCommitted;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Delegates to the generic Singleton holder, so all callers share one object and therefore
        /// one ConnectionString, ServerVersion and IsolationLevel.
        /// </summary>
        public static DatabaseProvider Instance
        {
            get
            {
                return Singleton<DatabaseProvider>.Instance;
            }
        }

        public string Name
        {
            get
            {
                return Properties.Resources.DatabaseProvider_SqlServerPluginName;
            }
        }

        public string Description
        {
            get
            {
                return Properties.Resources.DatabaseProvider_SqlServerPluginDescription;
            }
        }

        /// <summary>
        /// Builds the Guid from the same literal on every call, so the fingerprint compares equal
        /// across calls and instances.
        /// </summary>
        public Guid Fingerprint
        {
            get
            {
                return new Guid("18DE9D17-450E-4b07-85C0-C9112EB7F345");
            }
        }

        public IsolationLevel IsolationLevel { get; set; }

        /// <summary>
        /// GetOpenTransaction reads this value for every new connection. Nothing is validated when
        /// it is set, so a bad value only shows up when a connection is opened.
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// When this is non-empty, the string overload of GetEntityFrameworkConnectionString
        /// appends an underscore and this value to the ssdl and msl resource names.
        /// </summary>
        public string ServerVersion { get; set; }

        public int LoadPriority { get; set; }

        /// <summary>
        /// Both accessors throw NotSupportedException, so any read or write of Context fails at
        /// runtime.
        /// </summary>
        public UnitOfWork Context
        {
            get
            {
                throw new NotSupportedException();
            }

            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///   connects to a database and grants access on success
        /// </summary>
        /// <remarks>
        /// Opens a database connection and returns an overall transaction
        /// </remarks>
        public DbTransaction GetOpenTransaction()
        {
            // These are declared outside the try so the catch blocks can close a connection that
            // was created and opened but then failed at a later step, such as BeginTransaction.
            SqlConnection connection = null;
            SqlTransaction transaction = null;

            Contract.Assume(!String.IsNullOrEmpty(ConnectionString));

            try
            {
                // The password is masked before the string is written to the debug log.
                Logger.Debug(String.Format("Getting open connection from {0}", HidePassword(ConnectionString)));

                connection = new SqlConnection(ConnectionString);
                connection.Open();

                // On success the connection is left open and is reachable only through the
                // returned transaction, so the caller must close it later with CloseConnection.
                transaction = connection.BeginTransaction(this.IsolationLevel);
            }
            catch (SqlException exception)
            {
                // For a SqlException, any opened connection is closed first. The error is then
                // rethrown as a ConnectionException whose message contains the masked connection
                // string and the application base directory, with the original error as the inner
                // exception.
                Logger.Debug(exception, String.Format("Failure while getting open connection from {0}", HidePassword(ConnectionString)));

                if (connection != null)
                {
                    this.CloseConnection(connection);
                }

                throw ExceptionFactory.Instance.CreateException<ConnectionException>(
                    String.Format(CultureInfo.InvariantCulture, Properties.Resources.CantConnectToDatabase, HidePassword(ConnectionString), AppDomain.CurrentDomain.BaseDirectory), exception);
            }
            catch (Exception exception)
            {
                // Any other failure, such as a malformed connection string rejected by the
                // SqlConnection constructor, is logged and rethrown with throw; so its type and
                // stack trace are kept.
                Logger.Error(exception, Properties.Resources.CantConnectToDatabase, HidePassword(ConnectionString), AppDomain.CurrentDomain.BaseDirectory);

                if (connection != null)
                {
                    this.CloseConnection(connection);
                }

                throw;
            }

            return transaction;
        }

        /// <summary>
        ///   Commits a transaction of choice
        /// </summary>
        /// <param name="transactionToCommit">transaction to be committed</param>
        public void CommitTransaction(DbTransaction transactionToCommit)
        {
            // A null transaction only logs a warning and returns, so callers get no exception for
            // it.
            if (transactionToCommit == null)
            {
                Logger.Warning("transaction to commit is null");

                return;
            }

            try
            {
                // Committing does not close the connection, so CloseConnection is still needed
                // afterwards.
                transactionToCommit.Commit();
            }
            catch (SqlException exception)
            {
                // A SqlException is wrapped in an ExecutionException without being logged here.
                // Other exceptions go to the next handler, which logs them and rethrows them
                // unchanged.
                throw ExceptionFactory.Instance.CreateException<ExecutionException>(Properties.Resources.UnableToCommitTransaction, exception);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, Properties.Resources.UnableToCommitTransaction);

                throw;
            }
        }

        /// <summary>
        ///   rolls back a transaction of choice
        /// </summary>
        /// <param name="transactionToRollback">
        /// transaction to be rolled back
        /// </param>
        public void RollbackTransaction(DbTransaction transactionToRollback)
        {
            // As with commit, a null transaction logs a warning and returns without throwing.
            if (transactionToRollback == null)
            {
                Logger.Warning("transaction to rollback is null");

                return;
            }

            try
            {
                transactionToRollback.Rollback();
            }
            catch (SqlException exception)
            {
                // SQL errors during rollback are wrapped in an ExecutionException, while other
                // errors are logged and rethrown as they are.
                throw ExceptionFactory.Instance.CreateException<ExecutionException>(Properties.Resources.UnableToRollTransactionBack, exception);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, Properties.Resources.UnableToRollTransactionBack);

                throw;
            }
        }

        /// <summary>
        ///   closes the connection of a transaction
        /// </summary>
        /// <param name="transactionToClose">
        /// transaction whose connection is to be closed
        /// </param>
        public void CloseConnection(DbTransaction transactionToClose)
        {
            if (transactionToClose == null)
            {
                Logger.Warning("transaction to close is null");

                return;
            }

            // Passes the transaction's Connection property to the overload below. If that property
            // is null, the overload logs a warning and returns.
            CloseConnection(transactionToClose.Connection);
        }

        /// <summary>
        ///   Closes the connection
        /// </summary>
        /// <param name="connectionToClose">
        /// Connection to be closed
        /// </param>
        public void CloseConnection(DbConnection connectionToClose)
        {
            if (connectionToClose == null)
            {
                Logger.Warning("connection to close is null");

                return;
            }

            try
            {
                // Close is only called when the connection is not already Closed, so a repeated
                // call on the same connection makes no further Close call.
                if (connectionToClose.State != ConnectionState.Closed)
                {
                    connectionToClose.Close();
                }
            }
            catch (SqlException exception)
            {
                // A SqlException raised while closing is wrapped in an ExecutionException and
                // thrown to the caller.
                throw ExceptionFactory.Instance.CreateException<ExecutionException>(Properties.Resources.UnableToCloseConnection, exception);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, Properties.Resources.UnableToCloseConnection);

                throw;
            }
        }

        /// <summary>
        ///   Test if the connection to the database is valid
        /// </summary>
        public void TestConnection()
        {
            // Success means the connection opened and a transaction began. Failures reach the
            // caller as a ConnectionException or as the original exception. The transaction is
            // never committed; closing its connection in the finally block discards it, because
            // SqlConnection.Close rolls back pending work.
            DbTransaction transaction = null;

            try
            {
                transaction = this.GetOpenTransaction();
            }
            finally
            {
                if (transaction != null)
                {
                    this.CloseConnection(transaction);
                }
            }
        }

        /// <summary>
        /// Returns a bare SqlCommand with no text, connection or transaction, which the caller must
        /// set before executing it.
        /// </summary>
        public DbCommand GetDbCommand()
        {
            return new SqlCommand();
        }
        
        /// <summary>
        ///   Constructs the database command text and assigns transaction to it
        /// </summary>
        /// <param name="queryText">sql/stored procedure as text</param>
        /// <param name="transactionToUse">the transaction to use</param>
        /// <returns>
        /// returns back a DBCommand object
        /// </returns>
        public DbCommand GetDbCommand(string queryText, DbTransaction transactionToUse)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(queryText));
            Contract.Requires<ArgumentNullException>(transactionToUse != null);

            Contract.Assume(!String.IsNullOrEmpty(queryText));
            Contract.Assume(transactionToUse != null);
            
            DbCommand dbCommand = null;

            // Only a SqlTransaction produces a command, and that command is bound to both the
            // transaction's connection and the transaction. Any other DbTransaction type makes the
            // method return null.
            var sqlTransaction = transactionToUse as SqlTransaction;
            if (sqlTransaction != null)
            {
                dbCommand = new SqlCommand(queryText, sqlTransaction.Connection, sqlTransaction);
            }

            return dbCommand;
        }

        /// <summary>
        ///   Get the command text for the query
        /// </summary>
        /// <param name="queryText">Query text</param>
        /// <param name="connectionToUse">Database connection object</param>
        /// <returns>
        /// returns back a DBCommand object
        /// </returns>
        public DbCommand GetDbCommand(string queryText, DbConnection connectionToUse)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(queryText));
            Contract.Requires<ArgumentNullException>(connectionToUse != null);

            Contract.Assume(!String.IsNullOrEmpty(queryText));
            Contract.Assume(connectionToUse != null);

            DbCommand dbCommand = null;

            // A non-SqlConnection argument yields null. The command created here has no
            // transaction attached.
            var sqlConnection = connectionToUse as SqlConnection;
            if (sqlConnection != null)
            {
                dbCommand = new SqlCommand(queryText, sqlConnection);
            }

            return dbCommand; 
        }

        /// <summary>
        /// The get database parameter.
        /// </summary>
        /// <param name="parameterName">
        /// The parameter name.
        /// </param>
        /// <param name="parameterType">
        /// The parameter type.
        /// </param>
        /// <param name="parameterValue">
        /// The parameter value.
        /// </param>
        /// <returns>
        /// The <see cref="IDataParameter"/>.
        /// </returns>
        public DbParameter GetDbParameter(string parameterName, DbType parameterType, object parameterValue)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(parameterName));

            Contract.Assume(!String.IsNullOrEmpty(parameterName));
            Contract.Assume(Enum.IsDefined(typeof(DbType), parameterType));

            // Setting DbType fixes the parameter type instead of letting SqlParameter infer it
            // from the value. The value is stored as given, so a database NULL has to be passed as
            // DBNull.Value.
            DbParameter parameter = new SqlParameter
            {
                ParameterName = parameterName,
                DbType = parameterType,
                Value = parameterValue
            };

            return parameter;
        }

        /// <summary>
        /// The get database parameter.
        /// </summary>
        /// <param name="parameterName">
        /// The parameter name.
        /// </param>
        /// <param name="parameterValue">
        /// The parameter value.
        /// </param>
        /// <returns>
        /// The <see cref="IDataParameter"/>.
        /// </returns>
        public DbParameter GetDbParameter(string parameterName, object parameterValue)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(parameterName));

            Contract.Assume(!String.IsNullOrEmpty(parameterName));

            // No DbType is set here, so SqlParameter infers the database type from the runtime
            // type of parameterValue.
            DbParameter parameter = new SqlParameter
            {
                ParameterName = parameterName,
                Value = parameterValue
            };

            return parameter;
        }

        /// <summary>
        /// Gets the relevant connection string for entity framework model usage
        /// </summary>
        /// <param name="entityModel">
        /// Entity model name of choice.
        ///   The folder is for example <c>OurAssembly.CommonReporting.ReportEntity.MedicalReporting</c>
        ///   but the correct value for <paramref name="entityModel"/> should be <c>MedicalReporting</c>
        /// </param>
        /// <param name="server">
        /// The server.
        /// </param>
        /// <returns>
        /// relevant connection string
        /// </returns>
       public string GetEntityFrameworkConnectionString(string entityModel, string server = null)
        {

            Contract.Assume(entityModel != null);
            Contract.Assume(!string.IsNullOrEmpty(this.ConnectionString));

            string metaData;

            if (string.IsNullOrEmpty(this.ServerVersion))
            {
                metaData = string.Format("res://*/{0}.csdl|res://*/{0}.ssdl|res://*/{0}.msl", entityModel);
            }
            else
            {
                string resourceNamePart = string.Format("{0}_{1}", entityModel, this.ServerVersion);
                metaData = string.Format("res://*/{0}.csdl|res://*/{1}.ssdl|res://*/{1}.msl", entityModel, resourceNamePart);
            }

            // The provider connection string is taken from
            // DatabaseProviderFactory.Instance.ConnectionString, not from this instance's
            // ConnectionString that the assumption above refers to.
            var entityConnection = new EntityConnectionStringBuilder
                {
                    Provider = "System.Data.SqlClient",
                    Metadata = metaData,
                    ProviderConnectionString = DatabaseProviderFactory.Instance.ConnectionString 
                };

           return entityConnection.ToString();
        }

        public bool DoesTableIndexExist(string tableName, string indexName)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(tableName));
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(indexName));

            bool result = false;

            // This also returns false, without running a query, when either name is only
            // whitespace, which the contract checks above do not cover.
            if (!string.IsNullOrWhiteSpace(tableName) && !string.IsNullOrWhiteSpace(indexName))
            {
                try
                {
                    using (var dataContext = new DBScope())
                    {
                        using (var command = dataContext.CreateDbCommand())
                        {
                            var queryBuilder = new StringBuilder();
                            int indexCount = 0;

                            queryBuilder.Append("SELECT COUNT(*) from sys.indexes");
                            // OBJECT_ID resolves the table name on the server, and an unknown
                            // table gives NULL, so the count is 0 and the result is false. Both
                            // names are passed as parameters rather than joined into the SQL text.
                            queryBuilder.Append(" WHERE object_id = OBJECT_ID(@TableName)");
                            queryBuilder.Append(" AND name = @IndexName");

                            dataContext.AddDbParameter(command, "@TableName", tableName);
                            dataContext.AddDbParameter(command, "@IndexName", indexName);

                            command.CommandText = queryBuilder.ToString();

                            var count = command.ExecuteScalar();
                            // SQL Server returns COUNT(*) as int, so ExecuteScalar yields a boxed
                            // int. Any other result type leaves indexCount at 0, which reports
                            // that the index does not exist.
                            if (count is int)
                            {
                                indexCount = (int)count;
                            }

                            if (indexCount > 0)
                            {
                                result = true;
                            }

                            // Complete is called only after the query succeeds; an exception skips
                            // it and goes to the handler below.
                            dataContext.Complete();

                            Logger.Info("Existence check of index {0} for table {1}. Result: {2}",
                                indexName,
                                tableName,
                                result ? "Exists" : "Doesn't exist.");
                        }
                    }
                }
                catch (Exception exception)
                {
                    // The error is logged with the index and table names, then rethrown unchanged.
                    Logger.Error(exception, "Failure while checking index {0} existence in table {1}", indexName, tableName);

                    throw;
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the database connection string from a registry path and creates a ready to use SQL server connection string.
        /// </summary>
        /// <param name="registryPath">Registry path where the database connection settings are located</param>
        /// <returns>Ready to use SQL Server connection string</returns>
        /// <remarks>The response is also logged.</remarks>
        [SuppressMessage("Microsoft.Maintainability", "CA1502", Justification = "Readability is acceptable - wrap")]
        public string GetConnectionStringFromRegistry(string registryPath)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(registryPath));

            string databaseLocation;
            string databaseName;
            string databaseUser;
            string databasePassword;
            string additionalParameter;
            string security;

            try
            {
                Logger.Debug(string.Format("Loading database connection settings from {0}", registryPath));

                // All six values are read from HKEY_LOCAL_MACHINE under registryPath using the
                // default registry view.
                databaseLocation = RegistryHelper.GetLocalMachineRegistryKeyValue(registryPath, "DatabaseLocation", RegistryView.Default);
                databaseName = RegistryHelper.GetLocalMachineRegistryKeyValue(registryPath, "DatabaseName", RegistryView.Default);
                databaseUser = RegistryHelper.GetLocalMachineRegistryKeyValue(registryPath, "DatabaseUser", RegistryView.Default);
                databasePassword = RegistryHelper.GetLocalMachineRegistryKeyValue(registryPath, "DatabasePassword", RegistryView.Default);
                additionalParameter = RegistryHelper.GetLocalMachineRegistryKeyValue(registryPath, "DatabaseAdditionalParameter", RegistryView.Default);
                security = RegistryHelper.GetLocalMachineRegistryKeyValue(registryPath, "DatabaseSecurity", RegistryView.Default);

                var stringBuilder = new StringBuilder();

                stringBuilder.AppendFormat("Data Source={0};", databaseLocation);
                stringBuilder.AppendFormat("Initial Catalog={0};", databaseName);

                // A security value of exactly "0" selects integrated security, and any other
                // value, including empty, writes User Id and Password instead. For example,
                // location "srv", name "db", security "0" and an empty additional parameter give
                // "Data Source=srv;Initial Catalog=db;Integrated Security=true;".
                if (!String.IsNullOrEmpty(security))
                {
                    if (String.CompareOrdinal(security, "0") == 0)
                    {
                        stringBuilder.AppendFormat("Integrated Security=true;");
                    }
                    else
                    {
                        stringBuilder.AppendFormat("User Id={0};", databaseUser);
                        stringBuilder.AppendFormat("Password={0};", databasePassword);
                    }
                }
                else
                {
                    stringBuilder.AppendFormat("User Id={0};", databaseUser);
                    stringBuilder.AppendFormat("Password={0};", databasePassword);
                }

                // The additional parameter is appended exactly as stored with no separator added,
                // so it must already have the Key=Value; form. A null value adds nothing.
                stringBuilder.AppendFormat("{0}", additionalParameter);

                string rawResult = stringBuilder.ToString();

                // Only the logged copy is masked; the returned string still contains the
                // plain-text password.
                Logger.Debug(String.Format("Created database connection string {0}", HidePassword(rawResult)));

                return rawResult;
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "Failure while creating connection string from registry path {0}", registryPath);

                throw;
            }
        }

        /// <summary>
        /// Gets the relevant connection string for entity framework model usage
        /// </summary>
        /// <param name="entityModelInformation">
        /// Provides information for EntityFramework models in which resource bundle the needed schemas are stored.
        /// </param>
        /// <returns>
        /// relevant connection string
        /// </returns>
        public string GetEntityFrameworkConnectionString(EntityModelInformation entityModelInformation)
        {
            Contract.Requires<ArgumentNullException>(entityModelInformation != null, "entityModelInformation");
            Contract.Assume(!string.IsNullOrEmpty(this.ConnectionString));

            string useAssemblyName;

            // Hint: if no assemblyname is stated the default will be the running assembly
            // Hint: this can break if the entity idl are contained in a different assembly!
            // Hint: A warning can be triggered since the importance of the schema files itself! 
            if (string.IsNullOrEmpty(entityModelInformation.AssemblyName))
            {
                // "*" tells Entity Framework to search loaded assemblies for the metadata
                // resources.
                useAssemblyName = "*";
            }
            else
            {
                useAssemblyName = entityModelInformation.AssemblyName;
            }

            var convertedMetadataCsdl = string.Format("res://{0}/{1}.csdl", useAssemblyName, entityModelInformation.RelativeModelName);
            var convertedMetadataSsdl = string.Format("res://{0}/{1}_2008.ssdl", useAssemblyName, entityModelInformation.AbsoluteModelName);
            var convertedMetadataMsl = string.Format("res://{0}/{1}_2008.msl", useAssemblyName, entityModelInformation.AbsoluteModelName);

            var providedMetaData = string.Format("{0}|{1}|{2}", convertedMetadataCsdl, convertedMetadataSsdl, convertedMetadataMsl);

            Logger.Debug("Providing meta data: {0}", providedMetaData);

            var entityConnection = new EntityConnectionStringBuilder
            {
                // Attention: This keyword would be also needed for EntityFramework - if using app/web.config instead of program.cs
                Provider = "System.Data.SqlClient",
                Metadata = providedMetaData,
                ProviderConnectionString = DatabaseProviderFactory.Instance.ConnectionString
            };

            var providedConnectionString = entityConnection.ToString();

            // The full string contains the nested provider connection string, so it is masked
            // before being logged.
            Logger.Debug("Providing connection string: {0}", HidePassword(providedConnectionString));

            return providedConnectionString;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Replaces the password of a connection string so it can be logged.
        /// </summary>
        /// <param name="connectionString">Connection string to be logged</param>
        /// <returns>Connection string without password</returns>
        private static string HidePassword(string connectionString)
        {
            // Null or empty input is returned unchanged.
            if (string.IsNullOrEmpty(connectionString))
            {
                return connectionString;
            }

            try
            {
                // DbConnectionStringBuilder parses the key/value pairs and matches keys
                // case-insensitively, so "password" and "PWD" are also masked.
                var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };

                foreach (var key in new[] { "Password", "Pwd" })
                {
                    if (builder.ContainsKey(key))
                    {
                        builder[key] = "*****";
                    }
                }

                // An Entity Framework connection string nests the SQL string under this key, so
                // the method calls itself on that value to mask a password stored inside it.
                if (builder.ContainsKey("provider connection string"))
                {
                    builder["provider connection string"] = HidePassword(Convert.ToString(builder["provider connection string"], CultureInfo.InvariantCulture));
                }

                return builder.ToString();
            }
            catch (ArgumentException)
            {
                return "*****";
            }
        }

        #endregion

        #region Static Fields

        /// <summary>
        /// This one static logger is shared by every method of the class.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.Core);

        #endregion
    }
}
