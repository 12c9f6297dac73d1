using System.Collections;

namespace QuareVel.UserInterface.Controls
{
    /// <summary>
    /// Defines behavior for control which support multiple values, such as grids etc.
    /// </summary>
    public interface IMultiValueControl
    {
        /// <summary>
        /// Represents the values of the control.
        /// </summary>
        ICollection Values { get; set; }
    }
}
