namespace QuareVel.DatabaseUpdateManagement
{
   using Logging;
   using DatabaseManagement;
   using System;
   using System.Collections.Generic;
   using System.Data.Common;
   using System.Text;
   using System.Diagnostics.CodeAnalysis;
   using System.ComponentModel;
   using System.Diagnostics.Contracts;

   /// <summary>
   /// Manages the update of the database
   /// </summary>
   public class DatabaseUpdateManager
   {
      #region Fields
      /// <summary>
      /// Logger for this instance
      /// </summary>
      private static readonly ILogger Logger = LogFactory.Instance.Create(Log.Core);

      /// <summary>
      /// Both schema view names are passed through EncloseTableName unchanged, so they must match
      /// the table name argument exactly, including case, to avoid being wrapped in brackets.
      /// </summary>
      private const string InformationSchemaTables = "INFORMATION_SCHEMA.TABLES";
      private const string InformationSchemaColumns = "INFORMATION_SCHEMA.COLUMNS";
      #endregion

      #region Methods
      /// <summary>
      /// Runs a statement with no result set in its own scope. A null or empty command does nothing
      /// and opens no scope.
      /// </summary>
      [Localizable(false)]
      public void ExecuteSql(string sqlCommand)
      {
         if (string.IsNullOrEmpty(sqlCommand))
         {
            return;
         }

         // Complete is only reached after ExecuteNonQuery returns, so a failing statement leaves
         // the scope incomplete when it is disposed.
         using (DBScope scope = new DBScope())
         {
            using (DbCommand sqlCommandDB = scope.CreateDbCommand())
            {
               sqlCommandDB.CommandText = sqlCommand;
               sqlCommandDB.ExecuteNonQuery();
               scope.Complete();
            }
         }
      }

      /// <summary>
      /// Renames a table.
      /// </summary>
      /// <param name="tableName">Name of the table.</param>
      /// <param name="newTableName">New name of the table.</param>
      [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "QuareVel.DatabaseUpdateManagement.DatabaseUpdateManager.Logger.Error(System.String,System.String)", Justification = "No need to localize error messages here - There's none and shouldn't be by NLog")]
      public void RenameTable([Localizable(false)] string tableName, [Localizable(false)] string newTableName)
      {
         try
         {
            using (DBScope scope = new DBScope())
            {
               using (DbCommand sqlCommandDB = scope.CreateDbCommand())
               {
                  StringBuilder queryBuilder = new StringBuilder();
                  // Both names go straight into the sp_rename text with no bracketing and no
                  // parameters. A name containing a single quote ends the literal early.
                  queryBuilder.AppendFormat("sp_rename '{0}', '{1}'", tableName, newTableName);

                  sqlCommandDB.CommandText = queryBuilder.ToString();
                  // ExecuteScalar is used only to run the statement; its result is ignored.
                  sqlCommandDB.ExecuteScalar();
                  scope.Complete();

                  Logger.Info("Renamed table {0} to {1}", tableName, newTableName);
               }
            }
         }
         catch (Exception exception)
         {
            // Only the old name is logged on failure. The exception is rethrown so the caller's
            // upgrade step stops.
            Logger.Error(exception, "Failure while renaming table {0}", tableName);
            throw;
         }
      }

