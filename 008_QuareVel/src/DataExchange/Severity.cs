/*
 * Message severity levels in order: message, warning, error.
 */
namespace QuareVel.DataExchange
{
    public enum Severity
    {
        Message,
        Warning,
        Error
    }
}
