/*
 * Holds one contact address record: street lines, zip, city, state, country, phone numbers, email,
 * comment, ten free-text slots and timestamps, keyed by a Guid. Attributes on each property choose
 * whether it becomes a database column, a data-exchange column, a WCF data member, or some mix of
 * these. Most setters compare the new value with the stored one and raise PropertyChanged only
 * when it differs. Zip and City also announce ZipCity, which is computed from them. Links to
 * contacts go through the ContactToContactAddressAssociations collection, and equality and hashing
 * rest on Id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;

using QuareVel.Annotations;
using QuareVel.DatabaseManagement.Attributes;
using QuareVel.DataExchange.Description;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// With DataContract, DataContractSerializer only writes members marked DataMember, so Fax,
    /// Email, Comment, the free-text fields, ZipCity and the association collection are left out of
    /// that serialization.
    /// </summary>
    [DbTable (Name = "ContactAddress", HasHistory = true)] [DebuggerDisplay ("Address {Address1} {City} {AddressType} {Id}")] [DataContract]
    public class ContactAddress : INotifyPropertyChanged
    {
        /// <summary>
        /// Stays Guid.Empty until Id is assigned, and Equals relies on it.
        /// </summary>
        private Guid id;
        private string address1;
        private string address2;
        private string zip;
        private string city;
        private string state;
        private string country;
        private string phone;
        private string cellPhone;
        private string fax;
        private string email;
        private string comment;
        private DateTime created;
        private DateTime modified;

        /// <summary>
        /// Null until a caller or the mapping layer assigns a collection; nothing here creates one.
        /// </summary>
        private ICollection <ContactToContactAddressAssociation> contactToContactAddressAssociations;


        [DbPrimaryKeyColumn] [DataExchangeColumn] [DataMember]
        public virtual Guid Id
        {
            get { return id; }
            set
            {
                // Guid equality compares values, so assigning the same id again raises no
                // notification.
                if (value.Equals (id))
                {
                    return;
                }
                id = value;
                OnPropertyChanged ("Id");
            }
        }

        [DbColumn] [DataExchangeColumn] [DataMember]
        public virtual string Address1
        {
            get { return address1; }
            set
            {
                // String == compares contents, so assigning an equal string or null over null
                // returns early and raises no event.
                if (value == address1)
                {
                    return;
                }
                address1 = value;
                OnPropertyChanged ("Address1");
            }
        }

        [DbColumn] [DataExchangeColumn] [DataMember]
        public virtual string Address2
        {
            get { return address2; }
            set
            {
                if (value == address2)
                {
                    return;
                }
                address2 = value;
                OnPropertyChanged ("Address2");
            }
        }

        [DbColumn] [DataExchangeColumn] [DataMember]
        public virtual string Zip
        {
            get { return zip; }
            set
            {
                if (value == zip)
                {
                    return;
                }
                zip = value;
                OnPropertyChanged ("Zip");
                // ZipCity has no setter of its own, so this extra notification is what tells bound
                // views that it changed.
                OnPropertyChanged ("ZipCity");
            }
        }

        [DbColumn] [DataExchangeColumn] [DataMember]
        public virtual string City
        {
            get { return city; }
            set
            {
                if (value == city)
                {
                    return;
                }
                city = value;
                OnPropertyChanged ("City");
                OnPropertyChanged ("ZipCity");
            }
        }

        [DbColumn] [DataExchangeColumn] [DataMember]
        public virtual string State
        {
            get { return state; }
            set
            {
                if (value == state)
                {
                    return;
                }
                state = value;
                OnPropertyChanged ("State");
            }
        }

        [DbColumn] [DataExchangeColumn] [DataMember]
        public virtual string Country
        {
            get { return country; }
            set
            {
                if (value == country)
                {
                    return;
                }
                country = value;
                OnPropertyChanged ("Country");
            }
        }

        [DbColumn] [DataExchangeColumn] [DataMember]
        public virtual string Phone
        {
            get { return phone; }
            set
            {
                if (value == phone)
                {
                    return;
                }
                phone = value;
                OnPropertyChanged ("Phone");
            }
        }

        /// <summary>
        /// Has DataMember but no DataExchangeColumn, while Fax below has the reverse, so each is
        /// left out of one of the two exports.
        /// </summary>
        [DbColumn] [DataMember]
        public virtual string CellPhone
        {
            get { return cellPhone; }
            set
            {
                if (value == cellPhone)
                {
                    return;
                }
                cellPhone = value;
                OnPropertyChanged ("CellPhone");
            }
        }

        [DbColumn] [DataExchangeColumn]
        public virtual string Fax
        {
            get { return fax; }
            set
            {
                if (value == fax)
                {
                    return;
                }
                fax = value;
                OnPropertyChanged ("Fax");
            }
        }

        /// <summary>
        /// Email and Comment carry no attributes, so they are neither database, data-exchange nor
        /// data-contract members.
        /// </summary>
        public virtual string Email
        {
            get { return email; }
            set
            {
                if (value == email)
                {
                    return;
                }
                email = value;
                OnPropertyChanged ("Email");
            }
        }

        public virtual string Comment
        {
            get { return comment; }
            set
            {
                if (value == comment)
                {
                    return;
                }
                comment = value;
                OnPropertyChanged ("Comment");
            }
        }


        /// <summary>
        /// The free-text slots are plain auto-properties and raise no PropertyChanged when set.
        /// </summary>
        [DbColumn] [DataExchangeColumn]
        public virtual string FreeText1 { get; set; }

        [DbColumn] [DataExchangeColumn]
        public virtual string FreeText2 { get; set; }

        [DbColumn] [DataExchangeColumn]
        public virtual string FreeText3 { get; set; }

        [DbColumn] [DataExchangeColumn]
        public virtual string FreeText4 { get; set; }

        [DbColumn] [DataExchangeColumn]
        public virtual string FreeText5 { get; set; }

        [DbColumn] [DataExchangeColumn]
        public virtual string FreeText6 { get; set; }

        [DbColumn] [DataExchangeColumn]
        public virtual string FreeText7 { get; set; }

        [DbColumn] [DataExchangeColumn]
        public virtual string FreeText8 { get; set; }

        [DbColumn] [DataExchangeColumn]
        public virtual string FreeText9 { get; set; }

        [DbColumn] [DataExchangeColumn]
        public virtual string FreeText10 { get; set; }

        /// <summary>
        /// OnInsert and OnUpdate on the two timestamp columns tell the database layer when each one
        /// is stamped.
        /// </summary>
        [DbTimestampColumn (TimestampSetOption.OnInsert)] [DataExchangeColumn] [DataMember]
        public virtual DateTime Created
        {
            get { return created; }
            set
            {
                if (value.Equals (created))
                {
                    return;
                }
                created = value;
                OnPropertyChanged ("Created");
            }
        }

        [DbTimestampColumn (TimestampSetOption.OnUpdate)] [DataExchangeColumn] [DataMember]
        public virtual DateTime Modified
        {
            get { return modified; }
            set
            {
                if (value.Equals (modified))
                {
                    return;
                }
                // Unlike Created, no change notification is raised here.
                modified = value;
            }
        }

        [DataExchangeColumn]
        public string ZipCity
        {
            get
            {
                // Null parts format as empty text and Trim drops the spare space, so Zip "12345"
                // with a null City gives "12345", and both null give "".
                return string.Format ("{0} {1}", Zip, City).Trim ();
            }
        }

        public virtual ICollection <ContactToContactAddressAssociation> ContactToContactAddressAssociations
        {
            get { return contactToContactAddressAssociations; }
            set
            {
                // The static object.Equals returns true when both are null or the same instance,
                // so reassigning that collection raises no event.
                if (Equals (value, contactToContactAddressAssociations))
                {
                    return;
                }
                contactToContactAddressAssociations = value;
                OnPropertyChanged ("ContactToContactAddressAssociations");
            }
        }

        /// <summary>
        /// Only Id is compared, so two unsaved instances that both still hold Guid.Empty are equal,
        /// and any subclass instance with the same Id matches.
        /// </summary>
        public override bool Equals (object obj)
        {
            var contactAddress = obj as ContactAddress;
            return contactAddress != null && Id.Equals (contactAddress.Id);
        }

        public override int GetHashCode ()
        {
            // Adds the runtime type's hash to the Id hash; the int addition wraps on overflow
            // rather than throwing in the default unchecked context.
            return GetType ().GetHashCode () + Id.GetHashCode ();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged (string propertyName)
        {
            // Copying the delegate to a local first means an unsubscribe on another thread between
            // the null check and the call cannot leave a null to invoke.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler (this, new PropertyChangedEventArgs (propertyName));
            }
        }
    }
}
