/*
 * Login contract on a settable UnitOfWork: it logs users in by name and password or by id,
 * encrypts passwords with an optional salt, and reads user data and names.
 */
using QuareVel.DataPersistence;

namespace QuareVel.Login
{
    public interface ILoginVerifier
    {
        /// <summary>
        /// Get actual used UnitOfWork
        /// </summary>
        UnitOfWork Context { get; set; }

        LoginResult LoginUser(string loginName, string password);

        LoginResult AutoLoginUser(System.Guid userId);

        string EncryptPassword(string password, System.Guid? salt);

        LoggedInUserData GetUserInformation(System.Guid userId);

        string GetUserName(System.Guid userId);
    }
}
