/*
 * Lifecycle states of a firmware process, numbered 0 to 4 in declaration order.
 */
namespace QuareVel.Type1077.Firmware
{
    public enum ProcessState
    {
        /// <summary>
        /// Idle is zero, making it the default state.
        /// </summary>
        Idle,
        Processing,
        Cancelled,
        Failed,
        Completed
    }
}
