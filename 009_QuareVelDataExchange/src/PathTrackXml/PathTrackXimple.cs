// The PathTrack XML ("Ximple") document: the classes and members that XmlExporter fills, for the
// XmlSerializer of XmlStreamWriter<PathTrackXimple>. Values the exporter sets only in some cases
// are nullable and stay empty (nil) otherwise.
namespace QuareVel.DataExchange.PathTrackXml
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The document: header values and the exported patients.
    /// </summary>
    [Serializable]
    [XmlRoot(IsNullable = false)]
    public class PathTrackXimple
    {
        [XmlAttribute]
        public string Version { get; set; }

        [XmlAttribute]
        public string BaseLanguage { get; set; }

        [XmlAttribute]
        public DateTime ExportTimestamp { get; set; }

        [XmlAttribute]
        public string ReferenceId { get; set; }

        [XmlArrayItem("Patient", IsNullable = false)]
        public PatientType[] Patients { get; set; }
    }

    /// <summary>
    /// A patient with contacts, comments, risk factors and tests.
    /// </summary>
    [Serializable]
    public class PatientType
    {
        [XmlAttribute]
        public string Id { get; set; }

        public string PatientRecordNumber { get; set; }

        public string HospitalId { get; set; }

        public YesNoType? NicuStatus { get; set; }

        public ConsentStateType? ConsentState { get; set; }

        public TrackingConsentType? TrackingConsent { get; set; }

        public YesNoType? ScreeningConsent { get; set; }

        [XmlArrayItem("Contact", IsNullable = false)]
        public ContactType[] Contacts { get; set; }

        [XmlArrayItem("PatientRiskFactor", IsNullable = false)]
        public PatientRiskFactorType[] PatientRiskFactors { get; set; }

        public TestsType Tests { get; set; }

        [XmlArrayItem("Comment", IsNullable = false)]
        public CommentInformationType[] Comments { get; set; }
    }

    /// <summary>
    /// A contact of a patient: the patient, the mother or a caregiver.
    /// </summary>
    [Serializable]
    public class ContactType
    {
        [XmlAttribute]
        public string Id { get; set; }

        public ContactTypeType? Type { get; set; }

        public string Surname { get; set; }

        public string Forename { get; set; }

        [XmlElement(DataType = "date")]
        public DateTime? DateOfBirth { get; set; }

        public GenderType? Gender { get; set; }

        public string BirthLocation { get; set; }

        public string Height { get; set; }

        public string Weight { get; set; }

        public string Address { get; set; }

        public string Zip { get; set; }

        public string City { get; set; }
    }

    /// <summary>
    /// A comment with the time it was made.
    /// </summary>
    [Serializable]
    public class CommentInformationType
    {
        [XmlAttribute]
        public DateTime TimeStamp { get; set; }

        [XmlIgnore]
        public bool TimeStampSpecified { get; set; }

        [XmlText]
        public string Value { get; set; }
    }

    /// <summary>
    /// A risk factor of a patient and its value.
    /// </summary>
    [Serializable]
    public class PatientRiskFactorType
    {
        [XmlAttribute]
        public string Id { get; set; }

        public string Name { get; set; }

        public RiskFactorValueType Value { get; set; }
    }

    /// <summary>
    /// The tests of a patient by kind.
    /// </summary>
    [Serializable]
    public class TestsType
    {
        [XmlElement("TeTest")]
        public TeTestType[] TeTests { get; set; }

        [XmlElement("DpTest")]
        public DpTestType[] DpTests { get; set; }

        [XmlElement("AbrTest")]
        public AbrTestType[] AbrTests { get; set; }
    }

    /// <summary>
    /// What every test holds: result, ear, date, duration, instrument, where and by whom.
    /// </summary>
    [Serializable]
    public abstract class BaseTestType
    {
        [XmlAttribute]
        public string Id { get; set; }

        public TestResultType TestResult { get; set; }

        public TestObjectType? TestObject { get; set; }

        public DateTime? TestDate { get; set; }

        [XmlElement(DataType = "duration")]
        public string Duration { get; set; }

        public InstrumentReferenceType Instrument { get; set; }

        public string FacilityId { get; set; }

        public string LocationTypeId { get; set; }

        public string UserId { get; set; }

        [XmlArrayItem("Comment", IsNullable = false)]
        public CommentInformationType[] Comments { get; set; }
    }

    [Serializable]
    public class TeTestType : BaseTestType
    {
    }

    [Serializable]
    public class DpTestType : BaseTestType
    {
    }

    [Serializable]
    public class AbrTestType : BaseTestType
    {
    }

    /// <summary>
    /// The instrument (serial number) a test was made with.
    /// </summary>
    [Serializable]
    public class InstrumentReferenceType
    {
        [XmlAttribute]
        public InstrumentReferenceTypeType Type { get; set; }

        [XmlIgnore]
        public bool TypeSpecified { get; set; }

        [XmlText]
        public string Value { get; set; }
    }

    [Serializable]
    public enum InstrumentReferenceTypeType
    {
        AccuScreen
    }

    [Serializable]
    public enum YesNoType
    {
        Yes,
        No
    }

    [Serializable]
    public enum ConsentStateType
    {
        None,
        Screening,
        Full
    }

    [Serializable]
    public enum TrackingConsentType
    {
        NoTracking,
        SimpleTracking,
        FullTracking
    }

    [Serializable]
    public enum ContactTypeType
    {
        Patient,
        Mother,
        Caregiver
    }

    [Serializable]
    public enum GenderType
    {
        Male,
        Female
    }

    /// <summary>
    /// A risk factor's value; the numbers are those of the stored risk indicator values.
    /// </summary>
    [Serializable]
    public enum RiskFactorValueType
    {
        Unknown = 0,
        No = 1,
        Yes = 2
    }

    [Serializable]
    public enum TestResultType
    {
        Pass,
        Refer,
        Incomplete
    }

    [Serializable]
    public enum TestObjectType
    {
        LeftEar,
        RightEar,
        BothEars
    }
}
