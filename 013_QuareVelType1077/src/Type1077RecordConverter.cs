using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using QuareVel.PatientManagement;
using QuareVel.UserProfileManagement;

namespace QuareVel.Type1077
{
  /// <summary>
  /// Converter class to transform application object instances to Type1077 records (aka protocol entities)
  /// and vice versa.
  /// </summary>
  internal static class Type1077RecordConverter
  {
    /// <summary>
    /// Converts a given collection of protocol <see cref="Type1077Patient"/> instances to a collection
    /// of application patent records (<see cref="Patient"/>.
    /// </summary>
    /// <param name="type1077Patients">Collection of protocol <see cref="Type1077Patient"/> instances</param>
    /// <returns>Collection of converted <see cref="Patient"/> instances</returns>
    internal static IEnumerable<Patient> Convert(IEnumerable<Type1077Patient> type1077Patients)
    {
      // With the Code Contracts rewriter enabled, a null collection throws ArgumentNullException
      // before any conversion starts.
      Contract.Requires<ArgumentNullException>(type1077Patients != null);

      var patients = new List<Patient>();
      foreach (var type1077Patient in type1077Patients)
      {
        // Null entries are skipped, so the result can be shorter than the input, though it keeps
        // the input order. The list is built eagerly, so the source is enumerated once.
        if (type1077Patient == null) continue;

        var patient = Convert(type1077Patient);
        if (patient != null)
          patients.Add(patient);
      }

      return patients;
    }

