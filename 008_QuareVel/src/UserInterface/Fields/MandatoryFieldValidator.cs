using System;
using System.ComponentModel;

// ReSharper disable once CheckNamespace
namespace QuareVel.UserInterface.Fields
{
    /// <summary>
    /// A MandatoryFieldValidator instance defines the behaviour for simple type validation of a field with a string content.
    /// It is meant to work together with the GroupFieldValidator class.
    /// </summary>
    public class MandatoryFieldValidator : ICustomValidator
    {
        private readonly Type _fieldValueType;

        /// <summary>
        /// Initialize an instance of the MandatoryFieldValidator class.
        /// </summary>
        /// <param name="fieldValueType">the field's underlying type</param>
        public MandatoryFieldValidator(Type fieldValueType)
        {
            // The field type is required; it decides whether any check is made at all.
            System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(fieldValueType != null);

            _fieldValueType = fieldValueType;
        }

        /// <summary>
        /// Validates the passed object.
        /// </summary>
        /// <param name="value">an object to validate</param>
        /// <returns>true when validation succeeds, otherweise false</returns>
        public bool Validate(object value)
        {
            // Only string-typed fields are checked and every value of other field types passes;
            // null, empty, whitespace-only or non-string values fail.
            if (_fieldValueType == typeof (string) && string.IsNullOrWhiteSpace(value as string))
            {
                // ErrorText is set only on failure and never cleared, so it keeps the last failure
                // message.
                ErrorText = Properties.Resources.MandatoryFieldValidator_MandatoryFieldEmpty;
                return false;
            }

            return true;
        }


        [Localizable(true)]
        public string ErrorText { get; set; }
    }
}
