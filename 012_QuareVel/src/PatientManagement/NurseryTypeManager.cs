/*
 * Loads NurseryType records through a repository that only exists after a UnitOfWork is assigned
 * to Context. Setting Context registers the application context factory with that unit of work and
 * builds the repository over its NurseryTypes set. GetNurseryTypes then refreshes the repository
 * and returns the records as a sorted observable collection. Calling GetNurseryTypes before
 * Context is set dereferences a null repository, and that error is logged and rethrown like any
 * other.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Linq.Expressions;
using QuareVel.DataPersistence;
using QuareVel.Extensions;
using QuareVel.Logging;
using QuareVel.PersistenceLayer;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// Provides access to <see cref="NurseryType"/> objects from the persistence layer
    /// </summary>
    public class NurseryTypeManager
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PatientManagement);
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        /// <summary>
        /// Null until the Context setter runs, and replaced on every later assignment.
        /// </summary>
        private Repository<IApplicationModelContext, NurseryType> _nurseryTypeRepository;
        private UnitOfWork _context;

        /// <summary>
        /// Gets or sets the unit of work context, in which all operations take place
        /// </summary>
        public UnitOfWork Context
        {
            get { return _context; }
            set
            {
                try
                {
                    // The new value is stored before Register, so Context already holds it even if
                    // registration throws.
                    _context = value;
                    _context.Register(_applicationContextFactory);
                    // Each context assignment builds a fresh repository, so a previous repository
                    // is dropped.
                    _nurseryTypeRepository =

                        new Repository<IApplicationModelContext, NurseryType>(
                            _context,
                            ctx => ctx.NurseryTypes);
                }
                catch (System.Exception ex)
                {
                    Logger.Error(
                        ex,
                        "Failure while setting context for {0}.",
                        GetType().FullName);
                    // A bare throw keeps the original stack trace after logging.
                    throw;
                }
            }
        }

        /// <summary>
        /// ctor
        /// </summary>
        public NurseryTypeManager()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create))
        {
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="applicationContextFactory">the factory creating non transactional contexts for general domain object access</param>
        public NurseryTypeManager(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory)
        {
            // A null factory is rejected here, so the Context setter always has a factory to
            // register.
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null);

            _applicationContextFactory = applicationContextFactory;
        }

        /// <summary>
        /// Get NurseryType objects from database
        /// </summary>
        /// <param name="filter">selection filter (optional)</param>
        /// <returns></returns>
        public ObservableCollection<NurseryType> GetNurseryTypes(Expression<Func<NurseryType, bool>> filter = null)
        {
            try
            {
                _nurseryTypeRepository.Refresh();
                // With a filter, results sort by OrderNumber and then Name; without one, only by
                // OrderNumber, so equal order numbers get no Name ordering.
                return filter != null
                    ? _nurseryTypeRepository.Query(filter).OrderBy(f => f.OrderNumber).ThenBy(f => f.Name).ToObservableCollection()
                    : _nurseryTypeRepository.All().OrderBy(f => f.OrderNumber).ToObservableCollection();
            }
            catch (System.Exception ex)
            {
                Logger.Error(
                    ex,
                    "Failure while loading nursery type list.");
                throw;
            }
        }
    }
}
