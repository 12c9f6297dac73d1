namespace QuareVel.Login
{
    /// <summary>
    /// The result of a login: its kind and, when successful, the user logged in.
    /// </summary>
    public class LoginResult
    {
        public LoginResultKind Kind { get; private set; }

        public LoggedInUserData UserData { get; private set; }

        public LoginResult(LoginResultKind kind, LoggedInUserData userData = null)
        {
            Kind = kind;
            UserData = userData;
        }
    }
}
