/*
 * Adds a comment to the patient model when a trigger fires, and can take it back. Execute reads
 * the comment from a CommentTriggerContext on TriggerEventArgs. A string is wrapped in a new
 * FreeTextComment, and a PredefinedComment is cloned; the result is handed to the PatientManager
 * and kept in the comment field. Undo reads that field and removes the same object through the
 * matching delete method, so it only has an effect after an Execute that stored a comment.
 */
using System;
using System.Diagnostics.Contracts;

using QuareVel.Automaton;
using QuareVel.Automaton.Command;
using QuareVel.Logging;

namespace QuareVel.PatientManagement.Command
{
    /// <summary>
    /// Defines a add patient comment command that can add comments to a patient entity
    /// </summary>
    public class AddPatientCommentCommand : CommandBase, IUndoableCommand
    {
        private static readonly ILogger Logger = LogFactory.Instance.Create(typeof(AddPatientCommentCommand), "$Rev$");
        private readonly PatientManager model;

        /// <summary>
        /// Current added comment
        /// </summary>
        private object comment;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddPatientCommentCommand"/> class.
        /// </summary>
        /// <param name="model">The patient management model.</param>
        public AddPatientCommentCommand(PatientManager model)
        {
            Contract.Requires<ArgumentNullException>(model != null, "model != null");

            this.Name = "AddCommentCommand";
            this.model = model;
        }

        #region Public methods

        /// <summary>
        /// Implementaton of add patient comment command
        /// </summary>
        public override void Execute()
        {
            // Any other trigger context, or none at all, makes Execute do nothing and leaves the
            // stored comment unchanged.
            if (this.TriggerEventArgs != null && this.TriggerEventArgs.TriggerContext is CommentTriggerContext)
            {
                var triggerContext = this.TriggerEventArgs.TriggerContext as CommentTriggerContext;
                if (triggerContext.Comment is string)
                {
                    // A plain string becomes a fresh FreeTextComment, and this exact instance is
                    // the one Undo later deletes.
                    this.comment = new FreeTextComment() { Text = triggerContext.Comment as string };
                    this.model.AddComment(this.comment as FreeTextComment);
                }
                else if (triggerContext.Comment is PredefinedComment)
                {
                    // The clone, not the trigger's object, is added and stored, so Undo deletes
                    // the object the model received.
                    this.comment = ((PredefinedComment)triggerContext.Comment).Clone();
                    this.model.AddPredefinedComment(this.comment as PredefinedComment);
                }
                else
                {
                    Logger.Error(string.Format("Undefined comment to add: {0}", triggerContext.Comment.GetType()));
                }
            }
        }

        /// <summary>
        /// Undoes the command.
        /// </summary>
        public void Undo()
        {
            // The type tests mirror those in Execute, so each kind of comment goes to its own
            // delete method.
            if (this.comment != null)
            {
                if (this.comment is FreeTextComment)
                {
                    this.model.DeleteComment(this.comment as FreeTextComment);
                }
                else if (this.comment is PredefinedComment)
                {
                    this.model.DeletePredefinedComment(this.comment as PredefinedComment);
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
