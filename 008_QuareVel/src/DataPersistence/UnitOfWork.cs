using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Objects;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using QuareVel.Exception;
using QuareVel.Logging;

namespace QuareVel.DataPersistence
{
    /// <summary>
    /// Defines a class responsible for managing the persisting process.
    /// </summary>
    [DebuggerDisplay("UnitOfWork {Id}")]
    public class UnitOfWork : IDisposable
    {
        #region Private Fields
        private readonly ILogger _logger;
        /// <summary>
        /// Values are UnitOfWorkFactory delegates stored as object, since each one has a different
        /// type argument; they are cast back when a context is first requested.
        /// </summary>
        private readonly Dictionary<Type, object> _unitOfWorkFactories;
        /// <summary>
        /// Holds at most one context per type; it is created on first request and reused until
        /// Dispose.
        /// </summary>
        private readonly Dictionary<Type, IUnitOfWork> _unitsOfWork;
        private readonly IPersistenceFailureStrategy _failureStrategy;
        private bool _instanceDisposed;
        #endregion Private Fields

        #region Public Properties
        /// <summary>
        /// Gets/sets the options used for context configuration.
        /// </summary>
        public UnitOfWorkOptions ContextOptions { get; private set; }

        /// <summary>
        /// Gets the unique ID of this UnitOfWork instance.
        /// </summary>
        public Guid Id { get; private set; }
        #endregion Public Properties

        #region Constructors
        /// <summary>
        /// Creates a new instance of the UnitOfWork type.
        /// </summary>
        public UnitOfWork()
            : this(new ThrowPersistenceExceptionStrategy())
        {
        }
        
        /// <summary>
        /// Creates a new instance of the UnitOfWork type with a given strategy for persistence failures.
        /// </summary>
        /// <param name="failureStrategy">Strategy for handling failures.</param>
        public UnitOfWork(IPersistenceFailureStrategy failureStrategy)
        {
            Contract.Requires<ArgumentNullException>(failureStrategy != null);

            _logger = LogFactory.Instance.Create(Log.PersistenceLayer);
            Id = Guid.NewGuid();
            _unitOfWorkFactories = new Dictionary<Type, object>();
            _unitsOfWork = new Dictionary<Type, IUnitOfWork>();

            ContextOptions = new UnitOfWorkOptions();
            // Later changes to the options are pushed to every context already created; new
            // contexts copy the options when they are created.
            ContextOptions.PropertyChanged += this.OnContextOptionsChanged;
            _failureStrategy = failureStrategy;
        }
        #endregion Constructors

