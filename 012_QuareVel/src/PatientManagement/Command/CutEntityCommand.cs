using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

using QuareVel.Automaton;
using QuareVel.Automaton.Command;

namespace QuareVel.PatientManagement.Command
{
    /// <summary>
    /// Defines a cut entity command
    /// </summary>
    /// <typeparam name="TEntity">Type of the entity</typeparam>
    public class CutEntityCommand<TEntity> : CommandBase
    {
        private readonly PatientManager model;

        /// <summary>
        /// Initializes a new instance of the <see cref="CutEntityCommand&lt;TEntity&gt;"/> class.
        /// </summary>
        /// <param name="model">The patient management model.</param>
        public CutEntityCommand(PatientManager model)
        {
            Contract.Requires<ArgumentNullException>(model != null, "model != null");

            this.Name = "CutEntityCommand";
            this.model = model;
        }

        #region Public methods

        /// <summary>
        /// Implementaton of cut entity command
        /// </summary>
        public override void Execute()
        {
            if (this.TriggerEventArgs != null)
            {
                // The as-cast yields null when the context carries another entity type, and then
                // the stored tests stay unchanged.
                var triggerContext = this.TriggerEventArgs.TriggerContext as EntityTriggerContext<IEnumerable<TEntity>>;
                if (triggerContext != null)
                {
                    // Cut only records the tests on the model and removes nothing;
                    // PasteTestCommand later reads TestToCopy. A sequence that is not an
                    // IEnumerable<AudiologyTestInformation> stores null.
                    this.model.TestToCopy = triggerContext.Entity as IEnumerable<AudiologyTestInformation>;
                }
            }
        }

        #endregion Public methods
    }
}
