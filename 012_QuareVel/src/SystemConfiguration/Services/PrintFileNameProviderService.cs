/*
 * Builds the file name for a printed report. It takes the configured pattern, or a default of
 * patient GUID plus current date, and replaces each known keyword with a value from the patient or
 * the given tests. The result then goes through the file system helper to replace invalid
 * characters. Absent data becomes "[MISSING]", and disagreement among several tests becomes
 * "[MIXED]".
 */
using QuareVel.Annotations;
using QuareVel.Contracts.Services;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.PatientManagement;
using QuareVel.Properties;
using QuareVel.SystemConfiguration.Model;
using System.Collections.Generic;
using System.Linq;

namespace QuareVel.SystemConfiguration.Services
{
    /// <summary>
    /// Provides the file name to an audiology test report/diagram printed to file (e.g. PDF).
    /// </summary>
    public class PrintFileNameProviderService : Contracts.IProvidePrintFileNameService
    {
        private readonly IProvideDateTimeInformation _dateTimeProviderService;
        private readonly IProvideFileSystemHelper _fileSystemHelperService;
        private readonly string _factoryDefaultPrintFileNamePattern;
        private readonly string _missingValueIndicator;
        private readonly string _multipleValuesIndicator;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintFileNameProviderService"/> class.
        /// </summary>
        /// <param name="dateTimeProviderService">The date time provider service.</param>
        /// <param name="fileSystemHelperService">The file system helper service.</param>
        public PrintFileNameProviderService([NotNull] IProvideDateTimeInformation dateTimeProviderService, 
            [NotNull] IProvideFileSystemHelper fileSystemHelperService)
        {
            // With the default, a patient gets a name like "<hyphenated guid>_" followed by a
            // 14-digit timestamp from the CurrentDate keyword.
            _factoryDefaultPrintFileNamePattern = $"{PrintFileNameKeyword.PatientGuidKeyword}_{PrintFileNameKeyword.CurrentDateKeyword}";
            _missingValueIndicator = "[MISSING]";
            _multipleValuesIndicator = "[MIXED]";
            
            // Both dependencies are used on every call to GetFileName, so they are rejected here
            // rather than failing later.
            _dateTimeProviderService = dateTimeProviderService ?? throw new System.ArgumentNullException(nameof(dateTimeProviderService));
            _fileSystemHelperService = fileSystemHelperService ?? throw new System.ArgumentNullException(nameof(fileSystemHelperService));
        }

        /// <summary>
        /// Provides the name of the file.
        /// </summary>
        public string GetFileName(Patient patient, IEnumerable<AudiologyTestInformation> audiologyTests)
        {
            // The pattern is read on every call, so a configuration change applies to the next
            // file name without recreating the service.
            var result = GetPrintFileNamePatternOrDefault();
            // Keywords are replaced in AllKeywords order over the growing string, so a value
            // substituted earlier is itself searched by the keywords that come after it.
            foreach (var keyword in PrintFileNameKeyword.AllKeywords)
            {
                // Skipping absent keywords avoids computing values, such as the test counts, that
                // the pattern does not use. Replace substitutes every occurrence of the keyword.
                if (result.Contains(keyword))
                {
                    result = result.Replace(keyword, GetKeywordValue(keyword, patient, audiologyTests));
                }
            }

            // Invalid characters are handled only after substitution, because names, IDs and
            // examiners can contain characters the file system rejects.
            result = _fileSystemHelperService.ReplaceInvalidChars(result);

            return result;
        }

