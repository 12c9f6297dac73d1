using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using QuareVel.DataExchange.Description;
using QuareVel.DatabaseManagement.Adapter;
using QuareVel.DatabaseManagement.Attributes;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// The PredefinedCommentAssociation class represents the PredefinedCommentAssociation database
    /// table: a predefined comment given to a patient or a test (<see cref="ReferenceId"/>).
    /// </summary>
    [DbTable(HasHistory = true)]
    [DebuggerDisplay("PredefinedCommentAssociation {AssociationId} {PredefinedCommentId} -> {ReferenceId}")]
    [DataExchangeRecord(EntitySignature = "F19C4E27-8B53-4A06-B7D2-93E5A1C8F0B4")]
    [DataContract]
    public class PredefinedCommentAssociation
    {
        #region Database columns


        /// <summary>
        /// Unique identifier for this type of entity
        /// </summary>
        public static readonly Guid EntitySignature = new Guid("F19C4E27-8B53-4A06-B7D2-93E5A1C8F0B4");


        /// <summary>
        /// Database column <c>Id</c>
        /// </summary>
        [DbPrimaryKeyColumn]
        [DataExchangeColumn]
        public virtual Guid AssociationId { get; set; }

        /// <summary>
        /// Database column <c>PredefinedCommentId</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual Guid PredefinedCommentId { get; set; }

        /// <summary>
        /// Database column <c>ReferenceId</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual Guid ReferenceId { get; set; }

        /// <summary>
        /// Database column <c>CreationDate</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual DateTime? CreationDate { get; set; }

        /// <summary>
        /// Database column <c>UserAccountId</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        public virtual Guid? UserAccountId { get; set; }

        /// <summary>
        /// Database column <c>Created</c>
        /// </summary>
        [DbTimestampColumn(TimestampSetOption.OnInsert)]
        [DataExchangeColumn]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Database column <c>Modified</c>
        /// </summary>
        [DbTimestampColumn(TimestampSetOption.OnUpdate)]
        [DataExchangeColumn]
        public virtual DateTime Modified { get; set; }

        /// <summary>
        /// The predefined comment
        /// </summary>
        public virtual PredefinedComment PredefinedComment { get; set; }

        /// <summary>
        /// The patient, when the comment is given to a patient
        /// </summary>
        public virtual Patient Patient { get; set; }

        #endregion

        /// <summary>
        /// Same as <see cref="AssociationId"/>
        /// </summary>
        public Guid Id
        {
            get { return AssociationId; }
        }

        /// <summary>
        /// Information about the load process of an entity loaded for data exchange
        /// </summary>
        public virtual EntityLoadInformation LoadInformation { get; set; }

        /// <summary>
        /// Creates a new association with the values (and the comment) of the given one.
        /// </summary>
        public static PredefinedCommentAssociation CreateCopy(PredefinedCommentAssociation predefinedCommentAssociation)
        {
            if (predefinedCommentAssociation == null)
            {
                throw new ArgumentNullException("predefinedCommentAssociation");
            }

            return new PredefinedCommentAssociation
            {
                AssociationId = predefinedCommentAssociation.AssociationId,
                PredefinedCommentId = predefinedCommentAssociation.PredefinedCommentId,
                PredefinedComment = predefinedCommentAssociation.PredefinedComment,
                ReferenceId = predefinedCommentAssociation.ReferenceId,
                CreationDate = predefinedCommentAssociation.CreationDate,
                UserAccountId = predefinedCommentAssociation.UserAccountId,
                Created = predefinedCommentAssociation.Created,
                Modified = predefinedCommentAssociation.Modified
            };
        }
    }
}
