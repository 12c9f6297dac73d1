/*
 * Exposes VEMP test entities and their peak markers through an Entity Framework ObjectContext that
 * also serves as a unit of work. Get, Query, Add, Delete and Refresh each dispatch on the entity
 * type to one of the two object sets made in the constructor. Save stamps Created and Modified on
 * added or modified tests and markers before calling SaveChanges. Create is the factory that
 * unit-of-work factories use to build a fresh context.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Entity.Core.Objects;
using System.Diagnostics.Contracts;
using System.Linq;

using JetBrains.Annotations;

using QuareVel.DataPersistence;
using QuareVel.DatabaseManagement;
using QuareVel.Logging;
using QuareVel.Extensions;
using System.Data.Entity.Core;
using QuareVel.DatabaseManagement.Adapter;

namespace QuareVel.Vemp.PersistenceLayer
{
    /// <summary>
    /// Implements an object context built on top of the Entity Framework that exposes all VEMP test model entities.
    /// 
    /// This is the interface to all persistence code implementations, i.e. this class shows all entities that are known to be stored in a database.
    /// </summary>
    public class VempTestInformationContext : ObjectContext, IVempTestInformationContext, IUnitOfWork
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PersistenceLayer);

        /// <summary>
        /// Builds the Entity Framework connection string from the model's assembly, metadata name,
        /// container name and database name via the provider factory, so the context targets
        /// whatever database that factory is set up for.
        /// </summary>
        public VempTestInformationContext()
            : base(DatabaseProviderFactory.Instance.GetEntityFrameworkConnectionString(new EntityModelInformation(
                "QuareVel.Vemp.PersistenceLayer",
                "Vemp.PersistenceLayer.VempTestModel",
                "VempEntities",
                "BRANODEX.Test")))
        {
            // Lazy loading with proxies lets navigation properties such as VempPeakMarkers load on
            // first access without explicit includes.
            ContextOptions.LazyLoadingEnabled = true;
            ContextOptions.ProxyCreationEnabled = true;

            // Call the CreateObjectSet<T> for all the objects in your object context.
            VempTestInformation = CreateObjectSet<VempTestInformation>();
            VempPeakMarker = CreateObjectSet<VempPeakMarker>();

            VempTestInformation.Include("VempPeakMarkers");
        }

        public IObjectSet<VempTestInformation> VempTestInformation { get; private set; }

        public IObjectSet<VempPeakMarker> VempPeakMarker { get; private set; }

        /// <summary>
        /// Always succeeds with an empty message, so Save goes straight on to SaveChanges.
        /// </summary>
        public bool ValidateBeforeSave(out string validationErrors)
        {
            validationErrors = string.Empty;

            return true;
        }

        /// <summary>
        /// Save all model changes.
        /// </summary>
        /// <returns>Error text if something has been went wrong.</returns>
        public string Save()
        {
            // Any exception, including one from SaveChanges, is logged and rethrown with throw; so
            // the caller still gets the original stack trace.
            try
            {
                // Check VemtTestInformation management entities.
                foreach (var entry in this.AddedAndModifiedEntities<VempTestInformation>())
                {
                    // VEMP peak markers
                    if (entry.VempPeakMarkers != null 
                        && entry.VempPeakMarkers.Count > 0)
                    {
                        // Markers reached through a changed test are stamped here even if the
                        // marker itself was untouched, so they get a fresh Modified value too.
                        foreach (var vpm in entry.VempPeakMarkers)
                        {
                            // DateTime.MinValue is the default of an unset non-nullable date, so
                            // it picks out a marker that has never been stamped.
                            if (vpm.Created == DateTime.MinValue)
                            {
                                vpm.Created = DateTime.Now;
                            }

                            vpm.Modified = DateTime.Now;
                        }
                    }

                    // VempTestInformation
                    if (entry.Created == null || entry.Created == default(DateTime))
                    {
                        entry.Created = DateTime.Now;
                    }

                    entry.Modified = DateTime.Now;
                }

                // Check VemtPeakMarker management entities.
                foreach (var entry in this.AddedAndModifiedEntities<VempPeakMarker>())
                {
                    // Markers changed on their own, without their test, are stamped here; a marker
                    // already stamped in the first loop just gets Modified set again.
                    if (entry.Created == DateTime.MinValue)
                    {
                        entry.Created = DateTime.Now;
                    }

                    entry.Modified = DateTime.Now;
                }

                string validationErrors;
                // Stamping happens before validation and SaveChanges so the timestamps are written
                // in the same save.
                if (ValidateBeforeSave(out validationErrors))
                {
                    // Save all changes to underlying persistence storage.
                    SaveChanges();

                    return string.Empty;
                }

                return string.Format("VEMP test data not saved due to validation errors: {0}", validationErrors);
            }
            catch (System.Exception e)
            {
                Logger.Error(e, "Failure while storing VEMP data.");
                throw;
            }
        }

        public ObservableCollection<TEntity> ManagedEntities<TEntity>()
            where TEntity : class
        {
            return this.AllManagedEntities<TEntity>();
        }

        /// <summary>
        /// Chooses the object set by comparing TEntity with the two entity types and casts it to
        /// IQueryable&lt;TEntity&gt;, which holds only because the types match; any other type
        /// throws NotImplementedException.
        /// </summary>
        public ObservableCollection<TEntity> Get<TEntity>(NavigationPropertyIncluder navigationPropertyIncluder = null)
            where TEntity : class
        {
            if (typeof(TEntity) == typeof(VempTestInformation))
            {
                return EntityFrameworkHelper.All(this.AllManagedEntities<TEntity>(), (IQueryable<TEntity>)VempTestInformation, navigationPropertyIncluder);
            }
            if (typeof(TEntity) == typeof(VempPeakMarker))
            {
                return EntityFrameworkHelper.All(this.AllManagedEntities<TEntity>(), (IQueryable<TEntity>)VempPeakMarker, navigationPropertyIncluder);
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// Same dispatch as Get, with a required filter expression passed on to the helper; an
        /// unknown entity type throws NotImplementedException.
        /// </summary>
        public ObservableCollection<TEntity> Query<TEntity>([NotNull]System.Linq.Expressions.Expression<Func<TEntity, bool>> filter, NavigationPropertyIncluder navigationPropertyIncluder = null)
            where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(filter != null, "filter != null");

            ObservableCollection<TEntity> tmp;
            if (typeof(TEntity) == typeof(VempTestInformation))
            {
                tmp = EntityFrameworkHelper.Query(this.AllManagedEntities<TEntity>(), (IQueryable<TEntity>)VempTestInformation, filter, navigationPropertyIncluder);
            }
            else if (typeof(TEntity) == typeof(VempPeakMarker))
            {
                tmp = EntityFrameworkHelper.Query(this.AllManagedEntities<TEntity>(), (IQueryable<TEntity>)VempPeakMarker, filter, navigationPropertyIncluder);
            }
            else
            {
                throw new NotImplementedException();
            }

            return tmp;
        }

        /// <summary>
        /// Dispatches on the entity's runtime type rather than TEntity; an entity of any other type
        /// is ignored without error, unlike Get and Query, which throw.
        /// </summary>
        public void Add<TEntity>([NotNull]TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

            if (entity is VempTestInformation)
            {
                VempTestInformation.AddObject(entity as VempTestInformation);
            }
            else if (entity is VempPeakMarker)
            {
                VempPeakMarker.AddObject(entity as VempPeakMarker);
            }
        }

        /// <summary>
        /// Marks the entity for deletion in its object set, carried out at the next SaveChanges; as
        /// with Add, an entity of any other type is ignored.
        /// </summary>
        public void Delete<TEntity>([NotNull]TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

            if (entity is VempTestInformation)
            {
                VempTestInformation.DeleteObject(entity as VempTestInformation);
            }
            else if (entity is VempPeakMarker)
            {
                VempPeakMarker.DeleteObject(entity as VempPeakMarker);
            }
        }

        public TEntity Refresh<TEntity>([NotNull]TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

            var retValue = this.RefreshData(entity);

            return retValue;
        }

        /// <summary>
        /// Refreshes the whole object set for the given type; any other type does nothing.
        /// </summary>
        public void Refresh<TEntity>() where TEntity : class
        {
            if (typeof(TEntity) == typeof(VempTestInformation))
            {
                this.RefreshData(VempTestInformation);
            }
            else if (typeof(TEntity) == typeof(VempPeakMarker))
            {
                this.RefreshData(VempPeakMarker);
            }
        }

        /// <summary>
        /// Returns the interface type so it can be passed as the creation delegate to
        /// UnitOfWorkFactory, as VempTestManager's default constructor does.
        /// </summary>
        public static IVempTestInformationContext Create()
        {
            return new VempTestInformationContext();
        }

        #region Implementation of IUnitOfWork

        /// <summary>
        /// Explicit interface members, reachable only through IUnitOfWork, that forward to
        /// ObjectContext.Refresh with the chosen refresh mode after a null check.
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

        #endregion
    }
}
