/*
 * Resets the administrator account from a view command. The command opens a fresh unit of work and
 * assigns it through the Context setter, which registers the context factory and builds
 * lazy-loading user and profile repositories over it. It then loads the administrator and the
 * administrative profile by fixed ids. If both are found, it relinks, renames, re-passwords,
 * unlocks and activates the account, turns on every permission of that profile, and saves. Missing
 * records and failures inside the reset are shown through the dialog service rather than thrown.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows.Input;
using QuareVel.DataPersistence;
using QuareVel.Logging;
using QuareVel.Login;
using QuareVel.PersistenceLayer;
using QuareVel.Properties;
using QuareVel.Tap;
using QuareVel.UserInterface;

namespace QuareVel.UserProfileManagement
{
    /// <summary>
    /// ViewModel implementation of the access recovery view.
    /// </summary>
    public class AccessRecoveryViewModel
    {
        /// <summary>
        /// Logger instance using the category name for this class.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "No security relevant operation.")]
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.UserProfileManagement);
        /// <summary>
        /// Dialog service instance.
        /// </summary>
        private IDialogService _dialogService;
        /// <summary>
        /// Factory for the database context.
        /// </summary>
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        /// <summary>
        /// Repository for user entities.
        /// </summary>
        private Repository<IApplicationModelContext, User> _userRepository;
        /// <summary>
        /// Repository for user profile entities.
        /// </summary>
        private Repository<IApplicationModelContext, UserProfile> _userProfileRepository;
        /// <summary>
        /// The unit of work.
        /// </summary>
        private UnitOfWork _context;
        /// <summary>
        /// Backing field for reset command.
        /// </summary>
        private ICommand _resetAdministratorAccountCommand;
        /// <summary>
        /// Gets or sets the database context.
        /// </summary>
        public UnitOfWork Context
        {
            get { return _context; }
            set
            {
                try
                {
                    // The factory is registered on the new unit of work before the repositories
                    // are built on it, and each assignment rebuilds both repositories over the
                    // current unit of work.
                    _context = value;
                    _context.Register(_applicationContextFactory);
                    _userRepository = new Repository<IApplicationModelContext, User>(_context, ctx => ctx.Users);
                    // Lazy loading and proxies let navigation properties load on access; the
                    // permission loop below needs this because the profile query includes no
                    // navigation properties.
                    _userRepository.Context.ContextOptions.LazyLoadingEnabled = true;
                    _userRepository.Context.ContextOptions.ProxyCreationEnabled = true;
                    _userProfileRepository = new Repository<IApplicationModelContext, UserProfile>(_context, ctx => ctx.UserProfiles);
                    _userProfileRepository.Context.ContextOptions.LazyLoadingEnabled = true;
                    _userProfileRepository.Context.ContextOptions.ProxyCreationEnabled = true;
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex, "Failure while setting context for plugin {0}.", GetType().FullName);
                    // Rethrown after logging; in ResetAdministrativeAccount the assignment happens
                    // before its try block, so such a failure leaves that method instead of being
                    // shown as a dialog.
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets the command to reset the administrative account.
        /// </summary>
        /// <value>
        /// The command to reset the administrative account.
        /// </value>
        public ICommand ResetAdministratorAccountCommand
        {
            get
            {
                // Created on first access, and the same instance is returned on every later
                // access.
                return _resetAdministratorAccountCommand ?? (_resetAdministratorAccountCommand = new RelayCommand(ResetAdministrativeAccount, null));
            }
        }

        public AccessRecoveryViewModel(IDialogService dialogService, UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory)
        {
            // Both dependencies are required at construction; the setter and the reset method use
            // them without null checks.
            Contract.Requires<ArgumentNullException>(dialogService != null);
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null);

            _dialogService = dialogService;
            _applicationContextFactory = applicationContextFactory;
        }

        /// <summary>
        /// Resets the administrative account to default values.
        /// </summary>
        /// <param name="obj">The new password:string.</param>
        private void ResetAdministrativeAccount(object obj)
        {
            // Each reset works in its own unit of work, disposed when the block ends, even on an
            // early return or exception.
            using (var uow = new UnitOfWork())
            {
                Context = uow;

                try
                {
                    // load the administrator account
                    string administratorPassword = obj as string;
                    // The user profile navigation is included eagerly; FirstOrDefault yields null
                    // when no user has the administrator id, which the check below turns into a
                    // warning.
                    var administrator = _userRepository.Query(u => u.Id == Signatures.AdministratorUserId, NavigationPropertyIncluder.Create().Include(nameof(User.UserProfile))).FirstOrDefault();
                    if (administrator == null)
                    {
                        _dialogService.ShowMessage("Reset can't be performed since the user account \"Administrator\" hasn't been found.", AppResources.Common_WindowTitle_Attention, DialogButton.Ok, DialogImage.Warning);
                        return;
                    }
                    // The administrative profile is looked up by its own fixed id, not taken from
                    // the administrator's current profile, and is assigned to the account below.
                    var administrativeProfile = _userProfileRepository.Query(p => p.Id == Signatures.AdministrativeProfileId, null).FirstOrDefault();
                    if (administrativeProfile == null)
                    {
                        _dialogService.ShowMessage("Reset can't be performed since the administrative profile hasn't been found.", AppResources.Common_WindowTitle_Attention, DialogButton.Ok, DialogImage.Warning);
                        return;
                    }
                    // reset to defaults
                    administrator.ProfileId = administrativeProfile.Id;
                    administrator.LoginName = "Admin";
                    // The account's existing salt is reused, so only the stored hash changes; the
                    // password is the command parameter cast with as, which gives null for a
                    // non-string parameter.
                    administrator.Password = LoginManager.Instance.EncryptPassword(administratorPassword, administrator.PasswordSalt);
                    // Clearing the lock timestamp and setting the active flag undo a lockout or a
                    // deactivation of the account.
                    administrator.LockTimestamp = null;
                    administrator.IsActive = true;
                    // ensure up-to-date permissions
                    foreach (var profileAccessPermissionAssociation in administrativeProfile.ProfileAccessPermissionAssociations)
                    {
                        profileAccessPermissionAssociation.AccessPermissionFlag = true;
                    }
                    // Only reached when both lookups succeed, so an early return leaves the
                    // database untouched.
                    uow.Save();
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex, "Failure while resetting administrative access");
                    // The exception message is appended to the dialog text, so the user sees the
                    // underlying cause.
                    string msg = string.Format("A failure occurred while resetting administrative access. {0}", ex.Message);
                    _dialogService.ShowMessage(msg, AppResources.Common_WindowTitle_Attention, DialogButton.Ok, DialogImage.Error);
                }
            }
        }
    }
}