        #region Public Methods
        /// <summary>
        /// Gets the ObjectContext instance for the given type.
        /// </summary>
        /// <typeparam name="TUnitOfWork">Type of the UnitOfWork.</typeparam>
        /// <returns>The UnitOfWork instance.</returns>
        public TUnitOfWork GetUnitOfWork<TUnitOfWork>() where TUnitOfWork : class, IUnitOfWork
        {
            IUnitOfWork unitOfWork = null;

            // The loop repeats until a context is found or the failure strategy throws; a strategy
            // that returns without throwing makes it try again.
            bool retry = true;
            while (retry)
            {
                try
                {
                    // A cached context is returned as is, so options set at creation time are not
                    // copied again.
                    if (_unitsOfWork.ContainsKey(typeof(TUnitOfWork)))
                    {
                        unitOfWork = _unitsOfWork[typeof(TUnitOfWork)];
                    }
                    else
                    {
                        if (_unitOfWorkFactories.ContainsKey(typeof(TUnitOfWork)))
                        {
                            object factory = _unitOfWorkFactories[typeof(TUnitOfWork)];
                            // A factory of a different type argument is not used, and the method
                            // then ends in UnitOfWorkNotFoundException.
                            if (factory != null && factory is UnitOfWorkFactory<TUnitOfWork>)
                            {
                                var typedFactory = factory as UnitOfWorkFactory<TUnitOfWork>;
                                if (typedFactory != null) unitOfWork = typedFactory();

                                if (unitOfWork is ObjectContext)
                                {
                                    var castedContext = unitOfWork as ObjectContext;
                                    if (castedContext != null)
                                    {
                                        // The session-wide options are copied onto the new context
                                        // so that every context behaves the same.
                                        castedContext.ContextOptions.LazyLoadingEnabled = this.ContextOptions.LazyLoadingEnabled;
                                        castedContext.ContextOptions.ProxyCreationEnabled = this.ContextOptions.ProxyCreationEnabled;
                                        castedContext.ContextOptions.UseLegacyPreserveChangesBehavior = this.ContextOptions.UseLegacyPreserveChangesBehavior;
                                        castedContext.ContextOptions.UseConsistentNullReferenceBehavior = this.ContextOptions.UseConsistentNullReferenceBehavior;
                                    }
                                }
                            }

                            if (unitOfWork != null)
                            {
                                _unitsOfWork.Add(typeof(TUnitOfWork), unitOfWork);
                            }
                            else
                            {
                                // Thrown inside the try, so the failure strategy decides between
                                // retrying and giving up.
                                throw ExceptionFactory.Instance.CreateException<UnitOfWorkNotFoundException>(string.Format("Can't find unit of work for {0}.", typeof(TUnitOfWork)));
                            }
                        }
                        else
                        {
                            // With no factory registered, the instance comes from InstanceFactory.
                            unitOfWork = InstanceFactory.GetInstance<TUnitOfWork>();
                            if (unitOfWork is ObjectContext)
                            {
                                var castedContext = unitOfWork as ObjectContext;
                                if (castedContext != null)
                                {
                                    castedContext.ContextOptions.LazyLoadingEnabled = ContextOptions.LazyLoadingEnabled;
                                    castedContext.ContextOptions.ProxyCreationEnabled = ContextOptions.ProxyCreationEnabled;
                                    castedContext.ContextOptions.UseLegacyPreserveChangesBehavior = ContextOptions.UseLegacyPreserveChangesBehavior;
                                    castedContext.ContextOptions.UseConsistentNullReferenceBehavior = ContextOptions.UseConsistentNullReferenceBehavior;
                                }
                            }

                            if (unitOfWork != null)
                            {
                                _unitsOfWork.Add(typeof(TUnitOfWork), unitOfWork);
                            }
                            else
                            {
                                throw ExceptionFactory.Instance.CreateException<UnitOfWorkNotFoundException>(string.Format("Can't find unit of work for {0}.", typeof(TUnitOfWork)));
                            }
                        }
                    }

                    retry = false;
                }
                catch (System.Exception exception)
                {
                    // A null strategy cannot happen through the constructors shown, since they
                    // require one; the branch swallows the error and loops.
                    if (_failureStrategy != null)
                    {
                        _failureStrategy.HandlePersistenceFailure(this, exception);
                    }
                }
            }

            return unitOfWork as TUnitOfWork;
        }

        /// <summary>
        /// Registers an factory for a specific UnitOfWork type.
        /// </summary>
        /// <typeparam name="TUnitOfWork">Type of the UnitOfWork.</typeparam>
        /// <param name="unitOfWorkFactory">Factory method returning a new instance of the UnitOfWork specified by the type argument.</param>
        public void Register<TUnitOfWork>(UnitOfWorkFactory<TUnitOfWork> unitOfWorkFactory) where TUnitOfWork : IUnitOfWork
        {
            // The first registration for a type wins; later registrations for the same type are
            // ignored silently.
            if (!_unitOfWorkFactories.ContainsKey(typeof(TUnitOfWork)))
            {
                _unitOfWorkFactories.Add(typeof(TUnitOfWork), unitOfWorkFactory);
            }
        }
        #endregion Public Methods

        #region Interface Implementations

        #region IDisposable
        /// <summary>
        /// Disposes this instance and all used resources.
        /// </summary>
        public void Dispose()
        {
            // Calling Dispose again does nothing.
            if (!_instanceDisposed)
            {
                if (_unitsOfWork != null && _unitsOfWork.Any())
                {
                    foreach (var unitOfWork in _unitsOfWork.Values)
                    {
                        if (unitOfWork != null)
                        {
                            try
                            {
                                unitOfWork.Dispose();
                            }
                            catch (System.Exception exception)
                            {
                                // A failing context is logged and skipped so that the remaining
                                // contexts are still disposed.
                                _logger.Error(exception, "Failure while disposing unit of work {0}", unitOfWork.GetType());
                            }
                        }
                    }
                }

                _instanceDisposed = true;
                GC.SuppressFinalize(this);
            }
        }
        #endregion IDisposable