    /// <summary>
    /// Converts a given protocol <see cref="Type1077Patient"/> instance to an application patent record (<see cref="Patient"/>.
    /// </summary>
    /// <param name="type1077Patient"><see cref="Type1077Patient"/> instance to convert</param>
    /// <returns>Converted <see cref="Patient"/> instance</returns>
    internal static Patient Convert(Type1077Patient type1077Patient)
    {
      var patient = new Patient();

      // Id is only overwritten when the record supplies one; otherwise the new Patient keeps its
      // initial Id.
      if (type1077Patient.PrimaryRecordId != null)
        patient.Id = type1077Patient.PrimaryRecordId.Value;

      patient.PatientRecordNumber = type1077Patient.MedicalRecordNumber;
      patient.HospitalId = type1077Patient.HospitalId;

      #region status of ICU Patient conversions

      // Codes other than the two listed are not mapped, so ENicuStatus keeps whatever value a new
      // Patient starts with.
      if (type1077Patient.NicuStatus == 19970) // Forbidden n. 19970
        patient.ENicuStatus = NicuStatus.No;
      else if (type1077Patient.NicuStatus == 28960) // Permission n. 28960
        patient.ENicuStatus = NicuStatus.Yes;

      #endregion

      #region consent state conversions

      // Unlike the other code mappings, any unrecognised consent code is explicitly turned into
      // None rather than left at the default.
      if (type1077Patient.ConsentState == 17153) // NotInformed n. 17153
        patient.EConsentState = ConsentStatus.None;
      else if (type1077Patient.ConsentState == 17154) // Informed n. 17154
        patient.EConsentState = ConsentStatus.Full;
      else
        patient.EConsentState = ConsentStatus.None;

      #endregion

      #region screening consent conversions

      // Screening consent uses small codes, unlike the five-digit codes of the other fields. Any
      // other value leaves EScreeningConsent at its default.
      if (type1077Patient.ScreeningConsent == 2) // Blocked n. 2
        patient.EScreeningConsent = ScreeningConsentType.No;
      else if (type1077Patient.ScreeningConsent == 1) // Accepted n. 1
        patient.EScreeningConsent = ScreeningConsentType.Yes;

      #endregion

      #region tracking consent conversions

      // Only these three codes are mapped; any other value leaves ETrackingConsent untouched.
      if (type1077Patient.TrackingConsent == 21505) // Blocked n. 21505
        patient.ETrackingConsent = TrackingConsentType.FullTracking;
      else if (type1077Patient.TrackingConsent == 21506) // Accepted n. 21506
        patient.ETrackingConsent = TrackingConsentType.SimpleTracking;
      else if (type1077Patient.TrackingConsent == 21507) // NotAsked n. 21507
        patient.ETrackingConsent = TrackingConsentType.NoTracking;

      #endregion

      #region type of patient conversions

      // A record counts as tracking when the numeric flag is 1 or when the second field holds
      // exactly an empty string. A null value in that second field does not count. Anything else,
      // including a missing flag, becomes ManagedLocally. The reverse conversion below writes both
      // fields together so that either test recognises the record.
      if (type1077Patient.IsTrackingPatient == 1 || string.Empty.Equals(type1077Patient.IsTrackingPatientHack))
        patient.EPatientType = PatientType.ManagedByTrackingSystem;
      else
        patient.EPatientType = PatientType.ManagedLocally;

      #endregion

      #region contact conversion

      // In Type 1077 each patient has only one contact associated,
      // therefor we need to create one before-hand
      var patientContact = PatientFactory.CreatePatientContact(patient, ContactRelationType.Patient);
      patientContact.DateOfBirth = type1077Patient.DateOfBirth;           
      patientContact.Forename1 = type1077Patient.Forename;
      patientContact.Surname = type1077Patient.Surname;

      #region gender conversion

      // Gender codes outside the three listed leave EGender at the contact's default. The outbound
      // mapping uses the same three numbers, so these values round-trip.
      if (type1077Patient.Gender == 18177) // male n. 18177
        patientContact.EGender = Gender.Male;
      else if (type1077Patient.Gender == 18178) // female n. 18178
        patientContact.EGender = Gender.Female;
      else if (type1077Patient.Gender == 18179) // unknown n. 18179
        patientContact.EGender = Gender.Indeterminate;

      #endregion

      // Convert weight and height
      patientContact.Height = type1077Patient.Height;
      patientContact.Weight = type1077Patient.Weight;
      patientContact.BirthLocation = type1077Patient.BirthLocation;
      patientContact.LanguageCode = type1077Patient.LanguageCode;
      patientContact.NationalityCode = type1077Patient.Nationality;
      patientContact.Title = type1077Patient.Title;
      patientContact.Initial = type1077Patient.Initial;
      patientContact.AlsoKnownAs = type1077Patient.AlsoKnownAs;
      patientContact.SocialSecurityNumber = type1077Patient.SocialSecurityNumber;
      patientContact.EMail1 = type1077Patient.EMail1;
      patientContact.EMail2 = type1077Patient.EMail2;
            
      // The child's address fields are copied only when the created contact already carries a
      // PrimaryContactAddress. Otherwise they are dropped without error.
      if (patientContact.PrimaryContactAddress != null)
      {
        patientContact.PrimaryContactAddress.Address1 = type1077Patient.Address1;
        patientContact.PrimaryContactAddress.Address2 = type1077Patient.Address2;
        patientContact.PrimaryContactAddress.Zip = type1077Patient.ZipCode;
        patientContact.PrimaryContactAddress.City = type1077Patient.City;        
        patientContact.PrimaryContactAddress.State = type1077Patient.State;
        patientContact.PrimaryContactAddress.Country = type1077Patient.Country;
        patientContact.PrimaryContactAddress.Phone = type1077Patient.Phone;
        patientContact.PrimaryContactAddress.CellPhone = type1077Patient.Cellphone;
        patientContact.PrimaryContactAddress.Fax = type1077Patient.Fax;
      }

      #endregion
      #region mother conversion

      // Mother and carer contacts are always created, even when every source field for them is
      // empty.
      var parentContact = PatientFactory.CreatePatientContact(patient, ContactRelationType.BirthMother);
      parentContact.Forename1 = type1077Patient.MotherForename;
      parentContact.Surname = type1077Patient.MotherSurname;
      parentContact.DateOfBirth = type1077Patient.MotherDoB;
      // The mother's address is written without a null check, so this relies on a newly created
      // BirthMother contact always having a PrimaryAddress.
      parentContact.PrimaryAddress.Address1 = type1077Patient.MotherStreet;
      parentContact.PrimaryAddress.Zip = type1077Patient.MotherZip;
      parentContact.PrimaryAddress.City = type1077Patient.MotherCity;
      parentContact.PrimaryAddress.Phone = type1077Patient.MotherPhone;

      #endregion
      #region carer conversion

      var carerContact = PatientFactory.CreatePatientContact(patient, ContactRelationType.LegalGuardian);
      carerContact.Forename1 = type1077Patient.CarerForename;
      carerContact.Surname = type1077Patient.CarerSurname;
      
      #endregion
      
      return patient;
    }

