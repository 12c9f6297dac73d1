/*
 * Answers a guard query by asking an ICheckEntityAvailability supporter whether entities of
 * TEntity are available. Any failure is logged under the ControllerFlow logger and then rethrown,
 * so the caller still sees the exception.
 */
using System;
using System.Diagnostics.Contracts;

using QuareVel.Logging;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.Automaton.Guard
{
    /// <summary>
    /// Guard for when items of the given Entity type are available.
    /// </summary>
    /// <typeparam name="TEntity">System.Type</typeparam>
    public class AreEntitiesAvailableGuard<TEntity> : GuardBase where TEntity : class, new()
    {
        private readonly ILogger logger;
        /// <summary>
        /// Supplied once in the constructor and read on each Execute; the guard holds no other
        /// state.
        /// </summary>
        private readonly ICheckEntityAvailability<TEntity> supporter;

        /// <summary>
        /// Creates a new guard instance.
        /// </summary>
        public AreEntitiesAvailableGuard (ICheckEntityAvailability<TEntity> supporter)
        {
            Contract.Requires<System.ArgumentNullException>(supporter != null, "supporter != null");

            logger = LogFactory.Instance.Create ("ControllerFlow");
            this.supporter = supporter;
        }

        /// <summary>
        /// The trigger arguments are not read, so the result depends only on what the supporter
        /// reports at the time of the call.
        /// </summary>
        public override bool Execute (TriggerEventArgs e)
        {
            try
            {
                bool result = false;
                if (supporter != null)
                    result = supporter.AreEntitiesAvailable ();
                return result;
            }
            catch (System.Exception ex)
            {
                logger.Error (ex, "Failure while executing availability for entities of type {0}.", typeof(TEntity));
                // A bare throw rethrows the original exception with its stack trace after it has
                // been logged.
                throw;
            }
        }
    }
}
