/*
 * Provides an in-memory IResourceContext that keeps ResourceTranslation objects in a FakeObjectSet
 * instead of a database. Add and Delete go through the ResourceTranslations property, which
 * creates the set on first use, and ManagedEntities reads that same set back as an
 * ObservableCollection. Validation, saving and the single-entity Refresh do no work and report
 * success, so callers can run their save path without a store.
 */
using System;
using System.Diagnostics.Contracts;
using QuareVel.Extensions;
using QuareVel.UnitTest;

namespace QuareVel.ResourceManager.PersistenceLayer
{
    public class FakeResourceContext : IResourceContext
    {
        /// <summary>
        /// Only suppresses finalization, since the context holds no connection or other resource to
        /// release.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Backing set shared by Add, Delete, ManagedEntities and Refresh; stays null until the
        /// property getter or setter assigns it.
        /// </summary>
        private System.Data.Entity.Core.Objects.IObjectSet<ResourceTranslation> resourceTranslations;

        public System.Data.Entity.Core.Objects.IObjectSet<ResourceTranslation> ResourceTranslations
        {
            get
            {
                // Creates an empty FakeObjectSet on first read, so Add and Delete work without any
                // setup.
                return this.resourceTranslations ?? (this.resourceTranslations = new FakeObjectSet<ResourceTranslation>());
            }
            set
            {
                // Only a FakeObjectSet is kept; any other IObjectSet becomes null here, and the
                // next read then replaces it with a new empty set.
                this.resourceTranslations = value as FakeObjectSet<ResourceTranslation>;
            }
        }


        /// <summary>
        /// Never assigned in this class, so it reads as null.
        /// </summary>
        public System.Data.Entity.Core.Objects.ObjectContextOptions ContextOptions { get; private set; }

        public bool ValidateBeforeSave(out string validationErrors)
        {
            // Always reports no errors, matching the empty string Save returns for success.
            validationErrors = string.Empty;
            return true;
        }

        public string Save()
        {
            return string.Empty;
        }

        public System.Collections.ObjectModel.ObservableCollection<TEntity> ManagedEntities<TEntity>() where TEntity : class
        {
            if (typeof(TEntity) == typeof(ResourceTranslation))
            {
                // Reads the field rather than the property, so no set is created here; any TEntity
                // other than ResourceTranslation gets null.
                return this.resourceTranslations.ToObservableCollection() as System.Collections.ObjectModel.ObservableCollection<TEntity>;
            }
            return null;
        }

        public System.Collections.ObjectModel.ObservableCollection<TEntity> Get<TEntity>(DataPersistence.NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
        {
            throw new NotImplementedException();
        }

        public System.Collections.ObjectModel.ObservableCollection<TEntity> Query<TEntity>(System.Linq.Expressions.Expression<Func<TEntity, bool>> filter, DataPersistence.NavigationPropertyIncluder navigationPropertyIncluder = null) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(filter != null);
            throw new NotImplementedException();
        }

        public void Add<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            if (entity is ResourceTranslation)
            {
                // Entities of any other type are silently ignored.
                this.ResourceTranslations.AddObject(entity as ResourceTranslation);
            }
        }

        public void Delete<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            if (entity is ResourceTranslation)
            {
                this.ResourceTranslations.DeleteObject(entity as ResourceTranslation);
            }
        }

        public TEntity Refresh<TEntity>(TEntity entity) where TEntity : class
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            // Returns the same instance unchanged, as there is no store to reload from.
            return entity;
        }

        public void Refresh<TEntity>() where TEntity : class
        {
            if (typeof(TEntity) == typeof(ResourceTranslation))
            {
                // Binds to the generic Refresh(entity) overload with the set itself as the entity,
                // which only returns it; the property access still creates the set if needed.
                this.Refresh(ResourceTranslations);
            }
        }

        public void Refresh(System.Data.Entity.Core.Objects.RefreshMode refreshMode, System.Collections.IEnumerable entityCollection)
        {
            Contract.Requires<System.Exception>(entityCollection != null);
            throw new NotImplementedException();
        }

        public void Refresh(System.Data.Entity.Core.Objects.RefreshMode refreshMode, object entity)
        {
            Contract.Requires<ArgumentNullException>(entity != null);

            throw new NotImplementedException();
        }
    }
}
