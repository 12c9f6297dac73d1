using System;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Linq.Expressions;
using QuareVel.DataPersistence;
using QuareVel.Encryption;
using QuareVel.Login;
using QuareVel.PersistenceLayer;

namespace QuareVel.UserProfileManagement
{
    /// <summary>
    /// Checks logins against the user accounts (the login verifier that the authorization
    /// configuration names). A password is stored as the MD5 hash of the account's salt followed
    /// by the password; an account without a stored password (as the administrator and the
    /// standard user of a new database) logs in with an empty one. An account that is locked or
    /// not active can't log in.
    /// </summary>
    public class UserLoginVerifier : ILoginVerifier
    {
        /// <summary>
        /// Factory for the database context.
        /// </summary>
        private readonly UnitOfWorkFactory<IApplicationModelContext> _applicationContextFactory;
        /// <summary>
        /// The unit of work set by the caller.
        /// </summary>
        private UnitOfWork _context;

        public UserLoginVerifier()
            : this(new UnitOfWorkFactory<IApplicationModelContext>(ApplicationModelContext.Create))
        {
        }

        public UserLoginVerifier(UnitOfWorkFactory<IApplicationModelContext> applicationContextFactory)
        {
            Contract.Requires<ArgumentNullException>(applicationContextFactory != null);

            _applicationContextFactory = applicationContextFactory;
        }

        /// <summary>
        /// Gets or sets the unit of work that the user information is read from; without one, each
        /// call reads from a unit of work of its own, as the logins do.
        /// </summary>
        public UnitOfWork Context
        {
            get { return _context; }
            set
            {
                _context = value;
                _context?.Register(_applicationContextFactory);
            }
        }

        public LoginResult LoginUser(string loginName, string password)
        {
            var user = FindUser(u => u.LoginName == loginName, null);
            if (user == null)
            {
                return new LoginResult(LoginResultKind.UnknownUser);
            }
            if (!user.IsActive || user.LockTimestamp.HasValue)
            {
                return new LoginResult(LoginResultKind.UserLocked);
            }
            bool isPasswordRight = string.IsNullOrEmpty(user.Password) ? string.IsNullOrEmpty(password) : user.Password == EncryptPassword(password, user.PasswordSalt);
            return isPasswordRight ? new LoginResult(LoginResultKind.Successful, CreateUserData(user)) : new LoginResult(LoginResultKind.WrongPassword);
        }

        public LoginResult AutoLoginUser(Guid userId)
        {
            var user = FindUser(u => u.Id == userId, null);
            if (user == null)
            {
                return new LoginResult(LoginResultKind.UnknownUser);
            }
            return !user.IsActive || user.LockTimestamp.HasValue ? new LoginResult(LoginResultKind.UserLocked) : new LoginResult(LoginResultKind.Successful, CreateUserData(user));
        }

        public string EncryptPassword(string password, Guid? salt)
        {
            return MD5Engine.GetMD5Hash(string.Concat(salt, password));
        }

        public LoggedInUserData GetUserInformation(Guid userId)
        {
            var user = FindUser(u => u.Id == userId, _context);
            return user == null ? null : CreateUserData(user);
        }

        public string GetUserName(Guid userId)
        {
            return GetUserInformation(userId)?.FullName;
        }

        /// <summary>
        /// Reads the first account that matches, from <paramref name="context"/> or from a unit of work of its own.
        /// </summary>
        private User FindUser(Expression<Func<User, bool>> filter, UnitOfWork context)
        {
            if (context != null)
            {
                return new Repository<IApplicationModelContext, User>(context, ctx => ctx.Users).Query(filter).FirstOrDefault();
            }

            using (var unitOfWork = new UnitOfWork())
            {
                unitOfWork.Register(_applicationContextFactory);
                return new Repository<IApplicationModelContext, User>(unitOfWork, ctx => ctx.Users).Query(filter).FirstOrDefault();
            }
        }

        private static LoggedInUserData CreateUserData(User user)
        {
            string fullName = string.Join(" ", new[] { user.Forename, user.Surname }.Where(n => !string.IsNullOrEmpty(n)));
            return new LoggedInUserData(user.Id, user.LoginName, string.IsNullOrEmpty(fullName) ? user.LoginName : fullName, user);
        }
    }
}
