using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.DatabaseManagement.Adapter;
using QuareVel.DatabaseManagement.Attributes;
using QuareVel.Property;

namespace QuareVel.PatientManagement
{
    /// <summary>
    /// The Patient class represents the Patient database table. The patient's own person data, and
    /// those of the mother and the caregiver, are held by the related <see cref="Contact"/>s.
    /// </summary>
    [DbTable(HasHistory = true)]
    [DebuggerDisplay("Patient {Id} {PatientRecordNumber}")]
    [DataExchangeRecord]
    [DataContract]
    public class Patient : IExchangeEntityData
    {
        /// <summary>
        /// Unique identifier for this type of entity
        /// </summary>
        public static readonly Guid EntitySignature = new Guid("4A0C47F3-73B6-4E8D-9C21-5D1B0E8A6F02");

        #region Database columns

        /// <summary>
        /// Database column <c>Id</c>
        /// </summary>
        [DbPrimaryKeyColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual Guid Id { get; set; }

        /// <summary>
        /// Database column <c>PatientRecordNumber</c>, the medical record number
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual string PatientRecordNumber { get; set; }

        /// <summary>
        /// Database column <c>HospitalId</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual string HospitalId { get; set; }

        /// <summary>
        /// Database column <c>NicuStatus</c>, see <see cref="ENicuStatus"/>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual short? NicuStatus { get; set; }

        /// <summary>
        /// Database column <c>ConsentState</c>, see <see cref="EConsentState"/>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual short? ConsentState { get; set; }

        /// <summary>
        /// Database column <c>RaceTypeId</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual Guid? RaceTypeId { get; set; }

        /// <summary>
        /// Database column <c>NurseryTypeId</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual Guid? NurseryTypeId { get; set; }

        /// <summary>
        /// Database column <c>PhysicianId</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual Guid? PhysicianId { get; set; }

        /// <summary>
        /// Database column <c>AudiologistId</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual Guid? AudiologistId { get; set; }

        /// <summary>
        /// Database column <c>BirthSiteId</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual Guid? BirthSiteId { get; set; }

        /// <summary>
        /// Database column <c>BirthFacilityId</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual Guid? BirthFacilityId { get; set; }

        /// <summary>
        /// Database column <c>BirthLocationTypeId</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual Guid? BirthLocationTypeId { get; set; }

        /// <summary>
        /// Database column <c>OverallRiskIndicator</c>, the highest value of the patient's risk indicators
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual short? OverallRiskIndicator { get; set; }

        /// <summary>
        /// Database column <c>HasComment</c>
        /// </summary>
        [DbColumn]
        [DataMember]
        public virtual bool? HasComment { get; set; }

        /// <summary>
        /// Database column <c>BirthOrder</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual string BirthOrder { get; set; }

        /// <summary>
        /// Database column <c>TrackingConsent</c>, see <see cref="ETrackingConsent"/>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual int? TrackingConsent { get; set; }

        /// <summary>
        /// Database column <c>ScreeningConsent</c>, see <see cref="EScreeningConsent"/>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual int? ScreeningConsent { get; set; }

        /// <summary>
        /// Database column <c>HearingAid</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual int? HearingAid { get; set; }

        /// <summary>
        /// Database column <c>CochlearImplant</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual int? CochlearImplant { get; set; }

        /// <summary>
        /// Database column <c>CentralRegister</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual int? CentralRegister { get; set; }

        /// <summary>
        /// Database column <c>EarlyHearingTraining</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual int? EarlyHearingTraining { get; set; }

        /// <summary>
        /// Database column <c>DeceasedTimeStamp</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual DateTime? DeceasedTimeStamp { get; set; }

        /// <summary>
        /// Database column <c>DischargeTimeStamp</c>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual DateTime? DischargeTimeStamp { get; set; }

        /// <summary>
        /// Database column <c>PatientType</c>, see <see cref="EPatientType"/>
        /// </summary>
        [DbColumn]
        [DataExchangeColumn]
        [DataMember]
        public virtual int? PatientType { get; set; }

        /// <summary>
        /// Database column <c>AudioScOverallModficationDate</c>: the last change of the patient or one of its tests
        /// </summary>
        [DbColumn]
        [DataMember]
        public virtual DateTime? AudioScOverallModficationDate { get; set; }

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

        #region Typed views

        /// <summary>
        /// Typed view of <see cref="NicuStatus"/>
        /// </summary>
        public NicuStatus? ENicuStatus
        {
            get { return NicuStatus.HasValue ? (NicuStatus)NicuStatus.Value : (NicuStatus?)null; }
            set { NicuStatus = value.HasValue ? (short)value.Value : (short?)null; }
        }

        /// <summary>
        /// Typed view of <see cref="ConsentState"/>
        /// </summary>
        public ConsentStatus? EConsentState
        {
            get { return ConsentState.HasValue ? (ConsentStatus)ConsentState.Value : (ConsentStatus?)null; }
            set { ConsentState = value.HasValue ? (short)value.Value : (short?)null; }
        }

        /// <summary>
        /// Typed view of <see cref="ScreeningConsent"/>
        /// </summary>
        public ScreeningConsentType? EScreeningConsent
        {
            get { return ScreeningConsent.HasValue ? (ScreeningConsentType)ScreeningConsent.Value : (ScreeningConsentType?)null; }
            set { ScreeningConsent = value.HasValue ? (int)value.Value : (int?)null; }
        }

        /// <summary>
        /// Typed view of <see cref="TrackingConsent"/>
        /// </summary>
        public TrackingConsentType? ETrackingConsent
        {
            get { return TrackingConsent.HasValue ? (TrackingConsentType)TrackingConsent.Value : (TrackingConsentType?)null; }
            set { TrackingConsent = value.HasValue ? (int)value.Value : (int?)null; }
        }

        /// <summary>
        /// Typed view of <see cref="PatientType"/>; a patient without a type is managed locally.
        /// </summary>
        public PatientType EPatientType
        {
            get { return PatientType.HasValue ? (PatientType)PatientType.Value : PatientManagement.PatientType.ManagedLocally; }
            set { PatientType = (int)value; }
        }

        /// <summary>
        /// The medical record number, or the hospital id when there is none
        /// </summary>
        public string PatientRecordNumberOrHospitalId
        {
            get { return string.IsNullOrEmpty(PatientRecordNumber) ? HospitalId : PatientRecordNumber; }
        }

        #endregion

        #region Contacts

        /// <summary>
        /// The contact holding the patient's own person data
        /// </summary>
        public Contact ContactOfPatient
        {
            get { return GetContact(ContactRelationType.Patient); }
        }

        /// <summary>
        /// Same as <see cref="ContactOfPatient"/>
        /// </summary>
        public Contact PatientContact
        {
            get { return ContactOfPatient; }
        }

        /// <summary>
        /// The contact of the patient's birth mother
        /// </summary>
        public Contact ContactOfMother
        {
            get { return GetContact(ContactRelationType.BirthMother); }
        }

        /// <summary>
        /// The contact of the patient's legal guardian
        /// </summary>
        public Contact ContactOfCaregiver
        {
            get { return GetContact(ContactRelationType.LegalGuardian); }
        }

        /// <summary>
        /// Returns the first contact associated in the given relation, or null.
        /// </summary>
        private Contact GetContact(ContactRelationType relation)
        {
            if (PatientContactAssociations == null)
            {
                return null;
            }

            var association = PatientContactAssociations.FirstOrDefault(a => a != null && a.ERelationToPatient == relation);
            return association != null ? association.Contact : null;
        }

        #endregion

        #region Comments

        /// <summary>
        /// The free-text and predefined comments of the patient in one list, ordered by their
        /// creation date (free-text comments first on equal dates), as the reports list them.
        /// </summary>
        public List<Comment> Comments
        {
            get
            {
                var comments = new List<Comment>();
                if (FreeTextComments != null)
                {
                    comments.AddRange(FreeTextComments.Where(c => c != null).Select(Comment.Create));
                }

                if (PredefinedCommentAssociations != null)
                {
                    comments.AddRange(PredefinedCommentAssociations.Where(c => c != null).Select(Comment.Create));
                }

                return comments.OrderBy(c => c.CreationDate).ToList();
            }
        }

        #endregion

        #region Navigation

        /// <summary>
        /// The contacts of the patient (the patient, the mother, the caregiver ...)
        /// </summary>
        public virtual ObservableCollection<PatientContactAssociation> PatientContactAssociations { get; set; }

        /// <summary>
        /// The tests of the patient
        /// </summary>
        public virtual ObservableCollection<AudiologyTestInformation> AudiologyTestInformations { get; set; }

        /// <summary>
        /// The best result per test type and ear
        /// </summary>
        public virtual ObservableCollection<OverallTestInformation> OverallTestInformations { get; set; }

        /// <summary>
        /// The free text comments on the patient
        /// </summary>
        public virtual ObservableCollection<FreeTextComment> FreeTextComments { get; set; }

        /// <summary>
        /// The predefined comments on the patient
        /// </summary>
        public virtual ObservableCollection<PredefinedCommentAssociation> PredefinedCommentAssociations { get; set; }

        /// <summary>
        /// The risk indicators of the patient
        /// </summary>
        public virtual ObservableCollection<PatientRiskIndicator> PatientRiskIndicators { get; set; }

        /// <summary>
        /// The race type
        /// </summary>
        public virtual RaceType RaceType { get; set; }

        /// <summary>
        /// The nursery type
        /// </summary>
        public virtual NurseryType NurseryType { get; set; }

        #endregion

        #region Data exchange framework

        /// <summary>
        /// Gives the data exchange name-based access to the properties. An unknown name reads as
        /// null and a write to it is dropped.
        /// </summary>
        internal object this[string propertyName]
        {
            get
            {
                try
                {
                    return NativePropertyHelper.GetPropertyValue(propertyName, this);
                }
                catch (PropertyNotFoundException)
                {
                }
                return null;
            }
            set
            {
                object instance = this;
                try
                {
                    NativePropertyHelper.SetValue(propertyName, value, ref instance);
                }
                catch (PropertyNotFoundException)
                {
                }
            }
        }

        /// <summary>
        /// Returns the unique entity signature
        /// </summary>
        public Guid DataExchangeEntitySignature
        {
            get { return EntitySignature; }
        }

        /// <summary>
        /// Creates the data exchange entity of this patient; a given parent is added to it.
        /// </summary>
        public DataExchangeEntity GetDataExchangeEntity(string entityPrefix = null, DataExchangeEntity parent = null)
        {
            var entity = new DataExchangeEntity(EntitySignature, Id, entityPrefix, name => this[name], (name, value) => { this[name] = value; });
            if (parent != null)
            {
                entity.Add(parent);
            }

            return entity;
        }

        /// <summary>
        /// Information about the load process of an entity loaded for data exchange
        /// </summary>
        public EntityLoadInformation LoadInformation { get; set; }

        #endregion

        #region Equals and Hashcode

        /// <summary>
        /// Two patients are equal when their Ids are.
        /// </summary>
        public override bool Equals(object obj)
        {
            var patient = obj as Patient;
            return patient != null && Id.Equals(patient.Id);
        }

        /// <summary>
        /// Built from the Id, matching Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return GetType().GetHashCode() + Id.GetHashCode();
        }

        #endregion
    }
}
