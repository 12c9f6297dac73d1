/*
 * Vemp peak marker states; Removed sits at 100, apart from the consecutive values 0 to 2.
 */
namespace QuareVel.Vemp.Model
{
    public enum PeakMarkerState
    {
        Inactive = 0,
        Active = 1,
        ActiveAutoSetByInstrument = 2,
        Removed = 100
    }
}
