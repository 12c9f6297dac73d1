/*
 * Dialog icons, implicitly numbered, which makes Asterisk, not None, the zero default.
 */
namespace QuareVel.UserInterface
{
    public enum DialogImage
    {
        Asterisk,
        Error,
        Exclamation,
        Hand,
        Information,
        None,
        Question,
        Stop,
        Warning
    }
}
