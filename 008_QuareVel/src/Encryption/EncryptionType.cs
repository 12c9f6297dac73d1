/*
 * Encryption kinds numbered 0 to 2, with None as the default.
 */
namespace QuareVel.Encryption
{
    public enum EncryptionType
    {
        None = 0, 
        RC4 = 1, 
        MD5 = 2
    }
}
