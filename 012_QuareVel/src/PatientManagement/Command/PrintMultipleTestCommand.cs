using System;
using System.Diagnostics.Contracts;

using QuareVel.AudiologyTest;
using QuareVel.Automaton;
using QuareVel.Automaton.Command;

namespace QuareVel.PatientManagement.Command
{
    /// <summary>
    /// Defines a print multiple entity report command
    /// </summary>
    public class PrintMultipleTestCommand : CommandBase
    {
        private readonly PatientManager model;
        /// <summary>
        /// Report type and format are fixed for each instance; only the selection comes from the
        /// trigger.
        /// </summary>
        private readonly ReportFormat reportFormat;
        private readonly Type reportType;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintMultipleTestCommand"/> class.
        /// </summary>
        /// <param name="model">The patient management model.</param>
        /// <param name="reportType">Type of the report to print.</param>
        /// <param name="reportFormat">The report format.</param>
        public PrintMultipleTestCommand(PatientManager model, Type reportType, ReportFormat reportFormat)
        {
            Contract.Requires<ArgumentNullException>(model != null, "model != null");
            Contract.Requires<ArgumentNullException>(reportType != null, "reportType != null");

            this.Name = "PrintMultipleTestCommand";
            this.model = model;
            this.reportType = reportType;
            this.reportFormat = reportFormat;
        }

        #region Public methods

        /// <summary>
        /// Implementaton of print command
        /// </summary>
        public override void Execute()
        {
            // Only a selection of AudiologyTestInformation is printed; any other selection type
            // does nothing.
            var triggerContext = this.TriggerEventArgs.TriggerContext as SelectedEntitiesTriggerContext<AudiologyTestInformation>;
            if (triggerContext != null)
            {
                // The whole selection goes to the model in a single call.
                this.model.PrintMultipleTests(this.reportType, this.reportFormat, triggerContext.Selection);
            }
        }

        #endregion Public methods
    }
}
