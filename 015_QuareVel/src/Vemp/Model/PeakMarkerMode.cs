/*
 * Vemp peak marker modes, stored with the explicit values 0 and 2.
 */
namespace QuareVel.Vemp.Model
{
    public enum PeakMarkerMode
    {
        Vemp = 0,

        NoMarkers = 2
    }
}
