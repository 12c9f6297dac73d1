namespace QuareVel.DatabaseManagement
{
   using System.ComponentModel;
   using System.Diagnostics.Contracts;
   using System.Linq;
   using Plugin;
   using Singleton;

   /// <summary>
   /// Factory to create database provider objects
   /// </summary>
   /// <remarks>
   /// Is designed as singleton, because database provider is a singleton as well
   /// </remarks>
   public class DatabaseProviderFactory
   {
      #region Properties
      /// <summary>
      /// Gets the singleton's instance
      /// </summary>
      public static DatabaseProviderFactory Instance
      {
         // The constructor is private, so instances come only from Singleton<T>, which must be
         // able to call a non-public constructor.
         get { return Singleton<DatabaseProviderFactory>.Instance; }
      }

      /// <summary>
      /// Null until CreateDatabaseProvider runs or a caller sets it.
      /// </summary>
      public IDatabaseProvider DatabaseProvider { get; set; }

      public string ConnectionString
      {
         get
         {
            // Throws NullReferenceException if no provider is set, unlike
            // GetEntityFrameworkConnectionString, which returns empty in that case.
            return DatabaseProvider.ConnectionString;
         }
         set
         {
            DatabaseProvider.ConnectionString = value;
         }
      }
      #endregion

      #region Constructors
      /// <summary>
      /// Initializes a new instance of the <see cref="DatabaseProviderFactory" /> class
      /// </summary>
      private DatabaseProviderFactory()
      { // Prevent instantiation
         // The EF model metadata of every context is embedded in this library under the names
         // that res://<AssemblyName>/<Model> asks for, so the assembly names that the contexts
         // give (BRANODEX.Core, BRANODEX.App, BRANODEX.Test, BRANODEX.Type1077) resolve to it.
         System.AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            new System.Reflection.AssemblyName(args.Name).Name.StartsWith("BRANODEX.", System.StringComparison.Ordinal)
               ? typeof(DatabaseProviderFactory).Assembly
               : null;
      }
      #endregion

      #region Methods

      /// <summary>
      /// Retrieves the Entity Framework connection string from the current database provider
      /// </summary>
      /// <param name="entityModelInformation">The information about the entity model to build the connection string for.</param>
      /// <returns>
      /// The Entity Framework connection string, or an empty string if no database provider is set
      /// </returns>
      public string GetEntityFrameworkConnectionString(EntityModelInformation entityModelInformation)
      {
         Contract.Requires<System.ArgumentNullException>(entityModelInformation != null);
         // Assume only informs the static checker. The null check below still handles a missing
         // provider at runtime.
         Contract.Assume(DatabaseProvider != null);

         string connectionString = string.Empty;
         if (DatabaseProvider != null)
         {
            connectionString = DatabaseProvider.GetEntityFrameworkConnectionString(entityModelInformation);
         }
         return connectionString;
      }

      /// <summary>
      /// Factory method to create appropriate database provider depending
      /// on the database provider type string
      /// </summary>
      /// <param name="assemblyName">Name of the assembly to create the database provider from</param>
      /// <param name="databaseProviderType">Name of the database provider type to create</param>
      /// <param name="sqlServerVersion">Optional name of the SQL Server version to use</param>
      /// <returns>An IDatabaseProvider object</returns>
      public IDatabaseProvider CreateDatabaseProvider(string assemblyName, string databaseProviderType, [Localizable(false)] string sqlServerVersion = null)
      {
         Contract.Requires<System.ArgumentNullException>(!string.IsNullOrEmpty(assemblyName));
         Contract.Requires<System.ArgumentNullException>(!string.IsNullOrEmpty(databaseProviderType));

         IDatabaseProvider databaseProvider = null;
         // The type is registered before it is created, so CreateInstance can resolve it by its
         // type name alone.
         TypeManager.Instance.RegisterType(assemblyName, databaseProviderType);

         object createdObject = TypeManager.Instance.CreateInstance(databaseProviderType);
         // If the created object is not an IDatabaseProvider, null is stored and returned, which
         // replaces any provider set earlier.
         if (createdObject is IDatabaseProvider)
         {
            databaseProvider = createdObject as IDatabaseProvider;
            if (databaseProvider != null && sqlServerVersion != null)
            {
               // The version is applied only when one is given, so a null version keeps the
               // provider's own setting.
               databaseProvider.ServerVersion = sqlServerVersion;
            }
         }

         // Storing the provider here makes the factory's ConnectionString and
         // GetEntityFrameworkConnectionString use the provider created last.
         DatabaseProvider = databaseProvider;

         return databaseProvider;
      }

      /// <summary>
      /// Retrieves the connection string from the registry
      /// </summary>
      /// <param name="databaseProvider">The database provider containing the information needed to build the connection string.</param>
      /// <param name="applicationRegistryPathLocalMachine">The application registry path local machine.</param>
      /// <returns>
      /// The connection string as read from the registry
      /// </returns>
      public string GetConnectionStringFromRegistry(IDatabaseProvider databaseProvider, string applicationRegistryPathLocalMachine)
      {
         Contract.Requires<System.ArgumentNullException>(databaseProvider != null);
         Contract.Requires<System.ArgumentNullException>(!string.IsNullOrEmpty(applicationRegistryPathLocalMachine));

         // Reading and formatting the connection string are left to the given provider. This
         // method does not use or change the factory's DatabaseProvider.
         return databaseProvider.GetConnectionStringFromRegistry(applicationRegistryPathLocalMachine);
      }
      #endregion
   }
}
