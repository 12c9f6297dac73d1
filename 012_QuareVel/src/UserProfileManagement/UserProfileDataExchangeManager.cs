/*
 * Imports and exports user accounts through repositories that all share one unit of work. The
 * Context setter must run first: it registers the context factory on the given unit of work and
 * builds the user, profile and facility repositories on it, and until then those fields are null.
 * Export methods look a user up by Id and return either its exchange entity or its LoginId.
 * ImportEntity creates or updates one user and then runs a series of checks, each of which can
 * lock the account and write a warning to the event log. ImportEntities hands a batch to
 * DatabaseResultSetImportHelper together with this manager.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using QuareVel.DataPersistence;
using QuareVel.DataExchange;
using QuareVel.DataExchange.ResultSet;
using QuareVel.Events;
using QuareVel.Infrastructure;
using QuareVel.Logging;
using QuareVel.Properties;
using QuareVel.PersistenceLayer;
using QuareVel.SiteAndFacilityManagement;
using QuareVel.SystemConfiguration;

namespace QuareVel.UserProfileManagement
{
    internal class UserProfileDataExchangeManager : ISupportUserProfileManagement, IImportNativeEntities<User>
    {
        /// <summary>
        /// Set once by the constructor, which rejects null, and registered on every unit of work
        /// assigned to Context.
        /// </summary>
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.UserProfileManagement);

        #region Repositories

        private Repository<IApplicationModelContext, User> _userRepository;
        private Repository<IApplicationModelContext, UserProfile> _userProfileRepository;
        private Repository<IApplicationModelContext, Facility> _facilityRepository;
        
        #endregion
        
        #region Context
  
        private UnitOfWork _context;
        public UnitOfWork Context
        {
            get { return _context; }
            set
            {
                
                try
                {
                
                    // The new unit of work is stored before Register runs, so if Register or a
                    // repository constructor throws, _context already holds the new value while
                    // the repositories still point at the previous one (or are null).
                    _context = value;
                    _context.Register(_applicationContextFactory);
                
                    // The repositories are rebuilt on every assignment, so all three always query
                    // the unit of work currently held in _context.
                    _userRepository = new Repository<IApplicationModelContext, User>(_context);
                    _userProfileRepository = new Repository<IApplicationModelContext, UserProfile>(_context);
                    _facilityRepository = new Repository<IApplicationModelContext, Facility>(_context);
                }
                catch (System.Exception exception)
                {
                    Logger.Error(exception, "Failure while setting context for {0}.",GetType().FullName);
                    // A bare throw rethrows the exception with its original stack trace after it
                    // has been logged.
                    throw; 
                }
            }
        }

        #endregion
        
        #region Construtor

        /// <summary>
        /// The parameterless constructor builds the factory from ApplicationModelContext.Create and
        /// passes it to the main constructor.
        /// </summary>
        public UserProfileDataExchangeManager() : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create)){} 
        public UserProfileDataExchangeManager(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory)
        {
            if (applicationContextFactory == null) throw new ArgumentNullException("applicationContextFactory");
            _applicationContextFactory = applicationContextFactory;
        }



        #endregion
        
        #region Export

        public DataExchangeEntity ExporUserAccount(Guid userAccountId, string entityPrefix)
        {
            try
            {
                // This takes the first match by Id, or null if no user has that Id.
                var userAccount = _userRepository.Query(u => u.Id == userAccountId).FirstOrDefault();
                if (userAccount != null)
                    return userAccount.GetDataExchangeEntity(entityPrefix);
                
                // An unknown Id yields null rather than an exception.
                return null;
            }                  
            catch (System.Exception exception)
            {
                Logger.Error(exception, "Failure while getting user account for {0}.",userAccountId);
                throw; 
            }
        }
        
        #endregion

        public string GetRemoteLoginId(Guid userAccountId)
        {
            try
            {
                var userAccount = _userRepository.Query(u => u.Id == userAccountId).FirstOrDefault();
                if (userAccount != null)
                {
                    return userAccount.LoginId;
                }
                // A missing user and a user whose LoginId is empty both return an empty string, so
                // callers cannot tell the two apart.
                return string.Empty;
            }
            catch (System.Exception exception)
            {
                Logger.Error(exception, "Failure while getting remote login for {0}.", userAccountId);
                throw;
            }
        }


        public ObservableCollection<UserProfile> GetAllUserProfiles()
        {
            // Unlike the other members, this returns the repository result directly, with no
            // logging or exception wrapping.
            return _userProfileRepository.All();
        }

       
        #region Import

        public User ImportEntity(User entity, IRegisterEntityMerge<User> entityMergeRegistrar, DataExchangeSessionConfiguration sessionConfiguration, DataExchangeTransmission dataExchangeTransmission, EventLog eventLog)
        {
            if (entity == null) throw new ArgumentNullException("entity");
            if (sessionConfiguration == null) throw new ArgumentNullException("sessionConfiguration");
            if (dataExchangeTransmission == null) throw new ArgumentNullException("dataExchangeTransmission");
            if (eventLog == null) throw new ArgumentNullException("eventLog");

            try
            {
                User userToImport = null;
                // Matching is by Id only. A user with the same LoginName but a different Id counts
                // as a new user here and is caught later by the duplicate check.
                var existingUser = _userRepository.Query(u => u.Id == entity.Id).FirstOrDefault();
                if (existingUser == null)
                {
                    // Password, PasswordSalt and Language are copied only when a new user is
                    // created; an existing user keeps its stored values for these.
                    userToImport = new User
                    {
                        Id = entity.Id,
                        Password = entity.Password,
                        PasswordSalt = entity.PasswordSalt,
                        Language = entity.Language
                    };

                    // The new user is added to the repository before the checks below, so it is
                    // part of the unit of work even if it ends up locked.
                    _userRepository.Add(userToImport);
                    
                }
                else
                {
                    userToImport = existingUser;
                }
                
                // These five fields overwrite the stored values on both the create and the update
                // path.
                userToImport.Forename = entity.Forename;
                userToImport.Surname = entity.Surname;
                userToImport.LoginId = entity.LoginId;
                userToImport.LoginName = entity.LoginName;
                userToImport.OrderNumber = entity.OrderNumber;
                
                // The account starts out active, and each later check can only set it to false.
                // One failed check locks the account even if every other check passes.
                userToImport.IsActive = true;

                
                // The incoming entity's password is checked, not the stored one. An existing user
                // with a saved password is still locked if the import carries an empty one.
                if (string.IsNullOrEmpty(entity.Password))
                {
                    userToImport.IsActive = false;

                    var sb = new StringBuilder();

                    sb.AppendFormat(AppResources.Import_UserWithOutPassword, userToImport.Id, userToImport.LoginName);
                    // The lock message names the account by LoginName, or by Id when LoginName is
                    // empty.
                    sb.AppendFormat(AppResources.UserAccount_Locked, string.IsNullOrEmpty(userToImport.LoginName) ? userToImport.Id.ToString() : userToImport.LoginName);

                    EventLogHelper.Add(eventLog, EventSeverity.Warning, sb.ToString());    
                }
                
                if (!string.IsNullOrEmpty(userToImport.LoginName))
                {
                    // The comparison ignores case and skips the user's own Id, so re-importing the
                    // same user is not a conflict. For example, "Admin" on Id A and "admin" on Id
                    // B locks B.
                    if (_userRepository.Query(u => string.Compare(u.LoginName, userToImport.LoginName, StringComparison.OrdinalIgnoreCase) == 0).Any(u => u.Id != userToImport.Id))
                    {
                        userToImport.IsActive = false;
                            
                        var sb = new StringBuilder();
                        sb.AppendFormat(AppResources.Importer_LoginNameAlreadyExist, userToImport.LoginName, userToImport.LoginName);
                        sb.AppendFormat(AppResources.UserAccount_Locked, string.IsNullOrEmpty(userToImport.LoginName) ? userToImport.Id.ToString() : userToImport.LoginName);
                        
                        EventLogHelper.Add(eventLog, EventSeverity.Warning, sb.ToString());  
                    }
                }

                if (!string.IsNullOrEmpty(userToImport.LoginId))
                {
                    // This is the same case-insensitive, self-excluding duplicate test as the one
                    // above, applied to LoginId.
                    if (_userRepository.Query(u => string.Compare(u.LoginId, userToImport.LoginId, StringComparison.OrdinalIgnoreCase) == 0).Any(u => u.Id != userToImport.Id))
                    {
                        userToImport.IsActive = false;
                            
                        var sb = new StringBuilder();
                        sb.AppendFormat(AppResources.Importer_LoginIdAlreadyExist, userToImport.LoginId, userToImport.LoginName);
                        sb.AppendFormat(AppResources.UserAccount_Locked, string.IsNullOrEmpty(userToImport.LoginName) ? userToImport.Id.ToString() : userToImport.LoginName);
                        
                        EventLogHelper.Add(eventLog, EventSeverity.Warning, sb.ToString());  
                    }
                }
              
                // Facility checks run only while site and facility management is active. Otherwise
                // FacilityId is left exactly as it was.
                if (SystemConfigurationManager.Instance.IsSiteAndFacilityManagementActive)
                {
                    if (entity.FacilityId != null)
                    {
                        // A FacilityId is accepted only if a facility with that Id exists in the
                        // repository.
                        if (_facilityRepository.Query(f => f.Id == entity.FacilityId).FirstOrDefault() != null)
                        {
                            userToImport.FacilityId = entity.FacilityId;
                        }
                        else
                        {
                            // An unknown facility clears FacilityId and locks the account. A
                            // missing facility id, handled below, locks the account but keeps the
                            // stored FacilityId.
                            userToImport.FacilityId = null;
                            userToImport.IsActive = false;
                            
                            var sb = new StringBuilder();
                            sb.AppendFormat(AppResources.Import_UserWithUnknownFacility,entity.Id, entity.LoginName, entity.FacilityId);
                            sb.AppendFormat(AppResources.UserAccount_Locked, string.IsNullOrEmpty(userToImport.LoginName) ? userToImport.Id.ToString() : userToImport.LoginName);
                            EventLogHelper.Add(eventLog, EventSeverity.Warning, sb.ToString());
                        }
                    }
                    else
                    {
                        // With no facility id, the account is locked and a warning is written.
                        // FacilityId is not changed here.
                        userToImport.IsActive = false;

                        var sb = new StringBuilder();
                        sb.AppendFormat(AppResources.Import_UserWithoutFacility, entity.Id, entity.LoginName);
                        sb.AppendFormat(AppResources.UserAccount_Locked, string.IsNullOrEmpty(userToImport.LoginName) ? userToImport.Id.ToString() : userToImport.LoginName);
                        
                        EventLogHelper.Add(eventLog, EventSeverity.Warning, sb.ToString());   
                    }
                }
           
                // Under Pessimistic each user is saved as soon as it is imported. With any other
                // strategy, nothing is saved in this method.
                if (SystemConfigurationManager.Instance.ImportStoreStrategy == ImportStoreStrategy.Pessimistic)
                {
                    Context.Save();
                }
                
                // This Information entry is written for every user that gets this far, so a locked
                // account logs its warnings followed by this "imported" line.
                var logStr = string.Format(AppResources.Import_UserImprted, userToImport.Id, userToImport.LoginName);
                EventLogHelper.Add(eventLog, EventSeverity.Information, logStr);

                return userToImport;
            }
            catch (System.Exception exception)
            {
                // The failure goes to both the logger and the event log before it is rethrown.
                // Warnings already added for this user stay in the event log.
                Logger.Error(exception, string.Format("Failure while importing user with ID {0} ({1}).", entity.Id, entity.LoginName));
                EventLogHelper.Add(eventLog, EventSeverity.Error, string.Format(AppResources.Import_UserImportFailure, entity.Id, entity.LoginName), exception);
                throw;
            }
        }

        public void ImportEntities(DataExchangeResultSetImporterParameter<User> importerParameter)
        {
            if (importerParameter == null) throw new ArgumentNullException("importerParameter");

            // The singular label is used only when there is exactly one entity. Zero, several or a
            // null collection all use the plural.
            var entityType = AppResources.EntityImport_Users;
            if (importerParameter != null && importerParameter.ImportEntities != null && importerParameter.ImportEntities.Count() == 1)
                entityType = AppResources.EntityImport_User;

            // This manager is passed to the helper as the IImportNativeEntities<User>
            // implementation, together with the label chosen above.
            DatabaseResultSetImportHelper.ImportEntities(importerParameter, this, entityType);
        }

        #endregion
        
        
    }
}
