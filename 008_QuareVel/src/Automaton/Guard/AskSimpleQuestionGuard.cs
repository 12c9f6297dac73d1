/*
 * Shows a question message box and passes only when the user's answer equals the answer type given
 * at construction. For Delete and DeleteSubItem triggers it first counts the entities in the
 * trigger context. For the entity type names Patient, AudiologyTestInformation and User it then
 * replaces the stored question with a formatted singular or plural text. The replacement is
 * written into the questionText field, so it persists for later Execute calls, while Name keeps
 * the text given at construction. Exceptions are logged and rethrown.
 */
using System;
using System.Linq;
using System.Diagnostics.Contracts;

using QuareVel.Logging;
using QuareVel.SystemConfiguration;
using QuareVel.UserInterface.Formatter;
using QuareVel.UserInterface.ModelViewController;

namespace QuareVel.Automaton.Guard
{
    /// <summary>
    /// Guard asks a user for simple confirmation.
    /// </summary>
    /// <typeparam name="TEntity">System.Type</typeparam>
    public class AskSimpleQuestionGuard<TEntity> : GuardBase where TEntity : class
    {
        private readonly ILogger logger;

        private readonly AnswerType neededAnswerType;
        private readonly AnswerOptionType possibleAnswerOptionTypes;

        /// <summary>
        /// Not readonly because Execute may overwrite it with a count-based question; it starts as
        /// the constructor argument.
        /// </summary>
        private string questionText;

        /// <summary>
        /// Creates a new instance of AskSimpleQuestionGuard
        /// </summary>
        public AskSimpleQuestionGuard (string questionText, AnswerOptionType possibleAnswerOptionTypes, AnswerType neededAnswerType)
        {
            Contract.Requires<System.ArgumentNullException>(!string.IsNullOrEmpty(questionText), "!String.IsNullOrEmpty(questionText)");

            logger = LogFactory.Instance.Create ("ControllerFlow");

            this.questionText = questionText;
            this.possibleAnswerOptionTypes = possibleAnswerOptionTypes;
            this.neededAnswerType = neededAnswerType;

            // Name is built once here, so it keeps showing the original question even after
            // Execute has replaced questionText.
            Name = string.Format ("AskSimpleQuestionGuard [{0}] [{1}] [{2}]",
                this.questionText, this.possibleAnswerOptionTypes, this.neededAnswerType);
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
                // Only delete triggers get a count-dependent question; all other triggers use
                // questionText as it stands.
                if (e.RequestedTrigger == Triggers.Delete || e.RequestedTrigger == Triggers.DeleteSubItem)
                {
                    // If the context is a SelectedEntitiesTriggerContext, its selection count is
                    // used; otherwise an EntityTriggerContext over a sequence of TEntity is
                    // counted. Any other context type leaves the question unchanged.
                    EntityTriggerContext<System.Collections.Generic.IEnumerable<TEntity>> entityTriggerContext = e.TriggerContext as EntityTriggerContext<System.Collections.Generic.IEnumerable<TEntity>>;
                    SelectedEntitiesTriggerContext<TEntity> selectedEntitiesTriggerContext = e.TriggerContext as SelectedEntitiesTriggerContext<TEntity>;
                    if (selectedEntitiesTriggerContext != null)
                    {
                        string questionToAsk = AskSimpleQuestionGuard<TEntity>.QuestionToAsk (selectedEntitiesTriggerContext.Selection.Count ());
                        // An empty result, which comes back for entity types not handled in
                        // QuestionToAsk, keeps the current question.
                        if (!string.IsNullOrEmpty(questionToAsk))
                            questionText = questionToAsk;
                    }
                    else if (entityTriggerContext != null)
                    {
                        string questionToAsk = AskSimpleQuestionGuard<TEntity>.QuestionToAsk (entityTriggerContext.Entity.Count ());
                        if (!string.IsNullOrEmpty(questionToAsk))
                            questionText = questionToAsk;
                    }
                }

                // The caption is empty and the icon is always Question; the answer options shown
                // come from the constructor.
                AnswerType answer = SystemConfigurationManager.Instance.UserInterfaceManager.ShowMessageBox (
                    questionText, string.Empty, possibleAnswerOptionTypes, MessageIcon.Question);
                // Any answer other than neededAnswerType makes the guard fail, whichever options
                // were offered.
                return answer == neededAnswerType;
            }
            catch (System.Exception ex)
            {
                logger.Error (ex, "Failure while asking user question.");
                throw;
            }
        }

        /// <summary>
        /// Chooses by the simple type name of TEntity, so types with the same name in different
        /// namespaces get the same text. It returns an empty string for any other name.
        /// </summary>
        private static string QuestionToAsk (int entityCount)
        {
            string question = string.Empty;

            switch (typeof(TEntity).Name)
            {
                case "Patient":
                    // Any count other than 1, including 0, selects the plural text. For example, 3
                    // patients give TypesToDelete.Patients and exactly 1 gives
                    // TypesToDelete.Patient.
                    question = !Equals (entityCount, 1)
                        ? EnumFormatter.Format (TypesToDelete.Patients, null)
                        : EnumFormatter.Format (TypesToDelete.Patient, null);
                    break;
                case "AudiologyTestInformation":
                    question = !Equals (entityCount, 1)
                        ? EnumFormatter.Format (TypesToDelete.Tests, null)
                        : EnumFormatter.Format (TypesToDelete.Test, null);
                    break;
                case "User":
                    question = !Equals (entityCount, 1)
                        ? EnumFormatter.Format (TypesToDelete.Users, null)
                        : EnumFormatter.Format (TypesToDelete.User, null);
                    break;
            }

            return question;
        }
    }
}
