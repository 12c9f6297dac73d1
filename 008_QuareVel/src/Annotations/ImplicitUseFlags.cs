namespace QuareVel.Annotations
{
    using System;

    /// <summary>
    ///     Flags to specify which parts of a code element are used implicitly.
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Enum members may refer to members declared later; Default equals Itself, value 1.
        /// </summary>
        Default = Itself,
        
        /// <summary>
        /// The element itself and its members.
        /// </summary>
        WithMembers = Itself | Members,

        /// <summary>
        /// The element itself.
        /// </summary>
        Itself = 1,

        /// <summary>
        /// The members of the element.
        /// </summary>
        Members = 2
    }

    /// <summary>
    ///     Flags to specify how a code element is used implicitly.
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default is 1 | 2 | 4 = 7; InstantiatedNoFixedConstructorSignature (8) is not included.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        /// <summary>Only reading is performed with the code.</summary>
        Access = 1,

        /// <summary>Only writing is performed with the code.</summary>
        Assign = 2,

        /// <summary>
        ///     The code is instantiated with a fixed constructor signature.
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 4,

        /// <summary>
        ///     The code is instantiated with a non-fixed constructor signature.
        /// </summary>
        InstantiatedNoFixedConstructorSignature = 8
    }
}
