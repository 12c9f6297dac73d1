/*
 * Declares marker attributes for nullability, format-string parameters, property-change notifiers,
 * method contracts, localization, equality-operator use and required base types. Each class holds
 * only its constructor arguments in properties with private setters, so values are fixed once the
 * attribute is built. None of the classes contains logic, so any effect comes from code that reads
 * them. Each AttributeUsage limits where the attribute may be placed. Only ContractAnnotation and
 * BaseTypeRequired may be applied more than once to the same target.
 */
using System;

namespace QuareVel.Annotations
{
    /// <summary>
    /// Same target list as NotNullAttribute below, so either attribute can mark the same kinds of
    /// members.
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.Method |
                       AttributeTargets.Property |
                       AttributeTargets.Field |
                       AttributeTargets.Parameter |
                       AttributeTargets.Delegate)]
    sealed public class CanBeNullAttribute : Attribute
    {
        public CanBeNullAttribute()
        {
        }
    }

    [AttributeUsageAttribute(AttributeTargets.Method |
                       AttributeTargets.Property |
                       AttributeTargets.Field |
                       AttributeTargets.Parameter |
                       AttributeTargets.Delegate)]
    sealed public class NotNullAttribute : Attribute
    {
        public NotNullAttribute()
        {
        }
    }

    // Indicates that parameter is a format string
    [AttributeUsageAttribute(AttributeTargets.Constructor |
                   AttributeTargets.Method)]
    sealed public class StringFormatMethodAttribute : Attribute
    {
        /// <summary>
        /// Stores the parameter name as given; nothing checks that the annotated method has such a
        /// parameter.
        /// </summary>
        public StringFormatMethodAttribute(string formatParameterName)
        {
            FormatParameterName = formatParameterName;
        }

        public string FormatParameterName { get; private set; }
    }

    // Indicates the method parameter to be an invoker name
    [AttributeUsageAttribute(AttributeTargets.Parameter)]
    sealed public class InvokerParameterNameAttribute : Attribute
    {
        public InvokerParameterNameAttribute()
        {
        }
    }

    // Indicates the method to be an NotifyPropertyChanged event invocator
    [AttributeUsage(AttributeTargets.Method)]
    sealed public class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
        /// <summary>
        /// This form leaves ParameterName null; the other constructor sets it.
        /// </summary>
        public NotifyPropertyChangedInvocatorAttribute()
        {
        }

        public NotifyPropertyChangedInvocatorAttribute(string parameterName)
        {
            ParameterName = parameterName;
        }

        public string ParameterName { get; private set; }
    }

    // Custom contract annotations
    [AttributeUsageAttribute(AttributeTargets.Method, AllowMultiple = true)]
    sealed public class ContractAnnotationAttribute : Attribute
    {
        /// <summary>
        /// Chains to the two-argument constructor with forceFullStates set to false.
        /// </summary>
        public ContractAnnotationAttribute([NotNull] string contract)
            : this(contract, false)
        {
        }

        public ContractAnnotationAttribute([NotNull] string contract, bool forceFullStates)
        {
            Contract = contract;
            ForceFullStates = forceFullStates;
        }

        public string Contract { get; private set; }
        public bool ForceFullStates { get; private set; }
    }

    [AttributeUsageAttribute(AttributeTargets.All)]
    sealed public class LocalizationRequiredAttribute : Attribute
    {
        /// <summary>
        /// Applying the attribute with no arguments therefore gives Required = true.
        /// </summary>
        public LocalizationRequiredAttribute() : this(true)
        {
        }

        public LocalizationRequiredAttribute(bool required)
        {
            Required = required;
        }

        public bool Required { get; private set; }
    }

    /// <summary>
    /// Has no members; only its presence on a class, struct or interface carries meaning.
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface)]
    public sealed class CannotApplyEqualityOperatorAttribute : Attribute
    {
    }

    /// <summary>
    /// The class is marked with its own attribute, passing typeof(Attribute) as the required base
    /// type.
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.Class, AllowMultiple = true)]
    [BaseTypeRequired(typeof(Attribute))]
    public sealed class BaseTypeRequiredAttribute : Attribute
    {
        /// <summary>
        /// The [NotNull] markers here and on BaseType are annotations only; the constructor stores
        /// a null baseType without complaint.
        /// </summary>
        public BaseTypeRequiredAttribute([NotNull] Type baseType)
        {
            BaseType = baseType;
        }
        [NotNull]
        public Type BaseType { get; private set; }
    }
}
