/*
 * Sets the command manager's global revert switch to the value fixed at construction; running it
 * again re-applies the same value rather than toggling it.
 */
using QuareVel.UserInterface.ModelViewController;
using System.Diagnostics.Contracts;

namespace QuareVel.Automaton.Command
{
    public class EnableRevertCommand : CommandBase
    {
        private readonly bool isRevertEnabled;

        public EnableRevertCommand(bool enableRevert)
        {
            Name = "EnableRevertCommand";
            isRevertEnabled = enableRevert;
        }

        public override void Execute()
        {
            CommandManager.Instance.IsRevertEnabled = this.isRevertEnabled;
        }
    }
}
