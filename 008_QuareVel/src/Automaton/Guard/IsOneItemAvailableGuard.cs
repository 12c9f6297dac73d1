/*
 * Tests whether one item of TEntity is available by querying whichever selection model was given
 * to the constructor. A single-selection model is asked IsOneItemAvailable and a multi-selection
 * model is asked IsOneItemSelected. Both kinds are stored in one IModel field and told apart by
 * type tests on each Execute. Failures are logged and rethrown.
 */
using System;
using System.Diagnostics.Contracts;

using QuareVel.Logging;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.Automaton.Guard
{
    /// <summary>
    /// Guard for when one item of the given Entity type is available.
    /// </summary>
    /// <typeparam name="TEntity">System.Type</typeparam>
    public class IsOneItemAvailableGuard<TEntity> : GuardBase where TEntity : class, new()
    {
        private readonly ILogger logger;
        /// <summary>
        /// Typed as IModel so one field can hold the model from either constructor; the concrete
        /// interface is recovered in Execute.
        /// </summary>
        private readonly IModel model;

        /// <summary>
        /// Creates a new guard instance for a single selection model.
        /// </summary>
        /// <param name="model">QuareVel.UserInterface.ModelViewController.ISingleSelectionModel&lt;TEntity&gt;</param>
        public IsOneItemAvailableGuard (ISingleSelectionModel<TEntity> model)
        {
            Contract.Requires<System.ArgumentNullException>(model != null, "model != null");

            logger = LogFactory.Instance.Create ("ControllerFlow");
            this.model = model;
        }

        public IsOneItemAvailableGuard (IMultiSelectionModel<TEntity> model)
        {
            Contract.Requires<System.ArgumentNullException>(model != null, "model != null");

            logger = LogFactory.Instance.Create ("ControllerFlow");
            this.model = model;
        }

        /// <summary>
        /// Executes the guard's evaluation.
        /// </summary>
        /// <param name="e">TriggerEventArgs</param>
        /// <returns>bool</returns>
        public override bool Execute (TriggerEventArgs e)
        {
            try
            {
                bool result = false;
                if (model != null)
                {
                    // Starts at true, so a model that implements neither interface passes the
                    // guard.
                    result = true;
                    if (model is ISingleSelectionModel<TEntity>)
                        result = (model as ISingleSelectionModel<TEntity>).IsOneItemAvailable<TEntity> ();
                    // This test comes after the single-selection test without an else, so a model
                    // implementing both interfaces is judged by IsOneItemSelected.
                    if (model is IMultiSelectionModel<TEntity>)
                        result = (model as IMultiSelectionModel<TEntity>).IsOneItemSelected<TEntity> ();
                }
                return result;
            }
            catch (System.Exception ex)
            {
                logger.Error (ex, "Failure while checking if an entity of type {0} is available.", typeof(TEntity));
                throw;
            }
        }
    }
}
