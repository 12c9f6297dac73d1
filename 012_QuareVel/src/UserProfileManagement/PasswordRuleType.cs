/*
 * Ranks password rules from None to Complex; None is zero, so it is the default value.
 */
namespace QuareVel.UserProfileManagement
{
    public enum PasswordRuleType
    {
        None = 0,
        Simple = 1,
        Complex = 2,
    }
}
