using System;
using System.Diagnostics.Contracts;

using QuareVel.Automaton;
using QuareVel.Automaton.Command;

namespace QuareVel.PatientManagement.Command
{
    /// <summary>
    /// Defines a change creation time stamp filter command
    /// </summary>
    public class ChangeCreationTimeStampFilterCommand : CommandBase
    {
        private readonly PatientManager model;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeCreationTimeStampFilterCommand"/> class.
        /// </summary>
        /// <param name="model">The patient management model.</param>
        public ChangeCreationTimeStampFilterCommand(PatientManager model)
        {
            Contract.Requires<ArgumentNullException>(model != null, "model != null");

            this.Name = "ChangeCreationTimeStampFilterCommand";
            this.model = model;
        }

        #region Public methods

        /// <summary>
        /// Implementaton of change creation time stamp filter command
        /// </summary>
        public override void Execute()
        {
            // A missing trigger or any other context leaves the filter unchanged.
            if (this.TriggerEventArgs != null && this.TriggerEventArgs.TriggerContext is SearchTriggerContext)
            {
                var triggerContext = this.TriggerEventArgs.TriggerContext as SearchTriggerContext;
                // SearchValue is an object, so the filter value arrives boxed; null or any other
                // type is ignored without logging.
                if (triggerContext.SearchValue is CreationTimeStampFilterType)
                {
                    var timeFrameFilter = (CreationTimeStampFilterType)triggerContext.SearchValue;
                    // Setting this property is the whole effect. SearchPatientCommand sets the
                    // same property for the same input.
                    this.model.CreationTimeStampFilterType = timeFrameFilter;
                }
            }
        }

        #endregion Public methods
    }
}