    /// <summary>
    /// Converts a given collection of application <see cref="Patient"/> instances to the protocol <see cref="Type1077Patient"/> instance.
    /// </summary>
    /// <param name="patients">Collection of application <see cref="Patient"/> instances</param>
    /// <returns>Collection of converted <see cref="Type1077Patient"/> instances</returns>
    internal static IEnumerable<Type1077Patient> Convert(IEnumerable<Patient> patients)
    {
      Contract.Requires<ArgumentNullException>(patients != null);
      
      // The converted collection
      var type1077Patients = new List<Type1077Patient>();
      // Check if collection is empty
      if (!patients.Any())
        return type1077Patients;

      foreach (var patient in patients)
      {
        // Null patients are skipped silently rather than failing the whole batch.
        if (patient == null) continue;
        var converted = Convert(patient);
        if (converted != null) type1077Patients.Add(converted);
      }

      return type1077Patients;
    }

    /// <summary>
    /// Converts an application <see cref="Patient"/> instances to the protocol <see cref="Type1077Patient"/> instance.
    /// </summary>
    /// <param name="patient">Application <see cref="Patient"/> instance</param>
    /// <returns>Converted <see cref="Type1077Patient"/> instance</returns>
    internal static Type1077Patient Convert(Patient patient)
    {
      // Only the identity, the child's name, date of birth, gender, part of the address and the
      // patient type travel back to the protocol record. Consents, mother, carer and the other
      // contact fields are not sent.
      var type1077Patient = new Type1077Patient { PrimaryRecordId = patient.Id, MedicalRecordNumber = patient.PatientRecordNumber };
      
      // Without a ContactOfPatient, only the ids and the patient type are filled.
      var contact = patient.ContactOfPatient;
      if (contact != null)
      {
        // Firstly transfer personal data of who is pointed by the patient record (is always the child of the patient)
        type1077Patient.Forename = contact.Forename1;
        type1077Patient.Surname = contact.Surname;
        type1077Patient.DateOfBirth = contact.DateOfBirth;

        #region gender conversion

        // Gender values other than these three leave Type1077Patient.Gender at its default.
        if (contact.EGender == Gender.Male)
          type1077Patient.Gender = 18177;
        else if (contact.EGender == Gender.Female)
          type1077Patient.Gender = 18178;
        else if (contact.EGender == Gender.Indeterminate)
          type1077Patient.Gender = 18179;

        #endregion

        var contactAddress = contact.PrimaryAddress;
        // Only Address1, City and Zip are sent back, so a round trip loses Address2, State,
        // Country and the phone numbers.
        if (contactAddress != null)
        {
          type1077Patient.Address1 = contactAddress.Address1;
          type1077Patient.City = contactAddress.City;
          type1077Patient.ZipCode = contactAddress.Zip;
        }
      }

      #region type of patient conversions

      // When the application type is null, both protocol fields keep the defaults of a new
      // Type1077Patient.
      if(patient.EPatientType != null)
      {
        var patientType = patient.EPatientType;
        if (patientType == PatientType.ManagedLocally)
        {
          type1077Patient.IsTrackingPatient = 0;
          // Null here, not an empty string, because an empty string alone would make the inbound
          // conversion classify the patient as ManagedByTrackingSystem.
          type1077Patient.IsTrackingPatientHack = null;
        }
        else if (patientType == PatientType.ManagedByTrackingSystem)
        {
          // Both fields are set so a reader that checks only the numeric flag, or only the string
          // field, still sees a tracking patient. The empty string must not become null, or the
          // inbound test would no longer match it.
          type1077Patient.IsTrackingPatient = 1;
          type1077Patient.IsTrackingPatientHack = string.Empty;
        }
      }

      #endregion
    
      return type1077Patient;
    }
    
