/*
 * Turns a search trigger into a filter change on the patient model. Execute accepts a
 * SearchTriggerContext whose SearchValue is either text or a CreationTimeStampFilterType. Empty
 * text clears the filter, other text starts a patient search, and a filter type is written to the
 * model's CreationTimeStampFilterType property. A ModelException raised along the way is shown to
 * the user in an error message box and then rethrown, while other exceptions pass through
 * untouched.
 */
using System;
using System.Diagnostics.Contracts;
using System.Text;
using QuareVel.Automaton;
using QuareVel.Automaton.Command;
using QuareVel.Properties;
using QuareVel.ResourceManager;
using QuareVel.SystemConfiguration;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.PatientManagement.Command
{
    /// <summary>
    /// Defines the main command to search a patient within a search criteria
    /// </summary>
    public class SearchPatientCommand : CommandBase
    {
        /// <summary>
        /// The patient management model
        /// </summary>
        private readonly PatientManager model;

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchPatientCommand"/> class.
        /// </summary>
        /// <param name="model">The patient management model.</param>
        public SearchPatientCommand(PatientManager model)
        {
            Contract.Requires<ArgumentNullException>(model != null, "model != null");

            this.Name = "SearchCommand";

            this.model = model;
        }

        #region Public methods

        /// <summary>
        /// Implementaton of search command which search for a patient
        /// </summary>
        public override void Execute()
        {
            try
            {
                if (this.TriggerEventArgs != null && this.TriggerEventArgs.TriggerContext is SearchTriggerContext)
                {
                    var triggerContext = this.TriggerEventArgs.TriggerContext as SearchTriggerContext;
                    // A null SearchValue fails both type tests and changes nothing, so only an
                    // empty string reaches ResetFilter. For example, "" resets the filter and
                    // "abc" runs SearchPatients("abc").
                    if (triggerContext.SearchValue is string)
                    {
                        var searchValue = triggerContext.SearchValue as string;
                        if (string.IsNullOrEmpty(searchValue))
                        {
                            this.model.ResetFilter();
                        }
                        else
                        {
                            this.model.SearchPatients(searchValue);
                        }
                    }
                    else if (triggerContext.SearchValue is CreationTimeStampFilterType)
                    {
                        var timeFrameFilter = (CreationTimeStampFilterType)triggerContext.SearchValue;
                        this.model.CreationTimeStampFilterType = timeFrameFilter;
                    }
                }
            }
            catch (ModelException modelException)
            {
                // The message puts the localized failure text and the exception's own message on
                // separate lines.
                var exceptionMessage = new StringBuilder();
                exceptionMessage.Append(AppResources.PatientManagement__Failure_while_loading_patient_data_);
                exceptionMessage.Append(Environment.NewLine);
                exceptionMessage.Append(modelException.Message);
                SystemConfigurationManager.Instance.UserInterfaceManager.ShowMessageBox(
                    exceptionMessage.ToString(),
                    AppResources.SearchPatientCommand_Execute_Error,
                    AnswerOptionType.OK,
                    MessageIcon.Error);
                // Rethrowing with a bare throw keeps the original stack trace, so the caller still
                // sees the failure after the user has been told.
                throw;
            }
        }

        #endregion Public methods
    }
}
