/*
 * Removes a comment from the patient model when a trigger fires, and can restore it. Execute takes
 * the comment from a CommentTriggerContext. A FreeTextComment is stored as given and deleted,
 * while a PredefinedComment is cloned and the clone is stored and passed to
 * DeletePredefinedComment. Undo hands the stored object back to AddComment or
 * AddPredefinedComment, so it must follow an Execute that stored something; otherwise the field is
 * null and Undo does nothing.
 */
using System;
using System.Diagnostics.Contracts;

using QuareVel.Automaton;
using QuareVel.Automaton.Command;
using QuareVel.Logging;

namespace QuareVel.PatientManagement.Command
{
    /// <summary>
    /// Defines a delete patient comment command that can delete comments from a patient entity
    /// </summary>
    public class DeletePatientCommentCommand : CommandBase, IUndoableCommand
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(typeof(DeletePatientCommentCommand), "$Rev$");
        private readonly PatientManager model;

        /// <summary>
        /// Current deleted comment
        /// </summary>
        private object comment;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeletePatientCommentCommand"/> class.
        /// </summary>
        /// <param name="model">The patient management model.</param>
        public DeletePatientCommentCommand(PatientManager model)
        {
            Contract.Requires<ArgumentNullException>(model != null, "model != null");

            this.Name = "DeleteCommentCommand";
            this.model = model;
        }

        #region Public methods

        /// <summary>
        /// Implementaton of delete patient comment command
        /// </summary>
        public override void Execute()
        {
            // Without trigger arguments, or with a different context type, the command does
            // nothing and the comment field keeps its earlier value.
            if (this.TriggerEventArgs != null && this.TriggerEventArgs.TriggerContext is CommentTriggerContext)
            {
                var triggerContext = this.TriggerEventArgs.TriggerContext as CommentTriggerContext;
                if (triggerContext.Comment is FreeTextComment)
                {
                    // Comments are passed by reference
                    this.comment = triggerContext.Comment as FreeTextComment;
                    this.model.DeleteComment(this.comment as FreeTextComment);
                }
                else if (triggerContext.Comment is PredefinedComment)
                {
                    // For predefined comments the clone is both deleted and remembered, so the
                    // object Undo re-adds is a copy and not the instance from the trigger.
                    this.comment = ((PredefinedComment)triggerContext.Comment).Clone();
                    this.model.DeletePredefinedComment(this.comment as PredefinedComment);
                }
                else
                {
                    // Any other comment type is only logged: nothing is deleted and the comment
                    // field is not updated.
                    Logger.Error(string.Format("Undefined comment to delete: {0}", triggerContext.Comment.GetType()));
                }
            }
        }

        /// <summary>
        /// Undoes the command.
        /// </summary>
        public void Undo()
        {
            // Undo re-adds the comment through the add method that matches the stored type.
            if (this.comment != null)
            {
                if (this.comment is FreeTextComment)
                {
                    this.model.AddComment(this.comment as FreeTextComment);
                }
                else if (this.comment is PredefinedComment)
                {
                    this.model.AddPredefinedComment(this.comment as PredefinedComment);
                }
                else
                {
                    Logger.Error(string.Format("Undefined comment to undo: {0}", this.comment.GetType()));
                }
            }
        }

        #endregion Public methods
    }
}
