using System;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;
using QuareVel.DataExchange.Description;
using QuareVel.Reflection;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// Marked Serializable, with a serialization constructor and GetObjectData that both go through
    /// SerializationHelper. Code and Contact have no DataExchangeColumn attribute, unlike the other
    /// data members.
    /// </summary>
    [Serializable]
    public class ContactType : ISerializable
    {
        /// <summary>
        /// Gets or sets the contact id.
        /// </summary>
        /// <value>The contact id.</value>
        [DataExchangeColumn]
        public virtual Guid ContactId { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        [DataExchangeColumn]
        public virtual short? Type { get; set; }

        /// <summary>
        /// Gets or sets the type of the number.
        /// </summary>
        /// <value>The type of the number.</value>
        public ContactRelationType? EType
        {
            get
            {
                // A null Type gives a null EType. A non-null value is cast without checking that
                // it names a ContactRelationType member.
                if (Type != null)
                {
                    return (ContactRelationType?) Type;
                }
                return null;
            }
            set
            {
                // Assigning null clears Type. Any other value is stored as its underlying short.
                Type = (short?) value;
            }
        }


        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>The code.</value>
        public virtual string Code { get; set; }

        /// <summary>
        /// Gets or sets the order number.
        /// </summary>
        /// <value>The order number.</value>
        [DataExchangeColumn]
        public virtual short? OrderNumber { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is active.
        /// </summary>
        /// <value><c>true</c> if this instance is active; otherwise, <c>false</c>.</value>
        [DataExchangeColumn]
        public virtual bool IsActive { get; set; }


        /// <summary>
        /// Gets or sets the created.
        /// </summary>
        /// <value>The created.</value>
        [DataExchangeColumn]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Gets or sets the modified.
        /// </summary>
        /// <value>The modified.</value>
        [DataExchangeColumn]
        public virtual DateTime Modified { get; set; }



        /// <summary>
        /// Gets or sets the contact.
        /// </summary>
        /// <value>The contact.</value>
        public virtual Contact Contact { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContactType" /> class.
        /// </summary>
        public ContactType ()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContactType" /> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public ContactType (SerializationInfo info, StreamingContext context)
        {
            // Reading uses the same attribute type as GetObjectData, so the members restored match
            // the members written. Keep both type arguments in step.
            SerializationHelper.Create <DataExchangeColumnAttribute> (info, context, this);
        }

        /// <summary>
        /// GetObjectData.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationHelper.Serialize<DataExchangeColumnAttribute> (info, context, this);
        }

        /// <summary>
        /// Equalses the specified obj.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>result</returns>
        public override bool Equals (object obj)
        {
            // Only ContactId is compared. Two entries for the same contact with different Type
            // values are equal, and a HashSet keeps just one of them.
            var contactType = obj as ContactType;
            return contactType != null && ContactId.Equals (contactType.ContactId);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        public override int GetHashCode ()
        {
            // Hashes ContactId alone so that it stays consistent with Equals.
            return ContactId.GetHashCode ();
        }

        public override string ToString ()
        {
            // Gives, for example, "QuareVel.PatientManagement.ContactType Data [<ContactId>]".
            // base.ToString returns the full type name.
            string str = string.Format ("{0} Data [{1}]", base.ToString (), this.ContactId);
            Contract.Ensures (str != null, "Contract.Result<string>() != null");
            return str;
        }
    }
}
