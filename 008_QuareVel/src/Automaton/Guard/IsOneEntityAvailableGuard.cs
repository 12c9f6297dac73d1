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
    public class IsOneEntityAvailableGuard<TEntity> : GuardBase where TEntity : class, new()
    {
        private readonly ILogger logger;
        private readonly ICheckEntityAvailability<TEntity> checkEntityAvailability;

        /// <summary>
        /// Creates a new guard instance for an entity instance.
        /// </summary>
        /// <param name="supporter">QuareVel.UserInterface.ModelViewController.ICheckEntityAvailability&lt;TEntity&gt;</param>
        public IsOneEntityAvailableGuard (ICheckEntityAvailability<TEntity> supporter)
        {
            Contract.Requires<System.ArgumentNullException>(supporter != null, "supporter != null");

            // Guards in this area all log under the shared ControllerFlow category.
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
            // Any exception is logged with the entity type and rethrown with its stack trace
            // intact, so a failure never turns into false.
            try
            {
                bool result = false;
                // Stays false only when no supporter is held; otherwise the supporter's answer is
                // returned unchanged.
                if (checkEntityAvailability != null)
                    result = checkEntityAvailability.IsEntityFocused ();
                return result;
            }
            catch (System.Exception ex)
            {
                logger.Error (ex, "Failure while checking entitiy availablity of type {0}.", typeof(TEntity));
                throw;
            }
        }
    }
}
