/*
 * Display labels for the Jewett I, III and V markers, written as single Roman numeral characters.
 */
namespace QuareVel.Abr.Model.NormArea
{
    public static class JewettMarkerName
    {
        public static readonly string MarkerI = "Ⅰ";
        public static readonly string MarkerIII = "Ⅲ";
        public static readonly string MarkerV = "Ⅴ";
    }
}
