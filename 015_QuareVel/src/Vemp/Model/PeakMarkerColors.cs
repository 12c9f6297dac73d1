/*
 * Read-only System.Drawing colors for drawing VEMP peak markers in three marker states.
 */
using System.Drawing;

namespace QuareVel.Vemp.Model
{
	public static class PeakMarkerColors
	{
		public static readonly Color InactiveMarker = Color.Gray;
		public static readonly Color ActiveMarker = Color.Green;
		public static readonly Color AutoSetMarker = Color.Black;
	}
}
