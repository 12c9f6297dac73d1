using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity.Core.Objects;
using QuareVel.DataPersistence;
using QuareVel.DatabaseManagement;
using QuareVel.Extensions;
using QuareVel.Logging;
using QuareVel.PersistenceLayer;

namespace QuareVel.Etf.PersistenceLayer
{


  /// <summary>
  /// ETF test database context.
  /// </summary>
  public class EtfContext : ObjectContext, IEtfContext
  {

    #region Private Fields

    /// <summary>
    /// One logger is shared by all contexts of this type and is used only to report failed saves.
    /// </summary>
    private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PersistenceLayer);
#pragma warning disable CC84 // A null dereference may occur
    /// <summary>
    /// Set once in the constructor and never replaced, so it is not null once construction has
    /// finished.
    /// </summary>
    public IObjectSet<EtfTestInformation> EtfTestInformation { get; private set; }
#pragma warning restore CC84 // A null dereference may occur

    #endregion Private Fields

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="EtfContext"/> class.
    /// </summary>
    public EtfContext()
      : base(DatabaseProviderFactory.Instance.GetEntityFrameworkConnectionString(new EntityModelInformation("QuareVel.Etf.PersistenceLayer", "Etf.PersistenceLayer.EtfTestModel", "EtfEntities", "BRANODEX.Test")))
    {
      // Register the ObjectSet that will be used for storing information for the ETF test plugin.
      EtfTestInformation = CreateObjectSet<EtfTestInformation>();
    }
    #endregion Constructor

    #region Public Methods

    /// <summary>
    /// This hook always passes and leaves the error text empty, so Save always reaches SaveChanges.
    /// </summary>
    public bool ValidateBeforeSave(out string validationErrors)
    {
      validationErrors = String.Empty;
      return true;
    }

    /// <summary>
    /// Save changes to database.
    /// </summary>
    /// <returns> Empty string if changes were saved or entities list that caused validation errors if occurred during save process.</returns>
    public string Save()
    {
      // Timestamps are stamped before validation, so entities keep the new times in memory even
      // when validation fails and nothing is written.
      try
      {
        // Go through all entities that were added and modified since the last save operation.
        foreach (var entity in this.AddedAndModifiedEntities<EtfTestInformation>())
        {
          // Update timestamps on entities that were added.
          if (entity.Created == null || entity.Created == DateTime.MinValue)
          {
            // A record counts as new when Created is unset or still DateTime.MinValue, so an
            // existing creation time is never overwritten on later saves.
            entity.Created = DateTime.Now;
          }

          // Update timestamps on entities that were modified.
          entity.Modified = DateTime.Now;
        }

        // Filled by ValidateBeforeSave and embedded in the returned message when validation fails.
        string errors;

        // An empty return value means success; a non-empty one carries the validation message and
        // means nothing was written.
        if (ValidateBeforeSave(out errors))
        {
          // SaveChanges runs only after every added or modified entity has its timestamps set, so
          // they are written in the same save.
          SaveChanges();
          // No entities causing validation errors.
          return String.Empty;
        }

        // Indicate entities that caused validation errors.
        return string.Format("Test data not saved due to validation errors: {0}", errors);
      }
      catch (System.Exception ex)
      {
        // The failure is logged with the concrete context type and then rethrown unchanged, so
        // callers still see the original exception and stack.
        Logger.Error(ex, "Failure while storing test data for {0}.", GetType());
        throw;
      }
    }

    /// <summary>
    /// Get all objects of specific type that are under the control of this data persistence library.
    /// </summary>
    /// <typeparam name="TEntity">Type of entities to retrieve.</typeparam>
    /// <returns>All entities of specific type that are under the control of this data persistence library.</returns>
    public ObservableCollection<TEntity> ManagedEntities<TEntity>()
      where TEntity : class
    {
      // Returns entities this context already tracks, without querying the database.
      return this.AllManagedEntities<TEntity>();
    }

    /// <summary>
    /// Get all known entities of specified type.
    /// </summary>
    /// <typeparam name="TEntity">Type of entities to retrieve.</typeparam>
    /// <param name="navigationPropertyIncluder">Function to invoke in order to include properties (default is all)</param>
    /// <returns>All known entities of specified type.</returns>
    public ObservableCollection<TEntity> Get<TEntity>(NavigationPropertyIncluder navigationPropertyIncluder = null)
      where TEntity : class
    {
      // Only EtfTestInformation is backed by an object set here; any other type throws
      // NotImplementedException.
      if (typeof(TEntity) == typeof(EtfTestInformation))
        return EntityFrameworkHelper.All(this.AllManagedEntities<TEntity>(), EtfTestInformation as IQueryable<TEntity>, navigationPropertyIncluder);

      throw new NotImplementedException();
    }

