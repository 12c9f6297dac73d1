/*
 * Connects through the connection string that the database provider factory builds from the model
 * information and exposes one object set, created in the constructor, through which all reads and
 * writes go. Get and Query pass both the entities the context already tracks and that set to
 * EntityFrameworkHelper. Save stamps creation and modification times on added and modified
 * entities, then validates and writes them in one SaveChanges call.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Data.Entity.Core.Objects;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Linq.Expressions;
using QuareVel.DatabaseManagement;
using QuareVel.DataPersistence;
using QuareVel.Extensions;
using QuareVel.Logging;

namespace QuareVel.Basd.PersistenceLayer
{
  /// <summary>
  /// Entity Framework unit of work handling only BasdTestInformation; generic members throw
  /// NotSupportedException for other entity types.
  /// </summary>
  public class BasdContext : ObjectContext, IBasdContext, IUnitOfWork, IDisposable
  {
    #region Logger

    private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PersistenceLayer);

    #endregion

    #region Construction

    public BasdContext()
      : base(DatabaseProviderFactory.Instance.GetEntityFrameworkConnectionString(
        new EntityModelInformation("QuareVel.Basd.PersistenceLayer", "Basd.PersistenceLayer.BasdTestModel", "BasdEntities", "BRANODEX.Test")))
    {
      // With lazy loading off, related entities are not loaded when accessed, so callers must pass
      // a NavigationPropertyIncluder to Get or Query to load them.
      ContextOptions.LazyLoadingEnabled = false;
      ContextOptions.ProxyCreationEnabled = true;
      // Get, Query, Add, Delete and the parameterless Refresh all use this set, so it must exist
      // before any of them runs.
      this.BasdTestInformation = this.CreateObjectSet<BasdTestInformation>();
    }

    public static IBasdContext Create()
    {
      return new BasdContext();
    }

    #endregion

    public IObjectSet<BasdTestInformation> BasdTestInformation { get; set; }

    #region IUnitOfWork Members

    /// <summary>
    /// Always reports success with no errors, so Save always goes on to SaveChanges.
    /// </summary>
    public bool ValidateBeforeSave(out string validationErrors)
    {
      validationErrors = string.Empty;
      return true;
    }

    public string Save()
    {
      try
      {
        // Timestamps are set before SaveChanges so they are written in the same save. Created is
        // filled in only when it is missing or DateTime.MinValue, so re-saving keeps the first
        // value, while Modified is updated on every save; both use local time.
        foreach (BasdTestInformation entity in EntityFrameworkExtensions.AddedAndModifiedEntities<BasdTestInformation>(this))
        {
          if (!entity.Created.HasValue || entity.Created == DateTime.MinValue)
          {
            entity.Created = DateTime.Now;
          }

          entity.Modified = DateTime.Now;
        }

        string validationErrors;
        if (this.ValidateBeforeSave(out validationErrors))
        {
          this.SaveChanges();
          return string.Empty;
        }

        return string.Format("Test data not saved due to validation errors: {0}", validationErrors);
      }
      catch (System.Exception ex)
      {
        // The error is logged with the context type and then rethrown, so the caller still sees
        // the failure.
        Logger.Error(ex, "Failure while storing test data for {0}.", this.GetType());
        throw;
      }
    }

    public ObservableCollection<TEntity> ManagedEntities<TEntity>() where TEntity : class
    {
      return EntityFrameworkExtensions.AllManagedEntities<TEntity>(this);
    }

    public ObservableCollection<TEntity> Get<TEntity>(NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
    {
      if (typeof(TEntity) == typeof(BasdTestInformation))
      {
        // The cast goes through object because a generic IQueryable<TEntity> cannot be converted
        // from the concrete set directly; it succeeds at runtime because TEntity is
        // BasdTestInformation in this branch.
        return EntityFrameworkHelper.All<TEntity>(
          EntityFrameworkExtensions.AllManagedEntities<TEntity>(this),
          (IQueryable<TEntity>)(object)this.BasdTestInformation,
          navigationPropertyIncluder);
      }

      throw new NotSupportedException();
    }

    public ObservableCollection<TEntity> Query<TEntity>(Expression<Func<TEntity, bool>> filter, NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
    {
      Contract.Requires<ArgumentNullException>(filter != null);

      ObservableCollection<TEntity> result;
      if (typeof(TEntity) == typeof(BasdTestInformation))
      {
        result = EntityFrameworkHelper.Query<TEntity>(
          EntityFrameworkExtensions.AllManagedEntities<TEntity>(this),
          (IQueryable<TEntity>)(object)this.BasdTestInformation,
          filter,
          navigationPropertyIncluder);
      }
      else
      {
        throw new NotSupportedException();
      }

      return result;
    }

    public void Add<TEntity>(TEntity entity) where TEntity : class
    {
      Contract.Requires<ArgumentNullException>(entity != null);

      // Entities of other types are ignored without an error here and in Delete, unlike Get and
      // Query, which throw.
      if (entity is BasdTestInformation)
      {
        this.BasdTestInformation.AddObject(entity as BasdTestInformation);
      }
    }

    public void Delete<TEntity>(TEntity entity) where TEntity : class
    {
      Contract.Requires<ArgumentNullException>(entity != null);

      if (entity is BasdTestInformation)
      {
        this.BasdTestInformation.DeleteObject(entity as BasdTestInformation);
      }
    }

    public TEntity Refresh<TEntity>(TEntity entity) where TEntity : class
    {
      Contract.Requires<ArgumentNullException>(entity != null);

      TEntity result = EntityFrameworkExtensions.RefreshData<TEntity>(this, entity);
      return result;
    }

    /// <summary>
    /// Always refreshes the BasdTestInformation set whatever TEntity is given.
    /// </summary>
    public void Refresh<TEntity>() where TEntity : class
    {
      EntityFrameworkExtensions.RefreshData<IObjectSet<BasdTestInformation>>(this, this.BasdTestInformation);
    }

    /// <summary>
    /// These explicit implementations are reached only through an IUnitOfWork reference and forward
    /// to ObjectContext.Refresh after checking the argument.
    /// </summary>
    void IUnitOfWork.Refresh(RefreshMode refreshMode, IEnumerable collection)
    {
      Contract.Requires<System.Exception>(collection != null);
      base.Refresh(refreshMode, collection);
    }

    void IUnitOfWork.Refresh(RefreshMode refreshMode, object entity)
    {
      Contract.Requires<ArgumentNullException>(entity != null);
      base.Refresh(refreshMode, entity);
    }

    #endregion
  }
}
