/*
 * Login outcomes; Successful is first, so it is the default zero.
 */
namespace QuareVel.Login
{
    public enum LoginResultKind
    {
        Successful, 
        WrongPassword, 
        UnknownUser, 
        UserLocked
    }
}