    /// <summary>
    /// Query entities using predicate.
    /// </summary>
    /// <typeparam name="TEntity">Type of entities to query.</typeparam>
    /// <param name="filter">Predicate matching result set.</param>
    /// <param name="navigationPropertyIncluder">Function to invoke in order to include properties (default is all)</param>
    /// <returns>Queried entities for specified type.</returns>
    public ObservableCollection<TEntity> Query<TEntity>(Expression<Func<TEntity, bool>> filter, NavigationPropertyIncluder navigationPropertyIncluder = null)
      where TEntity : class
    {
      // A null filter is rejected before the type check, so it fails even for unsupported types.
      Contract.Requires<ArgumentNullException>(filter != null);

      ObservableCollection<TEntity> collection;

      // Tracked entities and the database set are both handed to the helper so the result can
      // include objects not yet saved.
      if (typeof(TEntity) == typeof(EtfTestInformation))
      {
        collection = EntityFrameworkHelper.Query(this.AllManagedEntities<TEntity>(), EtfTestInformation as IQueryable<TEntity>, filter, navigationPropertyIncluder);
      }
      else
      {
        throw new NotImplementedException();
      }

      return collection;
    }

    /// <summary>
    /// Entities of any type other than EtfTestInformation are ignored silently rather than
    /// rejected.
    /// </summary>
    public void Add<TEntity>(TEntity entity) where TEntity : class
    {
      // Contract checking.
      Contract.Requires<ArgumentNullException>(entity != null);

      // Only EtfTestInformation is added; the added entity is stamped with Created and Modified on
      // the next Save.
      if (entity is EtfTestInformation)
      {
        EtfTestInformation.AddObject(entity as EtfTestInformation);
      }
    }

    /// <summary>
    /// Delete specified entity from data persistence library.
    /// </summary>
    /// <typeparam name="TEntity">Type of element to delete.</typeparam>
    /// <param name="entity">The entity to delete.</param>
    public void Delete<TEntity>(TEntity entity) where TEntity : class
    {
      Contract.Requires<ArgumentNullException>(entity != null);

      // As with Add, entities of other types are ignored silently.
      if (entity is EtfTestInformation)
      {
        EtfTestInformation.DeleteObject(entity as EtfTestInformation);
      }
    }

    /// <summary>
    /// Refresh entity.
    /// </summary>
    /// <typeparam name="TEntity">Type of element to refresh.</typeparam>
    /// <param name="entity">The entity to refresh.</param>
    /// <returns>Refreshed entity.</returns>
    public TEntity Refresh<TEntity>(TEntity entity) where TEntity : class
    {
      Contract.Requires<ArgumentNullException>(entity != null);

      return this.RefreshData(entity);
    }

    /// <summary>
    /// Refresh databound object which is an collection of entities.
    /// </summary>
    /// <typeparam name="TEntity">Type of element to refresh.</typeparam>
    public void Refresh<TEntity>() where TEntity : class
    {
      // Always refreshes the EtfTestInformation set, whatever TEntity is.
      this.RefreshData(EtfTestInformation);
    }

    /// <summary>
    /// Factory method that creates etf context to database.
    /// </summary>
    /// <returns>Etf context.</returns>
    public static IEtfContext Create()
    {
      // Each call opens a new context; the caller owns it and decides its lifetime.
      return new EtfContext();
    }

    /// <summary>
    /// Refreshes a collection of objects in the object context by reloading each object from the database.
    /// </summary>
    /// <param name="refreshMode"> Indicates to Entity Framework how multiple objects with the same key are updated with property values obtained from the database. Valid values are <see cref="System.Data.Entity.Core.Objects.RefreshMode.ClientWins">ClientWins</see> and <see cref="System.Data.Entity.Core.Objects.RefreshMode.StoreWins">StoreWins</see>. </param>
    /// <param name="collection"> Collection of the entity object instance to refresh. </param>
    void IUnitOfWork.Refresh(RefreshMode refreshMode, IEnumerable collection)
    {
      // A null collection raises a plain Exception here, unlike the ArgumentNullException used by
      // the other methods.
      Contract.Requires<System.Exception>(collection != null);

      base.Refresh(refreshMode, collection);
    }

    /// <summary>
    /// Refreshes an entity object by reloading it from the database.
    /// </summary>
    /// <param name="refreshMode"> Indicates to Entity Framework how multiple objects with the same key are updated with property values obtained from the database. Valid values are <see cref="System.Data.Entity.Core.Objects.RefreshMode.ClientWins">ClientWins</see> and <see cref="System.Data.Entity.Core.Objects.RefreshMode.StoreWins">StoreWins</see>. </param>
    /// <param name="entity"> Object instance that is managed by the object context. </param>
    void IUnitOfWork.Refresh(RefreshMode refreshMode, object entity)
    {
      Contract.Requires<ArgumentNullException>(entity != null);

      base.Refresh(refreshMode, entity);
    }

    #endregion Public Methods
  }
}
