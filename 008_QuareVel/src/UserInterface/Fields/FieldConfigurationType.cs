/*
 * Flags for field configuration: three mandatory groups on bits 1, 2 and 4, and Inactive on 128.
 * They combine, for example MandatoryGroup1 | Inactive = 129.
 */
using System;

namespace QuareVel.UserInterface.Fields
{
    /// <summary>
    /// Defines vailable field configurations.
    /// </summary>
    [Flags]
    public enum FieldConfigurationType
    {
        Default = 0,
        MandatoryGroup1 = 1,
        MandatoryGroup2 = 2,
        MandatoryGroup3 = 4,
        Inactive = 128
    }
}