        /// <summary>
        /// Matches the keyword by ordinal comparison against each known constant. A null patient or
        /// null test list never throws here; it yields the missing indicator instead.
        /// </summary>
        private string GetKeywordValue(string keyword, Patient patient, IEnumerable<AudiologyTestInformation> audiologyTests)
        {
            if (string.CompareOrdinal(keyword, PrintFileNameKeyword.PatientIdKeyword) == 0)
            {
                return string.IsNullOrWhiteSpace(patient?.PatientRecordNumber) ? 
                    _missingValueIndicator : patient.PatientRecordNumber;
            }
            else if (string.CompareOrdinal(keyword, PrintFileNameKeyword.PatientHospitalIdKeyword) == 0)
            {
                return string.IsNullOrWhiteSpace(patient?.HospitalId) ? 
                    _missingValueIndicator : patient.HospitalId;
            }
            else if (string.CompareOrdinal(keyword, PrintFileNameKeyword.PatientGuidKeyword) == 0)
            {
                // An empty GUID counts as missing. Otherwise the default hyphenated GUID format is
                // used.
                return patient == null || patient.Id == System.Guid.Empty
                    ? _missingValueIndicator : $"{patient.Id}";
            }
            else if (string.CompareOrdinal(keyword, PrintFileNameKeyword.PatientLastNameKeyword) == 0)
            {
                return string.IsNullOrWhiteSpace(patient?.ContactOfPatient?.Surname)
                    ? _missingValueIndicator : patient.ContactOfPatient.Surname;
            }
            else if (string.CompareOrdinal(keyword, PrintFileNameKeyword.PatientFirstNameKeyword) == 0)
            {
                return string.IsNullOrWhiteSpace(patient?.ContactOfPatient?.Forename1)
                    ? _missingValueIndicator : patient.ContactOfPatient.Forename1;
            }
            else if (string.CompareOrdinal(keyword, PrintFileNameKeyword.PatientDoBKeyword) == 0)
            {
                // The date of birth is formatted as eight digits, year, month, day, with no
                // separators.
                return patient != null && patient.ContactOfPatient?.DateOfBirth != null ? 
                    $"{patient.ContactOfPatient.DateOfBirth:yyyyMMdd}" : _missingValueIndicator;
            }
            else if (string.CompareOrdinal(keyword, PrintFileNameKeyword.PatientGenderKeyword) == 0)
            {
                // Female and male map to localized resource strings. Indeterminate maps to the
                // literal "D", and any other value or a missing contact gives the missing
                // indicator.
                if (patient != null && patient.ContactOfPatient?.EGender == Gender.Female)
                {
                    return AppResources.QuareVel__PatientManagement__Gender__Female;
                }

                if (patient != null && patient.ContactOfPatient?.EGender == Gender.Male)
                {
                    return AppResources.QuareVel__PatientManagement__Gender__Male;
                }

                if (patient != null && patient.ContactOfPatient?.EGender == Gender.Indeterminate)
                {
                    return "D";
                }

                return _missingValueIndicator;
            }
            else if (string.CompareOrdinal(keyword, PrintFileNameKeyword.SocialSecurityNumberKeyword) == 0)
            {
                // This value comes from PatientContact, not from ContactOfPatient like the name
                // fields above.
                return string.IsNullOrWhiteSpace(patient?.PatientContact?.SocialSecurityNumber)
                    ? _missingValueIndicator : patient.PatientContact.SocialSecurityNumber;
            }
            else if (string.CompareOrdinal(keyword, PrintFileNameKeyword.TestedEarKeyword) == 0)
            {
                // With a null test list, all three counts are null and every comparison below is
                // false, so the result is the missing indicator.
                var rightEarTests = audiologyTests?.Count(x =>
                    x.ETestObject == AudiologyTest.TestObject.RightEar);
                var leftEarTests = audiologyTests?.Count(x =>
                    x.ETestObject == AudiologyTest.TestObject.LeftEar);
                var bothEarsTests = audiologyTests?.Count(x =>
                    x.ETestObject == AudiologyTest.TestObject.BothEars);
                // For example, one right-ear and one left-ear test, or any single both-ears test,
                // give the both-ears code. Only right-ear tests give the right code.
                if (rightEarTests > 0 && leftEarTests > 0 || bothEarsTests > 0)
                {
                    return AppResources.QuareVel__AudiologyTest__DeviceEarCode__BothEarsObsolete;
                }
                else if (rightEarTests > 0)
                {
                    return AppResources.QuareVel__AudiologyTest__DeviceEarCode__RightEar;
                }
                else if (leftEarTests > 0)
                {
                    return AppResources.QuareVel__AudiologyTest__DeviceEarCode__LeftEar;
                }
                return _missingValueIndicator;
            }
            else if (string.CompareOrdinal(keyword, PrintFileNameKeyword.TestNameKeyword) == 0)
            {
                // Distinct names decide the result: one name returns it even if it is null,
                // several give "[MIXED]", and none give "[MISSING]".
                var list = audiologyTests?.Select(x => x.TestDetailName).Distinct().ToList() ?? new List<string>();
                if (list.Count == 1)
                {
                    return list.FirstOrDefault();
                }

                if (list.Count > 1)
                {
                    return _multipleValuesIndicator;
                }

                return _missingValueIndicator;
            }
            else if (string.CompareOrdinal(keyword, PrintFileNameKeyword.ExaminationDateKeyword) == 0)
            {
                // Distinct on the raw values also compares time of day, so the formatted strings
                // are deduplicated again below.
                var list = audiologyTests?.Select(x => x.TestDate).Distinct().ToList() ?? new List<System.DateTime?>();
                var formattedDates = new List<string>();
                foreach (var item in list)
                {
                    // An undated test takes today's date from the system clock, not from the
                    // injected provider. So one undated test plus one test dated today yields a
                    // single date.
                    var date = item ?? System.DateTime.Now;
                    formattedDates.Add(date.ToString("yyyy-MM-dd"));
                }
                // For example, two tests on the same day at different times give two raw values
                // but one formatted string, so that day is returned.
                var distinctDates = formattedDates.Select(o => o).Distinct().ToList();
                if (distinctDates.Count == 1)
                {
                    return distinctDates.FirstOrDefault();
                }

                if (distinctDates.Count > 1)
                {
                    return _multipleValuesIndicator;
                }

                return _missingValueIndicator;
            }
            else if (string.CompareOrdinal(keyword, PrintFileNameKeyword.ExaminerKeyword) == 0)
            {
                var list = audiologyTests?.Select(x => x.Examiner).Distinct().ToList() ?? new List<string>();
                // A single distinct examiner that is null or empty gives "[MISSING]". Several
                // distinct values, even if one is null, give "[MIXED]".
                if (list.Count == 1 && !string.IsNullOrEmpty(list.FirstOrDefault()))
                {
                    return list.FirstOrDefault();
                }

                if (list.Count > 1)
                {
                    return _multipleValuesIndicator;
                }
                return _missingValueIndicator;
            }
            else if (string.CompareOrdinal(keyword, PrintFileNameKeyword.CurrentDateKeyword) == 0)
            {
                // Uses the injected provider and a 14-digit year-to-seconds format, so two prints
                // within the same second get the same value.
                return $"{_dateTimeProviderService.Now:yyyyMMddHHmmss}";
            }
            // A keyword that matches none of the cases above is replaced with nothing.
            return string.Empty;
        }

        private string GetPrintFileNamePatternOrDefault()
        {
            // A null or empty configured value falls back to the default pattern.
            var pattern = SystemConfigurationManager.Instance.GetSystemConfigurationValue(Signatures.ComponentPathSystemConfiguration, 
                "KeyPrintFileNamePattern");
            if (!string.IsNullOrEmpty(pattern))
            {
                return pattern;
            }
            return _factoryDefaultPrintFileNamePattern;
        }
    }
}
