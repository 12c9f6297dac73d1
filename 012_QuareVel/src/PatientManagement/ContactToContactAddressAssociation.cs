using System;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// Links one contact to one address under an address type. AddressType holds the stored short,
    /// and EAddressType is a typed view of it.
    /// </summary>
    [Serializable]
    public class ContactToContactAddressAssociation
    {
        /// <summary>
        /// Gets or sets the contact id.
        /// </summary>
        /// <value>The contact id.</value>
        public virtual Guid ContactId { get; set; }

        /// <summary>
        /// Gets or sets the contact address id.
        /// </summary>
        /// <value>The contact address id.</value>
        public virtual Guid ContactAddressId { get; set; }

        /// <summary>
        /// Gets or sets the type of the address.
        /// </summary>
        /// <value>The type of the address.</value>
        public virtual short AddressType { get; set; }


        /// <summary>
        /// Gets or sets the type of the address.
        /// </summary>
        /// <value>The type of the address.</value>
        public AddressType EAddressType
        {
            get
            {
                // The cast is unchecked, so a stored number with no named AddressType member still
                // comes back as an unnamed enum value.
                return (AddressType) AddressType;
            }
            set
            {
                // Writes through to AddressType, so the two properties never disagree.
                // EAddressType has no storage of its own.
                AddressType = (short) value;
            }
        }

        /// <summary>
        /// Gets or sets the created.
        /// </summary>
        /// <value>The created.</value>
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Gets or sets the modified.
        /// </summary>
        /// <value>The modified.</value>
        public virtual DateTime? Modified { get; set; }


        /// <summary>
        /// Gets or sets the contact.
        /// </summary>
        /// <value>The contact.</value>
        public virtual Contact Contact { get; set; }

        /// <summary>
        /// Gets or sets the contact address.
        /// </summary>
        /// <value>The contact address.</value>
        public virtual ContactAddress ContactAddress { get; set; }
    }
}
