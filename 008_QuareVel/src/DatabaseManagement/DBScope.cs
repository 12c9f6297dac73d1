namespace QuareVel.DatabaseManagement
{
   using System;
   using System.Data.Common;
   using QuareVel.Exception;
   using QuareVel.Properties;

   /// <summary>
   /// A database transaction of the configured provider, in the manner of a TransactionScope: the
   /// outermost scope of a thread opens the connection and the transaction, scopes created inside
   /// it join them. The work is committed when the outermost scope is disposed and every scope
   /// was completed before its disposal; otherwise it is rolled back.
   /// </summary>
   public sealed class DBScope : IDisposable
   {
      #region Fields

      [ThreadStatic]
      private static DBScope current;

      private readonly DBScope parent;
      private readonly DbTransaction transaction;
      private bool completed;
      private bool aborted;
      private bool disposed;

      #endregion

      #region Constructors

      public DBScope()
      {
         parent = current;
         if (parent == null)
         {
            transaction = DBProvider.GetOpenTransaction();
         }
         current = this;
      }

      #endregion

      #region Properties

      /// <summary>
      /// Gets the database provider configured for the program.
      /// </summary>
      public static IDatabaseProvider DBProvider
      {
         get { return DatabaseProviderFactory.Instance.DatabaseProvider; }
      }

      /// <summary>
      /// Gets the transaction of the outermost scope.
      /// </summary>
      public DbTransaction Transaction
      {
         get
         {
            DBScope root = Root;
            if (disposed || root.disposed)
            {
               throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(Resources.DatabaseTransactionIsNotActive);
            }
            return root.transaction;
         }
      }

      private DBScope Root
      {
         get { return parent == null ? this : parent.Root; }
      }

      #endregion

      #region Methods

      /// <summary>
      /// Creates a command on the scope's connection and transaction.
      /// </summary>
      public DbCommand CreateDbCommand()
      {
         DbTransaction scopeTransaction = Transaction;
         DbCommand command = DBProvider.GetDbCommand();
         command.Connection = scopeTransaction.Connection;
         command.Transaction = scopeTransaction;
         return command;
      }

      /// <summary>
      /// Adds a parameter to the command; a null value is passed as DBNull.
      /// </summary>
      public void AddDbParameter(DbCommand command, string parameterName, object value)
      {
         command.Parameters.Add(DBProvider.GetDbParameter(parameterName, value ?? DBNull.Value));
      }

      /// <summary>
      /// Marks the work of this scope as done.
      /// </summary>
      public void Complete()
      {
         completed = true;
      }

      public void Dispose()
      {
         if (disposed)
         {
            return;
         }

         disposed = true;
         if (current == this)
         {
            current = parent;
         }
         if (!completed)
         {
            Root.aborted = true;
         }
         if (parent != null)
         {
            return;
         }

         try
         {
            if (aborted)
            {
               DBProvider.RollbackTransaction(transaction);
            }
            else
            {
               DBProvider.CommitTransaction(transaction);
            }
         }
         finally
         {
            DBProvider.CloseConnection(transaction);
         }
      }

      #endregion
   }
}
