namespace QuareVel.Automaton.Command
{
    using System;
    using System.Diagnostics.Contracts;
    using QuareVel.Exception;
    using UserInterface.ModelViewController;

    /// <summary>
    ///     Command that handles the refreshing of a concrete model.
    /// </summary>
    /// <seealso cref="IModel" />
    public class RefreshModelCommand : CommandBase
    {
        /// <summary>
        ///     The model to be refreshed.
        /// </summary>
        private readonly IModel refreshableModel;

        /// <summary>
        ///     Initializes a new instance of the <see cref="RefreshModelCommand" /> class.
        /// </summary>
        /// <param name="model">
        ///     The model.
        /// </param>
        public RefreshModelCommand(IModel model)
        {
            Contract.Requires<ArgumentNullException>(model != null);

            Name = "RefreshModelCommand";
            refreshableModel = model;
        }

        /// <summary>
        ///     Executes the command.
        /// </summary>
        /// <exception cref="ModelException">
        ///     Model module could not refresh data.
        /// </exception>
        public override void Execute()
        {
            try
            {
                // Failures here are not logged.
                refreshableModel.Refresh();
            }
            catch (System.Exception ex)
            {
                // Every exception is wrapped in a ModelException with the original as inner
                // exception, so callers catch a single type.
                throw ExceptionFactory.Instance.CreateException<ModelException>(Properties.Resources.RefreshModelCommand_ExecutionFailure, ex);
            }
        }
    }

        /// <summary>
    ///     Command that handles the refreshing of a concrete model.
    /// </summary>
    /// <seealso cref="IModel" />
    public class RefreshModelCommand<T> : CommandBase where T : class, new()
    {
        /// <summary>
        ///     The model to be refreshed.
        /// </summary>
        private readonly IEntityMaintenanceModel<T> refreshableModel;

        /// <summary>
        ///     Initializes a new instance of the <see cref="RefreshModelCommand" /> class.
        /// </summary>
        /// <param name="model">
        ///     The model.
        /// </param>
        public RefreshModelCommand(IEntityMaintenanceModel<T> model)
        {
            Contract.Requires<ArgumentNullException>(model != null);

            // Same name as the non-generic variant, so Name alone does not tell the two apart.
            Name = "RefreshModelCommand";
            refreshableModel = model;
        }

        /// <summary>
        ///     Executes the command.
        /// </summary>
        /// <exception cref="ModelException">
        ///     Model module could not refresh data.
        /// </exception>
        public override void Execute()
        {
            try
            {
                // This calls Refresh on an entity maintenance model.
                refreshableModel.Refresh();
            }
            catch (System.Exception ex)
            {
                // As in the non-generic variant, any failure becomes a ModelException holding the
                // original exception.
                throw ExceptionFactory.Instance.CreateException<ModelException>(Properties.Resources.RefreshModelCommand_ExecutionFailure, ex);
            }
        }
    }
}
