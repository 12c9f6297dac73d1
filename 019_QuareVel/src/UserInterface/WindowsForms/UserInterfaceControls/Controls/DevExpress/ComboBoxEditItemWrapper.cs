#region Using directives

using System;
using QuareVel.UserInterface.Formatter;

#endregion

namespace QuareVel.UserInterface.WindowsForms.UserInterfaceControls.Controls.DevExpress
{
    /// <summary>
    /// An item of a combo box or look-up list: the name shown and the value kept. Two items are
    /// equal when their values are, and an item equals its own value, so lists can be searched by
    /// value.
    /// </summary>
    public class ComboBoxEditItemWrapper
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance for an enum member, named by its localized text.
        /// </summary>
        /// <param name="value">The enum member.</param>
        public ComboBoxEditItemWrapper(Enum value)
            : this(EnumFormatter.Format(value), value)
        {
        }

        /// <summary>
        /// Initializes a new instance with a name and a value.
        /// </summary>
        /// <param name="name">The name shown.</param>
        /// <param name="value">The value kept.</param>
        public ComboBoxEditItemWrapper(string name, object value)
        {
            this.Name = name;
            this.Value = value;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the name shown.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the value kept.
        /// </summary>
        public object Value { get; private set; }

        #endregion

        #region Overrides

        /// <summary>
        /// An item equals an item of the same value, and that value itself.
        /// </summary>
        /// <param name="obj">An item or a value.</param>
        /// <returns><c>true</c> if the values are equal.</returns>
        public override bool Equals(object obj)
        {
            var other = obj as ComboBoxEditItemWrapper;
            return other != null ? Equals(this.Value, other.Value) : Equals(this.Value, obj);
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            return this.Value == null ? 0 : this.Value.GetHashCode();
        }

        /// <summary>
        /// The name, which a combo box shows.
        /// </summary>
        /// <returns>The name.</returns>
        public override string ToString()
        {
            return this.Name ?? string.Empty;
        }

        #endregion
    }
}
