using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using QuareVel.AudiologyTest;
using QuareVel.Automaton;
using QuareVel.Automaton.Command;
using QuareVel.UserInterface;

namespace QuareVel.PatientManagement.Command
{
    /// <summary>
    /// Defines a print single entity report command
    /// </summary>
    /// <typeparam name="TEntity">Type of the entity</typeparam>
    public class PrintSingleEntityReportCommand<TEntity> : CommandBase where TEntity : class
    {
        /// <summary>
        /// The patient management model
        /// </summary>
        private readonly PatientManager model;


        /// <summary>
        /// Type of the report to print
        /// </summary>
        private readonly Type reportType;

        /// <summary>
        /// Only the four-argument constructor sets this; the other constructors leave the default
        /// ReportFormat value.
        /// </summary>
        private readonly ReportFormat reportFormat;
        /// <summary>
        /// Null when the two-argument constructor is used; Execute treats null as no test types.
        /// </summary>
        private readonly TestType[] testTypes;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintSingleEntityReportCommand&lt;TEntity&gt;"/> class.
        /// </summary>
        /// <param name="model">The patient management model.</param>
        /// <param name="reportType">Type of the report to print.</param>
        public PrintSingleEntityReportCommand(PatientManager model, Type reportType)
        {
            Contract.Requires<ArgumentNullException>(model != null, "model != null");
            Contract.Requires<ArgumentNullException>(reportType != null, "reportType != null");
            this.Name = "PrintSingleEntityReportCommand";
            this.model = model;
            this.reportType = reportType;
        }

        /// <summary>
        /// Through params, a call with no test types gives an empty array, not null, unless null is
        /// passed explicitly.
        /// </summary>
        public PrintSingleEntityReportCommand(PatientManager model, Type reportType, params TestType[] testTypes) : this(model, reportType)
        {
            this.testTypes = testTypes;
        }

        /// <summary>
        /// Chains through the test-type constructor, so the null checks, Name and test types are
        /// set first and the format last.
        /// </summary>
        public PrintSingleEntityReportCommand(PatientManager model, Type reportType, ReportFormat reportFormat, params TestType[] testTypes) : this(model, reportType, testTypes)
        {
            this.reportFormat = reportFormat;
        }

        #region Public methods

        /// <summary>
        /// Implementaton of print command
        /// </summary>
        public override void Execute()
        {
            // Other trigger contexts print nothing.
            var triggerContext = this.TriggerEventArgs.TriggerContext as SelectedEntitiesTriggerContext<TEntity>;
            if (triggerContext != null)
            {
                var printParameters = new List<PrintParameter>();
                // Each test type adds a ReportFormat and an ETestType parameter in that order. Two
                // types give four parameters: ReportFormat, ETestType, ReportFormat, ETestType.
                // With no types the array is empty and the format is not passed at all.
                foreach (var testType in this.testTypes ?? new TestType[0])
                {
                    printParameters.Add(new PrintParameter { Name = "ReportFormat", Value = this.reportFormat});
                    printParameters.Add(new PrintParameter {Name = "ETestType", Value = testType});
                }
                // The as-cast gives null for any selection that is not a Patient, and that null is
                // passed as the patient.
                this.model.Print(this.reportType, triggerContext.Selection as Patient, printParameters.ToArray());
            }
        }

        #endregion Public methods
    }

    /// <summary>
    /// Defines a print single test report command
    /// </summary>
    public class PrintSingleTestCommand : CommandBase
    {
        /// <summary>
        /// The patient management model
        /// </summary>
        private readonly PatientManager model;


        /// <summary>
        /// Type of the report to print
        /// </summary>
        private readonly Type reportType;

        private readonly ReportFormat reportFormat;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintSingleTestCommand"/> class.
        /// </summary>
        /// <param name="model">The patient management model.</param>
        /// <param name="reportType">Type of the report to print.</param>
        /// <param name="reportFormat">The report format.</param>
        public PrintSingleTestCommand(PatientManager model, Type reportType, ReportFormat reportFormat)
        {
            Contract.Requires<ArgumentNullException>(model != null, "model != null");
            Contract.Requires<ArgumentNullException>(reportType != null, "reportType != null");
            this.Name = "PrintSingelTestCommand";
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
            // The test comes from the model's current selection, not from the trigger context. The
            // four parameters are built in this fixed order.
            var printParameters = new List<PrintParameter>();
            printParameters.Add(new PrintParameter {Name = "ReportFormat", Value = this.reportFormat});
            printParameters.Add(new PrintParameter { Name = "TestType", Value = this.model.SelectedAudiologyTest.TestType });
            printParameters.Add(new PrintParameter { Name = "TestName", Value = this.model.SelectedAudiologyTest.TestDetailName });
            // SelectedTest carries the test detail id, while TestName carries its name.
            printParameters.Add(new PrintParameter { Name = "SelectedTest", Value = this.model.SelectedAudiologyTest.TestDetailId });

            // Uses the Print overload that takes no patient argument.
            this.model.Print(this.reportType, printParameters.ToArray());

        }

        #endregion Public methods
    }
}
