/*
 * Import forms; binary image is the only member.
 */
namespace QuareVel.DataExchange
{
    public enum ImportType
    {
        BinaryImage
    }
}
