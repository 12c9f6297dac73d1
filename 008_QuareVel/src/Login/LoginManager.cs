using System;
using QuareVel.Logging;
using QuareVel.Properties;
using QuareVel.Singleton;

namespace QuareVel.Login
{
    /// <summary>
    /// Logs users in through the login verifier that the authorization configuration names, and
    /// holds the user logged in.
    /// </summary>
    public class LoginManager
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.Core);

        private LoginManager()
        {
        }

        public static LoginManager Instance { get { return Singleton<LoginManager>.Instance; } }

        /// <summary>
        /// Gets the verifier that checks logins; <c>null</c> while none is attached.
        /// </summary>
        public ILoginVerifier LoginVerifier { get; private set; }

        /// <summary>
        /// Gets the user logged in; <c>null</c> while nobody is.
        /// </summary>
        public LoggedInUserData LoggedInUserData { get; private set; }

        public void InitializeLoginVerifier(ILoginVerifier loginVerifier)
        {
            LoginVerifier = loginVerifier;
        }

        /// <summary>
        /// Logs the user in. Without a verifier every login succeeds, with nobody logged in.
        /// </summary>
        public LoginResult Login(string loginName, string password)
        {
            return Apply(LoginVerifier?.LoginUser(loginName, password));
        }

        /// <summary>
        /// Logs the user in without a password, as the auto login setting asks.
        /// </summary>
        public LoginResult AutoLogin(Guid userId)
        {
            return Apply(LoginVerifier?.AutoLoginUser(userId));
        }

        public string EncryptPassword(string password, Guid? salt)
        {
            return LoginVerifier?.EncryptPassword(password, salt);
        }

        private LoginResult Apply(LoginResult result)
        {
            if (result == null)
            {
                Logger.Warning(Resources.LoginManager_NoLoginVerifierAttached);
                return new LoginResult(LoginResultKind.Successful);
            }

            LoggedInUserData = result.Kind == LoginResultKind.Successful ? result.UserData : null;
            return result;
        }
    }
}
