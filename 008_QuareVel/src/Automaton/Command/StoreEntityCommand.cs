namespace QuareVel.Automaton.Command
{
    using System;
    using System.Diagnostics.Contracts;
    using UserInterface.ModelViewController;

    /// <summary>
    ///     Command to store an entity.
    /// </summary>
    /// <typeparam name="TEntity"> The type of the entity. </typeparam>
    public class StoreEntityCommand<TEntity> : CommandBase where TEntity : class, new()
    {
        /// <summary>
        ///     The entity maintenance model.
        /// </summary>
        private readonly IEntityMaintenanceModel<TEntity> model;

        /// <summary>
        ///     Initializes a new instance of the <see cref="StoreEntityCommand{TEntity}" /> class.
        /// </summary>
        /// <param name="entityModel"> The entity model. </param>
        public StoreEntityCommand(IEntityMaintenanceModel<TEntity> entityModel)
        {
            Contract.Requires<ArgumentNullException>(entityModel != null);

            model = entityModel;
        }

        /// <summary>
        ///     Executes this instance.
        /// </summary>
        public override void Execute()
        {
            // There is no logging or confirmation here, so exceptions from Save reach the caller
            // unchanged; Name is never set.
            model.Save();
        }
    }
}
