/*
 * Checks a field value against the rule chosen in PasswordRule, for use as a custom field
 * validator. None accepts anything, while Simple and Complex accept only non-empty strings that
 * pass their length or character checks.
 */
using System;
using System.Text.RegularExpressions;

using QuareVel.UserInterface.Fields;

namespace QuareVel.UserProfileManagement
{
    public class PasswordRuleValidator : ICustomValidator
    {
        public PasswordRuleType PasswordRule { get; set; }


        public PasswordRuleValidator()
        {
            // Defaults to no rule, so a new validator accepts every value until PasswordRule is
            // set.
            PasswordRule = PasswordRuleType.None;
        }


        public bool Validate(object value)
        {
            switch (PasswordRule)
            {
                case PasswordRuleType.None:
                    return true;

                case PasswordRuleType.Simple:
                    return IsSimplePasswordRuleFulfilled(value);

                case PasswordRuleType.Complex:
                    return IsComplexPasswordRuleFulfilled(value);

                // Any enum value outside the three handled rules is rejected.
                default:
                    return false;
            }
        }


        public string ErrorText { get; set; }


        private bool IsSimplePasswordRuleFulfilled(object value)
        {
            if (value is String)
            {
                String s = value as String;

                // The trimmed length must exceed three, so " abcd " passes and "  ab  " fails.
                if (!String.IsNullOrEmpty(s) && s.Trim().Length > 3)
                {
                    return true;
                }
            }

            return false;
        }


        private bool IsComplexPasswordRuleFulfilled(object value)
        {
            if (value is String)
            {
                String s = value as String;

                if (!String.IsNullOrEmpty(s))
                {
                    // "Abcdefg1" matches: it has eight characters with a lowercase letter, an
                    // uppercase letter and a digit.
                    if (Regex.Match(s, @"^.*(?=.{8,})(?=.*[a-z]){2}(?=.*[A-Z])(?=.*[0-9]){2}.*$").Success)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
