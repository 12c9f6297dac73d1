using System;
using System.Diagnostics.Contracts;
using QuareVel.Exception;
using QuareVel.UserInterface;

namespace QuareVel.Automaton.Command
{
    /// <summary>
    /// Starts another application module with the context of the current trigger, and the
    /// additional trigger for that module to fire.
    /// </summary>
    public class ChangeModuleCommand : CommandBase
    {
        private readonly Type moduleType;

        private readonly Trigger additionalTriggerToFire;

        public ChangeModuleCommand(Type moduleType, Trigger additionalTriggerToFire = null)
        {
            Contract.Requires<ArgumentNullException>(moduleType != null);

            this.moduleType = moduleType;
            this.additionalTriggerToFire = additionalTriggerToFire;
            this.Name = string.Format("ChangeModuleCommand {0}", moduleType.Name);
        }

        /// <summary>
        /// Starts the module; without an additional trigger it is only started.
        /// </summary>
        /// <exception cref="InvalidOperationException">The module can't be found.</exception>
        public override void Execute()
        {
            var module = ApplicationComponentModuleManager.Instance.Get(this.moduleType);
            if (module == null)
            {
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(
                    $"The requested module of type {this.moduleType} can't be found");
            }

            module.Start(new TriggerEventArgs(this.additionalTriggerToFire ?? Triggers.StartModule,
                                              this.TriggerEventArgs != null ? this.TriggerEventArgs.TriggerContext : null));
        }
    }
}
