/*
 * Builds new patient object graphs in memory. CreatePatient makes a Patient with the given id and
 * attaches a contact for the patient relation. CreatePatientContact links a fresh contact to a
 * patient and gives that contact one fresh Primary address. The two Create overloads only build
 * association objects, setting both the foreign-key ids and the navigation references, and leave
 * adding them to collections to the caller. Nothing here touches persistence.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.Contracts;

namespace QuareVel.PatientManagement
{
	public static class PatientFactory
	{
        /// <summary>
        /// Creates a new patient instance.
        /// </summary>
		public static Patient CreatePatient(Guid id, string forename, string surname)
		{
			// The names go on the patient's contact and not on the Patient. For example,
			// CreatePatient(id, "A", "B") yields one association with relation Patient, a contact
			// whose Forename1 is "A" and Surname is "B", and one Primary address whose fields are
			// all unset.
			var patient = new Patient {Id = id};

			var patientContact = CreatePatientContact(patient, ContactRelationType.Patient);
			patientContact.Forename1 = forename;
			patientContact.Surname = surname;
			
			return patient;
		}

        /// <summary>
        /// Each call adds a new contact with a new Guid and one Primary address. Calling twice with
        /// the same relation adds a second association and replaces nothing.
        /// </summary>
        public static Contact CreatePatientContact(Patient patient, ContactRelationType relation)
        {
            Contract.Requires<ArgumentNullException>(patient != null);

            // Add contact and new default address.
            if (patient.PatientContactAssociations == null)
            {
                // The collection is created lazily and as an ObservableCollection, so a patient
                // coming in with a null collection can still take associations.
                patient.PatientContactAssociations = new ObservableCollection<PatientContactAssociation>();
            }

            var newContact = new Contact {Id = Guid.NewGuid()};

            var newPatientContactAssociation = Create(patient, newContact, relation);
            patient.PatientContactAssociations.Add(newPatientContactAssociation);

            // Guards against the Contact constructor leaving the collection null. A plain
            // Collection is used here, unlike the observable one on the patient.
            if (newContact.ContactToContactAddressAssociations == null)
            {
                newContact.ContactToContactAddressAssociations = new Collection<ContactToContactAddressAssociation>();
            }

            var newContactAddress = new ContactAddress {Id = Guid.NewGuid()};
            var newContactAssociation = Create(newContact, newContactAddress, AddressType.Primary);
            newContact.ContactToContactAddressAssociations.Add(newContactAssociation);

            return newContact;
        }

        /// <summary>
        /// Copies patient.Id and contact.Id into the association, so both entities must already
        /// have their ids. ERelationToPatient stores the enum as a short in RelationToPatient.
        /// </summary>
        public static PatientContactAssociation Create(Patient patient, Contact contact, ContactRelationType relation)
        {
            Contract.Requires<ArgumentNullException>(patient != null);
            Contract.Requires<ArgumentNullException>(contact != null);

            var patientContactAssociation = new PatientContactAssociation
                                            {
                                                PatientId = patient.Id,
                                                Patient = patient,
                                                ContactId = contact.Id,
                                                Contact = contact,
                                                ERelationToPatient = relation
                                            };

            return patientContactAssociation;
        }
	    /// <summary>
	    /// Mirrors the patient overload for contact addresses. It copies both ids and references
	    /// and sets the address type through EAddressType.
	    /// </summary>
	    public static ContactToContactAddressAssociation Create(Contact contact, ContactAddress contactAddress, AddressType addressType)
	    {
            Contract.Requires<ArgumentNullException>(contact != null);
            Contract.Requires<ArgumentNullException>(contactAddress != null);

            var contactAssociation = new ContactToContactAddressAssociation
                                            {
                                                ContactId = contact.Id,
                                                Contact = contact,
                                                ContactAddressId = contactAddress.Id,
                                                ContactAddress = contactAddress,
                                                EAddressType = addressType
                                            };

	        return contactAssociation;
	    }
	}
}
