/*
 * Fixed colours that tell inactive, active and automatically set Jewett markers apart.
 */
using System.Drawing;

namespace QuareVel.Abr.Model
{
    public static class JewettMarkerColors
    {
        public static readonly Color InactiveMarker = Color.Gray;
        public static readonly Color ActiveMarker = Color.Green;
        public static readonly Color AutoSetMarker = Color.Black;
    }
}
