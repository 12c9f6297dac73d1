using QuareVel.DatabaseManagement.Adapter;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// Describes the association between a predefined comment and another database object.
    /// </summary>
    [DatabaseManagement.Attributes.DbTable(Name = "PredefinedCommentAssociation")]
    public class PredefinedPatientCommentAssociation : PredefinedCommentAssociation
    {
        /// <summary>
        /// Gets or sets the <see cref="PredefinedComment"/> to which this <see cref="PredefinedPatientCommentAssociation" /> refers.
        /// </summary>
        /// <value>
        /// The <see cref="PredefinedComment"/> to which this <see cref="PredefinedPatientCommentAssociation" /> refers.
        /// </value>
        [DatabaseManagement.Attributes.DbBackReferenceRelation("PredefinedCommentId", "Id")]
        public PredefinedComment PredefinedComment
        {
            // Loaded via the back reference from this row's PredefinedCommentId to the comment's
            // Id.
            get;
            set;
        }

        /// <summary>
        /// Overridden as a plain auto-property that holds whatever value is assigned to it.
        /// </summary>
        public override EntityLoadInformation LoadInformation
        {
            get;
            set;
        }
    }
}
