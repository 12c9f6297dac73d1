using System;

namespace QuareVel.Localization
{
    /// <summary>
    /// Default 7 is Access 1 | Assign 2 | Instantiated 4, so it sets all three kinds.
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>Default behavior of [UsedImplicitly] attribute</summary>
        Default = 7,

        /// <summary>
        /// Entity marked with an attribute is accessed from code
        /// </summary>
        Access = 1,

        /// <summary>
        /// Entity marked with an attribute is assignd a field or property (value hasn't to be read)
        /// </summary>
        Assign = 2,

        /// <summary>
        /// Entity marked with an attribute was instantiated (implicitly or explicitly)
        /// </summary>
        Instantiated = 4
    }
}
