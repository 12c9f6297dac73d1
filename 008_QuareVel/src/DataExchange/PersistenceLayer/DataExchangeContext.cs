/*
 * Binds an Entity Framework ObjectContext to two sets, DataExchangeTransmission and
 * DataExchangeEntity, and exposes them through IDataExchangeContext. The constructor builds the
 * connection string from the model information and creates both object sets, which the
 * type-dispatching members use. Save fills in ids and timestamps on added or modified rows, then
 * validates and calls SaveChanges. Get, Query, Add, Delete and Refresh each check the entity type
 * and route the call to the matching set.
 */
using QuareVel.DataPersistence;
using QuareVel.Extensions;
using QuareVel.DatabaseManagement;
using QuareVel.Logging;
using System;
using System.Collections.ObjectModel;
using System.Data.Entity.Core.Objects;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Linq.Expressions;

namespace QuareVel.DataExchange.PersistenceLayer
{
  public class DataExchangeContext : ObjectContext, IDataExchangeContext
  {
    /// <summary>
    /// Shared by all instances; only Save writes to it, when storing fails.
    /// </summary>
    private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PersistenceLayer);

    public DataExchangeContext()
      : base(DatabaseProviderFactory.Instance.GetEntityFrameworkConnectionString(new EntityModelInformation("QuareVel.DataExchange.PersistenceLayer", "DataExchange.PersistenceLayer.DataExchangeModel", "DataExchangeManagementEntities", "BRANODEX.Core")))
    {
      // With lazy loading on, navigation properties of loaded entities are fetched when first
      // accessed.
      ContextOptions.LazyLoadingEnabled = true;

      // Both sets are created once here, and nothing else in the class assigns them.
      DataExchangeTransmissions = CreateObjectSet<DataExchangeTransmission>();
      DataExchangeEntities = CreateObjectSet<DataExchangeEntity>();
    }

    public IObjectSet<DataExchangeTransmission> DataExchangeTransmissions { get; private set; }

    public IObjectSet<DataExchangeEntity> DataExchangeEntities { get; private set; }

    /// <summary>
    /// Always succeeds with an empty message, so Save goes on to SaveChanges whenever no exception
    /// occurs.
    /// </summary>
    public bool ValidateBeforeSave(out string validationErrors)
    {
      validationErrors = string.Empty;

      return true;
    }

    /// <summary>
    /// Returns an empty string on success or a message on validation failure. Exceptions are logged
    /// and rethrown, so callers still receive them.
    /// </summary>
    public string Save()
    {
      try
      {
        string validationErrors;

        foreach (DataExchangeTransmission entity in this.AddedAndModifiedEntities<DataExchangeTransmission>())
        {
          // An empty Guid marks an entity that has no key yet, so it gets a new one.
          if (entity.Id == Guid.Empty)
          {
            entity.Id = Guid.NewGuid();
          }

          // Created is only set while it still holds the default DateTime, but Modified is
          // overwritten on every save. For example, an entity created yesterday and edited now
          // keeps yesterday's Created and gets now as Modified.
          if (entity.Created == DateTime.MinValue)
          {
            entity.Created = DateTime.Now;
          }

          entity.Modified = DateTime.Now;
        }

        // Same stamping rules as for transmissions.
        foreach (DataExchangeEntity entity in this.AddedAndModifiedEntities<DataExchangeEntity>())
        {
          if (entity.Id == Guid.Empty)
          {
            entity.Id = Guid.NewGuid();
          }

          if (entity.Created == DateTime.MinValue)
          {
            entity.Created = DateTime.Now;
          }

          entity.Modified = DateTime.Now;
        }

        // Stamping runs before validation, so validation and SaveChanges see the final values.
        if (ValidateBeforeSave(out validationErrors))
        {
          SaveChanges();

          return string.Empty;
        }

        // The message names the runtime type of this context.
        return string.Format("Data of plugin {0} can't be saved due to validation errors: {1}", GetType(), validationErrors);
      }
      catch (System.Exception exception)
      {
        Logger.Error(exception, "Failure while storing data of plugin {0}.", GetType());

        // A bare throw keeps the original stack trace after logging.
        throw;
      }
    }

