/*
 * Implements IDataExchangeContext in memory with FakeObjectSet collections, so no database is
 * involved. The sets are created lazily on first access. Add and Delete route entities into them
 * by type, and ManagedEntities and Get return their contents as observable collections. Save and
 * ValidateBeforeSave report success without doing any work. Refresh of a single entity returns
 * that entity unchanged.
 */
using QuareVel.Extensions;
using QuareVel.DataPersistence;
using QuareVel.UnitTest;
using System;
using System.Collections.ObjectModel;
using System.Data.Entity.Core.Objects;
using System.Diagnostics.Contracts;
using System.Linq.Expressions;

namespace QuareVel.DataExchange.PersistenceLayer
{
  public class FakeDataExchangeContext : IDataExchangeContext
  {
    /// <summary>
    /// These stay null until the matching property getter first runs.
    /// </summary>
    private IObjectSet<DataExchangeTransmission> _dataExchangeTransmissions;
    private IObjectSet<DataExchangeEntity> _dataExchangeEntities;

    public IObjectSet<DataExchangeTransmission> DataExchangeTransmissions
    {
      get { return _dataExchangeTransmissions ?? (_dataExchangeTransmissions = new FakeObjectSet<DataExchangeTransmission>()); }
      // Only a FakeObjectSet is kept. Any other IObjectSet becomes null, so the next get replaces
      // it with a new empty set.
      set { _dataExchangeTransmissions = value as FakeObjectSet<DataExchangeTransmission>; }
    }

    public IObjectSet<DataExchangeEntity> DataExchangeEntities
    {
      get { return _dataExchangeEntities ?? (_dataExchangeEntities = new FakeObjectSet<DataExchangeEntity>()); }
      set { _dataExchangeEntities = value as FakeObjectSet<DataExchangeEntity>; }
    }

    /// <summary>
    /// Never assigned in this class, so it stays null.
    /// </summary>
    public ObjectContextOptions ContextOptions { get; private set; }

    public bool ValidateBeforeSave(out string validationErrors)
    {
      validationErrors = string.Empty;

      return true;
    }

    /// <summary>
    /// Assigns no ids or timestamps, so entities keep whatever values the caller set.
    /// </summary>
    public string Save()
    {
      return string.Empty;
    }

    public ObservableCollection<TEntity> ManagedEntities<TEntity>() where TEntity : class
    {
      // ToObservableCollection yields an ObservableCollection of the concrete entity type; the as
      // cast succeeds only when TEntity is exactly that type. Any other type returns null instead
      // of throwing.
      if (typeof(TEntity) == typeof(DataExchangeTransmission))
      {
        return DataExchangeTransmissions.ToObservableCollection() as ObservableCollection<TEntity>;
      }
      else if (typeof(TEntity) == typeof(DataExchangeEntity))
      {
        return DataExchangeEntities.ToObservableCollection() as ObservableCollection<TEntity>;
      }

      return null;
    }

    /// <summary>
    /// navigationPropertyIncluder is ignored, so the result is the same as ManagedEntities.
    /// </summary>
    public ObservableCollection<TEntity> Get<TEntity>(NavigationPropertyIncluder navigationPropertyIncluder) where TEntity : class
    {
      if (typeof(TEntity) == typeof(DataExchangeTransmission))
      {
        return DataExchangeTransmissions.ToObservableCollection() as ObservableCollection<TEntity>;
      }
      else if (typeof(TEntity) == typeof(DataExchangeEntity))
      {
        return DataExchangeEntities.ToObservableCollection() as ObservableCollection<TEntity>;
      }

      return null;
    }

    public ObservableCollection<TEntity> Query<TEntity>(Expression<Func<TEntity, bool>> filter, NavigationPropertyIncluder navigationPropertyIncluder) where TEntity : class
    {
      Contract.Requires<ArgumentNullException>(filter != null, "filter != null");

      throw new NotImplementedException();
    }

    public void Add<TEntity>(TEntity entity) where TEntity : class
    {
      Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

      // Uses `is`, so subclasses are added too; other types are ignored.
      if (entity is DataExchangeTransmission)
      {
        DataExchangeTransmissions.AddObject(entity as DataExchangeTransmission);
      }
      else if (entity is DataExchangeEntity)
      {
        DataExchangeEntities.AddObject(entity as DataExchangeEntity);
      }
    }

    public void Delete<TEntity>(TEntity entity) where TEntity : class
    {
      Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

      // Removes the entity from the matching set; unmatched types do nothing.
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

      // Returns the same instance, since there is no store to reload from.
      return entity;
    }

    public void Refresh<TEntity>() where TEntity : class
    {
      if (typeof(TEntity) == typeof(DataExchangeTransmission))
      {
        // This call resolves to the generic Refresh<TEntity>(TEntity) with the set as argument,
        // which returns the set unchanged, so nothing is reloaded.
        this.Refresh(this.DataExchangeTransmissions);
      }
      else if (typeof(TEntity) == typeof(DataExchangeEntity))
      {
        this.Refresh(this.DataExchangeEntities);
      }
    }

    public void Refresh(RefreshMode refreshMode, System.Collections.IEnumerable entityCollection)
    {
      Contract.Requires<System.Exception>(entityCollection != null, "entityCollection != null");

      throw new NotImplementedException();
    }

    public void Refresh(RefreshMode refreshMode, object entity)
    {
      Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

      throw new NotImplementedException();
    }

    /// <summary>
    /// Passes the include path to the matching set; other entity types are ignored.
    /// </summary>
    public void Include<TEntity>(string path) where TEntity : class
    {
      if (typeof(TEntity) == typeof(DataExchangeTransmission))
      {
        DataExchangeTransmissions.Include(path);
      }
      else if (typeof(TEntity) == typeof(DataExchangeEntity))
      {
        DataExchangeEntities.Include(path);
      }
    }

    public void Dispose()
    {
      // There is nothing to release here except suppressing finalization.
      GC.SuppressFinalize(this);
    }
  }
}
