namespace QuareVel.DatabaseManagement.SQLServer
{
    #region Using

    using System;
    using System.Data;
    using System.Data.Common;
    using System.Data.Entity.Core.EntityClient;
    using System.Data.SqlServerCe;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Globalization;
    using System.IO;
    using System.Text;

    using QuareVel.DataPersistence;
    using QuareVel.Exception;
    using QuareVel.Logging;
    using QuareVel.Plugin;
    using QuareVel.RegistryManagement;
    using QuareVel.Singleton;
    using QuareVel.SystemConfiguration;

    using Microsoft.Win32;

    #endregion

    /// <summary>
    /// The class manages the connection with SQL Server database.
    /// </summary>
    public sealed class DatabaseProviderCe : IDatabaseProvider, IPlugin
    {
        #region Private Fields

        /// <summary>
        /// Backing field for ConnectionString; assign through the property so backup registration
        /// follows every change.
        /// </summary>
        private string _connectionString;

        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the instance of the DatabaseProviderCE.
        /// </summary>
        public static DatabaseProviderCe Instance
        {
            get
            {
                return Singleton<DatabaseProviderCe>.Instance;
            }
        }

        /// <summary>
        /// Gets or sets the transaction isolation level.
        /// </summary>
        public IsolationLevel IsolationLevel
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the connection string to the database.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return _connectionString;
            }

