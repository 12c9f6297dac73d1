/*
 * Flag values for mandatory groups, stored as ushort values that can be combined with bitwise OR.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace QuareVel.Type1077.DataExchange
{
    [SuppressMessage("Microsoft.Naming", "CA1717:OnlyFlagsEnumsShouldHavePluralNames")]
    [CLSCompliant(false)]
    [Flags]
    public enum Type1077MandatoryGroupConfiguration : ushort
    {
        /// <summary>
        /// The values are bits 8 to 10. For example, MandatoryGroup1 | MandatoryGroup3 is 256 +
        /// 1024 = 1280.
        /// </summary>
        MandatoryGroup1 = 256,
        MandatoryGroup2 = 512,
        MandatoryGroup3 = 1024
    }
}
