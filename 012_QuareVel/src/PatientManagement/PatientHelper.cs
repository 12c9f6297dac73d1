/*
 * Formats patient data for reports and displays, and answers whether a patient's related contacts
 * hold usable data. A contact is resolved by relation: Patient, BirthMother or LegalGuardian map
 * to ContactOfPatient, ContactOfMother or ContactOfCaregiver. Any other relation counts as having
 * no contact. A contact counts as present if it has a forename or surname. An address counts as
 * present if its primary address has a street line, city or zip. Most methods return an empty
 * string or false on null input; GetPatientSummaryForDetailReport instead requires a non-null
 * patient.
 */
using System;
using System.Diagnostics.Contracts;
using System.Text;
using QuareVel.Extensions;
using QuareVel.ResourceManager;

namespace QuareVel.PatientManagement
{
    public static class PatientHelper
    {
        public static string GetPatientSummaryForDetailReport(Patient patient)
        {
            Contract.Requires<ArgumentNullException>(patient != null);

            var sb = new StringBuilder();

            // An empty record number or hospital id is shown as "-". The builder is therefore
            // never empty before the separators, and both " / " and " - " parts are always
            // positioned after real text.
            sb.Append(String.IsNullOrEmpty(patient.PatientRecordNumber) ? "-" : patient.PatientRecordNumber);
            sb.AppendWithSeparator(" / ", string.IsNullOrEmpty(patient.HospitalId) ? "-" : patient.HospitalId);

            if (patient.ContactOfPatient != null)
            {
                sb.AppendWithSeparator(" - ", patient.ContactOfPatient.FullName);
            }

            var result = sb.ToString();

            return result;
        }

        /// <summary>
        /// For a relation other than the three handled cases, contact stays null and the result is
        /// false.
        /// </summary>
        public static bool IsContactAvailable(Patient patient, ContactRelationType contactRelationType)
        {
            if (patient == null)
            {
                return false;
            }

            Contact contact = null;

            switch (contactRelationType)
            {
                case ContactRelationType.Patient:
                    contact = patient.ContactOfPatient;
                    break;
                case ContactRelationType.BirthMother:
                    contact = patient.ContactOfMother;
                    break;
                case ContactRelationType.LegalGuardian:
                    contact = patient.ContactOfCaregiver;
                    break;
            }

            if (contact == null)
            {
                return false;
            }

            // Either name part is enough. A contact with only a surname counts as available.
            if (!string.IsNullOrEmpty(contact.Forename1) ||
                !string.IsNullOrEmpty(contact.Surname))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Uses the same relation-to-contact mapping as IsContactAvailable, then checks the
        /// contact's PrimaryContactAddress.
        /// </summary>
        public static bool IsAddressAvailable(Patient patient, ContactRelationType contactRelationType)
        {
            if (patient == null)
            {
                return false;
            }

            Contact contact = null;

            switch (contactRelationType)
            {
                case ContactRelationType.Patient:
                    contact = patient.ContactOfPatient;
                    break;
                case ContactRelationType.BirthMother:
                    contact = patient.ContactOfMother;
                    break;
                case ContactRelationType.LegalGuardian:
                    contact = patient.ContactOfCaregiver;
                    break;
            }

            if (contact == null ||
                contact.PrimaryContactAddress == null)
            {
                return false;
            }

            // Address1, City and Zip are checked; any one non-empty value makes the address
            // available.
            if (!string.IsNullOrEmpty(contact.PrimaryContactAddress.Address1) ||
                    !string.IsNullOrEmpty(contact.PrimaryContactAddress.City) ||
                    !string.IsNullOrEmpty(contact.PrimaryContactAddress.Zip))
            {
                return true;
            }

            return false;
        }

        public static string GetPatientInformation(Patient patient)
        {
            if (patient == null)
            {
                return String.Empty;
            }

            var info = new StringBuilder();

            // The hospital id is used only as a fallback when the record number is empty, so at
            // most one of the two appears.
            if (!string.IsNullOrEmpty(patient.PatientRecordNumber))
            {
                info.Append(patient.PatientRecordNumber);
            }
            else
            {
                info.AppendFormatIfNonEmpty("{0}", patient.HospitalId);
            }

            if (patient.ContactOfPatient != null)
            {
                // The full name and the date of birth each follow in their own parentheses, and
                // each is appended only when non-empty or non-null.
                info
                    .AppendFormatIfNonEmpty(" ({0})", patient.ContactOfPatient.FullName)
                    .AppendFormatIfNotNull(" ({0})", patient.ContactOfPatient.DateOfBirth);
            }

            return info.ToString();
        }

        /// <summary>
        /// The three helpers below call IsAddressAvailable with the patient, mother and caregiver
        /// relations respectively.
        /// </summary>
        public static bool IsPatientAddressAvailable(Patient patient)
        {
            return IsAddressAvailable(patient, ContactRelationType.Patient);
        }

        public static bool IsMotherAddressAvailable(Patient patient)
        {
            return IsAddressAvailable(patient, ContactRelationType.BirthMother);
        }

        public static bool IsCaregiverAddressAvailable(Patient patient)
        {
            return IsAddressAvailable(patient, ContactRelationType.LegalGuardian);
        }

        /// <summary>
        /// Either part may be missing. With a null indicator and a null value, the result is an
        /// empty string.
        /// </summary>
        public static string GetRiskIndicatorInformation(RiskIndicator riskIndicator, short? value)
        {
            var info = new StringBuilder();

            if (riskIndicator != null)
            {
                info.Append(riskIndicator.SafeName);
            }

            if (value != null)
            {
                // The short is cast to RiskIndicatorValueType without a range check, and the
                // localized text is looked up by that enum value. A resource that is not a string
                // becomes null through the as-cast.
                var riskIndicatorValueType = (RiskIndicatorValueType) value;

                var localizedRiskIndicatorValueType = GlobalResourceEnquirer.Instance.GetResourceByName(riskIndicatorValueType) as string;

                info.AppendWithSeparator(" ", localizedRiskIndicatorValueType);
            }

            return info.ToString();
        }

        /// <summary>
        /// A null comment gives an empty string, and otherwise the comment's LocalizedText is
        /// returned as is.
        /// </summary>
        public static string GetPredefinedCommentInformation(PredefinedComment predefinedComment)
        {
            if (predefinedComment == null)
            {
                return String.Empty;
            }

            return predefinedComment.LocalizedText;
        }
    }
}
