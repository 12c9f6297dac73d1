/*
 * Command completion states numbered 0 to 4; the default, None, is 0.
 */
namespace QuareVel.Contracts.Command
{
    public enum CommandCompletionStatus
    {
        None = 0,
        Running = 1,
        Cancelled = 2,
        Failed = 3,
        Completed = 4
    }
}
