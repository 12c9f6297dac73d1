namespace QuareVel.DataExchange.GDT
{
    /// <summary>
    /// The character sets of GDT files; the values are those of field 9206 (verwendeter
    /// Zeichensatz), stored as text in the GDT configuration.
    /// </summary>
    public enum GdtEncoding
    {
        /// <summary>
        /// 7-bit ASCII.
        /// </summary>
        Ascii = 1,

        /// <summary>
        /// IBM code page 437.
        /// </summary>
        Cp437 = 2,

        /// <summary>
        /// ISO 8859-1 (written with code page 1252).
        /// </summary>
        Iso88591 = 3
    }
}
