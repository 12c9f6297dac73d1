using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using QuareVel.Logging;

namespace QuareVel.Automaton.Command
{
    /// <summary>
    /// Runs its commands one after the other with its own trigger arguments. A failing command
    /// stops the composition, so the commands after it do not run.
    /// </summary>
    [DebuggerDisplay("{this.Name}")]
    public class CommandComposition : CommandBase
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create("ControllerFlow");

        private readonly List<ICommand> commands;

        #region propertys

        /// <summary>
        /// Gets the commands in the order they run.
        /// </summary>
        public IEnumerable<ICommand> Commands
        {
            get { return this.commands; }
        }

        #endregion

        #region construction and finalization

        public CommandComposition(params ICommand[] commands)
        {
            this.commands = new List<ICommand>(commands ?? new ICommand[0]);
            this.Name = string.Format("CommandComposition [{0}]", string.Join(", ", this.commands.Select(c => c.Name)));
        }

        #endregion

        #region implementation

        public override void Execute()
        {
            foreach (var command in this.commands)
            {
                try
                {
                    command.TriggerEventArgs = this.TriggerEventArgs;
                    command.Execute(this.TriggerEventArgs != null ? this.TriggerEventArgs.TriggerContext : null);
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex, "Failure while executing {0} of {1}.", command.Name, this.Name);
                    throw;
                }
            }
        }

        #endregion
    }
}
