/*
 * Entity Framework ObjectContext for ABR quick test records and their Jewett markers, implementing
 * the unit-of-work contract. Generic members dispatch on the entity type to one of the two object
 * sets. Get and Query throw NotImplementedException for any other type, while Add, Delete and
 * Refresh<TEntity>() ignore such types. Save stamps Created and Modified times on pending entities
 * and derives a norm area ID for tests with a valid age group and transducer list, then writes
 * through SaveChanges. Instances come from the static Create, which AbrQuickTestManager passes to
 * its factory.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Linq.Expressions;
using QuareVel.Abr.Service;
using QuareVel.DataPersistence;
using QuareVel.DatabaseManagement;
using QuareVel.Logging;
using QuareVel.AudiologyTest;
using QuareVel.Extensions;

namespace QuareVel.AbrQuick.PersistenceLayer
{
    public class AbrQuickTestInformationContext
        : System.Data.Entity.Core.Objects.ObjectContext, IAbrQuickTestInformationContext
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PersistenceLayer);

        /// <summary>
        /// The provider factory builds the connection string from the four entity model identifiers
        /// given here.
        /// </summary>
        public AbrQuickTestInformationContext() : base(
            DatabaseProviderFactory.Instance.GetEntityFrameworkConnectionString(
                new EntityModelInformation("QuareVel.AbrQuick.PersistenceLayer", "AbrQuick.PersistenceLayer.AbrQuickTestModel",
                    "AbrQuickEntities", "BRANODEX.Test")))
        {
            // Lazy loading with proxies lets the AbrQuickJewettMarkers collections load when first
            // read, as the marker loops in Save and in AbrQuickTestManager do.
            this.ContextOptions.LazyLoadingEnabled = true;
            this.ContextOptions.ProxyCreationEnabled = true;
            // Both sets are created once here; their setters are private, so the sets stay fixed
            // for the context's lifetime.
            this.AbrQuickTestInformation = this.CreateObjectSet<AbrQuickTestInformation>();
            this.AbrQuickJewettMarker = this.CreateObjectSet<AbrQuickJewettMarker>();
            this.AbrQuickTestInformation.Include("AbrQuickJewettMarkers");
        }

        public System.Data.Entity.Core.Objects.IObjectSet<AbrQuickTestInformation> AbrQuickTestInformation { get; private set; }
        public System.Data.Entity.Core.Objects.IObjectSet<AbrQuickJewettMarker> AbrQuickJewettMarker { get; private set; }

        /// <summary>
        /// Returns true with no errors, so Save always goes on to SaveChanges.
        /// </summary>
        public bool ValidateBeforeSave(out string validationErrors)
        {
            validationErrors = string.Empty;
            return true;
        }

        /// <summary>
        /// Returns an empty string after writing, or a message with validation errors and no write.
        /// Exceptions, including those from SaveChanges, are logged and rethrown.
        /// </summary>
        public string Save()
        {
            try
            {
                foreach (var abrQuickTest
                in this.AddedAndModifiedEntities<AbrQuickTestInformation>())
                {
                    // Markers reached through a pending test are stamped here even when the marker
                    // itself has no pending change. Each one gets a new Modified time, and gets
                    // Created only if it still holds DateTime.MinValue.
                    if (abrQuickTest.AbrQuickJewettMarkers != null
                        && abrQuickTest.AbrQuickJewettMarkers.Count > 0)
                    {
                        foreach (var jewettMarker in abrQuickTest.AbrQuickJewettMarkers)
                        {
                            if (jewettMarker.Created == DateTime.MinValue)
                            {
                                jewettMarker.Created = DateTime.Now;
                            }
                            jewettMarker.Modified = DateTime.Now;
                        }
                    }

                    // A norm area is looked up only when AgeGroup is from 0 to 5 and the
                    // transducer list is non-null. The ProbeTypes projection drops nothing, so the
                    // check amounts to the list being non-empty. Example: AgeGroup 3 with one
                    // transducer code qualifies, while AgeGroup 6 or an empty list leaves
                    // NormAreaId unchanged.
                    if (abrQuickTest.AgeGroup != null
                        && abrQuickTest.AgeGroup >= 0
                        && abrQuickTest.AgeGroup <= 5
                        && abrQuickTest.TransducerTypeList != null
                        && abrQuickTest.TransducerTypeList
                            .Select(transducerTypeNumber => (ProbeTypes) transducerTypeNumber)
                            .ToList()
                            .Any())
                    {
                        // The candidate sets for the test's transducers and stimulus type are
                        // fetched first; GetNormAreaId then picks one from that list for the age
                        // group.
                        var normAreas =
                            StandardNormAreasProviderService.Instance.GetNormAreas(abrQuickTest.TransducerTypeList,
                                (AbrStimulusType)abrQuickTest.StimulusType);
                        abrQuickTest.NormAreaId =
                            StandardNormAreasProviderService.Instance.GetNormAreaId(
                                normAreas,
                                abrQuickTest.AgeGroup.Value, abrQuickTest.TransducerTypeList,
                                (AbrStimulusType)abrQuickTest.StimulusType);
                    }

                    // Assigned on every save, replacing whatever value the record held before.
                    abrQuickTest.NormAreasToShow = 7;

                    // Created is nullable here; both null and DateTime.MinValue count as unset, so
                    // an existing timestamp is kept.
                    if (!abrQuickTest.Created.HasValue
                        || abrQuickTest.Created == DateTime.MinValue)
                    {
                        abrQuickTest.Created = DateTime.Now;
                    }

                    abrQuickTest.Modified = DateTime.Now;
                }

                // Covers markers that changed on their own, including those whose test has no
                // pending change; a marker already stamped in the loop above gets Modified set
                // once more.
                foreach (var jewettMarker
                in this.AddedAndModifiedEntities<AbrQuickJewettMarker>())
                {
                    if (jewettMarker.Created == DateTime.MinValue)
                    {
                        jewettMarker.Created = DateTime.Now;
                    }
                    jewettMarker.Modified = DateTime.Now;
                }

                string validationErrors = string.Empty;
                // The timestamps and norm area ID set above are in place before SaveChanges writes
                // them.
                if (ValidateBeforeSave(out validationErrors))
                {
                    this.SaveChanges();
                    return string.Empty;
                }

                return string.Format("ABR test data not saved due to validation errors: {0}", validationErrors);
            }
            catch (System.Exception e)
            {
                Logger.Error(e, "Failure while storing ABR data.");
                throw;
            }
        }

        /// <summary>
        /// Hands back AllManagedEntities for the type, without the type dispatch that Get performs.
        /// </summary>
        public ObservableCollection<TEntity> ManagedEntities<TEntity>()
            where TEntity : class
        {
            return this.AllManagedEntities<TEntity>();
        }

        /// <summary>
        /// Combines the tracked entities with the matching object set through
        /// EntityFrameworkHelper.All, optionally including navigation properties. The cast to
        /// IQueryable&lt;TEntity&gt; holds because the type check has matched TEntity to that set.
        /// </summary>
        public ObservableCollection<TEntity> Get<TEntity>(NavigationPropertyIncluder navigationPropertyIncluder = null)
            where TEntity : class
        {
            if (typeof(TEntity) == typeof(AbrQuickTestInformation))
            {
                return EntityFrameworkHelper.All<TEntity>(
                    this.AllManagedEntities<TEntity>(), (IQueryable<TEntity>)this.AbrQuickTestInformation, navigationPropertyIncluder);
            }

            if (typeof(TEntity) == typeof(AbrQuickJewettMarker))
            {
                return EntityFrameworkHelper.All<TEntity>(
                    this.AllManagedEntities<TEntity>(), (IQueryable<TEntity>)this.AbrQuickJewettMarker, navigationPropertyIncluder);
            }

            // Any other entity type is rejected.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Uses the same dispatch as Get, with EntityFrameworkHelper.Query applying the filter; a
        /// null filter fails the contract check with ArgumentNullException.
        /// </summary>
        public ObservableCollection<TEntity> Query<TEntity>(Expression<Func<TEntity, bool>> filter, 
            NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(filter != null, "filter != null");

            ObservableCollection<TEntity> entities;
            if (typeof (TEntity) == typeof (AbrQuickTestInformation))
            {
                entities = EntityFrameworkHelper.Query(this.AllManagedEntities<TEntity>(), (IQueryable<TEntity>)this.AbrQuickTestInformation, filter,
                    navigationPropertyIncluder);
            }
            else if (typeof (TEntity) == typeof (AbrQuickJewettMarker))
            {
                entities = EntityFrameworkHelper.Query(this.AllManagedEntities<TEntity>(), (IQueryable<TEntity>)this.AbrQuickJewettMarker, filter,
                    navigationPropertyIncluder);
            }
            else
            {
                throw new NotImplementedException();
            }
            return entities;
        }

        /// <summary>
        /// Queues a new entity on its object set; for any other type it does nothing and raises no
        /// error.
        /// </summary>
        public void Add<TEntity>(TEntity entity)
            where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

            if (entity is AbrQuickTestInformation)
            {
                this.AbrQuickTestInformation.AddObject(entity as AbrQuickTestInformation);
            }
            else if (entity is AbrQuickJewettMarker)
            {
                this.AbrQuickJewettMarker.AddObject(entity as AbrQuickJewettMarker);
            }
        }

        /// <summary>
        /// Marks the entity for deletion in its set; the database row is removed when SaveChanges
        /// runs in Save. Unrecognized types are ignored.
        /// </summary>
        public void Delete<TEntity>(TEntity entity)
            where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

            if (entity is AbrQuickTestInformation)
            {
                this.AbrQuickTestInformation.DeleteObject(entity as AbrQuickTestInformation);
            }
            else if (entity is AbrQuickJewettMarker)
            {
                this.AbrQuickJewettMarker.DeleteObject(entity as AbrQuickJewettMarker);
            }
        }

        /// <summary>
        /// Reloads one entity through RefreshData and returns that call's result.
        /// </summary>
        public TEntity Refresh<TEntity>(TEntity entity)
            where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null, "entity != null");

            var refreshedEntity = this.RefreshData(entity);

            return refreshedEntity;
        }

        /// <summary>
        /// Refreshes a whole object set for the two handled types; for any other type it does
        /// nothing.
        /// </summary>
        public void Refresh<TEntity>()
            where TEntity : class
        {
            if (typeof(TEntity) == typeof(AbrQuickTestInformation))
            {
                this.RefreshData(this.AbrQuickTestInformation);
            }
            else if (typeof(TEntity) == typeof(AbrQuickJewettMarker))
            {
                this.RefreshData(this.AbrQuickJewettMarker);
            }
        }

        /// <summary>
        /// Factory method that AbrQuickTestManager's default constructor passes to
        /// UnitOfWorkFactory.
        /// </summary>
        public static IAbrQuickTestInformationContext Create()
        {
            return new AbrQuickTestInformationContext();
        }

        /// <summary>
        /// The explicit interface members check the argument for null, then forward straight to
        /// ObjectContext.Refresh.
        /// </summary>
        void IUnitOfWork.Refresh(System.Data.Entity.Core.Objects.RefreshMode refreshMode, System.Collections.IEnumerable collection)
        {
            Contract.Requires<System.Exception>(collection != null, "entityCollection != null");
            base.Refresh(refreshMode, collection);
        }

        void IUnitOfWork.Refresh(System.Data.Entity.Core.Objects.RefreshMode refreshMode, object entity)
        {
            Contract.Requires<ArgumentNullException>(entity != null, "entity != null");
            base.Refresh(refreshMode, entity);
        }
    }
}
