/*
 * Bundles the configuration for patient data entry and display into one settable object. It holds
 * the patient ID format, one field configuration per patient, mother and caregiver attribute, six
 * string settings for the patient browser lists, and four numbered tracking roles with their
 * descriptions. Most entries in the Patient region carry a ResourceTranslation key, while the
 * browser and tracking-role entries carry none. The class has no logic or defaults, so every
 * property stays null until a caller assigns it.
 */
using System.Diagnostics.CodeAnalysis;
using QuareVel.MedicalRecordNumber;
using QuareVel.ResourceManager;
using QuareVel.SystemConfiguration;
using QuareVel.SystemConfiguration.FieldConfiguration;

namespace QuareVel.PatientManagement
{
    public class PatientConfiguration
    {
        #region Properties

        #region Patient

        /// <summary>
        /// Uses the same ResourceTranslation key as PatientRecordNumberFieldConfiguration below.
        /// The format (a MedicalRecordTypes value) and the field configuration both belong to the
        /// one record-number field.
        /// </summary>
        [ResourceTranslation("PatientRecordNumberField")]
        public ConfigurationEntity<MedicalRecordTypes> PatientIdFormat { get; set; }

        [ResourceTranslation("PatientRecordNumberField")]
        public FieldConfigurationEntity PatientRecordNumberFieldConfiguration { get; set; }

        [ResourceTranslation("HospitalIdField")]
        public FieldConfigurationEntity HospitalIdFieldConfiguration { get; set; }

        [ResourceTranslation("PatientForenameField")]
        public FieldConfigurationEntity PatientForenameFieldConfiguration { get; set; }

        [ResourceTranslation("PatientSurnameField")]
        public FieldConfigurationEntity PatientSurnameFieldConfiguration { get; set; }

        [ResourceTranslation("PatientGenderField")]
        public FieldConfigurationEntity PatientGenderFieldConfiguration { get; set; }

        [ResourceTranslation("PatientWeightField")]
        public FieldConfigurationEntity PatientWeightFieldConfiguration { get; set; }

        [ResourceTranslation("PatientDateOfBirthField")]
        public FieldConfigurationEntity PatientDateOfBirthFieldConfiguration { get; set; }

        [ResourceTranslation("PatientBirthLocationField")]
        public FieldConfigurationEntity PatientBirthLocationFieldConfiguration { get; set; }

        [ResourceTranslation("RiskIndicatorField")]
        public FieldConfigurationEntity RiskIndicatorFieldConfiguration { get; set; }

        [ResourceTranslation("ConsentStateField")]
        public FieldConfigurationEntity ConsentStateFieldConfiguration { get; set; }

        /// <summary>
        /// Shares its key pattern with the other patient fields and sits between the consent and
        /// screening entries. The type is the same FieldConfigurationEntity as every other field
        /// here.
        /// </summary>
        [ResourceTranslation("NicuField")]
        public FieldConfigurationEntity NicuFieldConfiguration { get; set; }

        [ResourceTranslation("ScreeningConsentField")]
        public FieldConfigurationEntity ScreeningConsentFieldConfiguration { get; set; }

        [ResourceTranslation("TrackingConsentField")]
        public FieldConfigurationEntity TrackingConsentFieldConfiguration { get; set; }

        /// <summary>
        /// The mother fields run from here to MotherDobFieldConfiguration and cover name, street,
        /// zip, city, phone and date of birth. Each is configured on its own.
        /// </summary>
        [ResourceTranslation("MotherForenameField")]
        public FieldConfigurationEntity MotherForenameFieldConfiguration { get; set; }

        [ResourceTranslation("MotherSurnameField")]
        public FieldConfigurationEntity MotherSurnameFieldConfiguration { get; set; }

        [ResourceTranslation("MotherStreetField")]
        public FieldConfigurationEntity MotherStreetFieldConfiguration { get; set; }

        [ResourceTranslation("MotherZipField")]
        public FieldConfigurationEntity MotherZipFieldConfiguration { get; set; }

        [ResourceTranslation("MotherCityField")]
        public FieldConfigurationEntity MotherCityFieldConfiguration { get; set; }

        [ResourceTranslation("MotherPhoneField")]
        public FieldConfigurationEntity MotherPhoneFieldConfiguration { get; set; }

        [ResourceTranslation("MotherDobField")]
        public FieldConfigurationEntity MotherDobFieldConfiguration { get; set; }

        /// <summary>
        /// The caregiver has only forename and surname configurations, with no address or phone
        /// entries like the mother's.
        /// </summary>
        [ResourceTranslation("CaregiverForenameField")]
        public FieldConfigurationEntity CaregiverForenameFieldConfiguration { get; set; }

        [ResourceTranslation("CaregiverSurnameField")]
        public FieldConfigurationEntity CaregiverSurnameFieldConfiguration { get; set; }

        #endregion

        #region Patient Browser

        /// <summary>
        /// The browser settings come in pairs of two string fields for each of lists 1 to 3. None
        /// of them has a ResourceTranslation key.
        /// </summary>
        public ConfigurationEntity<string> PatientBrowserListConfigurationList1Field1 { get; set; }

        public ConfigurationEntity<string> PatientBrowserListConfigurationList1Field2 { get; set; }

        public ConfigurationEntity<string> PatientBrowserListConfigurationList2Field1 { get; set; }

        public ConfigurationEntity<string> PatientBrowserListConfigurationList2Field2 { get; set; }

        public ConfigurationEntity<string> PatientBrowserListConfigurationList3Field1 { get; set; }

        public ConfigurationEntity<string> PatientBrowserListConfigurationList3Field2 { get; set; }

        #endregion

        /// <summary>
        /// The tracking roles pair up by index, so TrackingRole1Number belongs with
        /// TrackingRole1Description, and so on up to 4. The numbers are ushort, so the range is 0
        /// to 65535.
        /// </summary>
        public ConfigurationEntity<ushort> TrackingRole1Number { get; set; }

        public ConfigurationEntity<ushort> TrackingRole2Number { get; set; }

        public ConfigurationEntity<ushort> TrackingRole3Number { get; set; }

        public ConfigurationEntity<ushort> TrackingRole4Number { get; set; }

        public ConfigurationEntity<string> TrackingRole1Description { get; set; }

        public ConfigurationEntity<string> TrackingRole2Description { get; set; }

        public ConfigurationEntity<string> TrackingRole3Description { get; set; }

        public ConfigurationEntity<string> TrackingRole4Description { get; set; }

        #endregion
    }
}
