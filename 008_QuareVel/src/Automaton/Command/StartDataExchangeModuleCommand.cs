namespace QuareVel.Automaton.Command
{
    using UserInterface;
    using System;
    using QuareVel.Exception;

    /// <summary>
    ///     Command that handles the import of data.
    /// </summary>
    public class StartDataExchangeModuleCommand : CommandBase
    {
        /// <summary>
        ///     The type that stores import data exchange object.
        /// </summary>
        private readonly Type exporterModuleType;

        /// <summary>
        ///     Initializes a new instance of the <see cref="StartDataExchangeModuleCommand" /> class.
        /// </summary>
        /// <param name="moduleType">
        ///     The concrete module type.
        /// </param>
        public StartDataExchangeModuleCommand(Type moduleType)
        {
            Name = "StartDataExchangeModuleCommand";
            exporterModuleType = moduleType;
        }

        /// <summary>
        ///     Executes this command.
        /// </summary>
        /// <exception cref="System.NotSupportedException">
        ///     Starting the module is not supported.
        /// </exception>
        /// <exception cref="System.InvalidOperationException">
        ///     The requested module can't be found.
        /// </exception>
        public override void Execute()
        {
            // Both branches throw; the exception type tells a registered module
            // (NotSupportedException) from a missing one (InvalidOperationException).
            if (ApplicationComponentModuleManager.Instance.Get(exporterModuleType) != null)
            {
                throw new NotSupportedException();
            }
            else
            {
                // The message includes the requested type so the missing module can be identified.
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(
                    $"The requested module of type {exporterModuleType} can't be found");
            }
        }
    }
}
