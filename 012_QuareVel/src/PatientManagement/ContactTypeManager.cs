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
    /// Provides access to <see cref="ContactType"/> objects from the persistence layer
    /// </summary>
    public class ContactTypeManager
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PatientManagement);
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;

        /// <summary>
        /// Repository for accessing ContactType objects
        /// </summary>
        public Repository<IApplicationModelContext, ContactType> ContactTypeRepository;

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
                    _context = value;
                    // Registration precedes building the repository, which is bound to this unit
                    // of work and reads the ContactTypes set. Until Context is set,
                    // ContactTypeRepository is null and GetContactTypes fails.
                    _context.Register(_applicationContextFactory);
                    ContactTypeRepository =

                        new Repository<IApplicationModelContext, ContactType>(
                            _context,
                            ctx => ctx.ContactTypes);
                }
                catch (System.Exception ex)
                {
                    Logger.Error(
                        ex,
                        "Failure while setting context for {0}.",
                        GetType().FullName);
                    // Rethrown after logging. _context already holds the new value even when
                    // Register or the repository creation threw.
                    throw;
                }
            }
        }

        /// <summary>
        /// ctor
        /// </summary>
        public ContactTypeManager()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create))
        {
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="applicationContextFactory">the factory creating non transactional contexts for general domain object access</param>
        public ContactTypeManager(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory)
        {
            // Both constructors end here; the parameterless one supplies a factory over
            // ApplicationModelContext.Create.
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null);

            _applicationContextFactory = applicationContextFactory;
        }

        /// <summary>
        /// Get ContactType objects from database
        /// </summary>
        /// <param name="filter">selection filter (optional)</param>
        /// <returns></returns>
        public ObservableCollection<ContactType> GetContactTypes(Expression<Func<ContactType, bool>> filter = null)
        {
            try
            {
                // Refresh runs before every load, on both the filtered and the unfiltered path.
                ContactTypeRepository.Refresh();
                // A null filter loads every contact type. Both branches sort by OrderNumber alone,
                // so the order of equal numbers is not fixed here.
                return filter != null
                    ? ContactTypeRepository.Query(filter).OrderBy(f => f.OrderNumber).ToObservableCollection()
                    : ContactTypeRepository.All().OrderBy(f => f.OrderNumber).ToObservableCollection();
            }
            catch (System.Exception ex)
            {
                Logger.Error(
                    ex,
                    "Failure while loading contact type list.");
                throw;
            }
        }
    }
}
