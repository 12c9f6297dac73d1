/*
 * Channel control type: none (0) or ring (1).
 */
namespace QuareVel.DeviceCommunication.Channel
{
    public enum ControlType
    {
        None = 0, 

        Ring = 1
    }
}
