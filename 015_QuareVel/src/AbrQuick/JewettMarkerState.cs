/*
 * Marker states; Removed is set apart at 100, and the others run from 0 to 2.
 */
namespace QuareVel.AbrQuick
{
    public enum JewettMarkerState
    {
        Inactive,
        Active,
        ActiveAutoSetByInstrument,
        Removed = 100
    }
}
