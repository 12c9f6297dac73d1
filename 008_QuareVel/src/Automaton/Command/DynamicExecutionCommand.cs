/*
 * Defers the choice of command until execution: each Execute calls the factory for a command,
 * hands it this command's trigger arguments so that it sees the same trigger context, and runs it
 * through the command manager. A failure in the factory or in the execution is logged and
 * rethrown.
 */
using System;
using System.Diagnostics.Contracts;
using QuareVel.Logging;

namespace QuareVel.Automaton.Command
{
    public class DynamicExecutionCommand : CommandBase 
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create("ControllerFlow");

        private readonly Func<ICommand> command;
           
        public DynamicExecutionCommand(Func<ICommand> command)
        {
            Contract.Requires<ArgumentNullException>(command != null);
            this.command = command;
            this.Name = "DynamicExecutionCommand";
        }

        public override void Execute()
        {
            try
            {
                ICommand currentCommand = this.command();
                currentCommand.TriggerEventArgs = this.TriggerEventArgs;
                CommandManager.Instance.Execute(currentCommand);
  
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failure while executing a dynamic command.");
                throw;
            }
        }
    }
}