    /// <summary>
    /// Converts a given collection of protocol <see cref="Type1077PatientStatusInformation"/> instances to a collection
    /// of application patient status information records (<see cref="PatientStatusInformation"/>.
    /// </summary>
    /// <param name="type1077PatientStatusInformationList">Collection of protocol <see cref="Type1077PatientStatusInformation"/> instances</param>
    /// <returns>Collection of converted <see cref="PatientStatusInformation"/> instances</returns>
    internal static IEnumerable<PatientStatusInformation> Convert(IEnumerable<Type1077PatientStatusInformation> type1077PatientStatusInformationList)
    {
      Contract.Requires<ArgumentNullException>(type1077PatientStatusInformationList != null);

      var list = new List<PatientStatusInformation>();
      if (type1077PatientStatusInformationList != null && type1077PatientStatusInformationList.Any())
      {
        foreach (var type1077PatientStatus in type1077PatientStatusInformationList)
        {
          // Unlike the patient and user lists, null entries are passed straight to the single-item
          // overload, whose precondition rejects them.
          var patientStatus = Convert(type1077PatientStatus);
          if (patientStatus != null)
            list.Add(patientStatus);
        }
      }
      return list;
    }

    /// <summary>
    /// Converts a given protocol <see cref="Type1077PatientStatusInformation"/> instance to an application patient status information record (<see cref="PatientStatusInformation"/>.
    /// </summary>
    /// <param name="type1077PatientStatusInformation"><see cref="Type1077PatientStatusInformation"/> instance to convert</param>
    /// <returns>Converted <see cref="PatientStatusInformation"/> instance</returns>
    internal static PatientStatusInformation Convert(Type1077PatientStatusInformation type1077PatientStatusInformation)
    {
      Contract.Requires<ArgumentNullException>(type1077PatientStatusInformation != null);

      var patientStatusInformation = new PatientStatusInformation();

      if (type1077PatientStatusInformation.PrimaryRecordId != null)
        patientStatusInformation.Id = type1077PatientStatusInformation.PrimaryRecordId.Value;

      // ReferenceId is the owning patient's id; when it is absent, PatientId keeps its default.
      if (type1077PatientStatusInformation.ReferenceId != null)
        patientStatusInformation.PatientId = type1077PatientStatusInformation.ReferenceId.Value;

      patientStatusInformation.FacilityId = type1077PatientStatusInformation.FacilityId;
      patientStatusInformation.Role = type1077PatientStatusInformation.Role;
      // The protocol's RoleText maps to RoleName.
      patientStatusInformation.RoleName = type1077PatientStatusInformation.RoleText;
      patientStatusInformation.Attendance = type1077PatientStatusInformation.Attendance;
      patientStatusInformation.Reassessment = type1077PatientStatusInformation.Reassessment;

      var result = type1077PatientStatusInformation.Result;
      if (result != null)
      {
        // The result array holds the left ear at index 0 and the right ear at index 1. For
        // example, an array of length 1 sets only ResultLeftEar, and entries beyond index 1 are
        // ignored.
        if (result.Length > 0)
          patientStatusInformation.ResultLeftEar = result[0];
        if (result.Length > 1)
          patientStatusInformation.ResultRightEar = result[1];
      }
      
      patientStatusInformation.IcdCodeLeftEar = type1077PatientStatusInformation.IcdCodeLeftEar;
      patientStatusInformation.IcdCodeRightEar = type1077PatientStatusInformation.IcdCodeRightEar;
      patientStatusInformation.Comment = type1077PatientStatusInformation.Comment;
      patientStatusInformation.TestReferences = type1077PatientStatusInformation.TestReferences;
      patientStatusInformation.StatusCreationDate = type1077PatientStatusInformation.CreationDate;

      return patientStatusInformation;
    }