    public ObservableCollection<TEntity> ManagedEntities<TEntity>() where TEntity : class
    {
      return this.AllManagedEntities<TEntity>();
    }

    public ObservableCollection<TEntity> Get<TEntity>(NavigationPropertyIncluder navigationPropertyIncluder) where TEntity : class
    {
      // The type must match exactly; any other TEntity, including a derived type, ends in
      // NotImplementedException.
      if (typeof(TEntity) == typeof(DataExchangeTransmission))
      {
        return this.AllManagedEntities<TEntity>().All(DataExchangeTransmissions as IQueryable<TEntity>, navigationPropertyIncluder);
      }
      else if (typeof(TEntity) == typeof(DataExchangeEntity))
      {
        return this.AllManagedEntities<TEntity>().All(DataExchangeEntities as IQueryable<TEntity>, navigationPropertyIncluder);
      }

      throw new NotImplementedException();
    }

    public ObservableCollection<TEntity> Query<TEntity>(Expression<Func<TEntity, bool>> filter, NavigationPropertyIncluder navigationPropertyIncluder) where TEntity : class
    {
      // Query has the same exact-type dispatch as Get, with the filter applied as well.
      Contract.Requires<ArgumentNullException>(filter != null, "filter != null");

      if (typeof(TEntity) == typeof(DataExchangeTransmission))
      {
        return this.AllManagedEntities<TEntity>().Query(DataExchangeTransmissions as IQueryable<TEntity>, filter, navigationPropertyIncluder);
      }
      else if (typeof(TEntity) == typeof(DataExchangeEntity))
      {
        return this.AllManagedEntities<TEntity>().Query(DataExchangeEntities as IQueryable<TEntity>, filter, navigationPropertyIncluder);
      }

      throw new NotImplementedException();
    }

    /// <summary>
    /// Explicit interface implementations, reachable only through IUnitOfWork. They forward to
    /// ObjectContext.Refresh.
    /// </summary>
    void IUnitOfWork.Refresh(RefreshMode refreshMode, System.Collections.IEnumerable collection)
    {
      Contract.Requires<System.Exception>(collection != null, "entityCollection != null");

      base.Refresh(refreshMode, collection);
    }

    void IUnitOfWork.Refresh(RefreshMode refreshMode, object entity)
    {
      Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

      base.Refresh(refreshMode, entity);
    }

    /// <summary>
    /// The `is` checks also accept subclasses; an entity of any other type is silently ignored.
    /// </summary>
    public void Add<TEntity>(TEntity entity) where TEntity : class
    {
      Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

      if (entity is DataExchangeTransmission)
      {
        DataExchangeTransmissions.AddObject(entity as DataExchangeTransmission);
      }
      else if (entity is DataExchangeEntity)
      {
        DataExchangeEntities.AddObject(entity as DataExchangeEntity);
      }
    }

    /// <summary>
    /// Same dispatch as Add; unmatched types are ignored without error.
    /// </summary>
    public void Delete<TEntity>(TEntity entity) where TEntity : class
    {
      Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

      if (entity is DataExchangeTransmission)
      {
        DataExchangeTransmissions.DeleteObject(entity as DataExchangeTransmission);
      }
      else if (entity is DataExchangeEntity)
      {
        DataExchangeEntities.DeleteObject(entity as DataExchangeEntity);
      }
    }

    public TEntity Refresh<TEntity>(TEntity entity) where TEntity : class
    {
      Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

      return this.RefreshData(entity);
    }

    /// <summary>
    /// Reloads the whole set for the given type; other types do nothing.
    /// </summary>
    public void Refresh<TEntity>() where TEntity : class
    {
      if (typeof(TEntity) == typeof(DataExchangeTransmission))
      {
        this.RefreshData(this.DataExchangeTransmissions);
      }
      else if (typeof(TEntity) == typeof(DataExchangeEntity))
      {
        this.RefreshData(this.DataExchangeEntities);
      }
    }

    /// <summary>
    /// Callers receive the interface, so the same code can run against FakeDataExchangeContext.
    /// </summary>
    public static IDataExchangeContext Create()
    {
      return new DataExchangeContext();
    }
  }
}
