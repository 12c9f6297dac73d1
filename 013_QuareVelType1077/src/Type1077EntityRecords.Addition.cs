/*
 * Declares two record classes: a patient with demographic, address, parent and consent columns,
 * and a user profile with ten permission slots. Each mapped property carries a DataExchangeColumn
 * attribute giving its data type, an optional maximum length and a field identifier from
 * UniqueFieldNumbers. The class-level DataExchangeRecord attribute ties each class to a key from
 * RecordIdentifiers. Patient columns also name the Type1077Instrument system on every attribute,
 * while the user-profile columns leave it unset. Properties without an attribute, such as Created
 * and Modified, carry no column metadata at all.
 */
using System;
using QuareVel.DataExchange;
using QuareVel.DataExchange.Description;
using QuareVel.Type1077.DataExchange.Column;

namespace QuareVel.Type1077
{
    /// <summary>
    /// The system and key are passed here as positional arguments, whereas Type1077UserProfile sets
    /// only the Identifier property and names no system.
    /// </summary>
    [DataExchangeRecord(DataExchangeSystem.Type1077Instrument, RecordIdentifiers.PatientKey)]
    internal class Type1077Patient : Type1077RecordBase
    {
        /// <summary>
        /// Every String column in this class except IsTrackingPatientHack declares a MaxLength of
        /// 80, so names, identifiers, contact details and addresses all share one length limit.
        /// </summary>
        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.MedicalRecordNumber)]
        public String MedicalRecordNumber { get; set; }

        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.HospitalId)]
        public String HospitalId { get; set; }

        /// <summary>
        /// These list-index columns hold the position of an entry in a list as an Int32, so the default 0
        /// is itself a valid index.
        /// </summary>
        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.Int32, Identifier = UniqueFieldNumbers.NicuStatus)]
        public Int32 NicuStatus { get; set; }

        /// <summary>
        /// Like NicuStatus and Gender, this Int32 column declares no MaxLength, so only the data
        /// type and identifier describe it.
        /// </summary>
        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.Int32, Identifier = UniqueFieldNumbers.ConsentState)]
        public Int32 ConsentState { get; set; }

        /// <summary>
        /// Nullable, so an unset date of birth can be held as null rather than as a default
        /// DateTime value.
        /// </summary>
        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.DateTime, Identifier = UniqueFieldNumbers.DateOfBirth)]
        public DateTime? DateOfBirth { get; set; }

        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.Forename)]
        public String Forename { get; set; }

        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.Surname)]
        public String Surname { get; set; }

        /// <summary>
        /// Held as an Int32 code rather than text, so the column has no length limit and its
        /// default is 0.
        /// </summary>
        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.Int32, Identifier = UniqueFieldNumbers.Gender)]
        public Int32 Gender { get; set; }

        /// <summary>
        /// Height and Weight are typed as String, not as numbers, so this class does no numeric
        /// parsing or range check on them and any unit or formatting stays inside the 80-character
        /// text.
        /// </summary>
        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.Height)]
        public String Height { get; set; }

        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.Weight)]
        public String Weight { get; set; }

        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.BirthLocation)]
        public String BirthLocation { get; set; }

        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.LanguageCode)]
        public String LanguageCode { get; set; }

        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.Nationality)]
        public String Nationality { get; set; }

        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.Title)]
        public String Title { get; set; }

        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.Initial)]
        public String Initial { get; set; }

        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.AlsoKnownAs)]
        public String AlsoKnownAs { get; set; }

        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.SocialSecurityNumber)]
        public String SocialSecurityNumber { get; set; }

        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.EMail1)]
        public String EMail1 { get; set; }

        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.EMail2)]
        public String EMail2 { get; set; }

        /// <summary>
        /// Created and Modified have no DataExchangeColumn attribute, so no data type, length or
        /// field identifier is declared for them and they are plain strings on the object.
        /// </summary>
        public string Created { get; set; }

        public string Modified { get; set; }

        #region Addresses
        /// <summary>
        /// The address and contact columns below all follow the same pattern: String, MaxLength 80,
        /// the Type1077Instrument system and one UniqueFieldNumbers identifier each.
        /// </summary>
        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.Address1)]
        public String Address1 { get; set; }

        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.Address2)]
        public String Address2 { get; set; }

        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.ZipCode)]
        public String ZipCode { get; set; }

        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.City)]
        public String City { get; set; }

        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.State)]
        public String State { get; set; }

        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.Country)]
        public String Country { get; set; }

        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.Phone)]
        public String Phone { get; set; }

        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.Cellphone)]
        public String Cellphone { get; set; }

        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.Fax)]
        public String Fax { get; set; }
        #endregion

        #region Parents
        /// <summary>
        /// The parent region holds the mother's name, address, phone and date of birth, then the
        /// carer's forename and surname; apart from MotherDoB, every column here is String with
        /// MaxLength 80.
        /// </summary>
        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.MotherForename)]
        public String MotherForename { get; set; }

        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.MotherSurname)]
        public String MotherSurname { get; set; }

        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.MotherStreet)]
        public String MotherStreet { get; set; }

        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.MotherZip)]
        public String MotherZip { get; set; }

        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.MotherCity)]
        public String MotherCity { get; set; }

        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.MotherPhone)]
        public String MotherPhone { get; set; }

        /// <summary>
        /// Nullable like DateOfBirth, so a missing date is held as null.
        /// </summary>
        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.DateTime, Identifier = UniqueFieldNumbers.MotherDoB)]
        public DateTime? MotherDoB { get; set; }

        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.CarerForename)]
        public String CarerForename { get; set; }

        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.CarerSurname)]
        public String CarerSurname { get; set; }
        #endregion

        /// <summary>
        /// MaxLength is given here although the type is Int32, unlike the other list-index
        /// columns, which have no length.
        /// </summary>
        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.Int32, MaxLength = 80, Identifier = UniqueFieldNumbers.ScreeningConsent)]
        public int ScreeningConsent { get; set; }

        /// <summary>
        /// Same pattern as ScreeningConsent: a list-index Int32 column that still carries a MaxLength of
        /// 80.
        /// </summary>
        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.Int32, MaxLength = 80, Identifier = UniqueFieldNumbers.TrackingConsent)]
        public int TrackingConsent { get; set; }

        /// <summary>
        /// The whole risk-factor summary is a single String column, so it shares the 80-character
        /// limit of the name fields.
        /// </summary>
        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, MaxLength = 80, Identifier = UniqueFieldNumbers.RiskFactorSummary)]
        public String RiskFactorSummary { get; set; }

        /// <summary>
        /// IsFlag = true is set on this column only; its identifier
        /// UniqueFieldNumbers.IsTrackingPatient is also used by IsTrackingPatientHack below, so two
        /// properties of different types are bound to one field identifier.
        /// </summary>
        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.Int32, Identifier = UniqueFieldNumbers.IsTrackingPatient, IsFlag = true)]
        public int IsTrackingPatient { get; set; }

        /// <summary>
        /// Bound to the same identifier as IsTrackingPatient, but typed String, marked DoNotWrite
        /// and given no MaxLength; if the identifier of either property in this pair changes, the
        /// other must change with it, or the two will no longer point at the same field.
        /// </summary>
        [DataExchangeColumn(DataExchangeSystem = DataExchangeSystem.Type1077Instrument, DataType = DataTypes.String, DoNotWrite = true, Identifier = UniqueFieldNumbers.IsTrackingPatient)]
        public String IsTrackingPatientHack { get; set; }


    }
    
    /// <summary>
    /// Sets only the record Identifier, so unlike Type1077Patient the record attribute names no
    /// DataExchangeSystem; the debugger display shows the id, login name and profile id when an
    /// instance is inspected.
    /// </summary>
    [DataExchangeRecord(Identifier = RecordIdentifiers.UserProfileKey)]
    [System.Diagnostics.DebuggerDisplay("ID={PrimaryId} Name={LoginName} Profile={ProfileId}") ]
    internal class Type1077UserProfile: Type1077RecordBase
    {
        /// <summary>
        /// Each permission slot is a nullable Guid, so an unused slot is null rather than
        /// Guid.Empty; none of the ten columns names a DataExchangeSystem or a MaxLength.
        /// </summary>
        [DataExchangeColumn(DataType = DataTypes.Guid, Identifier = UniqueFieldNumbers.Permission1)]
        public Guid? Permission1 { get; set; }

        [DataExchangeColumn(DataType = DataTypes.Guid, Identifier = UniqueFieldNumbers.Permission2)]
        public Guid? Permission2 { get; set; }

        [DataExchangeColumn(DataType = DataTypes.Guid, Identifier = UniqueFieldNumbers.Permission3)]
        public Guid? Permission3 { get; set; }

        [DataExchangeColumn(DataType = DataTypes.Guid, Identifier = UniqueFieldNumbers.Permission4)]
        public Guid? Permission4 { get; set; }

        [DataExchangeColumn(DataType = DataTypes.Guid, Identifier = UniqueFieldNumbers.Permission5)]
        public Guid? Permission5 { get; set; }

        [DataExchangeColumn(DataType = DataTypes.Guid, Identifier = UniqueFieldNumbers.Permission6)]
        public Guid? Permission6 { get; set; }

        [DataExchangeColumn(DataType = DataTypes.Guid, Identifier = UniqueFieldNumbers.Permission7)]
        public Guid? Permission7 { get; set; }

        [DataExchangeColumn(DataType = DataTypes.Guid, Identifier = UniqueFieldNumbers.Permission8)]
        public Guid? Permission8 { get; set; }

        [DataExchangeColumn(DataType = DataTypes.Guid, Identifier = UniqueFieldNumbers.Permission9)]
        public Guid? Permission9 { get; set; }

        /// <summary>
        /// Permission1 to Permission10 are fixed numbered slots, each bound to its own
        /// UniqueFieldNumbers identifier, so adding a slot means adding both a property and a
        /// matching identifier.
        /// </summary>
        [DataExchangeColumn(DataType = DataTypes.Guid, Identifier = UniqueFieldNumbers.Permission10)]
        public Guid? Permission10 { get; set; }


    }


}
