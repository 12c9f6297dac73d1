using QuareVel.Automaton.Command;

namespace QuareVel.Automaton.Guard
{
    /// <summary>
    /// Checks if the last command is undoable.
    /// </summary>
    public class IsUndoableGuard : GuardBase
    {
        public IsUndoableGuard ()
        {
            Name = "IsUndoableGuard";
        }

        /// <summary>
        /// Executes the guard's evaluation.
        /// </summary>
        /// <param name="e">TriggerEventArgs</param>
        /// <returns>bool</returns>
        public override bool Execute (TriggerEventArgs e)
        {
            // Reads the shared CommandManager at evaluation time; the trigger arguments play no
            // part.
            return CommandManager.Instance.CanUndo;
        }
    }
}
