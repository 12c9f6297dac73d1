/*
 * Loads race types through a repository bound to a unit of work. Context must be assigned before
 * GetRaceTypes is called, since until then RaceTypeRepository is null. Setting Context registers
 * the factory with the unit of work and builds the repository over the context's RaceTypes set.
 * Failures in either step are logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.DataPersistence;
using QuareVel.Logging;
using QuareVel.PersistenceLayer;

namespace QuareVel.PatientManagement
{
  public class RaceTypeManager
  {
    public Repository<IApplicationModelContext, RaceType> RaceTypeRepository;

    private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;

    private UnitOfWork _context;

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
          _context = value;
          _context.Register(_applicationContextFactory);
          RaceTypeRepository = new Repository<IApplicationModelContext, RaceType>(_context, ctx => ctx.RaceTypes);
        }
        catch (System.Exception exception)
        {
          Logger.Error(exception, "Failure while setting context for {0}.", GetType().FullName);
          throw;
        }
      }
    }

    public RaceTypeManager()
      : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create))
    {
    }

    /// <summary>
    /// A null factory is rejected through Code Contracts with ArgumentNullException.
    /// </summary>
    public RaceTypeManager(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory)
    {
      Contract.Requires<ArgumentNullException>(applicationContextFactory != null);

      _applicationContextFactory = applicationContextFactory;
    }

    /// <summary>
    /// Refreshes the repository before every query, so results reflect the repository's reloaded
    /// state.
    /// </summary>
    public IEnumerable<RaceType> GetRaceTypes(System.Linq.Expressions.Expression<Func<RaceType, bool>> filter = null)
    {
      try
      {
        this.RaceTypeRepository.Refresh();

        // With a filter, results are ordered by OrderNumber and ties by Name.
        if (filter != null)
        {
          return
            this.RaceTypeRepository.Query(filter)
              .OrderBy(f => f.OrderNumber)
              .ThenBy(f => f.Name);
        }
        // Without a filter, ordering is by OrderNumber only, so ties get no Name ordering.
        return this.RaceTypeRepository.All().OrderBy(f => f.OrderNumber);
      }
      catch (System.Exception exception)
      {
        Logger.Error(exception, "Failure while loading race type list.");
        throw;
      }
    }

    private static readonly ILogger Logger = LogFactory.Instance.Create(Log.PatientManagement);
  }
}
