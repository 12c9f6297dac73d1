namespace QuareVel.UserInterface.Controls
{
    /// <summary>
    /// Defines requirements to control for "Undoing" action
    /// </summary>
    public interface IPerformUndo
    {
        /// <summary>
        /// Restores the value of the control.
        /// </summary>
        /// <param name="control">The control which stores the undo-able value.</param>
        /// <param name="valueToRestore">The value to restore.</param>
        void RestoreValue(object control, object valueToRestore);
    }
}
