using System.ComponentModel;

namespace QuareVel.UserInterface.Fields
{
    /// <summary>
    /// Validate reports whether a value passes, and ErrorText holds the localizable message that
    /// goes with a failed check.
    /// </summary>
    public interface ICustomValidator
    {
        /// <summary>
        /// Validates the specified value according to the rules defined by the specific implementation.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns><c>true</c> if the specified value is valid; otherwise, <c>false</c>.</returns>
        bool Validate(object value);

        /// <summary>
        /// Gets the Error text or message if validation fails.
        /// </summary>
        /// <value>The error text.</value>
        [Localizable(true)]
        string ErrorText { get; }
    }
}
