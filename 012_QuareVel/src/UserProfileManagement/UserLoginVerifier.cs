using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.DataPersistence;
using QuareVel.Encryption;
using QuareVel.Logging;
using QuareVel.Login;
using QuareVel.PersistenceLayer;
using QuareVel.SystemConfiguration;

namespace QuareVel.UserProfileManagement
{
    /// <summary>
    /// Checks logins against the user accounts of the database (the user authorization that the
    /// authorization configuration names): the account must exist, be active and not locked (an
    /// inactive account is refused as locked, as the user import locks one by deactivating it), and
    /// the password must hash to the stored one. An account without a password is entered with an
    /// empty one. After <see cref="KeyFailedLoginsUntilLock"/> wrong passwords in a row the account
    /// is locked (LockTimestamp set) until it is unlocked in the user browser.
    /// </summary>
    public class UserLoginVerifier : ILoginVerifier
    {
        /// <summary>
        /// Key of the setting of the user profile management component: the wrong passwords in a
        /// row that lock an account; 0 locks none.
        /// </summary>
        public const string KeyFailedLoginsUntilLock = "FailedLoginsUntilLock";

        /// <summary>
        /// The wrong passwords in a row that lock an account while the setting is missing.
        /// </summary>
        public const int DefaultFailedLoginsUntilLock = 3;

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.UserProfileManagement);

        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;

        /// <summary>
        /// Wrong passwords in a row, per account.
        /// </summary>
        private readonly Dictionary<Guid, int> _failedLogins = new Dictionary<Guid, int>();

        public UserLoginVerifier()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create))
        {
        }

        public UserLoginVerifier(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory)
        {
            if (applicationContextFactory == null) throw new ArgumentNullException("applicationContextFactory");

            _applicationContextFactory = applicationContextFactory;
        }

        #region ILoginVerifier

        /// <summary>
        /// The unit of work of the last check.
        /// </summary>
        public UnitOfWork Context { get; set; }

        public LoginResult LoginUser(string loginName, string password)
        {
            using (var context = CreateContext())
            {
                var user = new Repository<IApplicationModelContext, User>(context, ctx => ctx.Users).All()
                    .Where(u => string.Equals(u.LoginName, loginName, StringComparison.OrdinalIgnoreCase))
                    .OrderByDescending(u => u.IsActive)
                    .FirstOrDefault();

                if (user == null)
                {
                    return new LoginResult(LoginResultKind.UnknownUser);
                }

                if (!user.IsActive || user.LockTimestamp != null)
                {
                    return new LoginResult(LoginResultKind.UserLocked);
                }

                bool passwordMatches = string.IsNullOrEmpty(user.Password)
                    ? string.IsNullOrEmpty(password)
                    : string.Equals(user.Password, EncryptPassword(password, user.PasswordSalt), StringComparison.OrdinalIgnoreCase);

                if (passwordMatches)
                {
                    _failedLogins.Remove(user.Id);
                    return new LoginResult(LoginResultKind.Successful, CreateUserData(user));
                }

                int failedLogins;
                _failedLogins.TryGetValue(user.Id, out failedLogins);
                _failedLogins[user.Id] = ++failedLogins;

                int failedLoginsUntilLock = SystemConfigurationManager.Instance.GetSystemConfigurationValueAsInt(Signatures.ComponentUserProfileManagement, KeyFailedLoginsUntilLock)
                                            ?? DefaultFailedLoginsUntilLock;
                if (failedLoginsUntilLock > 0 && failedLogins >= failedLoginsUntilLock)
                {
                    Logger.Warning("User account {0} locked after {1} wrong passwords.", user.LoginName, failedLogins);
                    user.LockTimestamp = DateTime.Now;
                    context.Save();
                    _failedLogins.Remove(user.Id);
                    return new LoginResult(LoginResultKind.UserLocked);
                }

                return new LoginResult(LoginResultKind.WrongPassword);
            }
        }

        public LoginResult AutoLoginUser(Guid userId)
        {
            using (var context = CreateContext())
            {
                var user = new Repository<IApplicationModelContext, User>(context, ctx => ctx.Users).Query(u => u.Id == userId).FirstOrDefault();

                if (user == null)
                {
                    return new LoginResult(LoginResultKind.UnknownUser);
                }

                return !user.IsActive || user.LockTimestamp != null
                    ? new LoginResult(LoginResultKind.UserLocked)
                    : new LoginResult(LoginResultKind.Successful, CreateUserData(user));
            }
        }

        /// <summary>
        /// The MD5 hash (MD5Engine) of the salt followed by the password.
        /// </summary>
        public string EncryptPassword(string password, Guid? salt)
        {
            return MD5Engine.GetMD5Hash(string.Concat(salt, password));
        }

        public LoggedInUserData GetUserInformation(Guid userId)
        {
            using (var context = CreateContext())
            {
                var user = new Repository<IApplicationModelContext, User>(context, ctx => ctx.Users).Query(u => u.Id == userId).FirstOrDefault();
                return user != null ? CreateUserData(user) : null;
            }
        }

        public string GetUserName(Guid userId)
        {
            var userData = GetUserInformation(userId);
            return userData != null ? userData.LoginName : null;
        }

        #endregion

        private UnitOfWork CreateContext()
        {
            Context = new UnitOfWork();
            Context.Register(_applicationContextFactory);
            return Context;
        }

        private static LoggedInUserData CreateUserData(User user)
        {
            string fullName = string.Join(" ", new[] { user.Forename, user.Surname }.Where(n => !string.IsNullOrEmpty(n)));
            return new LoggedInUserData(user.Id, user.LoginName, fullName, user);
        }
    }
}
