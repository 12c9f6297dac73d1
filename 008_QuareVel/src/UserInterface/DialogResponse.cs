/*
 * Dialog outcomes, implicitly numbered, so Cancel rather than None is the default value.
 */
namespace QuareVel.UserInterface
{
    public enum DialogResponse
    {
        Cancel,
        No,
        None,
        Ok,
        Yes,
        Retry,
        Ignore
    }
}
