using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

using QuareVel.Automaton;
using QuareVel.Automaton.Command;

namespace QuareVel.PatientManagement.Command
{
    /// <summary>
    /// Defines a delete entity command
    /// </summary>
    /// <typeparam name="TEntity">Type of the entity</typeparam>
    public class DeleteEntityCommand<TEntity> : CommandBase where TEntity : class
    {
        private readonly PatientManager model;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteEntityCommand&lt;TEntity&gt;"/> class.
        /// </summary>
        /// <param name="model">The patient management model.</param>
        public DeleteEntityCommand(PatientManager model)
        {
            Contract.Requires<ArgumentNullException>(model != null, "model != null");

            this.Name = "DeleteEntityCommand";
            this.model = model;
        }

        #region Public methods

        /// <summary>
        /// Implementaton of delete entity command
        /// </summary>
        public override void Execute()
        {
            if (this.TriggerEventArgs != null)
            {
                // The context must carry IEnumerable<TEntity> exactly; any other context is
                // ignored.
                var triggerContext = this.TriggerEventArgs.TriggerContext as EntityTriggerContext<IEnumerable<TEntity>>;
                if (triggerContext != null)
                {
                    // Deletion always goes through DeleteTest whatever TEntity is. A sequence that
                    // is not an IEnumerable<AudiologyTestInformation> reaches it as null.
                    this.model.DeleteTest(triggerContext.Entity as IEnumerable<AudiologyTestInformation>);
                }
            }
        }

        #endregion Public methods
    }
}