            // Setting this also changes backup state: a non-empty value registers its data source
            // file for backup, while null or empty clears the whole backup configuration.
            set
            {
                _connectionString = value;

                if (!string.IsNullOrEmpty(_connectionString))
                {
                    this.SetupBackup();
                }
                else
                {
                    this.ResetBackup();
                }
            }
        }

        /// <summary>
        /// Gets or sets the current database server version.
        /// </summary>
        public string ServerVersion { get; set; }

        #endregion

        #region Private Constructor

        private DatabaseProviderCe()
        {
            // Default isolation for new transactions; GetOpenTransaction begins them with it.
            IsolationLevel = IsolationLevel.ReadCommitted;

            // switch the default value set by the data layer (true)
            System.AppDomain.CurrentDomain.SetData("SQLServerCompactEditionUnderWebHosting", true);
        }

        #endregion

        #region Plugin Metadata

        public string Name
        {
            get
            {
                return QuareVel.DatabaseManagement.SQLServer.Properties.Resources.DatabaseProvider_SqlCompactPluginName;
            }
        }

        public string Description
        {
            get
            {
                return QuareVel.DatabaseManagement.SQLServer.Properties.Resources.DatabaseProvider_SqlCompactPluginDescription;
            }
        }

        public Guid Fingerprint
        {
            get
            {
                // Fixed identity of this plugin; changing it makes the plugin look like a
                // different one to anything that matches on the fingerprint.
                return new Guid("6F7B317F-0B9D-4aba-BDA6-139EFADE18AB");
            }
        }

        #endregion

        #region Plugin Operational Members

        public UnitOfWork Context
        {
            get
            {
                // This provider has no unit of work, so both accessors throw NotSupportedException
                // rather than returning null.
                throw new NotSupportedException();
            }

            set
            {
                throw new NotSupportedException();
            }
        }

        public int LoadPriority { get; set; }

        #endregion

        #region Public Methods
        
        /// <summary>
        /// Gets the open transaction to database.
        /// </summary>
        /// <returns>Returns the open transaction to the database.</returns>
        [ContractVerification(false)]
        public DbTransaction GetOpenTransaction()
        {
            // Callers must have set ConnectionString first; an empty one fails at connection
            // creation.
            Contract.Assume(!String.IsNullOrEmpty(this.ConnectionString));

            SqlCeConnection connection = null;
            SqlCeTransaction transaction = null;

            // On success the caller owns both the open connection and the transaction and must
            // close them, for example with CloseConnection(transaction).
            try
            {
                connection = new SqlCeConnection(this.ConnectionString);
                connection.Open();

                transaction = connection.BeginTransaction(this.IsolationLevel);
            }
            catch (SqlCeException exception)
            {
                // The connection may already be open when BeginTransaction fails, so it is closed
                // here before rethrowing to avoid leaking it.
                if (connection != null)
                {
                    CloseConnection(connection);
                }

                // SQL CE failures become a ConnectionException whose message carries the masked
                // connection string and the application base directory, so the password never
                // reaches the message.
                throw ExceptionFactory.Instance.CreateException<ConnectionException>(
                    String.Format(CultureInfo.InvariantCulture, QuareVel.DatabaseManagement.SQLServer.Properties.Resources.CantConnectToDatabase, MaskPassword(this.ConnectionString), System.AppDomain.CurrentDomain.BaseDirectory),
                    exception);
            }
            catch (System.Exception exception)
            {
                // Other exceptions are logged, again with the password masked, and rethrown
                // unchanged.
                Logger.Error(exception, QuareVel.DatabaseManagement.SQLServer.Properties.Resources.CantConnectToDatabase, MaskPassword(this.ConnectionString), System.AppDomain.CurrentDomain.BaseDirectory);

                if (connection != null)
                {
                    CloseConnection(connection);
                }
                
                throw;
            }

            return transaction;
        }

        /// <summary>
        /// Commits the open transaction and transmits data to database.
        /// </summary>
        /// <param name="transactionToCommit">Database transaction to change.</param>
        public void CommitTransaction(DbTransaction transactionToCommit)
        {
            // A null transaction is tolerated with a warning so cleanup paths can call this
            // unconditionally.
            if (transactionToCommit == null)
            {
                DatabaseProviderCe.Logger.Warning("transaction to commit is null");
                return;
            }
            try
            {
                transactionToCommit.Commit();
            }
            catch (SqlCeException exception)
            {
                // SQL CE errors are wrapped in ExecutionException; other exceptions are logged and
                // rethrown as they are.
                throw ExceptionFactory.Instance.CreateException<ExecutionException>(QuareVel.DatabaseManagement.SQLServer.Properties.Resources.UnableToCommitTransaction, exception);
            }
            catch (System.Exception exception)
            {
                DatabaseProviderCe.Logger.Error(exception, QuareVel.DatabaseManagement.SQLServer.Properties.Resources.UnableToCommitTransaction);
                throw;
            }
        }

        /// <summary>
        /// Rolls back the open transaction.
        /// </summary>
        /// <param name="transactionToRollback">Database transaction to change.</param>
        public void RollbackTransaction(DbTransaction transactionToRollback)
        {
            // Same null handling and exception mapping as CommitTransaction.
            if (transactionToRollback == null)
            {
                DatabaseProviderCe.Logger.Warning("transaction to rollback is null");
                return;
            }
            try
            {
                transactionToRollback.Rollback();
            }
            catch (SqlCeException exception)
            {
                throw ExceptionFactory.Instance.CreateException<ExecutionException>(QuareVel.DatabaseManagement.SQLServer.Properties.Resources.UnableToRollTransactionBack, exception);
            }
            catch (System.Exception exception)
            {
                DatabaseProviderCe.Logger.Error(exception, QuareVel.DatabaseManagement.SQLServer.Properties.Resources.UnableToRollTransactionBack);
                throw;
            }
        }

        /// <summary>
        /// Closes the connection to database for the specified open transaction.
        /// </summary>
        /// <param name="transactionToClose">The open transaction to close.</param>
        public void CloseConnection(DbTransaction transactionToClose)
        {
            // Closing goes through the transaction's connection, because this is how a caller of
            // GetOpenTransaction releases the connection it was handed.
            if (transactionToClose == null)
            {
                DatabaseProviderCe.Logger.Warning("transaction to close is null");
                return;
            }
            CloseConnection(transactionToClose.Connection);
        }

        /// <summary>
        /// Closes the connection to database for the specified open connection.
        /// </summary>
        /// <param name="connectionToClose">The open connection to close.</param>
        public void CloseConnection(DbConnection connectionToClose)
        {
            if (connectionToClose == null)
            {
                DatabaseProviderCe.Logger.Warning("connection to close is null");
                return;
            }
            try
            {
                // Closing an already closed connection is skipped, so calling this twice is
                // harmless.
                if (connectionToClose.State != ConnectionState.Closed)
                {
                    connectionToClose.Close();
                }
            }
            catch (SqlCeException exception)
            {
                throw ExceptionFactory.Instance.CreateException<ExecutionException>(QuareVel.DatabaseManagement.SQLServer.Properties.Resources.UnableToCloseConnection, exception);
            }
            catch (System.Exception exception)
            {
                DatabaseProviderCe.Logger.Error(exception, QuareVel.DatabaseManagement.SQLServer.Properties.Resources.UnableToCloseConnection);
                throw;
            }
        }

        /// <summary>
        /// Tests the connection to the database by attempting to open a database connection.
        /// </summary>
        [ContractVerification(false)]
        public void TestConnection()
        {
            // Opens and immediately releases a transaction; connection errors propagate from
            // GetOpenTransaction and nothing is returned on success.
            DbTransaction transaction = null;

            try
            {
                transaction = GetOpenTransaction();
            }
            finally
            {
                // Only non-null after a successful open; a failed open has already closed its own
                // connection.
                if (transaction != null)
                {
                    CloseConnection(transaction);
                }
            }
        }

        #endregion

        #region Public Methods - Helper
        /// <summary>
        /// Creates a new instance of a <see cref="DbCommand"/> object.
        /// </summary>
        /// <returns>Returns a new database command instance</returns>
        public DbCommand GetDbCommand()
        {
            Contract.Ensures(Contract.Result<DbCommand>() != null);

            return new SqlCeCommand();
        }

        /// <summary>
        /// Creates a new instance of a <see cref="DbCommand"/> object.
        /// </summary>
        /// <param name="queryText">The query to be executed.</param>
        /// <param name="transactionToUse">The transaction to use for the command.</param>
        /// <returns>Returns a new database command instance</returns>
        [ContractVerification(false)]
        public DbCommand GetDbCommand(
            string queryText, 
            DbTransaction transactionToUse)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(queryText));
            Contract.Requires<ArgumentNullException>(transactionToUse != null);
            Contract.Ensures(Contract.Result<DbCommand>() != null);

            Contract.Assume(!String.IsNullOrEmpty(queryText));
            Contract.Assume(transactionToUse != null);

            DbCommand command = null;

            // Only SqlCeTransaction is handled; any other DbTransaction type yields null despite
            // the ensures clause.
            var sqlCeTransaction = transactionToUse as SqlCeTransaction;
            if (sqlCeTransaction != null)
            {
                // cast down to sqlCeTransaction
                command = new SqlCeCommand(queryText, (SqlCeConnection)sqlCeTransaction.Connection, sqlCeTransaction);
            }

            return command;
        }

        /// <summary>
        /// Creates a new instance of a <see cref="DbCommand"/> object.
        /// </summary>
        /// <param name="queryText">The query to be executed.</param>
        /// <param name="connectionToUse">The connection to use for the command.</param>
        /// <returns>Returns a new database command instance</returns>
        [ContractVerification(false)]
        public DbCommand GetDbCommand(
            string queryText,
            DbConnection connectionToUse)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(queryText));
            Contract.Requires<ArgumentNullException>(connectionToUse != null);
            Contract.Ensures(Contract.Result<DbCommand>() != null);

            Contract.Assume(!String.IsNullOrEmpty(queryText));
            Contract.Assume(connectionToUse != null);

            DbCommand command = null;

            // Non-SQL-CE connections yield null despite the ensures clause.
            var sqlCeConnection = connectionToUse as SqlCeConnection;
            if (sqlCeConnection != null)
            {
                // cast down to SqlCeConnection
                command = new SqlCeCommand(queryText, sqlCeConnection);
            }

            return command;
        }

        /// <summary>
        /// Returns a new instance of a <see cref="DbParameter"/> object.
        /// </summary>
        /// <param name="parameterName">The parameter name.</param>
        /// <param name="parameterType">The DbType of the parameter.</param>
        /// <param name="parameterValue">The parameter value.</param>
        /// <returns>The newly created parameter object</returns>
        public DbParameter GetDbParameter(string parameterName, DbType parameterType, object parameterValue)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(parameterName));
            Contract.Ensures(Contract.Result<DbParameter>() != null);

            Contract.Assume(!String.IsNullOrEmpty(parameterName));
            // Checked only as an assumption, so an undefined DbType value is not rejected at run
            // time.
            Contract.Assume(Enum.IsDefined(typeof(DbType), parameterType));

            DbParameter parameter = new SqlCeParameter
                                        {
                                            ParameterName = parameterName,
                                            DbType = parameterType,
                                            Value = parameterValue
                                        };

            return parameter;
        }

        /// <summary>
        /// Returns a new instance of a <see cref="DbParameter"/> object.
        /// </summary>
        /// <param name="parameterName">The parameter name.</param>
        /// <param name="parameterValue">The parameter value.</param>
        /// <returns>The newly created parameter object</returns>
        public DbParameter GetDbParameter(string parameterName, object parameterValue)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(parameterName));
            Contract.Ensures(Contract.Result<DbParameter>() != null);

            Contract.Assume(!String.IsNullOrEmpty(parameterName));

            // Without an explicit DbType the parameter type is inferred from the value.
            DbParameter parameter = new SqlCeParameter
                                        {
                                            ParameterName = parameterName,
                                            Value = parameterValue
                                        };

            return parameter;
        }

        /// <summary>
        /// Does a index by name exist on a certain table.
        /// </summary>
        /// <param name="tableName">Name of the table</param>
        /// <param name="indexName">Name of the index</param>
        /// <returns>True, if the index exists, otherwise false.</returns>
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities", Justification = "It is the fault of the caller, if tableName or indexName are such that SQL-injection occurs.")]
        public bool DoesTableIndexExist(string tableName, string indexName)
        {
            Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(tableName));
            Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(indexName));
            
            var result = false;

            // Exit early if index or table is null/empty
            if (string.IsNullOrWhiteSpace(tableName) || string.IsNullOrWhiteSpace(indexName))
            {
                return result;
            }

            try
            {
                using (var dbContext = new DBScope())
                {
                    using (var command = dbContext.CreateDbCommand())
                    {
                        var sb = new StringBuilder();
                        var count = 0;
                        // Table and index names travel as parameters, so they are never
                        // concatenated into the SQL text.
                        sb.Append("SELECT COUNT(*) from INFORMATION_SCHEMA.INDEXES");
                        sb.Append(" WHERE Table_Name = @TableName");
                        sb.Append(" AND INDEX_Name = @IndexName");
                        
                        dbContext.AddDbParameter(command, "@TableName", tableName);
                        dbContext.AddDbParameter(command, "@IndexName", indexName);
                        command.CommandText = sb.ToString();

                        var scalar = command.ExecuteScalar();
                        
                        // Any non-int scalar, such as null or DBNull, leaves count at 0 and
                        // reports the index as missing.
                        if (scalar is int)
                        {
                            count = (int)scalar;
                        }

                        if (count > 0)
                        {
                            result = true;
                        }

                        // The read-only query still completes the scope, so disposing it does not
                        // treat the work as abandoned.
                        dbContext.Complete();

                        Logger.Info(
                            "Existence check of index {0} for table {1}. Result: {2}",
                            indexName,
                            tableName,
                            result ? "Exists" : "Doesn't exist.");
                    }
                }
            }
            catch (System.Exception exception)
            {
                Logger.Error(exception, "Failure while checking index {0} existence in table {1}", indexName, tableName);
                throw;
            }

            return result;
        }

        /// <summary>
        /// Gets the settings to database from a specified registry path.
        /// </summary>
        /// <param name="registryPath">The registry path (without "HKEY_LOCAL_MACHINE/Software").</param>
        /// <returns>The connection string to database.</returns>
        [SuppressMessage(
            "Microsoft.Globalization",
            "CA1305:SpecifyIFormatProvider",
            MessageId = "System.String.Format(System.String,System.Object[])",
            Justification = "Culture doesn't play a role in connection string generation")]
        public string GetConnectionStringFromRegistry(string registryPath)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(registryPath));
            Contract.Ensures(Contract.Result<string>() != null);

            string result;

            try
            {
                string databaseLocation = RegistryHelper.GetLocalMachineRegistryKeyValue(registryPath, "DatabaseLocation", RegistryView.Default);
                string databaseName = RegistryHelper.GetLocalMachineRegistryKeyValue(registryPath, "DatabaseName", RegistryView.Default);
                string databasePassword = RegistryHelper.GetLocalMachineRegistryKeyValue(registryPath, "DatabasePassword", RegistryView.Default);
                string databaseAdditionalParameter = RegistryHelper.GetLocalMachineRegistryKeyValue(registryPath, "DatabaseAdditionalParameter", RegistryView.Default);

                // Location and name are mandatory; an empty password or additional parameter is
                // allowed and yields an empty "Password=;" entry or nothing appended.
                if (String.IsNullOrEmpty(databaseLocation) || String.IsNullOrEmpty(databaseName))
                {
                    throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(QuareVel.Properties.Resources.Database_NoRegistrySettings);
                }
                
                var sb = new StringBuilder();

                // Example: location C:\Data and name app.sdf give "Data
                // Source=C:\Data\app.sdf;Password=secret;" followed by the additional parameter
                // text as stored.
                sb.AppendFormat("Data Source={0};", Path.Combine(databaseLocation, databaseName));
                sb.AppendFormat("Password={0};", databasePassword);
                // The additional parameter is appended verbatim, so it must already be in
                // "key=value;" form.
                sb.AppendFormat("{0}", databaseAdditionalParameter);

                result = sb.ToString();
            }
            catch (System.Exception exception)
            {
                Logger.Error(exception, "Failure while creating connection string from registry path {0}", registryPath);
                throw;
            }

            return result;
        }

        /// <summary>
        /// Gets the entity framework connection string.
        /// </summary>
        /// <param name="entityModelInformation">The entity framework model information</param>
        /// <returns>The connection string for the entity framework.</returns>
        [SuppressMessage(
            "Microsoft.Globalization",
            "CA1305:SpecifyIFormatProvider",
            MessageId = "System.String.Format(System.String,System.Object[])",
            Justification = "Culture doesn't play a role in connection string generation")]
        public string GetEntityFrameworkConnectionString(EntityModelInformation entityModelInformation)
        {
            Contract.Requires<ArgumentNullException>(entityModelInformation != null);
            Contract.Ensures(Contract.Result<string>() != null);

            // The provider string below comes from
            // DatabaseProviderFactory.Instance.ConnectionString, not this instance's
            // ConnectionString, so only that factory's value ends up in the result.
            Contract.Assume(!String.IsNullOrEmpty(this.ConnectionString));

            // check, if the AssemblyName has a value, if not assign a default value
            var assemblyName = String.IsNullOrEmpty(entityModelInformation.AssemblyName)
                                   ? "*"
                                   : entityModelInformation.AssemblyName;

            // The CSDL (Conceptual schema definition language) defines the conceptual model. This is the entity data model (EDM), the developers view of the model. 
            // It defines classes in an object oriented style, hiding the details of how database tables, stored procedures and views work.
            var csdlPath = String.Format("res://{0}/{1}.csdl", assemblyName, entityModelInformation.RelativeModelName);

            // The Store Schema Definition Language (SSDL) describes the store - that is to say, the server component of the .NET Framework Data Provider - a datastore schema expressed in a database data definition language (DDL). 
            // Since different databases and data provider have different declaration and support for data types, this schema is used by the data provider to retrieve query results.
            // Its the database tables.
            var ssdlPath = String.Format("res://{0}/{1}.ssdl", assemblyName, entityModelInformation.RelativeModelName);

            // The MSL maps the abstract storage schema and the conceptual model; there can also be other, implementation-specific mappings.
            // Its a mapping of database tables to entities.
            var mslPath = String.Format("res://{0}/{1}.msl", assemblyName, entityModelInformation.RelativeModelName);

            var modelFilePaths = String.Format("{0}|{1}|{2}", csdlPath, ssdlPath, mslPath);

            var entityConnection = new EntityConnectionStringBuilder
            {
                Provider = "System.Data.SqlServerCe.3.5",
                Metadata = modelFilePaths,
                ProviderConnectionString = DatabaseProviderFactory.Instance.ConnectionString
            };

            var result = entityConnection.ToString();

            // The full string contains the provider password, so only the masked form is logged.
            Logger.Debug("Providing connection string: {0}", MaskPassword(result));

            return result;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Determines the database file to be backed up, if data is changed inside that file
        /// </summary>
        private string SetupBackup()
        {
            string result = string.Empty;
            // Split on ';' and '=' without quoting rules, so a data source containing either
            // character is cut short.
            var connectionStringParts = ConnectionString.Split(';');

            if (connectionStringParts != null)
            {
                foreach (var connectionStringPart in connectionStringParts)
                {
                    var connectionStringSplit = connectionStringPart.Split('=');
                    if (connectionStringSplit.Length > 1)
                    {
                        // Spaces are removed first, so "Data Source" and "DataSource" both match;
                        // when it appears more than once the last one wins.
                        if (string.Compare(connectionStringSplit[0].Replace(" ", string.Empty), "DataSource", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            result = connectionStringSplit[1];
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(result))
            {
                // Only a found data source is registered; previously registered files are not
                // removed here.
                SystemConfigurationManager.Instance.AddBackupFile(result);
            }

            return result;
        }

        /// <summary>
        /// Resets the backup configuration
        /// </summary>
        private void ResetBackup()
        {
            // Clears all registered backup files, not just the one from the previous connection
            // string.
            SystemConfigurationManager.Instance.ResetBackup();
        }

        /// <summary>
        /// Hides the password values of a connection string.
        /// </summary>
        private static string MaskPassword(string connectionString)
        {
            // Null or empty is returned unchanged so log formatting never fails.
            if (string.IsNullOrEmpty(connectionString))
            {
                return connectionString;
            }

            var connectionStringParts = connectionString.Split(';');
            for (var i = 0; i < connectionStringParts.Length; i++)
            {
                var keyValue = connectionStringParts[i].Split('=');
                // Spaces are removed before matching, so "Password", "Pwd" and any key ending in
                // them, such as "Database Password", are masked.
                var key = keyValue[0].Replace(" ", string.Empty);
                if (keyValue.Length > 1 && (key.EndsWith("Password", StringComparison.OrdinalIgnoreCase) || key.EndsWith("Pwd", StringComparison.OrdinalIgnoreCase)))
                {
                    // The original key text is kept and only the value is replaced; a value
                    // containing '=' is still fully hidden because the whole part is rewritten.
                    connectionStringParts[i] = keyValue[0] + "=*****";
                }
            }

            return string.Join(";", connectionStringParts);
        }
        #endregion

        #region Private static Variables
                
        /// <summary>
        /// Static logger shared by all calls, created once with the "DataAccess" category.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create("DataAccess");
        #endregion
    }
}
