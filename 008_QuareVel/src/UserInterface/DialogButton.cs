/*
 * Button sets for a dialog, implicitly numbered so that Ok is zero.
 */
namespace QuareVel.UserInterface
{
    public enum DialogButton
    {
        Ok,
        OkCancel,
        YesNo,
        YesNoCancel,
        RetryAbortCancel,
        RetryCancel
    }
}