    /// <summary>
    /// Converts a given collection of protocol <see cref="Type1077FreeTextComment"/> instances to a collection
    /// of application free text comment records (<see cref="FreeTextComment"/>.
    /// </summary>
    /// <param name="type1077FreeTextCommentList">Collection of protocol <see cref="Type1077FreeTextComment"/> instances</param>
    /// <returns>Collection of converted <see cref="FreeTextComment"/> instances</returns>
    internal static IEnumerable<FreeTextComment> Convert(IEnumerable<Type1077FreeTextComment> type1077FreeTextCommentList)
    {
      Contract.Requires<ArgumentNullException>(type1077FreeTextCommentList != null);

      var list = new List<FreeTextComment>();
      foreach (var type1077FreeTextComment in type1077FreeTextCommentList)
      {
        // Null entries are not filtered here; they reach the single-item overload and its null
        // precondition.
        var freeTextComment = Convert(type1077FreeTextComment);
        if (freeTextComment != null)
          list.Add(freeTextComment);
      }
      return list;
    }

    /// <summary>
    /// Converts a given protocol <see cref="Type1077FreeTextComment"/> instance to an application free text comment record (<see cref="FreeTextComment"/>.
    /// </summary>
    /// <param name="type1077FreeTextComment"><see cref="Type1077FreeTextComment"/> instance to convert</param>
    /// <returns>Converted <see cref="FreeTextComment"/> instance</returns>
    internal static FreeTextComment Convert(Type1077FreeTextComment type1077FreeTextComment)
    {
      Contract.Requires<ArgumentNullException>(type1077FreeTextComment != null);

      var freeTextComment = new FreeTextComment();

      if (type1077FreeTextComment.PrimaryRecordId != null)
        freeTextComment.Id = type1077FreeTextComment.PrimaryRecordId.Value;

      if (type1077FreeTextComment.ReferenceId != null)
        freeTextComment.ReferenceId = type1077FreeTextComment.ReferenceId.Value;

      freeTextComment.BaseText = type1077FreeTextComment.BaseText;
      freeTextComment.CreationDate = type1077FreeTextComment.CreationDate;
      freeTextComment.UserAccountId = type1077FreeTextComment.UserId;

      return freeTextComment;
    }

    /// <summary>
    /// Converts a given collection of protocol <see cref="Type1077PredefinedCommentAssociation"/> instances to a collection
    /// of application predefined comment association records (<see cref="PredefinedCommentAssociation"/>.
    /// </summary>
    /// <param name="type1077PredefinedCommentAssociationList">Collection of protocol <see cref="Type1077PredefinedCommentAssociation"/> instances</param>
    /// <returns>Collection of converted <see cref="PredefinedCommentAssociation"/> instances</returns>
    internal static IEnumerable<PredefinedCommentAssociation> Convert(IEnumerable<Type1077PredefinedCommentAssociation> type1077PredefinedCommentAssociationList)
    {
      Contract.Requires<ArgumentNullException>(type1077PredefinedCommentAssociationList != null);

      var list = new List<PredefinedCommentAssociation>();
      foreach (var type1077PredefinedCommentAssociation in type1077PredefinedCommentAssociationList)
      {
        var predefinedCommentAssociation = Convert(type1077PredefinedCommentAssociation);
        if (predefinedCommentAssociation != null)
          list.Add(predefinedCommentAssociation);
      }
      return list;
    }

