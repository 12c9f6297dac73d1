using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.DatabaseManagement.Attributes;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// The Contact class represents the Contact database table: the person data of a patient or of
    /// one of the patient's contact persons. Addresses are attached through
    /// <see cref="ContactToContactAddressAssociations"/>.
    /// </summary>
    [DbTable(HasHistory = true)]
    [DebuggerDisplay("Contact {Id} {Forename1} {Surname}")]
    [DataExchangeRecord(EntitySignature = "6E0B3D52-2A6C-4F0E-8B74-9C3A51D7E418")]
    [DataContract]
    public class Contact
    {
        #region Database columns

        /// <summary>
        /// Database column <c>Id</c>
        /// </summary>
        [DbPrimaryKeyColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual Guid Id { get; set; }

        /// <summary>
        /// Database column <c>Title</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual string Title { get; set; }

        /// <summary>
        /// Database column <c>Forename1</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual string Forename1 { get; set; }

        /// <summary>
        /// Database column <c>Forename2</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual string Forename2 { get; set; }

        /// <summary>
        /// Database column <c>Surname</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual string Surname { get; set; }

        /// <summary>
        /// Database column <c>Initial</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual string Initial { get; set; }

        /// <summary>
        /// Database column <c>AlsoKnownAs</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual string AlsoKnownAs { get; set; }

        /// <summary>
        /// Database column <c>DateOfBirth</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual DateTime? DateOfBirth { get; set; }

        /// <summary>
        /// Database column <c>Gender</c>, see <see cref="EGender"/>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual short? Gender { get; set; }

        /// <summary>
        /// Database column <c>Height</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual string Height { get; set; }

        /// <summary>
        /// Database column <c>Weight</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual string Weight { get; set; }

        /// <summary>
        /// Database column <c>BirthLocation</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual string BirthLocation { get; set; }

        /// <summary>
        /// Database column <c>LanguageCode</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual string LanguageCode { get; set; }

        /// <summary>
        /// Database column <c>NationalityCode</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual string NationalityCode { get; set; }

        /// <summary>
        /// Database column <c>SocialSecurityNumber</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual string SocialSecurityNumber { get; set; }

        /// <summary>
        /// Database column <c>EMail1</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual string EMail1 { get; set; }

        /// <summary>
        /// Database column <c>EMail2</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual string EMail2 { get; set; }

        /// <summary>
        /// Database column <c>Organisation</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual string Organisation { get; set; }

        /// <summary>
        /// Database column <c>Created</c>
        /// </summary>
        [DbTimestampColumn(TimestampSetOption.OnInsert)]
        [DataExchangeColumn]
        [DataMember]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Database column <c>Modified</c>
        /// </summary>
        [DbTimestampColumn(TimestampSetOption.OnUpdate)]
        [DataExchangeColumn]
        [DataMember]
        public virtual DateTime Modified { get; set; }

        #endregion

        /// <summary>
        /// Typed view of <see cref="Gender"/>
        /// </summary>
        public Gender? EGender
        {
            get { return Gender.HasValue ? (Gender)Gender.Value : (Gender?)null; }
            set { Gender = value.HasValue ? (short)value.Value : (short?)null; }
        }

        /// <summary>
        /// The forenames and the surname, separated by blanks; empty parts are left out.
        /// </summary>
        public string FullName
        {
            get { return string.Join(" ", new[] { Forename1, Forename2, Surname }.Where(n => !string.IsNullOrEmpty(n))); }
        }

        /// <summary>
        /// The name of the gender, empty when there is none
        /// </summary>
        public string GenderAsString
        {
            get { return EGender.HasValue ? EGender.Value.ToString() : string.Empty; }
        }

        /// <summary>
        /// The date of birth in the current culture, followed by the Persian-calendar date
        /// (month/day/year) in parentheses; empty when there is no date of birth.
        /// </summary>
        public string CombinedDateOfBirthWithPersian
        {
            get
            {
                if (!DateOfBirth.HasValue)
                {
                    return string.Empty;
                }

                var calendar = new PersianCalendar();
                var date = DateOfBirth.Value;
                return string.Format("{0:d} ({1:00}/{2:00}/{3:0000})", date, calendar.GetMonth(date), calendar.GetDayOfMonth(date), calendar.GetYear(date));
            }
        }

        /// <summary>
        /// The main address of the contact, or the first one when none is marked as main.
        /// </summary>
        public ContactAddress PrimaryContactAddress
        {
            get
            {
                if (ContactToContactAddressAssociations == null)
                {
                    return null;
                }

                var association = ContactToContactAddressAssociations.FirstOrDefault(a => a != null && a.EAddressType == AddressType.Primary)
                                  ?? ContactToContactAddressAssociations.FirstOrDefault(a => a != null);
                return association != null ? association.ContactAddress : null;
            }
        }

        /// <summary>
        /// Same as <see cref="PrimaryContactAddress"/>
        /// </summary>
        public ContactAddress PrimaryAddress
        {
            get { return PrimaryContactAddress; }
        }

        #region Navigation

        /// <summary>
        /// The patients this contact belongs to
        /// </summary>
        public virtual ObservableCollection<PatientContactAssociation> PatientContactAssociations { get; set; }

        /// <summary>
        /// The addresses of the contact
        /// </summary>
        public virtual ICollection<ContactToContactAddressAssociation> ContactToContactAddressAssociations { get; set; }

        /// <summary>
        /// The contact types (physician, audiologist ...) of the contact
        /// </summary>
        public virtual ObservableCollection<ContactType> ContactTypes { get; set; }

        #endregion
    }
}
