using System;
using System.Runtime.Serialization;
using QuareVel.DataExchange.Description;
using QuareVel.Reflection;

namespace QuareVel.PatientManagement
{
	/// <summary>
	/// Represents an association entry, linking patients with contacts and specifying the patient's relationship to the respective contact.
	/// </summary>
	[Serializable, DataExchangeRecord(EntitySignature = "F3676C8F-BAC0-44CD-8B2E-3B9116649C6B")]
	public class PatientContactAssociation : ISerializable
	{
		#region Properties

		#region Persistence

		[DataExchangeColumn]
		public virtual Guid PatientId { get; set; }

		[DataExchangeColumn]
		public virtual Guid ContactId { get; set; }

		/// <summary>
		/// Gets or sets the patient's relationship to the corresponding contact person.
		/// </summary>
		/// <value>Relationship of the corresponding patient to said contact as <see cref="Int16"/>.</value>
        [DataExchangeColumn]
		public virtual Int16 RelationToPatient { get; set; }

        /// <summary>
        /// Typed view of RelationToPatient. It has no DataExchangeColumn, so only the short value
        /// is exchanged. Casting a short with no matching member gives an unnamed enum value, not
        /// an exception.
        /// </summary>
        public ContactRelationType ERelationToPatient
        {
            get { return (ContactRelationType) RelationToPatient; }
            set { RelationToPatient = (short) value; }
        }

        /// <summary>
        /// Not set by the constructor, so it stays DateTime.MinValue unless assigned.
        /// </summary>
        [DataExchangeColumn]
        public virtual DateTime Created { get; set; }

        [DataExchangeColumn]
		public virtual DateTime? Modified { get; set; }

		#endregion

		#region Navigation

		public virtual Patient Patient { get; set; }

		public virtual Contact Contact { get; set; }

		#endregion

		#endregion

		#region Constructor

		public PatientContactAssociation()
		{ }

		/// <summary>
		/// Reading and writing both pass DataExchangeColumnAttribute to SerializationHelper. Keep
		/// the two in step when changing either.
		/// </summary>
		public PatientContactAssociation(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.Create<DataExchangeColumnAttribute>(info, context, this);
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializationHelper.Serialize<DataExchangeColumnAttribute>(info, context, this);
		}

		#endregion
	}
}