    /// <summary>
    /// Converts a given protocol <see cref="Type1077PredefinedCommentAssociation"/> instance to an application predefined comment association record (<see cref="PredefinedCommentAssociation"/>.
    /// </summary>
    /// <param name="type1077PredefinedCommentAssociation"><see cref="Type1077PredefinedCommentAssociation"/> instance to convert</param>
    /// <returns>Converted <see cref="PredefinedCommentAssociation"/> instance</returns>
    internal static PredefinedCommentAssociation Convert(Type1077PredefinedCommentAssociation type1077PredefinedCommentAssociation)
    {
      Contract.Requires<ArgumentNullException>(type1077PredefinedCommentAssociation != null);

      var predefinedCommentAssociation = new PredefinedCommentAssociation();

      // The protocol's PrimaryRecordId becomes AssociationId here, not a generic Id.
      if (type1077PredefinedCommentAssociation.PrimaryRecordId != null)
        predefinedCommentAssociation.AssociationId = type1077PredefinedCommentAssociation.PrimaryRecordId.Value;

      if (type1077PredefinedCommentAssociation.ReferenceId != null)
        predefinedCommentAssociation.ReferenceId = type1077PredefinedCommentAssociation.ReferenceId.Value;

      predefinedCommentAssociation.PredefinedCommentId = type1077PredefinedCommentAssociation.PredefinedCommentId;
      predefinedCommentAssociation.CreationDate = type1077PredefinedCommentAssociation.CreationDate;
      predefinedCommentAssociation.UserAccountId = type1077PredefinedCommentAssociation.UserId;

      return predefinedCommentAssociation;
    }

    /// <summary>
    /// Converts a given collection of protocol <see cref="Type1077RiskIndicatorAssociation"/> instances to a collection
    /// of application risk indicator association records (<see cref="PatientRiskIndicator"/>.
    /// </summary>
    /// <param name="type1077RiskIndicatorAssociationList">Collection of protocol <see cref="Type1077RiskIndicatorAssociation"/> instances</param>
    /// <returns>Collection of converted <see cref="PatientRiskIndicator"/> instances</returns>
    internal static IEnumerable<PatientRiskIndicator> Convert(IEnumerable<Type1077RiskIndicatorAssociation> type1077RiskIndicatorAssociationList)
    {
      Contract.Requires<ArgumentNullException>(type1077RiskIndicatorAssociationList != null);

      var list = new List<PatientRiskIndicator>();
      foreach (var type1077RiskIndicatorAssociation in type1077RiskIndicatorAssociationList)
      {
        var riskIndicatorAssociation = Convert(type1077RiskIndicatorAssociation);
        if (riskIndicatorAssociation != null)
          list.Add(riskIndicatorAssociation);
      }
      return list;
    }

    /// <summary>
    /// Converts a given protocol <see cref="Type1077RiskIndicatorAssociation"/> instance to an application risk indicator association record (<see cref="PatientRiskIndicator"/>.
    /// </summary>
    /// <param name="type1077RiskIndicatorAssociation"><see cref="Type1077RiskIndicatorAssociation"/> instance to convert</param>
    /// <returns>Converted <see cref="PatientRiskIndicator"/> instance</returns>
    internal static PatientRiskIndicator Convert(Type1077RiskIndicatorAssociation type1077RiskIndicatorAssociation)
    {
      Contract.Requires<ArgumentNullException>(type1077RiskIndicatorAssociation != null);

      var riskIndicatorAssociation = new PatientRiskIndicator();

      // Only the patient reference, indicator id and value are mapped; the record's own
      // PrimaryRecordId is not read.
      if (type1077RiskIndicatorAssociation.ReferenceId != null)
        riskIndicatorAssociation.PatientId = type1077RiskIndicatorAssociation.ReferenceId.Value;

      riskIndicatorAssociation.RiskIndicatorId = type1077RiskIndicatorAssociation.RiskIndicatorId;
      riskIndicatorAssociation.RiskIndicatorValue = type1077RiskIndicatorAssociation.RiskIndicatorValue;

      return riskIndicatorAssociation;
    }
    
