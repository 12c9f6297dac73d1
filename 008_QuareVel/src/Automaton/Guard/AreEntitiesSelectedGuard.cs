/*
 * Decides whether any entity of TEntity is selected by handing the question to the supporter's
 * AreEntitiesSelected. It sets a fixed Name, which the debugger display shows. Any exception
 * raised by the supporter is logged with the entity type and rethrown.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.Contracts;

using QuareVel.Logging;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.Automaton.Guard
{
    /// <summary>
    /// Guard for when any entity of the given type is selected.
    /// </summary>
    /// <typeparam name="TEntity">System.Type</typeparam>
    [DebuggerDisplay ("{this.Name}")]
    public class AreEntitiesSelectedGuard<TEntity> : GuardBase where TEntity : class, new ()
    {
        private readonly ILogger logger;
        private readonly ICheckEntityAvailability<TEntity> supporter;

        /// <summary>
        /// Creates a new guard instance.
        /// </summary>
        public AreEntitiesSelectedGuard (ICheckEntityAvailability<TEntity> supporter)
        {
            Contract.Requires<System.ArgumentNullException>(supporter != null, "supporter != null");

            logger = LogFactory.Instance.Create ("ControllerFlow");
            // Name is what the DebuggerDisplay attribute on the class shows, so every closed type
            // of this guard shows the same text whatever TEntity is.
            Name = "AreEntitiesSelectedGuard";
            this.supporter = supporter;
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
                if (supporter != null)
                    result = supporter.AreEntitiesSelected ();
                return result;
            }
            catch (System.Exception ex)
            {
                logger.Error (ex, "Failure while checking if entities of type {0} are selected.", typeof(TEntity));
                // Rethrowing with a bare throw keeps the original stack trace, so the log entry
                // adds the entity type without hiding the source of the failure.
                throw;
            }
        }
    }
}
