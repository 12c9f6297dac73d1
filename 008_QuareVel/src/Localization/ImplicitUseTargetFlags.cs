using System;

namespace QuareVel.Localization
{
    /// <summary>
    /// WithMembers 3 equals Itself 1 | Members 2.
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>Default behavior of [UsedImplicitly] attribute</summary>
        Default = 1, 

        /// <summary>
        /// Shares value 1 with Default, so the two members are interchangeable.
        /// </summary>
        Itself = 1, 

        /// <summary>Use with static extension methods: auto-populates nested elements by overriding [UsedImplicitly] attribute and making implicitly used all nested elements.</summary>
        Members = 2, 

        /// <summary>Uses defaults flags for [UsedImplicitly] and [Members] (e.g. [UsedImplicitly(ImplicitUseTargetFlags.Members)]).</summary>
        WithMembers = 3
    }
}