    #region user record conversion methods
    /// <summary>
    /// Converts a given collection of protocol <see cref="Type1077User"/> instances to a collection
    /// of application user records (<see cref="User"/>.
    /// </summary>
    /// <param name="type1077Users">Collection of protocol <see cref="Type1077User"/> instances</param>
    /// <returns>Collection of converted <see cref="User"/> instances</returns>
    internal static IEnumerable<User> Convert(IEnumerable<Type1077User> type1077Users)
    {
      Contract.Requires<ArgumentNullException>(type1077Users != null);

      var users = new List<User>();
      foreach (var type1077User in type1077Users)
      {
        // Null users are skipped so that one missing entry does not abort the batch.
        if (type1077User == null) continue;

        var user = Convert(type1077User);
        if (user != null)
          users.Add(user);
      }

      return users;
    }

    /// <summary>
    /// Converts a given collection of application <see cref="User"/> instances to the protocol <see cref="Type1077User"/> instance.
    /// </summary>
    /// <param name="users">Collection of application <see cref="User"/> instances</param>
    /// <returns>Collection of converted <see cref="Type1077User"/> instances</returns>
    internal static IEnumerable<Type1077User> Convert(IEnumerable<User> users)
    {
      Contract.Requires<ArgumentNullException>(users != null);

      // The converted collection
      var type1077Users = new List<Type1077User>();

      foreach (var user in users)
      {
        if (user == null) continue;
        var converted = Convert(user);
        if (converted != null) type1077Users.Add(converted);
      }

      return type1077Users;
    }

    /// <summary>
    /// Converts an application <see cref="User"/> instances to the protocol <see cref="Type1077User"/> instance.
    /// </summary>
    /// <param name="user">Application <see cref="User"/> instance</param>
    /// <returns>Converted <see cref="Type1077User"/> instance</returns>
    internal static Type1077User Convert(User user)
    {
      Contract.Requires<ArgumentNullException>(user != null);

      var type1077User = new Type1077User
      {
        PrimaryRecordId = user.Id,
        LoginName = user.LoginName, 
        Forename = user.Forename, 
        Surname = user.Surname,
        LoginId = user.LoginId,
        Language = user.Language,
        PasswordSalt = user.PasswordSalt,
        ProfileId = user.ProfileId
      };

      // The password is copied only when non-empty, so an empty or null value never overwrites the
      // protocol record's default.
      if (!string.IsNullOrEmpty(user.Password))
      {
        type1077User.Password = user.Password;
      }

      return type1077User;
    }

    /// <summary>
    /// Converts a given protocol <see cref="Type1077User"/> instance to an application patent record (<see cref="User"/>.
    /// </summary>
    /// <param name="type1077User"><see cref="Type1077User"/> instance to convert</param>
    /// <returns>Converted <see cref="User"/> instance</returns>
    internal static User Convert(Type1077User type1077User)
    {
      Contract.Requires<ArgumentNullException>(type1077User != null);

      var user = new User
      {
        Id = type1077User.PrimaryRecordId ?? Guid.Empty,
        LoginName = type1077User.LoginName,
        Forename = type1077User.Forename,
        Surname = type1077User.Surname,
        LoginId = type1077User.LoginId,
        Language = type1077User.Language,
        PasswordSalt = type1077User.PasswordSalt,
        ProfileId = type1077User.ProfileId
      };
     
      // An empty or null password leaves User.Password at its default, while the salt is always
      // copied.
      if (!string.IsNullOrEmpty(type1077User.Password))
      {
        user.Password = type1077User.Password;
      }

      return user;
    }
    #endregion
  }
}