        #endregion Interface Implementations

        #region Public Methods
        /// <summary>
        /// Validates the changes of any of the contained <see cref="IUnitOfWork"/> instances.
        /// </summary>
        /// <param name="validationErrors">If validation fails this contains the validation errors.</param>
        /// <returns><see langword="true"/> or <see langword="false"/>.</returns>
        public bool ValidateBeforeSave(out string validationErrors)
        {
            bool isValid = true;
            var builder = new StringBuilder();
            if (_unitsOfWork != null && _unitsOfWork.Any())
            {
                foreach (var unitOfWork in _unitsOfWork)
                {
                    string errors = string.Empty;
                    // All contexts are validated even after one fails, so the errors of every
                    // context are joined without any separator.
                    if (!unitOfWork.Value.ValidateBeforeSave(out errors))
                    {
                        isValid = false;
                        builder.Append(errors);
                    }
                }
            }

            validationErrors = builder.ToString();
            return isValid;
        }

        /// <summary>
        /// Saves all pending changes to the underlying storage.
        /// </summary>
        /// <returns>The result of the save operation.</returns>
        public string Save()
        {
            var persistenceResult = new StringBuilder();

            bool retry = true;
            while (retry)
            {
                try
                {
                    // Contexts are saved one by one; a failure in a later context does not undo
                    // saves that have already succeeded.
                    foreach (var unitOfWork in this._unitsOfWork)
                    {
                        string persistenceResultText = string.Empty;

                        try
                        {
                            persistenceResultText = unitOfWork.Value.Save();
                        }
                        catch (OptimisticConcurrencyException concurrencyException)
                        {
                            _logger.Error(concurrencyException, "Data has been modified by another user.");
                            if (_failureStrategy != null)
                            {
                                ObjectContext objectContext = unitOfWork.Value as ObjectContext;

                                // On Retry the loop is left with break and the outer loop ends, so
                                // the refreshed data is not saved again; the caller has to call
                                // Save once more.
                                if (objectContext != null && _failureStrategy.HandleConcurrencyFailure(objectContext, concurrencyException) == UserInterface.DialogResponse.Retry)
                                {
                                    persistenceResult.Append("Data has been refreshed. You can retry to save changes.");
                                    // Contexts after the conflicting one are not saved in this
                                    // call.
                                    break;
                                }

                                throw;
                            }
                            else
                            {
                                // Not reached with the constructors shown, since a strategy is
                                // always given.
                                throw;
                            }
                        }

                        if (!string.IsNullOrEmpty(persistenceResultText))
                        {
                            persistenceResult.Append(persistenceResultText);
                        }
                    }

                    retry = false;
                }
                catch (System.Exception exception)
                {
                    _logger.Error(exception, "Failure while saving data.");
                    if (_failureStrategy != null)
                    {
                        // Retry runs the whole loop again, including contexts that were already
                        // saved; Cancel throws from the strategy.
                        _failureStrategy.HandlePersistenceFailure(this, exception);
                    }
                    else
                    {
                        throw;
                    }
                }
            }

            return persistenceResult.ToString();
        }

        /// <summary>
        /// Returns all entities which are already loaded into context.
        /// </summary>
        /// <typeparam name="TUnitOfWork">The type of the unit of work.</typeparam>
        /// <typeparam name="TEntity">The type of the entities.</typeparam>
        /// <returns>All managed entities.</returns>
        public ObservableCollection<TEntity> ManagedEntities<TUnitOfWork, TEntity>()
            where TUnitOfWork : class, IUnitOfWork
            where TEntity : class
        {
            // GetUnitOfWork either returns a context or throws through the strategy, so the result
            // is not checked for null.
            return this.GetUnitOfWork<TUnitOfWork>().ManagedEntities<TEntity>();
        }

