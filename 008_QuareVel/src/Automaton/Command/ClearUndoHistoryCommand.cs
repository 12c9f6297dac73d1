/*
 * Clears undo state in two places, first the command manager and then the object history, logging
 * any failure and rethrowing it so the caller still sees it.
 */
using QuareVel.Logging;
using System;

namespace QuareVel.Automaton.Command
{
    public class ClearUndoHistoryCommand : CommandBase
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create("ControllerFlow");

        public ClearUndoHistoryCommand()
        {
            Name = "ClearUndoHistoryCommand";
        }

        public override void Execute()
        {
            try
            {
                CommandManager.Instance.Reset();
                UserInterface.ObjectHistory.Instance.Reset();
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while cleaning up the undo history.");
                throw;
            }
        }
    }
}
