using QuareVel.DataPersistence;
using QuareVel.Logging;
using QuareVel.PersistenceLayer;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;

namespace QuareVel.SiteAndFacilityManagement.PathTrack
{
    /// <summary>
    /// Context must be set before GetSite or GetFacilities is called, because the repositories are
    /// only created in its setter.
    /// </summary>
    public class ConfigurationManager
    {
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        private Repository<IApplicationModelContext, Site> _siteRepository;
        private Repository<IApplicationModelContext, Facility> _facilityRepository;

        private UnitOfWork _context;
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.SiteFacilityManagement);

        public UnitOfWork Context
        {
            get
            {
                return _context;
            }
            set
            {
                try
                {
                    // The repositories are rebuilt over each new unit of work, so a reassignment
                    // replaces the earlier ones.
                    _context = value;

                    _context.Register(_applicationContextFactory);
                    _siteRepository = new Repository<IApplicationModelContext, Site>(_context, ctx => ctx.Sites);
                    _facilityRepository = new Repository<IApplicationModelContext, Facility>(_context, ctx => ctx.Facilities);
                }
                catch (System.Exception e)
                {
                    Logger.Error(e, "Failure while setting context for plugin {0}.", GetType().Name);
                    // Rethrows the original exception after logging, which keeps its stack trace.
                    throw;
                }
            }
        }

        public ConfigurationManager()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create))
        { }

        public ConfigurationManager(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory)
        {
            Contract.Requires<ArgumentNullException>(null != applicationContextFactory);
            _applicationContextFactory = applicationContextFactory;
        }

        /// <summary>
        /// Looks up the <see cref="Site"/> with the given code in the local database.
        /// </summary>
        /// <param name="siteCode">code of <see cref="Site"/> to lookup.</param>
        /// <returns>The <see cref="Site"/> with the given code or <c>null</c> if no site with this code exists.</returns>
        public Site GetSite(String siteCode)
        {
            // An empty code is rejected too, with an ArgumentNullException.
            Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(siteCode));

            try
            {
                // Inactive sites are skipped. If several active sites share the code, the first
                // one returned is used.
                var site = _siteRepository.Query(s => (s.Code == siteCode) && (s.Inactive == null)).FirstOrDefault();
                return site;
            }
            catch (System.Exception e)
            {
                Logger.Error(e, "Failure while loading site with code {0}", siteCode);
                throw;
            }
        }

        /// <summary>
        /// Loads all facilities of the <see cref="Site"/> with the given id.
        /// </summary>
        /// <param name="siteId">Id of <see cref="Site"/> for which to load facilities.</param>
        /// <returns>The facilities of the <see cref="Site"/> or an empty list if the site does not contain any facilities 
        /// or does not exist at all.</returns>
        public IEnumerable<Facility> GetFacilities(Guid siteId)
        {
            // Guid.Empty is rejected with an ArgumentNullException.
            Contract.Requires<ArgumentNullException>(siteId != Guid.Empty);

            var facilities = new List<Facility>();

            // Eager load LocationTypes of site
            var eagerLoading = NavigationPropertyIncluder.Create().Include("LocationTypes");
            // An inactive or missing site yields an empty list, not null. Unlike GetSite, failures
            // here are not logged.
            var site = _siteRepository.Query(s => (s.Id == siteId) && (s.Inactive == null), eagerLoading).FirstOrDefault();

            if (null != site)
            {
                // Inactive facilities are left out.
                facilities = _facilityRepository.Query(f => (f.SiteId == site.Id) && (f.Inactive == null)).ToList();
            }

            return facilities;
        }
    }
}
