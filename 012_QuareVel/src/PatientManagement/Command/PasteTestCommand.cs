using System;
using System.Diagnostics.Contracts;

using QuareVel.Automaton;
using QuareVel.Automaton.Command;

namespace QuareVel.PatientManagement.Command
{
    /// <summary>
    /// Defines a paste entity command
    /// </summary>
    public class PasteTestCommand : CommandBase
    {
        private readonly PatientManager model;

        /// <summary>
        /// Initializes a new instance of the <see cref="PasteTestCommand"/> class.
        /// </summary>
        /// <param name="model">The patient management model.</param>
        public PasteTestCommand(PatientManager model)
        {
            Contract.Requires<ArgumentNullException>(model != null, "model != null");

            this.Name = "PasteTestCommand";
            this.model = model;
        }

        #region Public methods

        /// <summary>
        /// Implementaton of paste test command
        /// </summary>
        public override void Execute()
        {
            // The paste target is the patient carried by the trigger; other contexts do nothing.
            if (this.TriggerEventArgs != null && this.TriggerEventArgs.TriggerContext is EntityTriggerContext<Patient>)
            {
                var triggerContext = this.TriggerEventArgs.TriggerContext as EntityTriggerContext<Patient>;

                // Pastes whatever the last cut stored, which is null if that cut's cast failed.
                // TestToCopy is not cleared here, so the same tests can be pasted again.
                this.model.AssignCopiedTestToNewPatient(triggerContext.Entity, this.model.TestToCopy);
            }
        }

        #endregion Public methods
    }
}
