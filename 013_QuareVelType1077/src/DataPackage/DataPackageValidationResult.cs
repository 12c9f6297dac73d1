/*
 * Outcomes of validating a received data package.
 */
namespace QuareVel.Type1077.DataPackage
{
    public enum DataPackageValidationResult
    {
        /// <summary>
        /// NotEnoughData is zero, so an unset result reads as this value and not as Valid.
        /// </summary>
        NotEnoughData = 0x00,
        ChecksumMismatch = 0x01,
        Valid = 0x02,
        InvalidData = 0x03,
        NoDataAvailable = 0x04
    }
}
