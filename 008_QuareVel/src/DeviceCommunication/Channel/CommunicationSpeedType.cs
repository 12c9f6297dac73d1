/*
 * Channel speeds whose values equal bits per second; Unknown is 0, so it is the default.
 */
namespace QuareVel.DeviceCommunication.Channel
{
    public enum CommunicationSpeedType
    {
        Unknown = 0,

        Bps2400 = 2400,

        Bps9600 = 9600,

        Bps33600 = 33600,

        Bps56400 = 56400,

        Bps115200 = 115200,

        Bps1000000 = 1000000,

        Bps3000000 = 3000000
    }
}
