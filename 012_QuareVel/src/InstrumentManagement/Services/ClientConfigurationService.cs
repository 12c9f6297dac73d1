/*
 * Builds the configuration a client receives when it connects, gathering users, user profiles,
 * instruments, facilities, location types, risk indicators, predefined comments, tracking roles
 * and field configurations into one DataExchangeResultSet. Callers must assign Context before
 * asking for data, because that setter creates every repository and the field-configuration
 * loader. One public overload works from a site ID and also lets client-configuration plugins add
 * data. The other works from an instrument serial and signature. Both end in
 * GetCommonConfiguration, and each private loader logs a failure and rethrows it, so one error can
 * be logged at several levels.
 */
namespace QuareVel.InstrumentManagement.Services
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Diagnostics.Contracts;
  using System.Linq;

  using QuareVel;
  using QuareVel.DataExchange;
  using QuareVel.DataExchange.ResultSet;
  using QuareVel.DataPersistence;
  using QuareVel.Logging;
  using QuareVel.PatientManagement;
  using QuareVel.PersistenceLayer;
  using QuareVel.Plugin;
  using QuareVel.ResourceManager;
  using QuareVel.ResourceManager.PersistenceLayer;
  using QuareVel.SiteAndFacilityManagement;
  using QuareVel.SystemConfiguration;
  using QuareVel.SystemConfiguration.Component;
  using QuareVel.SystemConfiguration.FieldConfiguration;
  using QuareVel.SystemConfiguration.PersistenceLayer;
  using QuareVel.Tracking;
  using QuareVel.UserProfileManagement;

  using UserProfile = QuareVel.UserProfileManagement.UserProfile; 

  public class ClientConfigurationService
  {
    /// <summary>
    /// The logger.
    /// </summary>
    private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

    /// <summary>
    /// The three factories are fixed at construction and registered with each unit of work assigned
    /// to Context.
    /// </summary>
    private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
    private readonly UnitOfWorkFactory<IResourceContext> _resourceContextFactory;
    private readonly UnitOfWorkFactory<ISystemConfigurationContext> _systemConfigurationContextFactory;
    /// <summary>
    /// These repositories and the loader stay null until Context is assigned, so calling any query
    /// method before that fails with a null reference.
    /// </summary>
    private Repository<IApplicationModelContext, Instrument> _instrumentRepository;
    private Repository<IApplicationModelContext, InstrumentUserAssociation> _instrumentUserAssociationRepository;
    private Repository<IApplicationModelContext, User> _userRepository;
    private Repository<IApplicationModelContext, UserProfile> _userProfileRepository;
    private Repository<IApplicationModelContext, Facility> _facilityRepository;
    private Repository<IApplicationModelContext, RiskIndicator> _riskIndicatorRepository;
    private Repository<IApplicationModelContext, PredefinedComment> _predefinedCommentRepository;
    private Repository<IApplicationModelContext, TrackingRole> _trackingRoleRepository;
    private Repository<IResourceContext, ResourceTranslation> _resourceRepository;
    private FieldConfigurationLoader _fieldConfigurationLoader;

    private UnitOfWork _context;
    public UnitOfWork Context
    {
      get { return _context; }
      // On every assignment the three factories are registered with the new unit of work, and then
      // all repositories and the loader are rebuilt against it, so none of them keeps pointing at
      // a previous unit of work.
      set
      {
        try
        {
          _context = value;
          _context.Register(_applicationContextFactory);
          _context.Register(_resourceContextFactory);
          _context.Register(_systemConfigurationContextFactory);
          _instrumentRepository = new Repository<IApplicationModelContext, Instrument>(_context,
            ctx => ctx.Instruments);
          _userRepository = new Repository<IApplicationModelContext, User>(_context, ctx => ctx.Users);
          _userProfileRepository = new Repository<IApplicationModelContext, UserProfile>(_context,
            ctx => ctx.UserProfiles);
          _instrumentUserAssociationRepository = new Repository<IApplicationModelContext, InstrumentUserAssociation>(
            _context, ctx => ctx.InstrumentUserAssociations);
          _facilityRepository = new Repository<IApplicationModelContext, Facility>(_context, ctx => ctx.Facilities);
          _riskIndicatorRepository = new Repository<IApplicationModelContext, RiskIndicator>(_context,
            ctx => ctx.RiskIndicators);
          _predefinedCommentRepository = new Repository<IApplicationModelContext, PredefinedComment>(_context,
            ctx => ctx.PredefinedComments);
          _trackingRoleRepository = new Repository<IApplicationModelContext, TrackingRole>(_context,
            ctx => ctx.TrackingRoles);
          _resourceRepository = new Repository<IResourceContext, ResourceTranslation>(_context,
            ctx => ctx.ResourceTranslations);
          _fieldConfigurationLoader = new FieldConfigurationLoader(_systemConfigurationContextFactory) { Context = _context };
        }
        catch (Exception ex)
        {
          // The failure is logged with the concrete runtime type name and rethrown unchanged.
          Logger.Error(ex, "Failure while setting context for plugin {0}.", GetType().Name);
          throw;
        }
      }
    }

    /// <summary>
    /// Uses factories built from each context's Create method, for callers that don't supply their
    /// own.
    /// </summary>
    public ClientConfigurationService()
      : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create),
        new UnitOfWorkFactory<IResourceContext>(ResourceContext.Create),
        new UnitOfWorkFactory<ISystemConfigurationContext>(SystemConfigurationContext.Create))
    {
    }

    public ClientConfigurationService(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory,
      UnitOfWorkFactory<IResourceContext> resourceContextFactory,
      UnitOfWorkFactory<ISystemConfigurationContext> systemConfigurationContextFactory)
    {
      // Each factory is required up front, since the Context setter registers all three and would
      // otherwise fail later.
      Contract.Requires<ArgumentNullException>(applicationContextFactory != null);
      Contract.Requires<ArgumentNullException>(resourceContextFactory != null);
      Contract.Requires<ArgumentNullException>(systemConfigurationContextFactory != null);

      _applicationContextFactory = applicationContextFactory;
      _resourceContextFactory = resourceContextFactory;
      _systemConfigurationContextFactory = systemConfigurationContextFactory;
    }

    /// <summary>
    /// Gets the client configuration.
    /// </summary>
    /// <param name="clientSiteId">The client site id.</param>
    /// <param name="sessionConfiguration">The session configuration.</param>
    /// <returns>The client configuration.</returns>
    /// <exception cref="System.ArgumentNullException">sessionConfiguration</exception>
    public DataExchangeResultSet GetClientConfiguration(Guid clientSiteId,
      DataExchangeSessionConfiguration sessionConfiguration)
    {
      Contract.Requires<ArgumentNullException>(sessionConfiguration != null);

      try
      {
        // The result set is filled in a fixed order: users, then profiles, then site instruments,
        // then plugin data, then the common configuration.
        var result = new DataExchangeResultSet();

        // Users and profiles are sent only when user management on the instrument is switched on;
        // otherwise the result has no users at all.
        if (SystemConfigurationManager.Instance.DoUserManagementOnInstrument ==
            UserManagementOnInstrument.Yes)
        {
          var users = GetSiteUsers(clientSiteId).ToList();
          // If the site has no active users, the method falls back to every active user in the
          // system. For example, a new site with zero users still receives the full active user
          // list.
          if (users == null || !users.Any())
          {
            users = GetAllUsers();
          }
          if (users != null && users.Any())
          {
            result.AddResults(users);
            // Only users that have a profile ID contribute one; the Cast unboxes the non-null
            // Guid? values. For example, users with profiles {A, none, A} give {A, A}, and
            // GetUserProfiles still returns profile A only once.
            var profileIds = users.Where(u => u.ProfileId.HasValue).Select(u => u.ProfileId).Cast<Guid>();
            var profiles = GetUserProfiles(profileIds);
            if (profiles != null && profiles.Any())
            {
              result.AddResults(profiles);
            }
          }
        }

        var instruments = GetSiteInstruments(clientSiteId);

        if (instruments != null && instruments.Any())
        {
          result.AddResults(instruments);
        }
        // Each registered configuration-data provider appends its own entries to the same result
        // set. A provider that also implements IPlugin is first handed the current unit of work so
        // it can query through it.
        var plugins = ComponentManager.Instance.Get<IProvideClientConfigurationData>();
        if (plugins != null && plugins.Any())
        {
          foreach (var plugin in plugins)
          {
            if (plugin != null)
            {
              if (plugin is IPlugin)
              {
                (plugin as IPlugin).Context = _context;
              }
              // Every provider is called with the same fixed signature, an empty string and a null
              // argument, whatever the requesting client is.
              plugin.GetConfigurationData(InstrumentSignatures.GnoAccuScreenFeatureGeneration1, String.Empty, null, result);
            }
          }
        }

        // The site ID is always known here, so facilities are first looked up for that site.
        GetCommonConfiguration(clientSiteId, result);

        return result;
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Failure while building configuration for client of site with ID {0}", clientSiteId);
        throw;
      }
    }

    /// <summary>
    /// Gets the client configuration.
    /// </summary>
    /// <param name="clientSerial">The client serial.</param>
    /// <param name="instrumentSignature">The instrument signature.</param>
    /// <param name="sessionConfiguration">The session configuration.</param>
    /// <returns>The client configuration.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// clientSerial
    /// or
    /// instrumentSignature
    /// or
    /// sessionConfiguration
    /// </exception>
    public DataExchangeResultSet GetClientConfiguration(string clientSerial, Guid? instrumentSignature,
      DataExchangeSessionConfiguration sessionConfiguration)
    {
      Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(clientSerial));
      Contract.Requires<ArgumentNullException>(instrumentSignature != null);
      Contract.Requires<ArgumentNullException>(sessionConfiguration != null);

      try
      {
        // The site ID stays null when no instrument matches the serial and signature, and
        // GetCommonConfiguration then skips the site-specific facility lookup.
        Guid? clientSiteId = null;
        var result = new DataExchangeResultSet();
        // Unlike the site overload, this one sends no instrument list and does not consult
        // configuration plugins.
        var instrument = GetInstrument(clientSerial, instrumentSignature);
        if (instrument != null)
        {
          clientSiteId = instrument.SiteId;
        }
        if (SystemConfigurationManager.Instance.DoUserManagementOnInstrument ==
            UserManagementOnInstrument.Yes)
        {
          List<User> users = null;
          // Users are chosen in three steps: those marked as on this instrument, then the active
          // users of the instrument's site, then all active users. For example, an instrument with
          // no associations at a site with three active users yields those three.
          if (instrument != null)
          {
            users = GetInstrumentUsers(instrument.Id);
            if (users == null || !users.Any())
            {
              if (instrument.SiteId != null)
              {
                users = GetSiteUsers(instrument.SiteId).ToList();
              }
            }
          }
          if (users == null || !users.Any())
          {
            users = GetAllUsers();
          }
          if (users != null && users.Any())
          {
            result.AddResults(users);
            var profileIds = users.Where(u => u.ProfileId.HasValue).Select(u => u.ProfileId).Cast<Guid>();
            var profiles = GetUserProfiles(profileIds);
            if (profiles != null && profiles.Any())
            {
              result.AddResults(profiles);
            }
          }
        }

        GetCommonConfiguration(clientSiteId, result);

        return result;
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Failure while building configuration for instrument with serial {0}", clientSerial);
        throw;
      }
    }

    /// <summary>
    /// Adds the data shared by both public overloads to the given result set.
    /// </summary>
    private void GetCommonConfiguration(Guid? siteId, DataExchangeResultSet configurationResultSet)
    {
      Contract.Requires<ArgumentNullException>(configurationResultSet != null);
      // Facilities stay null when site and facility management is off, which also suppresses the
      // location types below.
      List<Facility> facilities = null;
      if (SystemConfigurationManager.Instance.IsSiteAndFacilityManagementActive)
      {
        if (siteId != null)
        {
          facilities = GetFacilities(siteId);
        }
        // A site with no active facilities, or an unknown site, falls back to all active
        // facilities.
        if (facilities == null || !facilities.Any())
        {
          facilities = GetAllFacilities();
        }
        if (facilities != null && facilities.Any())
        {
          configurationResultSet.AddResults(facilities);
        }
      }

      if (facilities != null && facilities.Any())
      {
        // Location types are gathered from the facilities and de-duplicated under the type's
        // default equality, so a type shared by two facilities can be added once.
        var facilityTypes = facilities.Where(f => f.LocationTypes != null && f.LocationTypes.Any() && f.Inactive == null).SelectMany(f => f.LocationTypes).Distinct().ToList();
        if (facilityTypes != null && facilityTypes.Any())
        {
          configurationResultSet.AddResults(facilityTypes);
        }
      }

      var riskIndicators = GetRiskIndicators();
      if (riskIndicators != null && riskIndicators.Any())
      {
        configurationResultSet.AddResults(riskIndicators);
      }

      var predefinedComments = GetPredefinedComments();
      if (predefinedComments != null && predefinedComments.Any())
      {
        configurationResultSet.AddResults(predefinedComments);
      }
      
      var patientFieldConfiguration = GetPatientFieldConfiguration();
      if (patientFieldConfiguration != null)
      {
        configurationResultSet.AddResult(patientFieldConfiguration);

      }

      // An empty sequence is still passed to AddResults here, because only null is checked.
      var trackingRoles = GetActiveTrackingRoles();
      if (trackingRoles != null)
      {
        configurationResultSet.AddResults(trackingRoles);
      }
      
      // The instrument field configuration is added last, after the patient field configuration.
      var instrumentConfiguration = GetInstrumentConfiguration();
      if (instrumentConfiguration != null)
      {
        configurationResultSet.AddResult(instrumentConfiguration);

      }

    }

    private Instrument GetInstrument(string serial, Guid? instrumentTypeSignature)
    {
      Instrument result;
      Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(serial));
      Contract.Requires<ArgumentNullException>(instrumentTypeSignature != null);

      try
      {
        // The signature is filtered in the query, and the serial is then matched without regard to
        // case, so "ab12" finds an instrument stored as "AB12". The first match is returned, or
        // null if there is none.
        result = _instrumentRepository.Query(i => i.InstrumentTypeSignature == instrumentTypeSignature).FirstOrDefault(
          i => String.Compare(i.SerialNumber, serial, StringComparison.OrdinalIgnoreCase) == 0);
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Failure while getting instrument with serial {0}", serial);
        throw;
      }
      return result;
    }

    private List<User> GetInstrumentUsers(Guid instrumentId)
    {
      Contract.Requires<ArgumentNullException>(instrumentId != Guid.Empty);

      List<User> result = null;

      try
      {
        // Only associations flagged as on the instrument count. The returned users are not
        // filtered on IsActive, unlike the site and all-user lookups.
        var userIds = _instrumentUserAssociationRepository.Query(
            iua => iua.InstrumentId == instrumentId && iua.IsOnInstrument == true)
          .Select(iua => iua.UserId).ToList();
        // When there are no matching associations, the result stays null rather than becoming an
        // empty list, and callers treat both the same way.
        if (userIds != null && userIds.Any())
        {
          // User IDs in the associations are nullable, so each user ID is cast to Guid? to be
          // compared against them.
          result = _userRepository.Query(u => userIds.Contains((Guid?)u.Id)).ToList();
        }
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Failure while getting users for instrument with ID {0}", instrumentId);
        throw;
      }
      return result;
    }

    private IEnumerable<User> GetSiteUsers(Guid? siteId)
    {
      Contract.Requires<ArgumentNullException>(siteId != null);

      IEnumerable<User> result;

      try
      {
        // Only active users of the site are returned, materialized so that the caller's ToList and
        // Any don't run the query again.
        result = _userRepository.Query(u => u.SiteId == siteId).Where(u => u.IsActive).ToList();
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Failure while getting users for site with ID {0}", siteId);
        throw;
      }

      return result;
    }

    private List<User> GetAllUsers()
    {
      List<User> result;
      try
      {
        result = _userRepository.Query(u => u.IsActive).ToList();
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Failure while getting all users.");
        throw;
      }
      return result;
    }

    private List<UserProfile> GetUserProfiles(IEnumerable<Guid> userProfileIds)
    {
      List<UserProfile> result;
      try
      {
        // Every profile is read and then filtered against the given IDs. An empty ID sequence
        // yields an empty list.
        result = _userProfileRepository.All().Where(u => userProfileIds.Contains(u.Id)).ToList();
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Failure while getting user profiles.");
        throw;
      }
      return result;
    }

    private List<Facility> GetAllFacilities()
    {
      try
      {
        // Only facilities without an Inactive value are returned, sorted by OrderNumber and then
        // by Name. For example, (2,"A"), (1,"Z") and (1,"B") come out as (1,"B"), (1,"Z"),
        // (2,"A").
        return
          _facilityRepository.Query(f => f.Inactive == null)
            .OrderBy(f => f.OrderNumber)
            .ThenBy(f => f.Name)
            .ToList();
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Failure while getting all facilities.");
        throw;
      }
    }

    private List<Facility> GetFacilities(Guid? siteId)
    {
      List<Facility> result;
      Contract.Requires<ArgumentNullException>(siteId != null);

      try
      {
        // Applies the same active filter and the same ordering as GetAllFacilities, limited to the
        // given site.
        result =
          _facilityRepository.Query(f => f.SiteId == siteId && f.Inactive == null)
            .OrderBy(f => f.OrderNumber)
            .ThenBy(f => f.Name)
            .ToList();
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Failure while getting facilities for site with ID {0}", siteId);
        throw;
      }
      return result;
    }

    private List<Instrument> GetSiteInstruments(Guid siteId)
    {
      Contract.Requires<ArgumentNullException>(siteId != null);
      List<Instrument> result;

      try
      {
        // Instruments of the site are returned sorted by name; inactive instruments are not
        // filtered out here.
        result =
          _instrumentRepository.Query(i => i.SiteId == siteId)
            .OrderBy(i => i.Name)
            .ToList();
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Failure while getting instruments for site with ID {0}", siteId);
        throw;
      }
      return result;
    }

    private List<RiskIndicator> GetRiskIndicators()
    {
      try
      {
        // Only indicators whose IsActive is true are returned. A nullable false or null is
        // excluded.
        var result = _riskIndicatorRepository.Query(ri => ri.IsActive == true).ToList();
        if (result != null && result.Any())
        {
          foreach (var riskIndicator in result)
          {
            if (riskIndicator != null)
            {
              // Name and description translations both come from the "RiskIndicatorList" resource
              // set. An indicator without a language ID keeps its translation list as loaded.
              if (!String.IsNullOrEmpty(riskIndicator.NameLanguageId))
              {
                riskIndicator.NameTranslationList = GetResourceTranslations("RiskIndicatorList",
                  riskIndicator.NameLanguageId);
              }
              if (!String.IsNullOrEmpty(riskIndicator.DescriptionLanguageId))
              {
                riskIndicator.DescriptionTranslationList = GetResourceTranslations("RiskIndicatorList",
                  riskIndicator.DescriptionLanguageId);
              }
            }
          }
        }
        return result;
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Failure while getting risk indicators.");
        throw;
      }
    }
    
    private List<PredefinedComment> GetPredefinedComments()
    {
      try
      {
        // Active comments get their translations from the "CommentList" resource set, and only
        // when a comment language ID is present.
        var result = _predefinedCommentRepository.Query(pc => pc.IsActive == true).ToList();
        if (result != null && result.Any())
        {
          foreach (var predefinedComment in result)
          {
            if (predefinedComment != null && !String.IsNullOrEmpty(predefinedComment.CommentLanguageId))
            {
              predefinedComment.CommentTranslationList = GetResourceTranslations("CommentList",
                predefinedComment.CommentLanguageId);
            }
          }
        }
        return result;
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Failure while getting predefined comments.");
        throw;
      }
    }

    private PatientConfiguration GetPatientFieldConfiguration()
    {
      try
      {
        // Loads the patient field configuration stored under the patient test management component
        // signature, through the system configuration context.
        return _fieldConfigurationLoader.Load<PatientConfiguration>(Signatures.ComponentPatientTestManagement);
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Failure while getting patient field configuration.");
        throw;
      }
    }
    
    private InstrumentConfiguration GetInstrumentConfiguration()
    {
      try
      {
        // Loads the shared instrument configuration stored under the instrument management
        // component signature.
        return _fieldConfigurationLoader.Load<InstrumentConfiguration>(Signatures.ComponentInstrumentManagement);
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Failure while getting common instrument configuration.");
        throw;
      }
    }

    private IEnumerable<TrackingRole> GetActiveTrackingRoles()
    {
      try
      {
        // Returns the repository query as-is, without ToList, comparing the stored integer state
        // with the Active enum value.
        return _trackingRoleRepository.Query(t => t.State == (int)TrackingState.Active);
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Failure while getting tracking roles configuration.");
        throw;
      }
    }

    private List<ResourceTranslation> GetResourceTranslations([Localizable(false)] string resourceSetName, [Localizable(false)] string resourceName)
    {
      Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(resourceSetName));
      Contract.Requires<ArgumentNullException>(!String.IsNullOrEmpty(resourceName));

      List<ResourceTranslation> result;

      try
      {
        // Both the resource name and the resource set name are compared using invariant culture
        // and ignoring case, so "commentlist" matches "CommentList". All matching translation rows
        // are returned, one for each stored entry.
        result =
          _resourceRepository.Query(r => String.Compare(r.ResourceName, resourceName, StringComparison.InvariantCultureIgnoreCase) == 0).Where(r => String.Compare(r.ResourceSetName, resourceSetName, StringComparison.InvariantCultureIgnoreCase) == 0).ToList();
      }
      catch (Exception ex)
      {
        Logger.Error(ex, "Failure while getting translations for resource {0} / {1}", resourceSetName, resourceName);
        throw;
      }

      return result;
    }
  }
}