      /// <summary>
      /// Adds a column to a table
      /// </summary>
      /// <param name="tableName">Name of the table to add the column to.</param>
      /// <param name="columnName">Name of the new column.</param>
      [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "QuareVel.DatabaseUpdateManagement.DatabaseUpdateManager.Logger.Error(System.String,System.String,System.String,System.String)", Justification = "No need to localize error messages here - There's none and shouldn't be by NLog")]
      [Localizable(false)]
      public void AddColumn(string tableName, string columnName, string dataType)
      {
         try
         {
            // The table name is bracketed, but the column name and data type are inserted as
            // given. A column name with spaces or reserved words must be passed already bracketed.
            StringBuilder sqlCommand = new StringBuilder()
               .AppendFormat("ALTER TABLE {0} ADD {1} {2}", EncloseTableName(tableName), columnName, dataType);
            ExecuteSql(sqlCommand.ToString());

            // Logged only after ExecuteSql returns, so a failed ALTER never produces this line.
            Logger.Info("Added column {0} of type {1} to table {2}", columnName, dataType, tableName);
         }
         catch (Exception exception)
         {
            Logger.Error(exception, "Failure while adding column {0} of type {1} to table {2}", columnName, dataType, tableName);
            throw;
         }
      }

      /// <summary>
      /// changes the type of a column in a table
      /// </summary>
      /// <param name="tableName">Name of the table containing the column.</param>
      /// <param name="columnName">Name of the column.</param>
      [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "QuareVel.DatabaseUpdateManagement.DatabaseUpdateManager.Logger.Error(System.String,System.String,System.String,System.String)", Justification = "No need to localize error messages here - There's none and shouldn't be by NLog")]
      [Localizable(false)]
      public void ChangeColumnType(string tableName, string columnName, string dataType)
      {
         try
         {
            // If existing values cannot be converted to the new type, the database rejects the
            // statement and the exception is logged and rethrown below.
            StringBuilder sqlCommand = new StringBuilder()
               .AppendFormat("ALTER TABLE {0} ALTER COLUMN {1} {2}", EncloseTableName(tableName), columnName, dataType);
            ExecuteSql(sqlCommand.ToString());

            // The placeholders are out of argument order: {2} is the table and {1} is the type.
            Logger.Info("Changed type of column {0} in table {2} to {1}", columnName, dataType, tableName);
         }
         catch (Exception exception)
         {
            Logger.Error(exception, "Failure while changing type of column {0} in table {2} to {1}", columnName, dataType, tableName);
            throw;
         }
      }

      /// <summary>
      /// Changes the type of the given column if it differs from the required data type
      /// </summary>
      /// <param name="tableName">Name of the table containing the column.</param>
      /// <param name="columnName">Name of the column to check.</param>
      /// <param name="dataType">The required data type of the column.</param>
      [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Used by Migrator9")]
      [Localizable(false)]
      public void ChangeTypeOfExistingColumn(string tableName, string columnName, string dataType)
      {
         // Check if there is a column that has a different type than required
         if (!HasColumnType(tableName, columnName, dataType))
         {
            // Change the type as necessary
            ChangeColumnType(tableName, columnName, dataType);
         }

      }

      /// <summary>
      /// Changes the type of all columns given in the columns dictionary
      /// </summary>
      /// <param name="tableName">Name of table to provide columns in.</param>
      /// <param name="columns">
      /// The columns to be checked and changed where necessary.
      /// Must be a dictionary with the column name as key and the data type as value
      /// </param>
      [Localizable(false)]
      public void ChangeTypesOfExistingColumns(string tableName, Dictionary<string, string> columns)
      {
         // A null dictionary is treated as nothing to do. Each column is checked and changed on
         // its own, so a failure part way through leaves earlier columns already changed.
         if (columns != null)
         {
            // Check if there is a column that has a different type than required
            foreach (KeyValuePair<string, string> column in columns)
            {
               // A column that does not exist also fails the type check, so ChangeColumnType is
               // attempted for it and the ALTER fails.
               ChangeTypeOfExistingColumn(tableName, column.Key, column.Value);
            }
         }
      }

      /// <summary>
      /// Provides the specified column in the given table. If the column does not exist, it will be added
      /// </summary>
      /// <param name="tableName">Name of table to provide columns in.</param>
      /// <param name="columnName">Name of the column.</param>
      /// <param name="dataType">The data type on the column.</param>
      [Localizable(false)]
      public void ProvideColumn(string tableName, string columnName, string dataType)
      {
         // The existence check and the ALTER run in separate scopes, so the check and the add are
         // not one atomic step.
         if (!DoesColumnExist(tableName, columnName))
         {
            AddColumn(tableName, columnName, dataType);
         }
      }

      /// <summary>
      /// Provides all columns given in the columns dictionary
      /// </summary>
      /// <param name="tableName">Name of table to provide columns in.</param>
      /// <param name="columns">
      /// The columns to be created, if not existing.
      /// Must be a dictionary with the column name as key and the data type as value
      /// </param>
      [Localizable(false)]
      public void ProvideColumns(string tableName, Dictionary<string, string> columns)
      {
         // A null dictionary does nothing. Columns are added in dictionary enumeration order, and
         // a failure stops the loop after the earlier columns were already added.
         if (columns != null)
         {
            foreach (KeyValuePair<string, string> column in columns)
            {
               ProvideColumn(tableName, column.Key, column.Value);
            }
         }
      }

      /// <summary>
      /// Drops a column from a table
      /// </summary>
      /// <param name="tableName">Name of the table to remove the column from.</param>
      /// <param name="columnName">Name of the column to remove.</param>
      [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Used by Migrator1")]
      [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "QuareVel.DatabaseUpdateManagement.DatabaseUpdateManager.Logger.Error(System.String,System.String,System.String)", Justification = "No need to localize error messages here - There's none and shouldn't be by NLog")]
      [Localizable(false)]
      public void DropColumn(string tableName, string columnName)
      {
         // Unlike the other schema methods, this one opens the scope outside the try, so an error
         // while creating the scope is not logged here.
         using (DBScope scope = new DBScope())
         {
            try
            {
               using (DbCommand sqlCommand = scope.CreateDbCommand())
               {
                  StringBuilder queryBuilder = new StringBuilder()
                     .Append(String.Format("ALTER TABLE {0} DROP COLUMN {1}", EncloseTableName(tableName), columnName));

                  sqlCommand.CommandText = queryBuilder.ToString();
                  sqlCommand.ExecuteNonQuery();
                  scope.Complete();

                  Logger.Info("Dropped column {0} of table {1}", columnName, tableName);
               }
            }
            catch (Exception exception)
            {
               Logger.Error(exception, "Failure while dropping column {0} of table {1}", columnName, tableName);
               throw;
            }
         }
      }

      /// <summary>
      /// Checks if there is any row existing in a table
      /// </summary>
      /// <param name="tableName">Name of the table</param>
      /// <returns>True if there is one or more row in the table; false otherwise.</returns>
      [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "QuareVel.DatabaseUpdateManagement.DatabaseUpdateManager.Logger.Error(System.String,System.String)", Justification = "No need to localize error messages here - There's none and shouldn't be by NLog")]
      public bool DoesAnyRowExist(string tableName)
      {
         // Requires a non-blank name, unlike DoesRowExist, which accepts any table name.
         Contract.Requires<ArgumentNullException>(!String.IsNullOrWhiteSpace(tableName));

         bool rowExists = false;
         try
         {
            using (DBScope scope = new DBScope())
            {
               using (DbCommand sqlCommand = scope.CreateDbCommand())
               {
                  StringBuilder sqlCommandText = new StringBuilder()
                     .AppendFormat("SELECT COUNT(*) from {0}", EncloseTableName(tableName));

                  sqlCommand.CommandText = sqlCommandText.ToString();
                  object retVal = sqlCommand.ExecuteScalar();
                  // COUNT(*) comes back as a boxed int. Any other result type, including null,
                  // counts as no rows.
                  if (retVal is int && (int)retVal > 0)
                  {
                     rowExists = true;
                  }
               }

               // Complete is called even for a read, so the scope ends normally and is not treated
               // as failed.
               scope.Complete();
            }
         }
         catch (Exception exception)
         {
            Logger.Error(exception, "Failure while checking for row existence in table {0}", tableName);
            throw;
         }
         return rowExists;
      }

      /// <summary>
      /// Checks in a specified table if there's a row that contains the specified column name and content.
      /// </summary>
      /// <param name="tableName">Name of the table to check in.</param>
      /// <param name="data">The column name and content to check for.</param>
      /// <returns>True if the row exists, false otherwise.</returns>
      /// <exception cref="DBException">If there was a problem during lookup.</exception>
      [SuppressMessage("Microsoft.Performance", "CA1806:DoNotIgnoreMethodResults", MessageId = "DoesRowExist", Justification = "Result not used because it's cheaper to find the row again when updating the value")]
      public bool DoesRowExist(string tableName, Dictionary<string, object> data, bool verbose = true)
      {
         // With data null or empty, AppendWhereClause adds no WHERE, so this counts the whole
         // table. The verbose loop below would then throw on null data.
         bool rowExists = false;
         try
         {
            using (DBScope scope = new DBScope())
            {
               using (DbCommand sqlCommand = scope.CreateDbCommand())
               {
                  StringBuilder sqlCommandText = new StringBuilder()
                     .AppendFormat("SELECT COUNT(*) from {0}", EncloseTableName(tableName));
                  // Conditions are bound as parameters, so values are never spliced into the SQL.
                  // Keys become bracketed column names.
                  AppendWhereClause(sqlCommandText, data, scope, sqlCommand);

                  sqlCommand.CommandText = sqlCommandText.ToString();
                  object retVal = sqlCommand.ExecuteScalar();
                  if (retVal is int && (int)retVal > 0)
                  {
                     rowExists = true;
                  }

               }

               scope.Complete();
            }

            // Building the condition text is skipped unless info logging is on, because it walks
            // every condition.
            if (verbose && Logger.IsInfoEnabled)
            {
               StringBuilder querySb = new StringBuilder();
               foreach (KeyValuePair<string, object> item in data)
               {
                  // Values are quoted only for the log line; this text is never executed.
                  querySb.AppendFormat("{0}='{1}' ", item.Key, item.Value);
               }
               Logger.Info("Content check of table {0} for conditions [{1}]. Result: {2}", tableName, querySb.ToString(), rowExists ? "Exists" : "Doesn't exist");
            }
         }
         catch (Exception exception)
         {
            // Existence helpers pass verbose false and log their own error message, so this avoids
            // logging the same failure twice.
            if (verbose)
            {
               Logger.Error(exception, "Failure while checking for row existence in table {0}", tableName);
            }
            throw;
         }
         return rowExists;
      }

      /// <summary>
      /// Checks in the database schema if a given table exists.
      /// </summary>
      /// <param name="tableName">Name of the table to check.</param>
      /// <returns>True if table exists, otherwise false.</returns>
      /// <exception cref="DBException">If there was a problem during lookup.</exception>
      [SuppressMessage("Microsoft.Performance", "CA1806:DoNotIgnoreMethodResults", Justification = "This might actually be used in a 'if doesn't exist' case. If it does, though, the result isn't required.")]
      [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "QuareVel.DatabaseUpdateManagement.DatabaseUpdateManager.Logger.Error(System.String,System.String)", Justification = "No need to localize error messages here - There's none and shouldn't be by NLog")]
      [Localizable(false)]
      public bool DoesTableExist(string tableName)
      {
         bool exists = false;
         // A null or empty name returns false without querying.
         if (!string.IsNullOrEmpty(tableName))
         {
            try
            {
               // Matches on table name only, not schema, so a table of that name in any schema
               // counts as existing.
               exists = DoesRowExist(InformationSchemaTables, new Dictionary<string, object>{{"Table_Name", tableName}}, verbose: false);

               Logger.Info("Existence check for table {0}. Result: {1}", tableName, exists ? "Exists" : "Doesn't exist.");
            }
            catch (Exception exception)
            {
               Logger.Error(exception, "Failure while checking existence of table {0}", tableName);
               throw;
            }
         }
         return exists;
      }


      /// <summary>
      /// Checks in the database schema if a given column exists in a the specified table.
      /// </summary>
      /// <param name="tableName">Name of the table to check within.</param>
      /// <param name="columnName">Name of the column to check for.</param>
      /// <returns>True if column exists, otherwise false.</returns>
      /// <exception cref="DBException">If there was a problem during lookup.</exception>
      [SuppressMessage("Microsoft.Performance", "CA1806:DoNotIgnoreMethodResults", Justification = "This might actually be used in a 'if doesn't exist' case. If it does, though, the result isn't required.")]
      [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "QuareVel.DatabaseUpdateManagement.DatabaseUpdateManager.Logger.Error(System.String,System.String,System.String)", Justification = "No need to localize error messages here - There's none and shouldn't be by NLog")]
      [Localizable(false)]
      public bool DoesColumnExist([Localizable(false)] string tableName, [Localizable(false)] string columnName)
      {
         bool exists = false;
         if (!string.IsNullOrEmpty(tableName) && !string.IsNullOrEmpty(columnName))
         {
            try
            {
               // As with tables, the schema is not part of the match.
               exists = DoesRowExist(InformationSchemaColumns, new Dictionary<string, object>{{"Table_Name", tableName}, {"Column_Name", columnName}}, verbose: false);

               Logger.Info("Existence check for column {0} in table {1}. Result: {2}", columnName, tableName, exists ? "Exists" : "Doesn't exist.");
            }
            catch (Exception exception)
            {
               Logger.Error(exception, "Failure while checking existence of column {0} in table {1}", columnName, tableName);
               throw;
            }
         }
         return exists;
      }

      /// <summary>
      /// Checks in the database schema if a given column in the specified table has the given type.
      /// </summary>
      /// <param name="tableName">Name of the table to check.</param>
      /// <param name="columnName">Name of the column to check.</param>
      /// <returns>True if column has given type, otherwise false.</returns>
      /// <exception cref="DBException">If there was a problem during lookup.</exception>
      [SuppressMessage("Microsoft.Performance", "CA1806:DoNotIgnoreMethodResults", Justification = "This might actually be used in a 'if doesn't exist' case. If it does, though, the result isn't required.")]
      [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "QuareVel.DatabaseUpdateManagement.DatabaseUpdateManager.Logger.Error(System.String,System.String,System.String,System.String)", Justification = "No need to localize error messages here - There's none and shouldn't be by NLog")]
      [Localizable(false)]
      public bool HasColumnType([Localizable(false)] string tableName, [Localizable(false)] string columnName, string columnType)
      {
         bool rightType = false;
         if (!string.IsNullOrEmpty(tableName) && !string.IsNullOrEmpty(columnName))
         {
            try
            {
               // Data_Type holds the bare type name without length, for example "nvarchar" rather
               // than "nvarchar(50)". A columnType with a length therefore never matches, and the
               // caller re-applies the ALTER every time.
               rightType = DoesRowExist(InformationSchemaColumns, new Dictionary<string, object> { { "Table_Name", tableName }, { "Column_Name", columnName }, {"Data_Type", columnType }}, verbose: false);

               Logger.Info("Column type validation check for column {0} in table {1}: Requested Type: {2} - {3}", columnName, tableName, columnType, rightType ? "Ok" : "Not Ok");
            }
            catch (Exception exception)
            {
               Logger.Error(exception, "Failure while checking if column {0} in table {1} has type {2}", columnName, tableName, columnType);
               throw;
            }
         }
         return rightType;
      }

      /// <summary>
      /// Checks in the specified table for a column that contains the given value
      /// </summary>
      /// <param name="tableName">Name of the table to check in</param>
      /// <param name="columnName">Name of the column to search for the value in</param>
      /// <param name="columnValue">Value to search for in the given column</param>
      /// <returns>True if the entry was found, false otherwise</returns>
      [Localizable(false)]
      public bool DoesColumnValueExist(string tableName, string columnName, string columnValue)
      {
         // Goes through the verbose path, so each check is logged at info level.
         return DoesRowExist(tableName, new Dictionary<string, object> { {columnName, columnValue} });
      }

      /// <summary>
      /// Retrieves the value of the specified column in the row(s) that meet the requirements
      /// of the given where clause
      /// </summary>
      /// <param name="tableName">Name of the table to get the data from</param>
      /// <param name="columnName">Name of the column to get from found row(s)</param>
      /// <param name="whereCondition">Condition under which row(s) will be selected</param>
      /// <param name="allowNull">True if value can be null, in this case the null value will be returned</param>
      /// <returns>The data of the specified column in the row(s) that meet the requirements</returns>
      [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Rows are disposed using(...)")]
      public object GetValue(string tableName, string columnName, Dictionary<string, object> whereCondition, bool allowNull = true)
      {
         // Returns null when no row matches. When allowNull is true, a stored NULL is also
         // returned as null, so the two cases look the same to the caller.
         object returnValue = null;
         using (DBScope scope = new DBScope())
         {
            using (DbCommand sqlCommand = scope.CreateDbCommand())
            {
               StringBuilder queryBuilder = new StringBuilder()
                  .AppendFormat("SELECT [{1}] from {0}", EncloseTableName(tableName), columnName);
               AppendWhereClause(queryBuilder, whereCondition, scope, sqlCommand);

               sqlCommand.CommandText = queryBuilder.ToString();

               using (DbDataReader reader = sqlCommand.ExecuteReader())
               {
                  // With allowNull false, rows holding NULL are skipped until the first non-null
                  // value. Row order is not specified, since the query has no ORDER BY.
                  while (reader.Read())
                  {
                     if (allowNull || !reader.IsDBNull(0))
                     {
                        returnValue = reader.GetValue(0);
                        break;
                     }
                  }
                  reader.Close();
               }
            }
            scope.Complete();
         }
         return returnValue;
      }

      /// <summary>
      /// Shortcut for a single key column match; it always uses allowNull true.
      /// </summary>
      public object GetValue(string tableName, string columnName, string keyColumnName, object key)
      {
         return GetValue(tableName, columnName, new Dictionary<string, object> {{keyColumnName, key}});
      }

      /// <summary>
      /// Inserts a new row in the given table with the given data
      /// </summary>
      /// <param name="tableName">Name of the table to add the data to</param>
      /// <param name="data">The column_name/value pairs that shall be written to a new row</param>
      public void InsertRow(string tableName, Dictionary<string, object> data, Dictionary<string, object> additionalData = null)
      {
         using (DBScope scope = new DBScope())
         {
            using (DbCommand sqlCommand = scope.CreateDbCommand())
            {
               // Add optional data if any
               Dictionary<string, object> unionData;
               // With no additional data, the caller's dictionary is used directly and is not
               // modified.
               if (additionalData == null)
               {
                  unionData = data;
               }
               else
               {
                  // The copy keeps the caller's dictionary unchanged. Add throws if additionalData
                  // repeats a key that is already in data.
                  unionData = new Dictionary<string, object>(data);
                  foreach (KeyValuePair<string, object> item in additionalData)
                  {
                     unionData.Add(item.Key, item.Value);
                  }
               }

               String comma = String.Empty;
               StringBuilder columnBuilder = new StringBuilder();
               StringBuilder valueBuilder = new StringBuilder();
               foreach (KeyValuePair<string, object> item in unionData)
               {
                  string name = item.Key;
                  columnBuilder.AppendFormat(" {0}[{1}] ", comma, name);

                  // Parameter names are built from column names, so a column name must also be a
                  // valid parameter identifier, with no spaces for example.
                  string parameterSqlName = String.Format("@{0}", name);
                  valueBuilder.AppendFormat("{0}{1}", comma, parameterSqlName);
                  scope.AddDbParameter(sqlCommand, parameterSqlName, item.Value);

                  // First entry added, check commas
                  comma = ",";
               }

               // Empty data produces "() VALUES ()", which the database rejects.
               StringBuilder queryBuilder = new StringBuilder()
                  .AppendFormat("INSERT INTO {0}", EncloseTableName(tableName))
                  .AppendFormat(" ({0}) VALUES ({1})", columnBuilder, valueBuilder);
               sqlCommand.CommandText = queryBuilder.ToString();

               sqlCommand.ExecuteNonQuery();
            }
            scope.Complete();
         }
      }

      /// <summary>
      /// Updates the value of one column in a row that is found based on a where clause
      /// </summary>
      /// <param name="tableName">Name of the table to modify.</param>
      /// <param name="data">Key value pairs, where the key represents the column name of the column to update</param>
      /// <param name="whereClauseData">Key value pairs as where clause</param>
      [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "command")]
      public void UpdateRow(string tableName, Dictionary<string, object> data, Dictionary<string, object> whereClauseData)
      {
         Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(tableName));
         // An empty SET list would be invalid SQL, so at least one column is required.
         Contract.Requires<ArgumentNullException>(data != null && data.Count > 0);

         using (DBScope scope = new DBScope())
         {
            using (DbCommand command = scope.CreateDbCommand())
            {
               StringBuilder queryBuilder = new StringBuilder()
                  .AppendFormat("UPDATE {0} SET ", EncloseTableName(tableName));

               string comma = String.Empty;
               foreach (string key in data.Keys)
               {
                  // SET parameters use "@name" while WHERE parameters use "@Wherename". Updating a
                  // column that is also filtered on therefore does not collide.
                  string itemSqlName = String.Format("@{0}", key);
                  queryBuilder.AppendFormat(" {0}[{1}]={2}", comma, key, itemSqlName);
                  scope.AddDbParameter(command, itemSqlName, data[key]);

                  // First entry added, check commas
                  comma = ",";
               }

               // With null or empty whereClauseData no WHERE is added, so every row of the table
               // is updated.
               AppendWhereClause(queryBuilder, whereClauseData, scope, command);

               command.CommandText = queryBuilder.ToString();
               command.ExecuteNonQuery();
            }

            scope.Complete();
         }
      }

      /// <summary>
      /// Checks if a given access permission exist
      /// </summary>
      /// <param name="accessPermissionId">The access permission id this manager is required to check.</param>
      /// <returns>True if a given access permission is exist , false otherwise.</returns>
      /// <exception cref="DBException">If there was a problem during lookup.</exception>
      [SuppressMessage("Microsoft.Performance", "CA1806:DoNotIgnoreMethodResults", MessageId = "DoesRowExist", Justification = "Result not used because it's cheaper to find the row again when deleting")]
      public bool DoesAccessPermissionExist(Guid accessPermissionId)
      {
         bool exists = false;

         // An empty ID returns false without querying.
         if (Guid.Empty != accessPermissionId)
         {
            exists = DoesRowExist("AccessPermission", new Dictionary<string, object> { { "ID", accessPermissionId } });
         }

         return exists;
      }
      /// <summary>
      /// Checks if a given device type exist
      /// </summary>
      /// <param name="instrumentSignature">The instrument type signature this manager is required to check.</param>
      /// <param name="startSerialNo">The start serial number that is required combine with the device signature to check.</param>
      /// <param name="endSerialNo">The end serial number that is required combine with the device signature to check.</param>
      /// <returns>True if a given device type exist, false otherwise.</returns>
      public bool DoesDeviceTypeExist([Localizable(false)] Guid instrumentSignature, int startSerialNo, int endSerialNo)
      {
         bool exists = false;

         // An empty signature returns false without querying. The serial range is inclusive at
         // both ends, so a start greater than the end matches nothing.
         if (Guid.Empty != instrumentSignature)
         {
            using (DBScope scope = new DBScope())
            {
               using (DbCommand instrumentCommandDB = scope.CreateDbCommand())
               {
                  StringBuilder queryBuilder = new StringBuilder()
                      .Append("SELECT COUNT(*) from Instrument")
                      .Append(" WHERE InstrumentTypeSignature = @id")
                      .Append(" AND SerialNumber >= @startSerialNo")
                      .Append(" AND SerialNumber <= @endSerialNo");

                  scope.AddDbParameter(instrumentCommandDB, "@id", instrumentSignature);
                  scope.AddDbParameter(instrumentCommandDB, "@startSerialNo", startSerialNo);
                  scope.AddDbParameter(instrumentCommandDB, "@endSerialNo", endSerialNo);

                  instrumentCommandDB.CommandText = queryBuilder.ToString();
                  object retVal = instrumentCommandDB.ExecuteScalar();
                  if (retVal is int && (int)retVal > 0)
                  {
                     exists = true;
                  }
               }
               scope.Complete();
            }
         }

         return exists;
      }

      /// <summary>
      /// Checks if a given configuration key-value exist
      /// </summary>
      /// <param name="componentId">The component the system configuration value belongs to</param>
      /// <param name="key">The key of the system configuration value to check - will be checked for in combination with the parameter value</param>
      /// <param name="value">The value of the system configuration value to check - will be checked for in combination with the parameter key</param>
      /// <returns>True if a given device types configuration exist, false otherwise.</returns>
      public bool DoesSystemConfigurationValueExist(Guid componentId, string key, string value)
      {
         bool exists = false;

         // An empty componentId returns false without querying.
         if (Guid.Empty != componentId)
         {
            using (DBScope scope = new DBScope())
            {
               using (DbCommand sysCmd = scope.CreateDbCommand())
               {
                  StringBuilder queryBuilder = new StringBuilder()
                      .Append("SELECT COUNT(*) from SystemConfiguration")
                      .Append(" WHERE ComponentId = @componentId")
                      .Append(" AND [key] = @keyValue")
                      .Append(" AND [value] like @itemValue");

                  scope.AddDbParameter(sysCmd, "@componentId", componentId);
                  scope.AddDbParameter(sysCmd, "@keyValue", key);
                  // A null key or value is handed to AddDbParameter as is. In SQL, comparing with
                  // NULL never matches.
                  scope.AddDbParameter(sysCmd, "@itemValue", value);

                  sysCmd.CommandText = queryBuilder.ToString();
                  object retVal = sysCmd.ExecuteScalar();
                  if (retVal is int && (int)retVal > 0)
                  {
                     exists = true;
                  }

               }

               scope.Complete();
            }
         }

         return exists;
      }
      #endregion

      #region Private methods

      /// <summary>
      /// Appends where clause to the specified query based on the values
      /// contained in the whereClauseData dictionary.
      /// </summary>
      /// <param name="query">The query to append where clause to.</param>
      /// <param name="whereClauseData">The where clause data dictionary.</param>
      /// <param name="scope">The database scope, which has created the query.</param>
      /// <param name="command">The query command object.</param>
      private static void AppendWhereClause(StringBuilder query, Dictionary<string, object> whereClauseData, DBScope scope, DbCommand command)
      {
         // Check for query data
         if (whereClauseData != null && whereClauseData.Count > 0)
         {
            String comma = String.Empty;
            query.Append(" WHERE");
            foreach (string key in whereClauseData.Keys)
            {
               string itemSqlName = String.Format("@Where{0}", key);
               // The comma variable holds the joining word, which is " AND " after the first
               // condition. A null value binds as a parameter and "= NULL" never matches, so null
               // conditions find no rows.
               query.AppendFormat(" {0}[{1}]={2}", comma, key, itemSqlName);
               scope.AddDbParameter(command, itemSqlName, whereClauseData[key]);

               // First entry added, check commas
               comma = " AND ";
            }
         }
      }

      /// <summary>
      /// Surrounds the given table name with brackets, if not already existing
      /// </summary>
      /// <param name="tableName">Name of the table, may already contain brackets</param>
      /// <returns>The table name with brackets around if not already existing</returns>
      private static string EncloseTableName(string tableName)
      {
         // A name already starting with "[" is taken as already quoted. The two schema view names
         // must stay unbracketed, because "[INFORMATION_SCHEMA.TABLES]" would name a single table
         // with a dot in its name.
         if (tableName.StartsWith("[") ||
             InformationSchemaTables.Equals(tableName) ||
             InformationSchemaColumns.Equals(tableName))
         {
            return tableName;
         }
         return String.Format("[{0}]", tableName);
      }
      #endregion


      /// <summary>
      /// Provides a found system configuration entry or creates it if it doesn't exist
      /// </summary>
      /// <param name="componentId">The component Id for the configuration entry to provide</param>
      /// <param name="key">The component name for the configuration entry to provide</param>
      /// <param name="defaultValue">The value to set when creating a new entry</param>
      public void UseExistingSystemConfigurationEntryOrApplyDefault(Guid componentId, string key, string defaultValue)
      {
         // The existing value is kept as it is. defaultValue is only written when no entry exists
         // for this component and key.
         Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(key));

         Dictionary<string, object> whereCondition = new Dictionary<string, object> { { "ComponentId", componentId }, { "Key", key } };
         // A row whose Value is NULL also reads as null here, so a second row is inserted beside
         // it.
         if (GetValue("SystemConfiguration", "Value", whereCondition) == null)
         {
            Dictionary<string, object> entry = new Dictionary<string, object> { { "ID", Guid.NewGuid() }, { "ComponentId", componentId }, { "Key", key }, { "Value", defaultValue } };
            InsertRow("SystemConfiguration", entry);
         }
      }



      /// <summary>
      /// Provides the specified table index. If the index doesn't exist, it will be created.
      /// </summary>
      /// <param name="tableName"></param>
      /// <param name="indexName"></param>
      /// <param name="columnName"></param>
      public void ProvideIndex(string tableName, string columnName, string indexName = null)
      {
         // Without a name, the index is named "IX_" + table + "_" + column. For example, table
         // Patient and column Name give "IX_Patient_Name".
         var index = indexName;
         if (String.IsNullOrWhiteSpace(index))
         {
            index = String.Format("IX_{0}_{1}", tableName, columnName);
         }
         if (!DoesTableIndexExist(tableName, index))
         {
            // The existence check and the CREATE are separate, so the two steps are not one atomic
            // operation.
            CreateTableIndex(tableName, index, columnName);
         }
      }

      private static bool DoesTableIndexExist(string tableName, string indexName)
      {
         // The existence check is delegated to the active provider from DBScope.DBProvider.
         return DBScope.DBProvider.DoesTableIndexExist(tableName, indexName);
      }

      private static bool CreateTableIndex(string tableName, string indexName, string columnName)
      {
         bool created = false;

         // Blank arguments return false without touching the database.
         if (!string.IsNullOrWhiteSpace(tableName) && !string.IsNullOrWhiteSpace(indexName) && !string.IsNullOrWhiteSpace(columnName))
         {
            try
            {
               using (DBScope scope = new DBScope())
               {
                  using (DbCommand queryCmd = scope.CreateDbCommand())
                  {
                     StringBuilder queryBuilder = new StringBuilder();
                     // The index name and column are inserted as given, while the table is always
                     // bracketed. A table name passed with its own brackets would be bracketed
                     // twice.
                     queryBuilder.AppendFormat("CREATE INDEX {0}", indexName);
                     queryBuilder.AppendFormat(" ON [{0}] ", tableName);
                     queryBuilder.AppendFormat(" ({0})", columnName);

                     queryCmd.CommandText = queryBuilder.ToString();
                     queryCmd.ExecuteScalar();
                     scope.Complete();
                     created = true;
                     // created is always true at this point, so the Result part always reads
                     // "Created".
                     Logger.Info("Created index {0} for table {1}. Result: {2}", indexName, tableName, (created ? "Created" : "Failed"));
                  }
               }
            }
            catch (Exception exception)
            {
               Logger.Error(exception, "Failure while creating index {0} on table {1}", indexName, tableName);
               throw;
            }
         }
         return created;
      }

      /// <summary>
      /// Provides all indices given in the indices List
      /// </summary>
      /// <param name="tableName">Name of table to provide columns in.</param>
      /// <param name="indices">
      /// The columns to be created, if not existing.
      /// Must be a List 
      /// </param>
      [Localizable(false)]
      public void ProvideIndices(string tableName, List<string> indices)
      {
         if (indices != null)
         {
            // Each entry is a column name, and each index gets the default IX_ name from
            // ProvideIndex.
            foreach (string column in indices)
            {
               ProvideIndex(tableName, column);
            }
         }
      }
   }
}
