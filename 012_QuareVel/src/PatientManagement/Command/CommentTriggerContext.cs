using QuareVel.Automaton;

namespace QuareVel.PatientManagement.Command
{
    /// <summary>
    /// Defines a trigger context that provides a comment
    /// </summary>
    public class CommentTriggerContext : TriggerContext
    {
        /// <summary>
        /// Gets the comment.
        /// </summary>
        /// <value>
        /// The comment.
        /// </value>
        public object Comment { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommentTriggerContext"/> class.
        /// </summary>
        /// <param name="comment">The comment.</param>
        public CommentTriggerContext(object comment)
        {
            // Held as object because the commands dispatch on its runtime type: adding accepts a
            // string or PredefinedComment, deleting a FreeTextComment or PredefinedComment.
            this.Comment = comment;
        }
    }
}
