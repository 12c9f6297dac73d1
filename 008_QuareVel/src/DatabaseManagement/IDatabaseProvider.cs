namespace QuareVel.DatabaseManagement
{
   using System.Data;
   using System.Data.Common;

   /// <summary>
   /// A database provider: the connection to one kind of database server, its transactions,
   /// commands and parameters, and the connection strings of the program's Entity Framework models.
   /// </summary>
   public interface IDatabaseProvider
   {
      #region Properties

      /// <summary>
      /// Gets the name of the provider.
      /// </summary>
      string Name { get; }

      /// <summary>
      /// Gets or sets the transaction isolation level.
      /// </summary>
      IsolationLevel IsolationLevel { get; set; }

      /// <summary>
      /// Gets or sets the connection string to the database.
      /// </summary>
      string ConnectionString { get; set; }

      /// <summary>
      /// Gets or sets the version of the database server.
      /// </summary>
      string ServerVersion { get; set; }

      #endregion

      #region Methods

      /// <summary>
      /// Opens a connection and begins a transaction on it; the caller closes both.
      /// </summary>
      /// <returns>The open transaction.</returns>
      DbTransaction GetOpenTransaction();

      /// <summary>
      /// Commits the transaction.
      /// </summary>
      /// <param name="transactionToCommit">The transaction.</param>
      void CommitTransaction(DbTransaction transactionToCommit);

      /// <summary>
      /// Rolls the transaction back.
      /// </summary>
      /// <param name="transactionToRollback">The transaction.</param>
      void RollbackTransaction(DbTransaction transactionToRollback);

      /// <summary>
      /// Closes the connection of the transaction.
      /// </summary>
      /// <param name="transactionToClose">The transaction.</param>
      void CloseConnection(DbTransaction transactionToClose);

      /// <summary>
      /// Closes the connection.
      /// </summary>
      /// <param name="connectionToClose">The connection.</param>
      void CloseConnection(DbConnection connectionToClose);

      /// <summary>
      /// Opens and closes a connection; throws when the database can't be reached.
      /// </summary>
      void TestConnection();

      /// <summary>
      /// Creates a command.
      /// </summary>
      /// <returns>The command.</returns>
      DbCommand GetDbCommand();

      /// <summary>
      /// Creates a command on the connection of the transaction.
      /// </summary>
      /// <param name="queryText">The SQL text.</param>
      /// <param name="transactionToUse">The transaction.</param>
      /// <returns>The command.</returns>
      DbCommand GetDbCommand(string queryText, DbTransaction transactionToUse);

      /// <summary>
      /// Creates a command on the connection.
      /// </summary>
      /// <param name="queryText">The SQL text.</param>
      /// <param name="connectionToUse">The connection.</param>
      /// <returns>The command.</returns>
      DbCommand GetDbCommand(string queryText, DbConnection connectionToUse);

      /// <summary>
      /// Creates a parameter of the given type.
      /// </summary>
      /// <param name="parameterName">The parameter name.</param>
      /// <param name="parameterType">The type.</param>
      /// <param name="parameterValue">The value.</param>
      /// <returns>The parameter.</returns>
      DbParameter GetDbParameter(string parameterName, DbType parameterType, object parameterValue);

      /// <summary>
      /// Creates a parameter whose type follows from its value.
      /// </summary>
      /// <param name="parameterName">The parameter name.</param>
      /// <param name="parameterValue">The value.</param>
      /// <returns>The parameter.</returns>
      DbParameter GetDbParameter(string parameterName, object parameterValue);

      /// <summary>
      /// Tells whether the table has the index.
      /// </summary>
      /// <param name="tableName">The table.</param>
      /// <param name="indexName">The index.</param>
      /// <returns><c>true</c> if the index exists.</returns>
      bool DoesTableIndexExist(string tableName, string indexName);

      /// <summary>
      /// Builds the connection string from the database settings under the registry path.
      /// </summary>
      /// <param name="registryPath">The registry path below HKEY_LOCAL_MACHINE.</param>
      /// <returns>The connection string.</returns>
      string GetConnectionStringFromRegistry(string registryPath);

      /// <summary>
      /// Builds the Entity Framework connection string of a model.
      /// </summary>
      /// <param name="entityModelInformation">The model.</param>
      /// <returns>The connection string.</returns>
      string GetEntityFrameworkConnectionString(EntityModelInformation entityModelInformation);

      #endregion
   }
}
