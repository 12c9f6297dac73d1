using System;
using System.Diagnostics.Contracts;

using QuareVel.Logging;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.Automaton.Guard
{
    /// <summary>
    /// Guard for when one entity of the given type is focused.
    /// </summary>
    /// <typeparam name="TEntity">System.Type</typeparam>
    public class IsOneEntityFocusedGuard<TEntity> : GuardBase where TEntity : class, new()
    {
        private readonly ILogger logger;
        private readonly ICheckEntityAvailability<TEntity> checkEntityAvailability;

        /// <summary>
        /// Creates a new guard instance for an entity instance.
        /// </summary>
        /// <param name="supporter">QuareVel.UserInterface.ModelViewController.ICheckEntityAvailability&lt;TEntity&gt;</param>
        public IsOneEntityFocusedGuard (ICheckEntityAvailability<TEntity> supporter)
        {
            Contract.Requires<System.ArgumentNullException>(supporter != null, "supporter != null");

            // Logs under the same ControllerFlow category as the other guards.
            logger = LogFactory.Instance.Create ("ControllerFlow");
            checkEntityAvailability = supporter;
        }

        /// <summary>
        /// Executes the guard's evaluation.
        /// </summary>
        /// <param name="e">TriggerEventArgs</param>
        /// <returns>bool</returns>
        public override bool Execute (TriggerEventArgs e)
        {
            // A failing check is logged with the entity type and then rethrown with `throw;`, so
            // the caller sees the original exception.
            try
            {
                bool result = false;
                // False is returned only when no supporter is held; otherwise the supporter
                // decides.
                if (checkEntityAvailability != null)
                    result = checkEntityAvailability.IsEntityFocused ();
                return result;
            }
            catch (System.Exception ex)
            {
                logger.Error (ex, "Failure while checking if an entity of type {0} is focused.", typeof(TEntity));
                throw;
            }
        }
    }
}
