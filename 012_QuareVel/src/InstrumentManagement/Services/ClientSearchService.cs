/*
 * Searches stored instruments and returns the matches as an observable collection of IClient.
 * Context must be assigned first: its setter registers the factory on the unit of work and builds
 * a repository bound to the context's Instruments set, which both query methods use. Each method
 * builds a filter expression, awaits the repository query without resuming on the captured
 * context, and copies any results into a fresh collection. Callers therefore get an empty
 * collection rather than null when nothing matches.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Threading.Tasks;
using QuareVel.DataPersistence;
using QuareVel.Events;
using QuareVel.Extensions;
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.Logging;
using QuareVel.PersistenceLayer;

namespace QuareVel.InstrumentManagement.Services {
    public class ClientSearchService : IClientSearchService
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        private UnitOfWork _context;

        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;

        private Repository<IApplicationModelContext, Instrument> _instrumentRepository;

        public UnitOfWork Context
        {
            get { return _context; }
            set
            {
                try
                {
                    _context = value;
                    _context.Register(_applicationContextFactory);
                    _instrumentRepository = new Repository<IApplicationModelContext, Instrument>(_context, ctx => ctx.Instruments);
                }
                catch (System.Exception exception)
                {
                    Logger.Error(exception, "Failure while setting context for {0}.", GetType().FullName);
                    throw;
                }
            }
        }

        public async Task<ObservableCollection<IClient>> GetByCommonFieldsAsync(string searchTerm, int? manufacturerId = null)
        {
            Contract.Requires<ArgumentNullException>(!String.IsNullOrWhiteSpace(searchTerm));
            var result = new ObservableCollection<IClient>();
            // A blank term returns an empty collection here even when the contract above is not
            // enforced at run time.
            if (String.IsNullOrWhiteSpace(searchTerm)) return result;

            System.Linq.Expressions.Expression<Func<Instrument, bool>> predicate = null;
            if (manufacturerId.HasValue)
            {
                // Matches serial numbers that contain the term as a substring, so "12" finds
                // serial "A123". With a manufacturer id, the instrument's manufacturer must also
                // be set and equal that id after conversion to int?.
                predicate = c => c.SerialNumber != null && c.SerialNumber.Contains(searchTerm) && c.Manufacturer != null && (int?)c.Manufacturer == manufacturerId;
            }
            else
            {
                predicate = c => c.SerialNumber != null && c.SerialNumber.Contains(searchTerm);
            }
            var instruments = await _instrumentRepository.QueryAsync(
                    predicate).ConfigureAwait(false);
            
            if (instruments != null && instruments.Any())
                result.AddRange(instruments);
            return result;
        }

        public async Task<ObservableCollection<IClient>> GetBySiteAsync(Guid siteId)
        {
            Contract.Requires<ArgumentNullException>(siteId != null);
            var result = new ObservableCollection<IClient>();

            System.Linq.Expressions.Expression<Func<Instrument, bool>> predicate = null;
            
            // Only instruments that have a serial number are returned for the site.
            predicate = c => c.SerialNumber != null && c.SiteId == siteId;
            
            var instruments = await _instrumentRepository.QueryAsync(predicate).ConfigureAwait(false);

            if (instruments != null && instruments.Any())
                result.AddRange(instruments);
            return result;
        }
    }
}
