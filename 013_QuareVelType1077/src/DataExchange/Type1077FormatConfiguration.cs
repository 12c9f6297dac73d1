/*
 * Enumerates four patient ID formats, stored as ushort values. No member is zero, so
 * default(Type1077FormatConfiguration) matches no named format.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace QuareVel.Type1077.DataExchange
{
    /// <summary>
    /// The CLSCompliant(false) mark follows from the ushort base type, which is not CLS-compliant.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1717:OnlyFlagsEnumsShouldHavePluralNames")]
    [SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags")]
    [CLSCompliant(false)]
    public enum Type1077FormatConfiguration : ushort
    {
        PatientIdMrc = 1,
        PatientIdDenmark = 2,
        PatientIdGermany = 3,
        PatientIdTurkey = 4
    }
}
