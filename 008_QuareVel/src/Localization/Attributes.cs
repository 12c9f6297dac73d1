/*
 * Declares attribute classes that hold only the values passed to their constructors and expose
 * them through properties; no logic here reads those values back. Several of them, such as
 * InvokerParameterNameAttribute or CanBeNullAttribute, carry no data at all and act purely by
 * being present on a target. Each class's AttributeUsage fixes where it may be applied, whether it
 * can repeat and whether it is inherited. Narrowing those targets makes existing code that applies
 * the attribute elsewhere fail to compile.
 */
using System;
using System.Collections.Generic;

namespace QuareVel.Localization
{
    /// <summary>
    ///     This attribute shows if a parameter need to be localized or not
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class LocalizationRequiredAttribute : Attribute
    {
        /// <summary>
        /// Required also has a public setter, so the value given here can later be changed on an
        /// instance obtained through reflection.
        /// </summary>
        public LocalizationRequiredAttribute(bool required)
        {
            Required = required;
        }

        public bool Required { get; set; }

        /// <summary>
        /// Equality looks only at Required: two instances with Required true are equal, and null or
        /// any other attribute type yields false.
        /// </summary>
        public override bool Equals(object obj)
        {
            var attribute = obj as LocalizationRequiredAttribute;
            return attribute != null && attribute.Required == Required;
        }

        /// <summary>
        /// Uses the base Attribute hash rather than one computed from Required, so keep hashing and
        /// Equals in agreement if either of them changes.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class StringFormatMethodAttribute : Attribute
    {
        /// <summary>
        /// Readonly, so the parameter name set at construction never changes; nothing checks that
        /// it is non-null or that the annotated method has such a parameter.
        /// </summary>
        private readonly string myFormatParameterName;

        /// <param name="formatParameterName">
        ///     Specifies which parameter of an annotated method should be treated as format-string
        /// </param>
        public StringFormatMethodAttribute(string formatParameterName)
        {
            myFormatParameterName = formatParameterName;
        }

        public string FormatParameterName
        {
            get { return myFormatParameterName; }
        }
    }

    /// <summary>
    /// Empty marker whose AttributeUsage allows it only on parameters, at most once each.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
    public sealed class InvokerParameterNameAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class AssertionMethodAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
    public sealed class AssertionConditionAttribute : Attribute
    {
        /// <summary>
        /// Readonly copy of the constructor argument, exposed through ConditionType, which has no
        /// setter.
        /// </summary>
        private readonly AssertionConditionType myConditionType;

        /// <summary>
        ///     Describes dependency between method input and assertion condition
        /// </summary>
        /// <param name="conditionType">A method can be used in and/or assertion of null / not null / true / false check</param>
        public AssertionConditionAttribute(AssertionConditionType conditionType)
        {
            myConditionType = conditionType;
        }

        public AssertionConditionType ConditionType
        {
            get { return myConditionType; }
        }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class TerminatesProgramAttribute : Attribute
    {
    }

    /// <summary>
    /// CanBeNullAttribute and NotNullAttribute accept the same targets, and nothing in this code
    /// stops both from being applied to one member.
    /// </summary>
    [AttributeUsage(
        AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter |
        AttributeTargets.Delegate, AllowMultiple = false, Inherited = true)]
    public sealed class CanBeNullAttribute : Attribute
    {
    }

    [AttributeUsage(
        AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter |
        AttributeTargets.Delegate, AllowMultiple = false, Inherited = true)]
    public sealed class NotNullAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, AllowMultiple = false
        , Inherited = true)]
    public sealed class CannotApplyEqualityOperatorAttribute : Attribute
    {
    }

    /// <summary>
    /// The class applies itself to its own declaration, recording typeof(Attribute) as the base
    /// type its targets should derive from. AllowMultiple is true, so one class can carry several
    /// of these.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    [BaseTypeRequired(typeof (Attribute))]
    public sealed class BaseTypeRequiredAttribute : Attribute
    {
        private readonly Type[] myBaseTypes;

        /// <summary>
        ///     Describes the dependency between the attribute and a base class
        /// </summary>
        /// <param name="baseTypes">The list of list of possible base classes</param>
        public BaseTypeRequiredAttribute(params Type[] baseTypes)
        {
            // The params array is kept by reference, not copied; a call with no arguments stores
            // an empty array, and BaseTypes then yields nothing.
            myBaseTypes = baseTypes;
        }

        public IEnumerable<Type> BaseTypes
        {
            get { return myBaseTypes; }
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class UsedImplicitlyAttribute : Attribute
    {
        /// <summary>
        /// Chains to the two-argument constructor with Default for both flags, so every
        /// constructor's values are assigned in one place.
        /// </summary>
        [UsedImplicitly]
        public UsedImplicitlyAttribute()
            : this(ImplicitUseKindFlags.Default, ImplicitUseTargetFlags.Default)
        {
        }

        [UsedImplicitly]
        public UsedImplicitlyAttribute(ImplicitUseKindFlags useKindFlags, ImplicitUseTargetFlags targetFlags)
        {
            UseKindFlags = useKindFlags;
            TargetFlags = targetFlags;
        }

        /// <summary>
        /// Each single-flag overload fills the other flag with Default, e.g. passing only a kind
        /// flag leaves TargetFlags at ImplicitUseTargetFlags.Default.
        /// </summary>
        [UsedImplicitly]
        public UsedImplicitlyAttribute(ImplicitUseKindFlags useKindFlags)
            : this(useKindFlags, ImplicitUseTargetFlags.Default)
        {
        }

        [UsedImplicitly]
        public UsedImplicitlyAttribute(ImplicitUseTargetFlags targetFlags)
            : this(ImplicitUseKindFlags.Default, targetFlags)
        {
        }

        /// <summary>
        /// Both properties have private setters, so they are fixed once a constructor finishes.
        /// </summary>
        [UsedImplicitly]
        public ImplicitUseKindFlags UseKindFlags { get; private set; }

        [UsedImplicitly]
        public ImplicitUseTargetFlags TargetFlags { get; private set; }
    }

    /// <summary>
    /// Same constructors and properties as UsedImplicitlyAttribute, but its AttributeUsage
    /// restricts it to classes, at most once each.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class MeansImplicitUseAttribute : Attribute
    {
        [UsedImplicitly]
        public MeansImplicitUseAttribute()
            : this(ImplicitUseKindFlags.Default, ImplicitUseTargetFlags.Default)
        {
        }

        [UsedImplicitly]
        public MeansImplicitUseAttribute(ImplicitUseKindFlags useKindFlags, ImplicitUseTargetFlags targetFlags)
        {
            UseKindFlags = useKindFlags;
            TargetFlags = targetFlags;
        }

        [UsedImplicitly]
        public MeansImplicitUseAttribute(ImplicitUseKindFlags useKindFlags)
            : this(useKindFlags, ImplicitUseTargetFlags.Default)
        {
        }

        [UsedImplicitly]
        public MeansImplicitUseAttribute(ImplicitUseTargetFlags targetFlags)
            : this(ImplicitUseKindFlags.Default, targetFlags)
        {
        }

        [UsedImplicitly]
        public ImplicitUseKindFlags UseKindFlags { get; private set; }

        [UsedImplicitly]
        public ImplicitUseTargetFlags TargetFlags { get; private set; }
    }
}
