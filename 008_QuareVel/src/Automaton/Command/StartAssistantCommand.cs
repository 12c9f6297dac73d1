namespace QuareVel.Automaton.Command
{
    using System;

    /// <summary>
    ///     Command that handles the start of an assistant.
    /// </summary>
    public class StartAssistantCommand : CommandBase
    {
        /// <summary>
        /// The type that contains the assistant.
        /// </summary>
        private readonly Type assistentModuleType;

        /// <summary>
        /// The trigger that is routed to the assistant.
        /// </summary>
        private readonly Trigger routedTrigger;

        /// <summary>
        ///     Initializes a new instance of the <see cref="StartAssistantCommand" /> class.
        /// </summary>
        /// <param name="moduleType">The type of the assistant module.</param>
        /// <param name="trigger">The trigger that is routed to the assistant.</param>
        public StartAssistantCommand(Type moduleType, Trigger trigger = null) 
        {
            Name = "StartAssistantCommand";
            assistentModuleType = moduleType;
            routedTrigger = trigger;
        }

        /// <summary>
        ///     Executes this instance.
        /// </summary>
        /// <exception cref="System.NotSupportedException">Starting an assistant is not supported.</exception>
        public override void Execute()
        {
            // Always throws, whatever module type and trigger were passed to the constructor.
            throw new NotSupportedException();
        }
    }
}
