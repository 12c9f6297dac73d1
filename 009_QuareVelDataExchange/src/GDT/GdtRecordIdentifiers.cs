namespace QuareVel.DataExchange.GDT
{
    /// <summary>
    /// GDT record types (field 8000, Satzidentifikation).
    /// </summary>
    public enum GdtRecordIdentifiers
    {
        /// <summary>
        /// 6302: Anforderung einer neuen Untersuchung.
        /// </summary>
        AnforderungNeueUntersuchung = 6302
    }
}
