using System.ComponentModel;

namespace QuareVel.Infrastructure
{
    /// <summary>
    /// The arguments of <see cref="INotifyPropertyValueChanged.PropertyValueChanged"/>: the name
    /// of the changed property with its value before and after the change.
    /// </summary>
    public class PropertyValueChangedEventArgs : PropertyChangedEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyValueChangedEventArgs"/> class.
        /// </summary>
        /// <param name="propertyName">The name of the changed property.</param>
        /// <param name="oldValue">The value before the change.</param>
        /// <param name="newValue">The value after the change.</param>
        public PropertyValueChangedEventArgs(string propertyName, object oldValue, object newValue)
            : base(propertyName)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        /// <summary>
        /// Gets the value before the change.
        /// </summary>
        public object OldValue { get; private set; }

        /// <summary>
        /// Gets the value after the change.
        /// </summary>
        public object NewValue { get; private set; }
    }
}
