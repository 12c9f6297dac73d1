/*
 * Three channel states; Unknown is -1, so Closed stays the default zero.
 */
namespace QuareVel.Communication
{
    public enum ChannelState
    {
        Unknown = -1, 
        Closed = 0, 
        Open = 1
    }
}
