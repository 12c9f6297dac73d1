/*
 * Numeric manufacturer codes that InstrumentSignatures.GetManufacturer returns for known
 * signatures.
 */
namespace QuareVel.InstrumentManagement
{
    public static class Manufacturers
    {
        public static short GnOtometrics => 0;
        public static short QuareVel => 1;
        public static short Natus => 2;
    }
}