        /// <summary>
        /// Gets all entities of the given type.
        /// </summary>
        /// <typeparam name="TUnitOfWork">The type of the unit of work.</typeparam>
        /// <typeparam name="TEntity">The type of the entities.</typeparam>
        /// <param name="navigationPropertyIncluder">Specifies the navigation properties which shall be eager loaded.</param>
        /// <returns>Queryable result.</returns>
        public ObservableCollection<TEntity> GetAll<TUnitOfWork, TEntity>(NavigationPropertyIncluder navigationPropertyIncluder)
            where TUnitOfWork : class, IUnitOfWork
            where TEntity : class
        {
            this.DumpUnitOfWork(string.Format("Get all entities of type {0} from {1}.", typeof (TEntity), typeof (TUnitOfWork)));

            TUnitOfWork unitOfWork = this.GetUnitOfWork<TUnitOfWork>();
            if (unitOfWork != null)
            {
                return unitOfWork.Get<TEntity>(navigationPropertyIncluder);
            }

            string message = string.Format("Reading entities of type {0} failed since there is no context of type {1}", typeof(TEntity), typeof(TUnitOfWork));
            throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(message);
        }

        /// <summary>
        /// Gets all entities of the given type.
        /// </summary>
        /// <typeparam name="TUnitOfWork">The type of the unit of work.</typeparam>
        /// <typeparam name="TEntity">The type of the entities.</typeparam>
        /// <param name="entityPropertyAccessor">Expression specifying the entity property that shall be retrieved.</param>
        /// <param name="navigationPropertyIncluder">Specifies the navigation properties which shall be eager loaded.</param>
        /// <returns>Queryable result.</returns>
        public ObservableCollection<TEntity> GetAll<TUnitOfWork, TEntity>(
            Expression<Func<TUnitOfWork, object>> entityPropertyAccessor,
            NavigationPropertyIncluder navigationPropertyIncluder = null)
            where TUnitOfWork : class, IUnitOfWork
            where TEntity : class
        {
            this.DumpUnitOfWork(string.Format("Get all entities of type {0} from {1}.", typeof(TEntity), typeof(TUnitOfWork)));

            TUnitOfWork unitOfWork = this.GetUnitOfWork<TUnitOfWork>();
            if (unitOfWork != null)
            {
                // The accessor is not used; the result is the same as the overload without it.
                return unitOfWork.Get<TEntity>(navigationPropertyIncluder);
            }

            string message = string.Format("Reading entities of type {0} failed since there is no context of type {1}", typeof(TEntity), typeof(TUnitOfWork));
            throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(message);
        }

        /// <summary>
        /// Gets all entities of the given type and applies a filter.
        /// </summary>
        /// <typeparam name="TUnitOfWork">The type of the unit of work.</typeparam>
        /// <typeparam name="TEntity">The type of the entities.</typeparam>
        /// <param name="filter">The filter.</param>
        /// <param name="navigationPropertyIncluder">Specifies the navigation properties which shall be eager loaded.</param>
        /// <returns>Queryable result.</returns>
        public ObservableCollection<TEntity> Get<TUnitOfWork, TEntity>(Expression<Func<TEntity, bool>> filter, NavigationPropertyIncluder navigationPropertyIncluder = null)
            where TUnitOfWork : class, IUnitOfWork
            where TEntity : class
        {
            TUnitOfWork unitOfWork = this.GetUnitOfWork<TUnitOfWork>();
            if (unitOfWork != null)
            {
                // Uses local time, so the time shown in the log can be wrong when the clock
                // changes between the two readings.
                DateTime startTime = DateTime.Now;
                // The ">>>" and "<<<" prefixes with the Id pair up the start and end lines of one
                // query in the debug log.
                this.DumpUnitOfWork(string.Format(" Start Filtered entities of type {0} from {1}.", typeof(TEntity), typeof(TUnitOfWork)), string.Format(">>> {0}", Id));
                var result = unitOfWork.Query(filter, navigationPropertyIncluder);
                this.DumpUnitOfWork(string.Format(" Filtered entities of type {0} from {1} in {2} ms.", typeof(TEntity), typeof(TUnitOfWork), DateTime.Now.Subtract(startTime).TotalMilliseconds), string.Format("<<< {0}", Id));

                return result;
            }

            string message = string.Format("Reading entities of type {0} failed since there is no context of type {1}", typeof(TEntity), typeof(TUnitOfWork));
            throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(message);
        }

