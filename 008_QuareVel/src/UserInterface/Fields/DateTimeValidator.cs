using System;
using System.ComponentModel;
using QuareVel.Properties;

// ReSharper disable once CheckNamespace
namespace QuareVel.UserInterface.Fields
{
    /// <summary>
    /// A DateTimeValidator instance defines the behaviour for simple validation of a datetime field.
    /// It is meant to work together with the GroupFieldValidator class.
    /// </summary>
    public class DateTimeValidator : ICustomValidator
    {
        /// <summary>
        /// Bounds keep only the date part, so a maximum given as 08:00 still admits 23:59 of that
        /// day.
        /// </summary>
        private readonly DateTime maxDate;
        private readonly DateTime minDate;

        /// <summary>
        /// Initialize an instance of the DateTimeValidator class.
        /// </summary>
        /// <param name="minDate">the minimum date that may appear in the field</param>
        /// <param name="maxDate">the maximum date that may appear in the field</param>
        public DateTimeValidator(DateTime minDate, DateTime maxDate)
        {
            this.minDate = minDate.Date;
            this.maxDate = maxDate.Date;
        }

        /// <summary>
        /// Validates the passed object by testing whether it's value falls within the
        /// concerning field's minimum and maximum date values of a given time span.
        /// </summary>
        /// <param name="value">an object to validate</param>
        /// <returns>true when validation succeeds, otherweise false</returns>
        public bool Validate(object value)
        {
            // A null value fails without setting ErrorText.
            if (value == null)
                return false;

            // Values that are not DateTime pass unchecked. Both bounds are inclusive, and if
            // minDate lies after maxDate no date passes.
            if (value is DateTime)
                try
                {
                    var date = (DateTime) value;
                    if (date.Date < minDate)
                    {
                        // The bound is formatted with the current culture; ErrorText is not
                        // cleared when a later value passes.
                        ErrorText = string.Format(Resources.DateTimeValidator_MinimumDateMessage, minDate);
                        return false;
                    }

                    if (date.Date > maxDate)
                    {
                        ErrorText = string.Format(Resources.DateTimeValidator_MaximumDateMessage, maxDate);
                        return false;
                    }
                }
                catch (InvalidCastException)
                {
                    ErrorText = Resources.DateTimeValidator_InvalidDataMessage;
                }

            return true;
        }

        #region Implementation of IValidator

        [Localizable(true)]
        public string ErrorText { get; set; }

        #endregion
    }
}
