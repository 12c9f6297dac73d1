namespace QuareVel.Automaton.Command
{
    using System;

    using Logging;
    using SystemConfiguration;

    /// <summary>
    ///     Command that handles the request for a help system.
    /// </summary>
    public class HelpCommand : CommandBase
    {
        /// <summary>
        ///     A logger for logging flow informations during handling of system controller actions.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create("ControllerFlow");

        /// <summary>
        ///     Initializes a new instance of the <see cref="HelpCommand" /> class.
        /// </summary>
        public HelpCommand()
        {
            Name = "HelpCommand";
        }

        /// <summary>
        ///     Executes this command.
        /// </summary>
        /// <exception cref="Exception">
        ///     Failure while calling help.
        /// </exception>
        public override void Execute()
        {
            try
            {
                // A missing trigger argument or a context of another type makes this command do
                // nothing rather than fail.
                if ((TriggerEventArgs != null) && (TriggerEventArgs.TriggerContext != null)
                    && TriggerEventArgs.TriggerContext is HelpRequestTriggerContext)
                {
                    var context = TriggerEventArgs.TriggerContext as HelpRequestTriggerContext;

                    // The view and field id both come from the trigger context, so help opens for
                    // the field that raised the request.
                    SystemConfigurationManager.Instance.UserInterfaceManager.GetHelp(context.MvcView, context.FieldId);
                }
            }
            catch (System.Exception ex)
            {
                // Logged here and rethrown with throw; so the caller still sees the original
                // exception and stack trace.
                Logger.Error(ex, "Failure while calling help.");
                throw;
            }
        }
    }
}