        /// <summary>
        /// Associates the given entity with the underlying unit of work.
        /// </summary>
        /// <typeparam name="TUnitOfWork">The type of the unit of work.</typeparam>
        /// <typeparam name="TEntity">The type of the entity.</typeparam>
        /// <param name="entity">The entity to be added to the case.</param>
        public void Add<TUnitOfWork, TEntity>(TEntity entity)
            where TUnitOfWork : class, IUnitOfWork
            where TEntity : class
        {
            // An entity is sent to the one context chosen by the type argument; entities that
            // belong to other contexts must go through their own type.
            TUnitOfWork unitOfWork = this.GetUnitOfWork<TUnitOfWork>();
            if (unitOfWork != null)
            {
                unitOfWork.Add(entity);
            }
        }

        /// <summary>
        /// Marks the given entity for deletion from the underlying unit of work.
        /// </summary>
        /// <typeparam name="TUnitOfWork">The type of the unit of work.</typeparam>
        /// <typeparam name="TEntity">The type of the entity.</typeparam>
        /// <param name="entity">The entity to be added to the case.</param>
        public void Delete<TUnitOfWork, TEntity>(TEntity entity)
            where TUnitOfWork : class, IUnitOfWork
            where TEntity : class
        {
            TUnitOfWork unitOfWork = this.GetUnitOfWork<TUnitOfWork>();
            if (unitOfWork != null)
            {
                unitOfWork.Delete(entity);
            }
        }

        /// <summary>
        /// Refreshes the given entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <typeparam name="TUnitOfWork">The type of the unit of work.</typeparam>
        /// <typeparam name="TEntity">The type of the entity.</typeparam>
        public TEntity Refresh<TUnitOfWork, TEntity>(TEntity entity)
            where TUnitOfWork : class, IUnitOfWork
            where TEntity : class
        {
            TUnitOfWork unitOfWork = this.GetUnitOfWork<TUnitOfWork>();
            if (unitOfWork != null)
            {
                unitOfWork.Refresh(entity);
                return entity;
            }

            // Reached only if GetUnitOfWork returns null without throwing.
            return default(TEntity);
        }

        /// <summary>
        /// Refreshes all entities of the given type.
        /// </summary>
        /// <typeparam name="TUnitOfWork">The type of the unit of work.</typeparam>
        /// <typeparam name="TEntity">The type of the entity.</typeparam>
        /// <remarks>Existing changes will be lost so be careful with this method.</remarks>
        public void Refresh<TUnitOfWork, TEntity>()
            where TUnitOfWork : class, IUnitOfWork
            where TEntity : class
        {
            TUnitOfWork unitOfWork = this.GetUnitOfWork<TUnitOfWork>();
            if (unitOfWork != null)
            {
                unitOfWork.Refresh<TEntity>();
            }
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            string returnValue = string.Format("UnitOfWork ID {0}", Id);

            Contract.Ensures(!(returnValue == null));

            return returnValue;
        }
        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Raised on any option change, and every cached context gets all four options again.
        /// </summary>
        private void OnContextOptionsChanged(object sender, PropertyChangedEventArgs e)
        {
            DumpUnitOfWork("Changed context option");

            if (_unitsOfWork != null && _unitsOfWork.Any())
            {
                foreach (var unitOfWork in _unitsOfWork)
                {
                    if (unitOfWork.Value != null)
                    {
                        var castedContext = unitOfWork.Value as ObjectContext;
                        if (castedContext != null && castedContext.ContextOptions != null)
                        {
                            castedContext.ContextOptions.LazyLoadingEnabled = ContextOptions.LazyLoadingEnabled;
                            castedContext.ContextOptions.ProxyCreationEnabled = ContextOptions.ProxyCreationEnabled;
                            castedContext.ContextOptions.UseLegacyPreserveChangesBehavior = ContextOptions.UseLegacyPreserveChangesBehavior;
                            castedContext.ContextOptions.UseConsistentNullReferenceBehavior = ContextOptions.UseConsistentNullReferenceBehavior;
                        }
                    }
                }
            }
        }

        private void DumpUnitOfWork([Localizable(false)] string operation, string prefix = "   ")
        {
            Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(operation));

            // Both lines are written only at debug level, so the format strings are not built
            // otherwise.
            if (_logger.IsDebugEnabled)
            {
                _logger.Debug("UnitOfWork ID {0}  [{1}]", Id, ContextOptions);
                _logger.Debug("{0}Operation: {1}", prefix, operation);
            }
        }
        #endregion Private Methods
    }
}
