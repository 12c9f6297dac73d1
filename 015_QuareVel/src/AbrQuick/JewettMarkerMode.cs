/*
 * Jewett marker modes, Abr, ECochG and NoMarkers, with values 0 to 2.
 */
namespace QuareVel.AbrQuick
{
    public enum JewettMarkerMode
    {
        Abr,
        ECochG,
        NoMarkers
    }
}
