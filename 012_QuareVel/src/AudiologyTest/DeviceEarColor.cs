using System.Drawing;

namespace QuareVel.AudiologyTest
{
    /// <summary>
    /// Colours of the ears in the charts: blue for the left ear, red for the right; the first colour
    /// of a side draws borders and lines, the second fills.
    /// </summary>
    public static class DeviceEarColor
    {
        public static readonly Color LeftEarColor1 = Color.Blue;

        public static readonly Color LeftEarColor2 = Color.DarkBlue;

        public static readonly Color RightEarColor1 = Color.Red;

        public static readonly Color RightEarColor2 = Color.DarkRed;
    }
}
